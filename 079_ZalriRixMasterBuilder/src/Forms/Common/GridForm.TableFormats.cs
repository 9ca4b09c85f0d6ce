using System;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The table-specific work of the grid window: pick lists, tax district totals, payroll
	/// history codes and document history methods.
	/// </summary>
	internal partial class GridForm
	{
		private const string TotalTaxRateHeading = "Total Tax Rate";

		/// <summary>
		/// F8 (or the pop-up item) on a column whose field has a pick list: the records picked from
		/// the related table are put into the grid at the current row.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{
			if (!Grid1.Picklist || Grid1.NoEditFlag)
			{
				return;
			}
			MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
			MiddleMan.Dbs_Get_Prp_New(Text2.DataField, ref fieldProperties);
			if (fieldProperties.PckLst != 1 || string.IsNullOrEmpty(fieldProperties.RelFld))
			{
				return;
			}
			// As in the drill-down, the first six characters of the related field name its table.
			GlobalConstants.WndTbl = fieldProperties.RelFld.Substring(0, Math.Min(fieldProperties.RelFld.Length, 6));
			GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, Grid1.Col.ToString(), fieldProperties.RelFld, 0, Grid1.Col, 0m, Text2);
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
		}

		/// <summary>
		/// Tax districts: the rates of the five tax entities in columns 3 to 7 are added up for
		/// every row and shown in the Total Tax Rate column after the table's own columns.
		/// </summary>
		private void UpdateAllTaxDistrictsTotalTaxRate()
		{
			int totalColumn = -1;
			for (int col = 0; col < Grid1.Cols; col++)
			{
				if (Grid1.get_TextMatrix(0, col) == TotalTaxRateHeading)
				{
					totalColumn = col;
				}
			}
			bool redraw = Grid1.Redraw;
			Grid1.Redraw = false;
			if (totalColumn < 0)
			{
				Grid1.Cols = Grid1.Cols + 1;
				totalColumn = Grid1.Cols - 1;
				Grid1.set_TextMatrix(0, totalColumn, TotalTaxRateHeading);
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int lastRow = GridManager.Fnd_Lst(Grid1);
				for (int row = 1; row < Grid1.Rows; row++)
				{
					if (row > lastRow)
					{
						Grid1.set_TextMatrix(row, totalColumn, string.Empty);
						continue;
					}
					decimal totalRate = MiddleMan.CalculateTaxDistrictTotalTaxRate(connection,
						(int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 3)),
						(int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 4)),
						(int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 5)),
						(int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6)),
						(int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 7)));
					Grid1.set_TextMatrix(row, totalColumn, MBString.Str_Fmt_Num(totalRate, 4));
				}
			}
			Grid1.Redraw = redraw;
		}

		/// <summary>
		/// Pay history (emppay: 2 rate type, 3 original, 4 change, 5 percent, 6 new amount): the
		/// edited value of the selected rows drives the others, as the employee screen works them
		/// out when it saves a change (change = new - original, percent = 100 * change /
		/// original, 0 when there is no original amount).
		/// </summary>
		private void CalculateEmployeePayHistoryRow(bool originalChanged, bool changeChanged, bool percentChanged, bool newChanged)
		{
			int firstRow = Grid1.Row;
			int lastRow = Grid1.RowSel;
			if (firstRow > lastRow)
			{
				NumberUtilities.MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
			}
			for (int row = firstRow; row <= lastRow; row++)
			{
				decimal originalAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 3));
				decimal changeAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 4));
				decimal percentChange = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 5));
				decimal newAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6));
				if (originalChanged || changeChanged)
				{
					newAmount = originalAmount + changeAmount;
				}
				else if (percentChanged)
				{
					changeAmount = Math.Round(originalAmount * percentChange / 100, 2);
					newAmount = originalAmount + changeAmount;
				}
				else if (newChanged)
				{
					changeAmount = newAmount - originalAmount;
				}
				if (!percentChanged)
				{
					percentChange = originalAmount > 0 ? 100 * (changeAmount / originalAmount) : 0;
				}
				Grid1.set_TextMatrix(row, 4, MBString.Str_Fmt_Num(changeAmount, 2));
				Grid1.set_TextMatrix(row, 5, MBString.Str_Fmt_Num(percentChange, 2));
				Grid1.set_TextMatrix(row, 6, MBString.Str_Fmt_Num(newAmount, 2));
			}
		}

		/// <summary>
		/// Pay history: each rate type code in column 2 is shown with its label, as on entry.
		/// </summary>
		private void FormatEmployeePayHistory()
		{
			for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
			{
				string payTypeText = string.Empty;
				switch ((int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 2)))
				{
					case 1:
						payTypeText = "1 - Regular";
						break;
					case 2:
						payTypeText = "2 - Salary";
						break;
					case 3:
						payTypeText = "3 - Commission%";
						break;
				}
				Grid1.set_TextMatrix(row, 2, payTypeText);
			}
		}

		/// <summary>
		/// Hire history: the status codes are labelled the same way as when they are edited.
		/// </summary>
		private void FormatEmployeeHiringHistory()
		{
			SetHireStatus();
		}

		/// <summary>
		/// Direct deposit distribution of a payroll record: account and rate type codes get the
		/// labels of the employee screen's direct deposit lists.
		/// </summary>
		private void FormatDirectDepositNetPay()
		{
			int accountTypeColumn = FindFieldColumn("ddpnet.acttyp");
			int rateTypeColumn = FindFieldColumn("ddpnet.rtetyp");
			bool canada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
			for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
			{
				if (accountTypeColumn > 0)
				{
					switch ((int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, accountTypeColumn)))
					{
						case 1:
							Grid1.set_TextMatrix(row, accountTypeColumn, canada ? "1 - Chequing" : "1 - Checking");
							break;
						case 2:
							Grid1.set_TextMatrix(row, accountTypeColumn, "2 - Savings");
							break;
					}
				}
				if (rateTypeColumn > 0)
				{
					switch ((int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, rateTypeColumn)))
					{
						case 1:
							Grid1.set_TextMatrix(row, rateTypeColumn, "1 - Dollar amount");
							break;
						case 2:
							Grid1.set_TextMatrix(row, rateTypeColumn, "2 - Percent of net pay");
							break;
						case 3:
							Grid1.set_TextMatrix(row, rateTypeColumn, canada ? "3 - Remainder of cheque" : "3 - Remainder of check");
							break;
					}
				}
			}
		}

		/// <summary>
		/// Document sent history read by query (srvhst, acrhst, clndoc, jobdoc, vnddoc): the
		/// method code is shown as the screens that list these rows show it, 1 Email, 2 Print.
		/// </summary>
		private void FormatDocumentHistory()
		{
			int methodColumn = FindFieldColumn(TblNme.ToLower() + ".method");
			switch (TblNme.ToUpper())
			{
				case "SRVHST":
				case "ACRHST":
				case "CLNDOC":
				case "JOBDOC":
				case "VNDDOC":
					break;
				default:
					return;
			}
			if (methodColumn <= 0)
			{
				return;
			}
			for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
			{
				switch ((int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, methodColumn)))
				{
					case 1:
						Grid1.set_TextMatrix(row, methodColumn, "Email");
						break;
					case 2:
						Grid1.set_TextMatrix(row, methodColumn, "Print");
						break;
				}
			}
		}

		/// <summary>
		/// ACA work status code (acaemp.wrksts) as the employee screen lists it.
		/// </summary>
		private static string GetWorkStatus(int workStatusCode)
		{
			switch (workStatusCode)
			{
				case 1:
					return "Full Time";
				case 2:
					return "Part Time";
				case 3:
					return "Seasonal";
				case 4:
					return "Exempt";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Grid column of a field of the query (column 0 is the row column), or -1.
		/// </summary>
		private int FindFieldColumn(string fieldName)
		{
			string[] fields = FldStr.Split(',');
			for (int i = 0; i < fields.Length; i++)
			{
				if (fields[i].Trim().Equals(fieldName, StringComparison.OrdinalIgnoreCase))
				{
					return i + 1;
				}
			}
			return -1;
		}
	}
}
