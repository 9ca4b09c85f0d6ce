using NorveTor.SQL;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Data
{
	/// <summary>
	/// Lookups the windows make in the older form, with a data path first (GlobalConstants.DtaPth).
	/// They work on the open company database.
	/// </summary>
	internal partial class DBFunctions
	{
		/// <summary>
		/// The highest record number in the table (inactive records too); LstRcd gets the same
		/// number. TagNme names the number field, or the table's record-number field when empty.
		/// </summary>
		public static decimal Dbs_Lst_Rcd(string PthNme, string TblNme, string TagNme, ref int LstRcd)
		{
			string fieldName = TagNme;
			if (fieldName.Length == 0)
			{
				foreach (var field in MiddleMan.fieldProps.Values)
				{
					if (field.FldNum == 0 && field.TblNme == TblNme.ToLower())
					{
						fieldName = field.FldNme;
						break;
					}
				}
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				object value = command.ExecuteScalar("SELECT MAX([" + fieldName.Replace("]", "]]") + "]) FROM [" + TblNme.ToLower().Replace("]", "]]") + "]");
				decimal last = value == null || value is System.DBNull ? 0 : System.Convert.ToDecimal(value);
				LstRcd = (int)last;
				return last;
			}
		}

		/// <summary>
		/// The number of the record whose description holds SchStr (inactive records too).
		/// </summary>
		public static decimal Dbs_Fnd_Nme(string PthNme, string TblNme, string SchStr)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return Dbs_Fnd_Nme(connection, TblNme, SchStr, false);
			}
		}

		/// <summary>
		/// The description of the record whose number is SchStr.
		/// </summary>
		public static string Dbs_Red_Dsc(string PthNme, string TblNme, string SchStr)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return Dbs_Red_Dsc(connection, TblNme, SchStr);
			}
		}
	}
}
