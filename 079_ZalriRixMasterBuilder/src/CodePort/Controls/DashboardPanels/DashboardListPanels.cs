using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;

// The list panels of the dashboard, written on DashboardListPanel from the kinds of panel the
// dashboard offers (DashboardPanelSelection describes each one).
namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
	/// <summary>
	/// Open balances by age past their due date; invoices with status open (1), review (2) or
	/// dispute (3) count, as the panel descriptions say.
	/// </summary>
	public abstract class DashboardAgingPanel : DashboardListPanel
	{
		protected DashboardAgingPanel(eDashboardPanelType panelType, string title) : base(panelType, title) { }

		// Each row: the due date and the open balance.
		protected abstract DataTable QueryOpenInvoices(Connection connection);

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			decimal[] buckets = new decimal[5];
			foreach (DataRow row in QueryOpenInvoices(connection).Rows)
			{
				decimal balance = ToDecimal(row[1]);
				int daysPast = row[0] == DBNull.Value ? 0 : (DateTime.Today - Convert.ToDateTime(row[0]).Date).Days;
				int bucket = daysPast <= 0 ? 0 : daysPast <= 30 ? 1 : daysPast <= 60 ? 2 : daysPast <= 90 ? 3 : 4;
				buckets[bucket] += balance;
			}
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Current", Amount(buckets[0])),
				new KeyValuePair<string, string>("1 - 30 days", Amount(buckets[1])),
				new KeyValuePair<string, string>("31 - 60 days", Amount(buckets[2])),
				new KeyValuePair<string, string>("61 - 90 days", Amount(buckets[3])),
				new KeyValuePair<string, string>("Over 90 days", Amount(buckets[4])),
				new KeyValuePair<string, string>("Total", Amount(buckets.Sum())),
			};
		}
	}

	public class Payables : DashboardAgingPanel
	{
		public Payables() : base(eDashboardPanelType.PayableAging, "Payables Aging") { }

		protected override DataTable QueryOpenInvoices(Connection connection)
		{
			return Query(connection, "SELECT duedte, invbal FROM acpinv WHERE status BETWEEN 1 AND 3 AND invbal <> 0");
		}
	}

	public class Receivables : DashboardAgingPanel
	{
		public Receivables() : base(eDashboardPanelType.ReceivableAging, "Receivables Aging") { }

		// Job and service receivables together.
		protected override DataTable QueryOpenInvoices(Connection connection)
		{
			return Query(connection, "SELECT duedte, invbal FROM acrinv WHERE status BETWEEN 1 AND 3 AND invbal <> 0 "
				+ "UNION ALL SELECT duedte, invbal FROM srvinv WHERE status BETWEEN 1 AND 3 AND invbal <> 0");
		}
	}

	public class ReceivablesService : DashboardAgingPanel
	{
		public ReceivablesService() : base(eDashboardPanelType.ReceivableServiceAging, "Service Receivables Aging") { }

		protected override DataTable QueryOpenInvoices(Connection connection)
		{
			return Query(connection, "SELECT duedte, invbal FROM srvinv WHERE status BETWEEN 1 AND 3 AND invbal <> 0");
		}
	}

	public class JobReceivablesAging : DashboardAgingPanel
	{
		public JobReceivablesAging() : base(eDashboardPanelType.JobReceivablesAging, "Job Receivables Aging") { }

		protected override DataTable QueryOpenInvoices(Connection connection)
		{
			return Query(connection, "SELECT duedte, invbal FROM acrinv WHERE status BETWEEN 1 AND 3 AND invbal <> 0 AND jobnum > 0");
		}
	}

	/// <summary>
	/// The five figures an executive reviews first: cash in the cash accounts, what customers
	/// owe, what is owed to vendors, and the net of the three.
	/// </summary>
	public class CashPosition : DashboardListPanel
	{
		public CashPosition() : base(eDashboardPanelType.CashPosition, "Cash Position") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			decimal cash = ToDecimal(Query(connection, "SELECT SUM(endbal) FROM lgract WHERE acttyp = 1 AND inactv = 0").Rows[0][0]);
			decimal receivables = ToDecimal(Query(connection, "SELECT SUM(invbal) FROM acrinv WHERE status BETWEEN 1 AND 3").Rows[0][0]);
			decimal serviceReceivables = ToDecimal(Query(connection, "SELECT SUM(invbal) FROM srvinv WHERE status BETWEEN 1 AND 3").Rows[0][0]);
			decimal payables = ToDecimal(Query(connection, "SELECT SUM(invbal) FROM acpinv WHERE status BETWEEN 1 AND 3").Rows[0][0]);
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Cash", Amount(cash)),
				new KeyValuePair<string, string>("Receivables", Amount(receivables)),
				new KeyValuePair<string, string>("Service receivables", Amount(serviceReceivables)),
				new KeyValuePair<string, string>("Payables", Amount(payables)),
				new KeyValuePair<string, string>("Net position", Amount(cash + receivables + serviceReceivables - payables)),
			};
		}
	}

	/// <summary>
	/// The income statement of the current fiscal year to date, without other income and after
	/// tax expense: income (account types 11-12) less the expense types 13-17, as the income and
	/// expense panels read them.
	/// </summary>
	public class IncomeFromOperations : DashboardListPanel
	{
		public IncomeFromOperations() : base(eDashboardPanelType.IncomeFromOperations, "Income From Operations") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			int year = ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection);
			const string sql = "SELECT lgract.acttyp, SUM(lgrbal.balnce) FROM lgrbal INNER JOIN lgract ON lgrbal.lgract = lgract.recnum "
				+ "WHERE lgract.acttyp BETWEEN 11 AND 17 AND lgrbal.actprd > 0 AND lgrbal.postyr = @p0 GROUP BY lgract.acttyp";
			decimal income = 0, expense = 0;
			foreach (DataRow row in Query(connection, sql, year).Rows)
			{
				if (Convert.ToInt32(row[0]) <= 12) income += ToDecimal(row[1]);
				else expense += ToDecimal(row[1]);
			}
			// Income balances are credits, so they carry the opposite sign of the expenses.
			income = -income;
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Income", Amount(income)),
				new KeyValuePair<string, string>("Expenses", Amount(expense)),
				new KeyValuePair<string, string>("Income from operations", Amount(income - expense)),
			};
		}
	}

	/// <summary>
	/// Vendor discounts still to take on open invoices, due this week and next week (weeks end
	/// on Saturday).
	/// </summary>
	public class DiscountsAvailable : DashboardListPanel
	{
		public DiscountsAvailable() : base(eDashboardPanelType.DiscountsAvailable, "Discounts Available") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			DateTime endOfWeek = DateTime.Today.AddDays(DayOfWeek.Saturday - DateTime.Today.DayOfWeek);
			DateTime endOfNextWeek = endOfWeek.AddDays(7);
			const string sql = "SELECT duedte, dscavl - dsctkn FROM acpinv WHERE status BETWEEN 1 AND 3 AND dscavl > dsctkn AND duedte <= @p0";
			decimal thisWeek = 0, nextWeek = 0;
			foreach (DataRow row in Query(connection, sql, endOfNextWeek).Rows)
			{
				if (row[0] != DBNull.Value && Convert.ToDateTime(row[0]).Date <= endOfWeek) thisWeek += ToDecimal(row[1]);
				else nextWeek += ToDecimal(row[1]);
			}
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("This week", Amount(thisWeek)),
				new KeyValuePair<string, string>("Next week", Amount(nextWeek)),
				new KeyValuePair<string, string>("Total", Amount(thisWeek + nextWeek)),
			};
		}
	}

	/// <summary>
	/// Change orders not yet approved (1) or voided (5), by age: under or over 30 days.
	/// </summary>
	public class OutstandingChangeOrders : DashboardListPanel
	{
		public OutstandingChangeOrders() : base(eDashboardPanelType.OutstandingChangeOrders, "Outstanding Change Orders") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			const string sql = "SELECT chgdte, reqamt FROM prmchg WHERE status <> 1 AND status <> 5";
			int newCount = 0, oldCount = 0;
			decimal newAmount = 0, oldAmount = 0;
			foreach (DataRow row in Query(connection, sql).Rows)
			{
				bool isOld = row[0] != DBNull.Value && (DateTime.Today - Convert.ToDateTime(row[0]).Date).Days > 30;
				if (isOld) { oldCount++; oldAmount += ToDecimal(row[1]); }
				else { newCount++; newAmount += ToDecimal(row[1]); }
			}
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Less than 30 days (" + newCount.ToString() + ")", Amount(newAmount)),
				new KeyValuePair<string, string>("More than 30 days (" + oldCount.ToString() + ")", Amount(oldAmount)),
				new KeyValuePair<string, string>("Total (" + (newCount + oldCount).ToString() + ")", Amount(newAmount + oldAmount)),
			};
		}
	}

	/// <summary>
	/// The six customers with the largest contracts on their jobs.
	/// </summary>
	public class TopCustomersByContract : DashboardListPanel
	{
		public TopCustomersByContract() : base(eDashboardPanelType.TopCustomersByContract, "Top Customers by Contract") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			const string sql = "SELECT TOP 6 reccln.clnnme, SUM(actrec.cntrct) AS total FROM actrec INNER JOIN reccln ON actrec.clnnum = reccln.recnum "
				+ "GROUP BY reccln.recnum, reccln.clnnme HAVING SUM(actrec.cntrct) <> 0 ORDER BY total DESC";
			return Query(connection, sql).Rows.Cast<DataRow>()
				.Select(row => new KeyValuePair<string, string>(Convert.ToString(row[0]).Trim(), Amount(ToDecimal(row[1])))).ToList();
		}
	}

	/// <summary>
	/// The six customers who owe the most on job and service receivables together.
	/// </summary>
	public class TopCustomersByMoneyOwed : DashboardListPanel
	{
		public TopCustomersByMoneyOwed() : base(eDashboardPanelType.TopCustomersByMoneyOwed, "Top Customers by Money Owed") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			const string sql = "SELECT TOP 6 reccln.clnnme, SUM(owed.invbal) AS total FROM ("
				+ "SELECT actrec.clnnum AS clnnum, acrinv.invbal AS invbal FROM acrinv INNER JOIN actrec ON acrinv.jobnum = actrec.recnum WHERE acrinv.status BETWEEN 1 AND 3 "
				+ "UNION ALL SELECT clnnum, invbal FROM srvinv WHERE status BETWEEN 1 AND 3) owed "
				+ "INNER JOIN reccln ON owed.clnnum = reccln.recnum GROUP BY reccln.recnum, reccln.clnnme HAVING SUM(owed.invbal) > 0 ORDER BY total DESC";
			return Query(connection, sql).Rows.Cast<DataRow>()
				.Select(row => new KeyValuePair<string, string>(Convert.ToString(row[0]).Trim(), Amount(ToDecimal(row[1])))).ToList();
		}
	}

	/// <summary>
	/// The alert notices sent to this user's dashboard (the alerts table the alert programs
	/// write): how many are unread and the latest ones.
	/// </summary>
	public class MyAlerts : DashboardListPanel
	{
		public MyAlerts() : base(eDashboardPanelType.MyAlerts, "My Alerts") { }

		protected override List<KeyValuePair<string, string>> LoadRows(Connection connection)
		{
			DataTable alerts = Query(connection, "SELECT dscrpt, altdte, status FROM alerts WHERE usrnme = @p0 ORDER BY recnum DESC", GlobalConstants.CurUsr);
			int unread = alerts.Rows.Cast<DataRow>().Count(row => Convert.ToInt32(row[2]) == 0);
			List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Unread alerts", unread.ToString()),
			};
			foreach (DataRow row in alerts.Rows.Cast<DataRow>().Take(MaximumRows - 1))
			{
				string date = row[1] == DBNull.Value ? string.Empty : Convert.ToDateTime(row[1]).ToShortDateString();
				rows.Add(new KeyValuePair<string, string>(Convert.ToString(row[0]).Trim(), date));
			}
			return rows;
		}
	}
}
