/*
 * Declares one empty subclass of DashboardPreviewPanel for each kind of dashboard panel. None adds
 * a member, so every tile draws and behaves exactly as the base class does. The tiles differ only
 * by their type name and namespace. Tiles tied to a ledger sit in the AP, AR, Alerts, GL and Jobs
 * sub-namespaces, and the rest sit in the parent namespace.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;

// The tiles of the dashboard panel selection window, one class for each kind of panel, grouped
// by ledger. Each is a DashboardPreviewPanel; the window sets its title, picture and panel type.

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels
{
    /// <summary>
    /// Tiles in this block have no sub-namespace, so their full names end directly under
    /// DashboardPreviewPanels.
    /// </summary>
    public class CashAccountsPreview : DashboardPreviewPanel { }
    public class CashPositionPreview : DashboardPreviewPanel { }
    /// <summary>
    /// Unlike its neighbours, this type name has no Preview suffix; anything naming it must use
    /// this exact spelling.
    /// </summary>
    public class DepartmentIncomeExpense : DashboardPreviewPanel { }
    public class IncomeExpenseGraphPreview : DashboardPreviewPanel { }
    public class IncomeFromOperationsPreview : DashboardPreviewPanel { }
    public class JobCostsByCostTypePreview : DashboardPreviewPanel { }
    public class OutstandingChangeOrdersPreview : DashboardPreviewPanel { }
    public class PayablesPreview : DashboardPreviewPanel { }
    public class ReceivablesPreview : DashboardPreviewPanel { }
    public class UnderBilledJobsPreview : DashboardPreviewPanel { }
}

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AP
{
    /// <summary>
    /// Three tiles in the AP namespace; moving one to another namespace changes its full type name.
    /// </summary>
    public class CreditCardAccountsPreview : DashboardPreviewPanel { }
    public class DiscountsAvailablePreview : DashboardPreviewPanel { }
    public class TopVendorsPreview : DashboardPreviewPanel { }
}

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.AR
{
    public class JobReceivablesAgingPreview : DashboardPreviewPanel { }
    public class ReceivablesServicePreview : DashboardPreviewPanel { }
    public class TopCustomersByContractPreview : DashboardPreviewPanel { }
    public class TopCustomersByMoneyOwedPreview : DashboardPreviewPanel { }
    public class TopCustomersPreview : DashboardPreviewPanel { }
    public class TopServiceCustomersPreview : DashboardPreviewPanel { }
}

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Alerts
{
    /// <summary>
    /// The Alerts namespace holds a single tile.
    /// </summary>
    public class MyAlertsPreview : DashboardPreviewPanel { }
}

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.GL
{
    public class BudgetActualExpensePreview : DashboardPreviewPanel { }
    public class BudgetActualIncomePreview : DashboardPreviewPanel { }
    public class DeptBudgetActualExpensePreview : DashboardPreviewPanel { }
    public class DeptBudgetActualIncomePreview : DashboardPreviewPanel { }
    public class ExpenseComparisonPreview : DashboardPreviewPanel { }
    public class IncomeComparisonPreview : DashboardPreviewPanel { }
    public class TopExpensesPreview : DashboardPreviewPanel { }
}

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPreviewPanels.Jobs
{
    public class JobCashFlowToDatePreview : DashboardPreviewPanel { }
    public class JobCommittedCostsPreview : DashboardPreviewPanel { }
    public class JobContractBudgetCostToDatePreview : DashboardPreviewPanel { }
    public class JobHoursOverBudgetPreview : DashboardPreviewPanel { }
    public class JobRetentionFromPayablesPreview : DashboardPreviewPanel { }
    public class JobTasksTodayPreview : DashboardPreviewPanel { }
    public class JobTasksTomorrowPreview : DashboardPreviewPanel { }
    /// <summary>
    /// This name begins with the plural Jobs, unlike the singular Job of its neighbours; the exact
    /// spelling is the type's identity.
    /// </summary>
    public class JobsRetentionFromReceivablesPreview : DashboardPreviewPanel { }
}
