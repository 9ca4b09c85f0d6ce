using System;
using System.Collections.Generic;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Data
{
	// The check 9-5 runs on a takeoff template before it is assigned to a job; kept beside the
	// takeoff pieces it works on.
	internal partial class DBFunctions
	{
		/// <summary>
		/// Every code a template's lines use that the company does not hold (assembly, part,
		/// vendor, cost code, cost type, task, inventory location, and the tax district in the
		/// Premium edition) and every quantity or price that is not a number, keyed by bid item,
		/// phase and line as TakeoffGrid.GenerateRowKey gives them.
		/// </summary>
		internal static SortedDictionary<Tuple<decimal, decimal, decimal>, List<InvalidData>> ValidateEstimateTemplateDataGrid(TakeoffGrid grid)
		{
			var invalid = new SortedDictionary<Tuple<decimal, decimal, decimal>, List<InvalidData>>();
			var checks = new List<Tuple<int, string, string>>
			{
				Tuple.Create(3, "assemb", "Assembly"),
				Tuple.Create(5, "tkfprt", "Part"),
				Tuple.Create(22, "actpay", "Vendor"),
				Tuple.Create(23, "cstcde", "Cost code"),
				Tuple.Create(24, "csttyp", "Cost type"),
				Tuple.Create(25, "schtsk", "Task"),
				Tuple.Create(26, "invloc", "Inventory location")
			};
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Premium)
			{
				checks.Add(Tuple.Create(15, "taxdst", "Tax district"));
			}
			var found = new Dictionary<string, bool>();

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				for (int row = 1; row < grid.Rows; row++)
				{
					if (grid.IsBlankRow(row))
					{
						continue;
					}
					var problems = new List<InvalidData>();
					foreach (var check in checks)
					{
						decimal code = MBString.Str_Num_Val(grid.get_TextMatrix(row, check.Item1));
						if (code == 0)
						{
							continue;
						}
						string key = check.Item2 + "\t" + code.ToString();
						bool exists;
						if (!found.TryGetValue(key, out exists))
						{
							exists = MiddleMan.RecordExists(connection, check.Item2, code.ToString(), "recnum");
							found.Add(key, exists);
						}
						if (!exists)
						{
							problems.Add(new InvalidData(check.Item2, code.ToString(), check.Item3, " was not found.", row, check.Item1));
						}
					}
					foreach (var number in new[] { Tuple.Create(9, "Quantity"), Tuple.Create(10, "Price") })
					{
						string text = grid.get_TextMatrix(row, number.Item1).Replace(",", string.Empty).Trim();
						decimal parsed;
						if (text.Length > 0 && !decimal.TryParse(text, out parsed))
						{
							problems.Add(new InvalidData(number.Item2.ToLower(), text, number.Item2, " is not a valid number.", row, number.Item1));
						}
					}
					if (problems.Count > 0)
					{
						invalid[grid.GenerateRowKey(row)] = problems;
					}
				}
			}
			return invalid;
		}
	}
}
