namespace ZalriRix.MasterBuilder.Properties
{
	/// <summary>
	/// The program's images and icons, read from Resources.resx (embedded as
	/// ZalriRix.MasterBuilder.Properties.Resources.resources).
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;
		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("ZalriRix.MasterBuilder.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap ArrowDown
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowDown", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ArrowLeftDesktop
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowLeftDesktop", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ArrowLeftDesktopDisabled
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowLeftDesktopDisabled", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ArrowRightDesktop
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowRightDesktop", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ArrowRightDesktopDisabled
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowRightDesktopDisabled", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ArrowUp
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArrowUp", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Attachment_Empty
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Attachment_Empty", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Body
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Body", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Budget_Vs_Actual_Expense
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Budget_Vs_Actual_Expense", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Budget_Vs_Actual_Income
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Budget_Vs_Actual_Income", resourceCulture); }
		}

		internal static System.Drawing.Bitmap CalendarCheck
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CalendarCheck", resourceCulture); }
		}

		internal static System.Drawing.Bitmap CashPosition
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CashPosition", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Cash_Accounts_Canada
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cash_Accounts_Canada", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Check
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Check", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Copy
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Copy", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Credit_Card_Accounts
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Credit_Card_Accounts", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Cut
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cut", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Delete2
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete2", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Department_Income_and_Expenses
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Department_Income_and_Expenses", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Dept__Budget_Vs__Actual_Expense
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Dept__Budget_Vs__Actual_Expense", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Dept__Budget_Vs__Actual_Income
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Dept__Budget_Vs__Actual_Income", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Discounts_Available
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Discounts_Available", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Find
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Find", resourceCulture); }
		}

		internal static System.Drawing.Bitmap First
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("First", resourceCulture); }
		}

		internal static System.Drawing.Bitmap GridCheck
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("GridCheck", resourceCulture); }
		}

		internal static System.Drawing.Bitmap GridDoubleCheck
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("GridDoubleCheck", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Help_Small
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Help_Small", resourceCulture); }
		}

		internal static System.Drawing.Bitmap IncomeFromOperations
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("IncomeFromOperations", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Income_and_Expenses
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Income_and_Expenses", resourceCulture); }
		}

		internal static System.Drawing.Bitmap InsertField
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("InsertField", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Job_Cash_Flow_To_Date
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Job_Cash_Flow_To_Date", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Job_Committed_Costs
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Job_Committed_Costs", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Job_Contract_Budget_Costs_To_Date
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Job_Contract_Budget_Costs_To_Date", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Job_Costs_By_Cost_Type
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Job_Costs_By_Cost_Type", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Job_Receivables_Aging
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Job_Receivables_Aging", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Jobs_Payable_Holdback
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Jobs_Payable_Holdback", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Jobs_Receivable_Holdback
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Jobs_Receivable_Holdback", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Jobs_Retention_From_Payables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Jobs_Retention_From_Payables", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Jobs_Retention_From_Receivables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Jobs_Retention_From_Receivables", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Last
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Last", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Lock
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Lock", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Lookup
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Lookup", resourceCulture); }
		}

		internal static System.Drawing.Bitmap My_Alerts
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("My_Alerts", resourceCulture); }
		}

		internal static System.Drawing.Bitmap New
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("New", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Note_Empty
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Note_Empty", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Open
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Open", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Outlook
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Outlook", resourceCulture); }
		}

		internal static System.Drawing.Bitmap OutstandingChangeOrders
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OutstandingChangeOrders", resourceCulture); }
		}

		internal static System.Drawing.Bitmap PartToAssembly
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PartToAssembly", resourceCulture); }
		}

		internal static System.Drawing.Bitmap PartToPart
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PartToPart", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Paste
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Paste", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Prev_Year_Expense_Comparison
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Prev_Year_Expense_Comparison", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Prev_Year_Income_Comparison
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Prev_Year_Income_Comparison", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Print
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Print", resourceCulture); }
		}

		internal static System.Drawing.Icon ProductIcon
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ProductIcon", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Progress_Bar
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Progress_Bar", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Properties
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Properties", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Recall
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Recall", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Receivables_Service_Only
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Receivables_Service_Only", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Refresh
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Refresh_Blue
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh_Blue", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Save
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Save", resourceCulture); }
		}

		internal static System.Drawing.Bitmap SaveAutoCost
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SaveAutoCost", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ScrollLeft
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ScrollLeft", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ScrollRight
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ScrollRight", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Shortcut
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Shortcut", resourceCulture); }
		}

		internal static System.Drawing.Bitmap TargetDown
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TargetDown", resourceCulture); }
		}

		internal static System.Drawing.Bitmap TargetLeft
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TargetLeft", resourceCulture); }
		}

		internal static System.Drawing.Bitmap TargetRight
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TargetRight", resourceCulture); }
		}

		internal static System.Drawing.Bitmap TargetUp
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TargetUp", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Todays_Job_Tasks
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Todays_Job_Tasks", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Tomorrows_Job_Tasks
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Tomorrows_Job_Tasks", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Budgeted_Expenses
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Budgeted_Expenses", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Customers
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Customers", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Customers_By_Contract
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Customers_By_Contract", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Customers_By_Money_Owed
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Customers_By_Money_Owed", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Service_Customers
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Service_Customers", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Top_Vendors
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Top_Vendors", resourceCulture); }
		}

		internal static System.Drawing.Bitmap UnderBilledJobs
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("UnderBilledJobs", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Undo
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Undo", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Exempt
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Exempt", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step1c
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step1c", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step2
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step2", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step3
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step3", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step4a
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step4a", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step4b
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step4b", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step4c
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step4c", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_Step5
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_Step5", resourceCulture); }
		}

		internal static System.Drawing.Bitmap W4_blank
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("W4_blank", resourceCulture); }
		}

		internal static System.Drawing.Bitmap add
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add", resourceCulture); }
		}

		internal static System.Drawing.Bitmap cash
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cash", resourceCulture); }
		}

		internal static System.Drawing.Bitmap delete
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete", resourceCulture); }
		}

		internal static System.Drawing.Bitmap dwnbtn
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("dwnbtn", resourceCulture); }
		}

		internal static System.Drawing.Bitmap payables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("payables", resourceCulture); }
		}

		internal static System.Drawing.Bitmap receivables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("receivables", resourceCulture); }
		}
	}
}
