using System.IO;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Posting
{
	/// <summary>
	/// The ledger services the screens call without a connection of their own: each opens one to
	/// the open company and hands the work to the ledger business logic.
	/// </summary>
	internal partial class LedgerProcessor
	{
		/// <summary>The inventory valuation method of the ledger setup (lgrset.invmth).</summary>
		public static int Lgr_Inv_Method()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return BusinessLogic.GL.Lgr_Inv_Method(connection);
			}
		}

		/// <summary>The inventory valuation method; the inventory offset account comes back through offsetAccount.</summary>
		public static int Lgr_Inv_Method(ref string offsetAccount)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return BusinessLogic.GL.Lgr_Inv_Method(connection, ref offsetAccount);
			}
		}

		/// <summary>
		/// The repair pass of the ledger audit: stored balances that differ from the posted
		/// transactions are written back.
		/// </summary>
		public static int Lgr_Aud_Bks(ref Control label1, ref Control label2)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return BusinessLogic.Ledger.Lgr_Aud_Bks(connection, ref label1, ref label2, true);
			}
		}

		/// <summary>
		/// The audit pass: returns the number of problems found. With makeLogFile the report of
		/// them stays and its path comes back in logFile; without it the report is removed.
		/// </summary>
		public static int Lgr_Aud_Bks(ref Control label1, ref Control label2, bool makeLogFile, out string logFile)
		{
			int errors;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				errors = BusinessLogic.Ledger.Lgr_Aud_Bks(connection, ref label1, ref label2, false, out logFile);
			}
			if (!makeLogFile && !string.IsNullOrEmpty(logFile))
			{
				if (File.Exists(logFile))
				{
					File.Delete(logFile);
				}
				logFile = string.Empty;
			}
			return errors;
		}

		/// <summary>
		/// Deletes the job and everything recorded against it, attachments included, in one
		/// transaction. The drop manager is cleared afterwards, since what it listed is gone.
		/// </summary>
		public static bool Del_Job(decimal jobNumber, DropManager dropManager)
		{
			bool deleted;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				deleted = BusinessLogic.Ledger.Del_Job(transaction, jobNumber, false);
				transaction.Commit();
			}
			if (dropManager != null)
			{
				dropManager.ClearAll();
			}
			return deleted;
		}

		/// <summary>True when the job has a balance or any activity in a WIP account.</summary>
		public static bool Job_Has_WIP_Balance(decimal jobNumber)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginNoopTransaction())
			{
				return BusinessLogic.GL.Job_Has_WIP_BalanceOrActivity(transaction, jobNumber);
			}
		}
	}
}
