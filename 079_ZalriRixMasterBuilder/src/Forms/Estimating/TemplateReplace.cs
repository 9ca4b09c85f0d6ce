using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// 9-5's Search and Replace for a template: as Replace, with the values to replace taken from
	/// the template's lines instead of a job's stored takeoff lines.
	/// </summary>
	public class TemplateReplace : Replace
	{
		private readonly TakeoffGrid templateLines;

		public TemplateReplace(ref TakeoffGrid grid)
			: base(string.Empty)
		{
			templateLines = grid;
		}

		/// <summary>
		/// Lists each code the template's lines use once, as "code - name".
		/// </summary>
		protected override void PopulateOriginalData(string field, string nameTable, string nameField)
		{
			cmbOriginal.Items.Clear();
			int column;
			switch (field)
			{
				case "cstcde":
					column = 23;
					break;
				case "prmvnd":
					column = 22;
					break;
				case "tsknum":
					column = 25;
					break;
				default:
					column = 26;
					break;
			}
			List<decimal> seen = new List<decimal>();
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				for (int row = 1; row < templateLines.Rows; row++)
				{
					decimal code = MBString.Str_Num_Val(templateLines.get_TextMatrix(row, column));
					if (code == 0 || seen.Contains(code))
					{
						continue;
					}
					seen.Add(code);
					cmbOriginal.Items.Add(code.ToString() + " - " + MiddleMan.GetField(conn, nameTable, nameField, code.ToString(), "recnum"));
				}
			}
		}
	}
}
