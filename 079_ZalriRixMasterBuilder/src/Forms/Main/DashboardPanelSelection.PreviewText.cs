/*
 * Supplies the one-sentence description shown for each dashboard panel type in the panel selection
 * form, and manages a lazily created shared default instance of that form. GetPreviewText maps a
 * panel type to fixed text, swapping "holdback" for "retention" when GateKeeper reports the OFC
 * edition. The DefInstance getter builds a new form when none exists or the stored one was
 * disposed, raising m_InitializingDefInstance around construction so the constructor records
 * itself as the default. HasInstance reads that default and the flag the getter sets on forms it
 * creates. Dispose releases the designer components before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    public partial class DashboardPanelSelection : VbxForm
    {
        /// <summary>
        /// Get the selected preview panel description.
        /// </summary>
        /// <param name="panelType"></param>
        /// <returns>Preview description</returns>
        private string GetPreviewText(eDashboardPanelType panelType)
        {
            // Starts empty so Unknown and any enum value without a case below come back as an
            // empty string, not null.
            string panelPreviewText = string.Empty;
            // Edition is checked once before the switch, although only the two retention cases use
            // the word.
            string sRentention = "retention";
            // The OFC edition uses the term holdback
            if (GateKeeper.GetProductEdition() == ProductEdition.OFC)
                sRentention = "holdback";

            // Each case assigns one literal and breaks; there is no default branch, so unlisted
            // values keep the empty string from above.
            switch (panelType)
            {
                case eDashboardPanelType.CashAccounts: // Cash Accounts
                    panelPreviewText = "Displays the five selected cash accounts with their balances.";
                    break;
                case eDashboardPanelType.PayableAging: // Accounts Payable Aging
                    panelPreviewText = "Displays information about payable invoices with status of open, review or dispute.";
                    break;
                case eDashboardPanelType.ReceivableAging: // Receivables Aging
                    panelPreviewText = "Displays information about job and service receivable invoices with status of open, review or dispute.";
                    break;
                case eDashboardPanelType.CashPosition: // Cash Position
                    panelPreviewText = "Displays information on five distinct areas that merit executive financial review.";
                    break;
                case eDashboardPanelType.IncomeFromOperations: // Income From Operations
                    panelPreviewText = "Displays information that summarizes an income statement, excluding the Other Income and After Tax Expense categories.";
                    break;
                case eDashboardPanelType.OutstandingChangeOrders: // Outstanding Change Orders
                    panelPreviewText = "Displays information on change orders that are outstanding Less than 30 days or More than 30 days.";
                    break;
                case eDashboardPanelType.UnderBilledJobs: // Under Billed Jobs
                    panelPreviewText = "Displays the five most under-billed jobs ranked by dollar amount or percentage of contract.";
                    break;
                case eDashboardPanelType.IncomeExpenseGraph: // Income Expenses Graph
                    panelPreviewText = "Displays the income and expenses by period for the fiscal year.";
                    break;
                case eDashboardPanelType.JobCostsByCostType: // Job Costs by Cost Type
                    panelPreviewText = "Compare job costs by cost type. You can add this panel more than once for different jobs.";
                    break;
                case eDashboardPanelType.DeptIncomeExpenseGraph: // Department Income Expenses Graph
                    panelPreviewText = "Displays income and expenses for accounts with departments. You can add this panel more than once for different departments.";
                    break;
                case eDashboardPanelType.BudgetActualIncomeGraph: // Budget Versus Actual Income Graph
                    panelPreviewText = "Compare this year's actual income with their budgeted amounts.";
                    break;
                case eDashboardPanelType.BudgetActualExpenseGraph: // Budget Versus Actual Expense Graph
                    panelPreviewText = "Compare this year's actual expenses with their budgeted amounts.";
                    break;
                case eDashboardPanelType.IncomeComparison: // Income Comparison Graph
                    panelPreviewText = "Compare this year's income with last year's income.";
                    break;
                case eDashboardPanelType.ExpenseComparison: // Expense Comparison Graph
                    panelPreviewText = "Compare this year's expenses with last year's expenses.";
                    break;
                case eDashboardPanelType.DeptBudgetActualExpenseGraph: // Department Budget Vs Actual Expense Graph
                    panelPreviewText = "Compare this year's actual expense with the departmental budgeted amounts. You can add this panel more than once for different departments.";
                    break;
                case eDashboardPanelType.DeptBudgetActualIncomeGraph: // Department Budget Vs Actual Income Graph
                    panelPreviewText = "Compare this year's actual income with the departmental budgeted amounts. You can add this panel more than once for different departments.";
                    break;
                case eDashboardPanelType.JobContractBudgetCostToDate: // Job Contract Budget Cost to Date
                    panelPreviewText = "Displays the job contract, budget, and costs to date for 6 selected jobs. You can add this panel more than once for different job contracts.";
                    break;
                case eDashboardPanelType.JobCashFlowToDate: // Job Cash Flow to Date
                    panelPreviewText = "Displays the net cash flow to date on 6 selected jobs. You can add this panel more than once for different jobs.";
                    break;
                case eDashboardPanelType.JobCommittedCosts: // Job Committed Costs
                    panelPreviewText = "Displays budget, actual and committed costs, and remaining budget for 6 selected jobs. You can add this panel more than once for different job contracts.";
                    break;
                case eDashboardPanelType.CreditCardAccounts: // Credit Card Accounts
                    panelPreviewText = "Displays five selected credit card accounts with their balances.";
                    break;
                case eDashboardPanelType.ReceivableServiceAging: // Service Receivables Aging
                    panelPreviewText = "Displays information about service receivable invoices with status of open, review or dispute.";
                    break;
                case eDashboardPanelType.TopVendors: // Top Vendors
                    panelPreviewText = "Displays the top 6 vendors based on year-to-date activity.";
                    break;
                case eDashboardPanelType.TopCustomers: // Top Customers
                    panelPreviewText = "Displays the total billed for the top 6 customers from job and service billings.";
                    break;
                case eDashboardPanelType.TopCustomersByContract: // Top Customers By Contract
                    panelPreviewText = "Displays the top 6 customers based on contract amounts, including approved change orders.";
                    break;
                case eDashboardPanelType.TopServiceCustomers: // Top Service Customers
                    panelPreviewText = "Displays the top 6 customers from service billings.";
                    break;
                case eDashboardPanelType.TopCustomersByMoneyOwed: // Top Customers by Money Owed
                    panelPreviewText = "Displays the top 6 customer balances for both accounts receivables and service receivables.";
                    break;
                case eDashboardPanelType.JobTasksToday: // Job Tasks Today
                    panelPreviewText = "Displays today's tasks from a job schedule for a single job.";
                    break;
                case eDashboardPanelType.JobTasksTomorrow: // Job Tasks Tomorrow
                    panelPreviewText = "Displays tomorrow's tasks from a job schedule for a single job.";
                    break;
                case eDashboardPanelType.DiscountsAvailable: // Discounts Available
                    panelPreviewText = "Displays the amounts of vendor discounts that are available this week and next week. Each week ends on Saturday.";
                    break;
                case eDashboardPanelType.TopExpenses: // Top expenses
                    panelPreviewText = "Displays expenses for accounts that have budgets, ranked by percent of budget.";
                    break;
                case eDashboardPanelType.JobsRetentionFromPayables: // Retention From Payables
                    // Example: under the OFC edition this yields "Displays holdback on jobs from
                    // payable invoices. You can add this panel more than once for different
                    // jobs."; otherwise the same sentence with "retention".
                    panelPreviewText = "Displays " + sRentention + " on jobs from payable invoices. You can add this panel more than once for different jobs.";
                    break;
                case eDashboardPanelType.JobsRetentionFromReceivables: // Retention From Receivables
                    // Shares the edition-dependent word with the payables case, so both retention
                    // panels always use the same term.
                    panelPreviewText = "Displays " + sRentention + " on jobs from receivable invoices. You can add this panel more than once for different jobs.";
                    break;
                case eDashboardPanelType.JobReceivablesAging: // Job Receivables Aging
                    panelPreviewText = "Displays information about job receivable invoices with status of open, review or dispute.";
                    break;
                case eDashboardPanelType.JobHoursOverBudget: // Job Hours Over Budget
                    panelPreviewText = "Displays the top 6 cost codes from a job that are over the budgeted hours. Includes hours from uncomputed payroll records including daily payroll entries.";
                    break;
                case eDashboardPanelType.MyAlerts: // My Alerts
                    panelPreviewText = "This panel is automatically displayed for users that have their alert notifications sent to the Dashboard. Click on alert count for more alert information.";
                    break;
                // Unknown deliberately leaves the text empty, giving callers a blank preview for
                // it.
                case eDashboardPanelType.Unknown:
                    break;
            }

            // Single exit point, so the result is either one of the literals above or the initial
            // empty string.
            return panelPreviewText;
        }

        public static DashboardPanelSelection DefInstance
        {
            get
            {
                // A disposed form is treated like a missing one, so callers of the getter never
                // receive a form that has already been closed and disposed.
                if (m_DefInstance == null || m_DefInstance.IsDisposed)
                {
                    // Raising the flag tells the constructor it is being built for the default
                    // slot; when the slot is null the constructor stores itself, and the
                    // assignment below stores the same object again.
                    m_InitializingDefInstance = true;
                    m_DefInstance = new DashboardPanelSelection();
                    // Reset straight after construction so forms created elsewhere with new do not
                    // take the default slot through this path.
                    m_InitializingDefInstance = false;
                    // Marks this form as created by the getter; HasInstance later reads this
                    // through HasDefInstance.
                    m_DefInstance.mHasDefInstance = true;
                }

                return m_DefInstance;
            }

            set
            {
                // Replaces the stored form without disposing the previous one; assigning null
                // makes the next get build a fresh form.
                m_DefInstance = value;
            }
        }

        /// <summary>
        /// Returns false only when no default is stored; otherwise it relies on the stored form's
        /// HasDefInstance flag, and it does not check IsDisposed, so a disposed default can still
        /// be reported.
        /// </summary>
        public static bool HasInstance()
        {
            if (m_DefInstance == null)
            {
                return false;
            }

            return m_DefInstance.HasDefInstance;
        }

        /// <summary>
        /// Collection of available dashboard panels.
        /// </summary>
        private List<IDashboardPreview> _dashboardPreviewPanels = new List<IDashboardPreview>();

        /// <summary>
        /// Base caption, used for localization.
        /// </summary>
        private string formBasicCaption = string.Empty;

        public DashboardPanelSelection()
            : base()
        {
            // The constructor only claims the default slot while it is empty, so an existing
            // default, even a disposed one, is left for the getter to replace.
            if (m_DefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    // Reached when the DefInstance getter is constructing this form, so it
                    // registers itself before InitializeComponent runs.
                    m_DefInstance = this;
                }
                else
                {
                    try
                    {
                        // Outside the getter, the form becomes the default only when its own type
                        // declares the executing assembly's entry point; EntryPoint is null for an
                        // assembly without one, which throws here and lands in the catch.
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_DefInstance = this;
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // A failure in the entry-point check is logged and swallowed, so
                        // construction continues without registering a default.
                        Sage.Diagnostics.Log.Exception(exc, "", "");
                    }
                }
            }

            // Designer setup runs after default registration, so the default slot can already
            // point at this form while its controls are still being created.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed designer components are released only on an explicit Dispose call, not on
            // the finalizer path where disposing is false.
            if (disposing)
            {
                // Guards against forms whose designer code never created a components container.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base disposal runs last in both paths so the form's window and handles are released
            // after its components.
            base.Dispose(disposing);
        }
    }
}
