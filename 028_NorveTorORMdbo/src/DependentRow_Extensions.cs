namespace NorveTor.ORM.dbo
{
	/// <summary>
	/// Dependent rows read through the database itself, on a connection and transaction of their own.
	/// </summary>
	public static class DependentRow_Extensions
	{
		/// <summary>
		/// The rows that depend on the row idnum of tableName, with their data; empty when the table
		/// has no dependent-rows procedure.
		/// </summary>
		public static DependentRow.PrimaryKeyContainer GetDependentRows(this global::NorveTor.SQL.Database database, string tableName, global::System.Guid idnum)
		{
			using (var connection = database.CreateConnection())
			using (var transaction = connection.BeginTransaction())
			{
				DependentRow.PrimaryKeyContainer dependentRows = DependentRow.Select_SortedDictionary(transaction, tableName, idnum);
				transaction.Commit();
				return dependentRows;
			}
		}
	}
}
