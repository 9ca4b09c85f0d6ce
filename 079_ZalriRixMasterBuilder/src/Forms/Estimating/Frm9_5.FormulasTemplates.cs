using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Takeoffs;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the calculation's helpers (formula variables, TLU, minimum quantities), row
	// tags, template files and quantities received from the on-screen takeoff program.
	internal partial class Frm9_5 : VbxForm
	{
		/// <summary>
		/// Recalculates the takeoff: the lines (as CalcTemplate does for a template), the totals
		/// and the summary. False when a check stopped it.
		/// </summary>
		internal bool Clc_Tkf(bool saveGrid = true)
		{
			if (!CalcTemplate(saveGrid))
			{
				this.Cursor = Cursors.Default;
				return false;
			}
			Clc_Smry();
			this.Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// True when a line formula uses the takeoff labor units variable TLU.
		/// </summary>
		private bool FormulaContainsTLU()
		{
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				foreach (string name in FormulaNames(Grid_Data.get_TextMatrix(row, 12)))
				{
					if (name == "TLU")
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The names in an expression: runs of letters, digits and underscores that begin with a
		/// letter, upper-cased.
		/// </summary>
		private static List<string> FormulaNames(string expression)
		{
			List<string> names = new List<string>();
			int i = 0;
			string text = (expression ?? string.Empty).ToUpper();
			while (i < text.Length)
			{
				if (char.IsLetter(text[i]))
				{
					int start = i;
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
					{
						i++;
					}
					names.Add(text.Substring(start, i - start));
				}
				else if (char.IsDigit(text[i]) || text[i] == '.')
				{
					// A number, with an exponent such as 1E3, is not a name.
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.'))
					{
						i++;
					}
				}
				else
				{
					i++;
				}
			}
			return names;
		}

		/// <summary>
		/// Puts the values of the variables into an expression for Evaluate. Names with no value
		/// become 0 and are returned, tab-separated, for the undeclared variables report.
		/// </summary>
		private string ReplaceVariables(ref string token, ref Dictionary<string, double> formulaVars, string test)
		{
			StringBuilder result = new StringBuilder();
			List<string> missing = new List<string>();
			string text = token.ToUpper();
			int i = 0;
			while (i < text.Length)
			{
				if (char.IsLetter(text[i]))
				{
					int start = i;
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
					{
						i++;
					}
					string name = text.Substring(start, i - start);
					double value;
					if (formulaVars.TryGetValue(name, out value))
					{
						result.Append(value.ToString("R", CultureInfo.InvariantCulture));
					}
					else
					{
						if (!missing.Contains(name))
						{
							missing.Add(name);
						}
						result.Append("0");
					}
				}
				else if (char.IsDigit(text[i]) || text[i] == '.')
				{
					int start = i;
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.'))
					{
						i++;
					}
					result.Append(text, start, i - start);
				}
				else
				{
					result.Append(text[i]);
					i++;
				}
			}
			token = result.ToString();
			return string.Join("\t", missing.ToArray());
		}

		/// <summary>
		/// Records each undeclared name in a formula result against the line's bid item, phase
		/// and grid row.
		/// </summary>
		private void ProcessInvalidVariables(ref List<TakeoffError> errorList, string test, int y, decimal item, decimal phase)
		{
			foreach (string entry in (test ?? string.Empty).Split('\t'))
			{
				string name = entry.Trim().ToUpper();
				if (name.Length == 0 || name == "~" || !char.IsLetter(name[0]))
				{
					continue;
				}
				int row = Get_Grid_Row(y);
				TakeoffError known = errorList.Find(e => e.varName == name);
				if (known == null)
				{
					errorList.Add(new TakeoffError(name, row, item, phase));
				}
				else
				{
					known.AddLocation(row, item, phase);
				}
			}
		}

		/// <summary>
		/// One line a place an undeclared name is used: name, bid item, phase, row.
		/// </summary>
		private List<string> CreateErrorList(List<TakeoffError> errorList)
		{
			List<string> lines = new List<string>();
			foreach (TakeoffError error in errorList)
			{
				foreach (string location in error.locations)
				{
					lines.Add(error.varName + "\t" + location);
				}
			}
			return lines;
		}

		/// <summary>
		/// Raises each part's quantity to its minimum order and package quantity, by phase
		/// (Minimum Quantities by Phase) or over the whole takeoff; the extra goes on the part's
		/// last line.
		/// </summary>
		private void Min_Qty_Prt(Connection connection)
		{
			Apply_Min_Qty(connection, row => (Mnu_MinQtyPhs.Checked ? MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)).ToString() : string.Empty));
		}

		/// <summary>
		/// As Min_Qty_Prt, with the parts of each task taken together.
		/// </summary>
		private void Min_Qty_Task(Connection connection)
		{
			Apply_Min_Qty(connection, row => MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 25)).ToString());
		}

		private void Apply_Min_Qty(Connection connection, Func<int, string> groupOf)
		{
			Dictionary<string, decimal> totals = new Dictionary<string, decimal>();
			Dictionary<string, int> lastRows = new Dictionary<string, int>();
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				decimal part = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 5));
				if (part <= 0)
				{
					continue;
				}
				string key = groupOf(row) + "\t" + part.ToString();
				decimal quantity;
				totals.TryGetValue(key, out quantity);
				totals[key] = quantity + MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 13));
				lastRows[key] = row;
			}
			foreach (KeyValuePair<string, decimal> total in totals)
			{
				string part = total.Key.Substring(total.Key.IndexOf('\t') + 1);
				string limits = MiddleMan.GetField(connection, "tkfprt", "minord,pkgqty", part, "recnum");
				decimal minimum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref limits, "\t"));
				decimal package = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref limits, "\t"));
				decimal needed = Math.Max(total.Value, minimum);
				if (package > 0)
				{
					needed = Math.Ceiling(needed / package) * package;
				}
				if (needed > total.Value && total.Value > 0)
				{
					int row = lastRows[total.Key];
					decimal extQty = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 13)) + needed - total.Value;
					Grid_Data.set_TextMatrix(row, 13, MBString.Str_Fmt_Num(extQty, 4));
					Recalc_Line(row);
				}
			}
		}

		/// <summary>
		/// Cost, overhead, profit and extended price of a line from its extended quantity, price,
		/// tax and rates, as CalcTemplate works them.
		/// </summary>
		private void Recalc_Line(int row)
		{
			decimal cost = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 13)) * MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 10));
			decimal tax = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 16));
			decimal overhead = (cost + tax) * MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 17)) / 100m;
			decimal profit = (cost + tax + overhead) * MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 19)) / 100m;
			Grid_Data.set_TextMatrix(row, 14, MBString.Str_Fmt_Num(cost, 0));
			Grid_Data.set_TextMatrix(row, 18, MBString.Str_Fmt_Num(overhead, 0));
			Grid_Data.set_TextMatrix(row, 20, MBString.Str_Fmt_Num(profit, 0));
			Grid_Data.set_TextMatrix(row, 21, MBString.Str_Fmt_Num(cost + tax + overhead + profit, 0));
		}

		/// <summary>
		/// Marks the description of the Grid6 lines that carry a row tag.
		/// </summary>
		private void UpdateGridRowTagIndicators()
		{
			int lastRow = Grid6.Rows - 1;
			for (int row = 1; row <= lastRow; row++)
			{
				Grid6.SetColor(row, 4, System.Drawing.SystemColors.Window);
			}
			foreach (TaggedRow tag in taggedRows)
			{
				if (!tag.IsDeleted && tag.IsGridMatch(LstItm, LstPhs) && tag.VisibleGridRowNum >= 1 && tag.VisibleGridRowNum <= lastRow)
				{
					Grid6.SetColor(tag.VisibleGridRowNum, 4, System.Drawing.Color.LightGoldenrodYellow);
				}
			}
		}

		/// <summary>
		/// Moves the row tags of the shown bid item and phase below a row that lines were inserted
		/// above (inserted) or deleted at; a tag on a deleted line is dropped.
		/// </summary>
		private void UpdateRowTagsAfterGridMod(int row, int count, bool inserted)
		{
			foreach (TaggedRow tag in taggedRows)
			{
				if (tag.IsDeleted || !tag.IsGridMatch(LstItm, LstPhs) || tag.VisibleGridRowNum < row)
				{
					continue;
				}
				if (inserted)
				{
					tag.IncrementVisibleRowNumber(Math.Abs(count));
				}
				else if (tag.VisibleGridRowNum < row + Math.Abs(count))
				{
					tag.IsDeleted = true;
				}
				else
				{
					for (int i = 0; i < Math.Abs(count); i++)
					{
						tag.DecrementVisibleRowNumber();
					}
				}
			}
		}

		/// <summary>
		/// The template's lines grouped by bid item, as ExportTemplateLines writes them.
		/// </summary>
		private void UpdateTemplateGrids()
		{
			templateGrids = new List<TemplateGrid>();
			TemplateGrid current = null;
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (Grid_Data.IsBlankRow(row))
				{
					continue;
				}
				string[] cells;
				Grid_Data.GetRow(row, out cells);
				string[] copy = (string[])cells.Clone();
				if (current == null || current.BidID != copy[1])
				{
					current = templateGrids.Find(g => g.BidID == copy[1]);
					if (current == null)
					{
						current = new TemplateGrid(copy[1]);
						templateGrids.Add(current);
					}
				}
				current.AddRow(copy);
			}
		}

		/// <summary>
		/// Asks for a template name; an existing template is replaced only when the user agrees.
		/// Empty when cancelled.
		/// </summary>
		private string SaveAsTemplate()
		{
			string name = Interaction.InputBox("Template name:", "Save Takeoff Template", templateName);
			name = (name ?? string.Empty).Trim();
			foreach (char bad in System.IO.Path.GetInvalidFileNameChars())
			{
				name = name.Replace(bad.ToString(), string.Empty);
			}
			if (name.Length == 0)
			{
				return string.Empty;
			}
			string path = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.CompanyTakeoffTemplatesFolder, name + ".template");
			if (System.IO.File.Exists(path) && name != templateName &&
				MBMessageBox.mbMsgBox("A template named '" + name + "' already exists.\n\nDo you want to replace it?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
			{
				return string.Empty;
			}
			return name;
		}

		/// <summary>
		/// Reads a template file written by CreateTemplateExportFile into the form as a template.
		/// </summary>
		internal void LoadTemplate(string name)
		{
			string path = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.CompanyTakeoffTemplatesFolder, name + ".template");
			List<string> lines = FileIO.ReadData(path);
			KillTemplateData();
			IsTemplate = true;
			templateName = name;
			isNewTemplate = false;
			ReconfigureForm();

			FrmLod = -1;
			PopulateComboDefaults();
			GridManager.Grd_Ers(Grid1, 1, Grid1.Rows - 1, 1, Grid1.Cols - 1, true);
			taggedRows.Clear();
			string section = string.Empty;
			int variableRow = 0;
			int rateLine = 0;
			for (int i = 1; i < lines.Count; i++)
			{
				string line = lines[i];
				if (line.StartsWith("*** ") && line.EndsWith(" ***"))
				{
					section = line;
					continue;
				}
				switch (section)
				{
					case "*** Bid Items ***":
						templateItems.Add(new TemplateBidItem(line));
						break;
					case "*** Job Phases ***":
						templatePhases.Add(new TemplatePhase(line));
						break;
					case "*** Global Variables ***":
						variableRow++;
						if (variableRow >= Grid1.Rows)
						{
							Grid1.Rows = variableRow + 1;
						}
						string[] values = line.Split('\t');
						for (int col = 1; col < Grid1.Cols - 1 && col <= values.Length; col++)
						{
							Grid1.set_TextMatrix(variableRow, col, values[col - 1]);
						}
						break;
					case "*** Takeoff Lines ***":
						if (line.Trim().Length > 0)
						{
							Grid_Data.AddTemplateRow(line.Split('\t'));
						}
						break;
					case "*** Summary ***":
						PopulateSummaryData(line);
						break;
					case "*** Notes ***":
						Text1[3].Text = line.Replace("|", GlobalConstants.CrtLnf);
						break;
					case "*** OverheadProfit ***":
						string[] rates = line.Split('\t');
						string[] target = rateLine == 0 ? templateOverheadRates : templateProfitRates;
						for (int r = 1; r < target.Length && r - 1 < rates.Length; r++)
						{
							target[r] = rates[r - 1];
						}
						rateLine++;
						break;
					case "*** ExternallySourcedQuantities ***":
						string[] tag = line.Split('\t');
						if (tag.Length >= 4)
						{
							taggedRows.Add(new TaggedRow((int)MBString.Str_Num_Val(tag[2]), MBString.Str_Num_Val(tag[0]), MBString.Str_Num_Val(tag[1]), string.Empty, string.Empty, tag[3]));
						}
						break;
				}
			}

			foreach (TemplateBidItem item in templateItems)
			{
				if (item.Active)
				{
					for (int i = 1; i <= 4; i++)
					{
						ptotkfcomb[i].Items.Add(item.Item + " - " + item.Name);
					}
				}
			}
			foreach (TemplatePhase phase in templatePhases)
			{
				for (int i = 5; i <= 8; i++)
				{
					ptotkfcomb[i].Items.Add(phase.Number + " - " + phase.Description);
				}
			}
			SetComboSelectionDefaults();
			FrmLod = 0;
			UpdateGridPointers();
			Red_Grd(GetBidItemPointer(0));
			UpdateGridRowTagIndicators();
			Grd_Gtl();
			Clc_Smry();
			DisplayImportantNote(string.Empty);
			Changes = 0;
		}

		/// <summary>
		/// Starts an empty template.
		/// </summary>
		internal void NewTemplate()
		{
			KillTemplateData();
			IsTemplate = true;
			isNewTemplate = true;
			templateItems.Add(new TemplateBidItem(0));
			templatePhases.Add(new TemplatePhase(0));
			ReconfigureForm();
			FrmLod = -1;
			PopulateComboDefaults();
			ptotkfcomb[1].Items.Add("0 - None");
			ptotkfcomb[5].Items.Add("0 - None");
			SetComboSelectionDefaults();
			FrmLod = 0;
			Red_Grd(GetBidItemPointer(0));
			Changes = 0;
		}

		/// <summary>
		/// Puts the quantity received from the takeoff program on the current line of Grid6,
		/// with its name and unit when the line has none, and tags the line with the record's id
		/// so the quantity can be refreshed later.
		/// </summary>
		private void eTakeoffPaste()
		{
			if (IsEditLocked || (Text1[0].Enabled && !IsTemplate))
			{
				return;
			}
			if (SSTab1.SelectedIndex != 1)
			{
				SSTab1.SelectedIndex = 1;
			}
			int row = Math.Max(1, Grid6.Row);
			while (row >= Grid6.Rows - 1)
			{
				Grid6.Rows = Grid6.Rows + 1;
			}
			if (Grid6.get_TextMatrix(row, 4).Length == 0)
			{
				Grid6.set_TextMatrix(row, 4, etkoObj.NameGet());
			}
			if (Grid6.get_TextMatrix(row, 5).Length == 0)
			{
				Grid6.set_TextMatrix(row, 5, etkoObj.UnitGet());
			}
			Grid6.set_TextMatrix(row, 7, MBString.Str_Fmt_Num((decimal)etkoObj.DfltQtyGet(), 4));
			string guid = etkoObj.GuidGet();
			if (guid.Length > 0)
			{
				TaggedRow existing = taggedRows.Find(t => !t.IsDeleted && t.IsFullMatch(LstItm, LstPhs, row));
				if (existing != null)
				{
					existing.ExternalSourceGUID = guid;
				}
				else
				{
					taggedRows.Add(new TaggedRow(row, LstItm, LstPhs, Grid6.get_TextMatrix(row, 4), etkoObj.NameGet(), guid));
				}
				SetExternalUpdateMenuOptionsVisible(true);
			}
			Grid6.Row = row + 1;
			Changes = -1;
			UpdateGridRowTagIndicators();
			Dsp_Ttl();
		}

		/// <summary>
		/// Pastes each record found by a multiple drop, one line each.
		/// </summary>
		private void eTakeoffPasteMulti(short found)
		{
			if (found <= 0)
			{
				MBMessageBox.mbMsgBox("None of the dropped takeoff items could be read.");
				return;
			}
			for (int i = 0; i < etkoObj.RecordCount(); i++)
			{
				etkoObj.SelectRecord(i);
				eTakeoffPaste();
			}
		}
	}
}
