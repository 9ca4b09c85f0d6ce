using System.Collections.Generic;
using System.Data;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Data
{
	internal partial class DBFunctions
	{
		/// <summary>
		/// Rewrites the encryptable fields (employee and bank account numbers ...) of every record in
		/// the mode MiddleMan.SetEncryption has just set: encrypted when it is on, plain when it is
		/// off. Fields that are always encrypted stay as they are. Values of 24 characters or more
		/// are the encrypted ones, as the reads of MiddleMan take them.
		/// </summary>
		public static void DoFieldEncryption(Transaction transaction, ProgressIndicator progressIndicator)
		{
			bool encrypt = MiddleMan.GetEncryption();
			List<StaticColumnInfo> columns = new List<StaticColumnInfo>();
			foreach (StaticColumnInfo column in MiddleMan.columnProps.Values)
			{
				if (column.IsEncryptable && !column.IsAlwaysEncrypted)
				{
					columns.Add(column);
				}
			}
			progressIndicator.TotalRecordCount = columns.Count;
			if (!progressIndicator.Visible)
			{
				progressIndicator.Show();
			}
			int done = 0;
			foreach (StaticColumnInfo column in columns)
			{
				progressIndicator.RefreshProgress(done++, column.TableName + "." + column.ColumnName);
				string table = "[" + column.TableName.Replace("]", "]]") + "]";
				string field = "[" + column.ColumnName.Replace("]", "]]") + "]";
				DataTable rows;
				using (Command command = transaction.CreateCommand())
				{
					rows = command.FillTable("SELECT [_idnum], " + field + " FROM " + table + " WHERE LEN(" + field + ") > 0");
				}
				foreach (DataRow row in rows.Rows)
				{
					string value = row[1].ToString();
					string newValue = value;
					if (encrypt && value.Length < 24)
					{
						newValue = MBString.omEncryptEx(value);
					}
					else if (!encrypt && value.Length >= 24)
					{
						newValue = MBString.omDecryptEx(value, column.TableName, column.ColumnName);
					}
					if (newValue == value)
					{
						continue;
					}
					using (Command command = transaction.CreateCommand())
					{
						command.SetParameter("value", newValue);
						command.SetParameter("idnum", row[0]);
						command.ExecuteNonQuery("UPDATE " + table + " SET " + field + " = @value WHERE [_idnum] = @idnum");
					}
				}
			}
			progressIndicator.RefreshProgress(done, string.Empty);
		}
	}
}
