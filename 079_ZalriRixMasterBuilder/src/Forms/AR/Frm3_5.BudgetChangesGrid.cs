/*
 * Builds a phase-grouped budget grid that sets original amounts beside approved changes, then
 * hands it to a shared grid form for display. The method first decides from the data which
 * optional cost columns to show and builds a '|'-separated column format. It then writes
 * tab-separated detail rows, a subtotal row for each phase and, when there is more than one phase,
 * a grand total row. Header, detail, subtotal and total rows all test the same column flags, so
 * they must stay in step or cells will sit under the wrong captions. The result travels through
 * static fields on GlobalConstants, which are filled before the grid form is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.ComponentCommon;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SMBCO.Subroutines;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_5 : VbxForm
	{
		/// <summary>
		/// The connection is used only to read the user-defined cost type names. An empty list
		/// still produces the header and an empty grid, because the name query and the dialog setup
		/// run regardless.
		/// </summary>
		private void DisplayBudgetWithChanges(Connection connection, List<BudgetWithChanges> budgetWithChanges)
		{
			// A category's column pair is shown when its base amount or its changed amount is
			// nonzero on at least one line. For example, if a single line has UserDefType6Changed
			// = 5, both UserDefType6 columns appear for every row, and every other row shows its
			// own values there.
			bool hasUserDef6 = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType6 != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef7 = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType7 != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef8 = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType8 != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef9 = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType9 != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef6Changes = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType6Changed != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef7Changes = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType7Changed != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef8Changes = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType8Changed != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasUserDef9Changes = budgetWithChanges.Where<BudgetWithChanges>(x => x.UserDefType9Changed != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasEquipment = budgetWithChanges.Where<BudgetWithChanges>(x => x.Equipment != decimal.Zero).Count<BudgetWithChanges>() > 0;
			bool hasEquipmentChanges = budgetWithChanges.Where<BudgetWithChanges>(x => x.EquipmentChanged != decimal.Zero).Count<BudgetWithChanges>() > 0;
			// Only the spelling of the labor captions depends on the edition; the set of columns
			// is the same.
			bool isCanadianEdition = GateKeeper.GetProductEdition() == ProductEdition.Canada;
			string laborLabel;
			if (isCanadianEdition)
			{
				laborLabel = "Labour";
			}
			else
			{
				laborLabel = "Labor";
			}
			GlobalConstants.DlgTxt = "";
			GlobalConstants.DlgTtl = "Budget With Approved Changes";
			GlobalConstants.DlgEdt = 0;
			// Each header cell is a '<' or '>' marker followed by its caption, and cells are
			// separated by '|'. The labor pair is spliced in with the edition-specific label,
			// giving for example '|>Labour |>Labour Changes' in the Canadian edition.
			GlobalConstants.DlgFmt = string.Concat(new string[]
			{
				"Row   |",
				"<",
				"Phase       |",
				"<",
				"Cost Code    |",
				">",
				"Hours |",
				">",
				"Hours Changes|",
				">",
				"Material |",
				">",
				"Material Changes|"
                + ">", laborLabel, " |", ">", laborLabel, " Changes"
			});
			// The equipment pair must sit between labor and subcontract here, because the detail,
			// subtotal and total rows emit their cells in that same order.
			if (hasEquipment | hasEquipmentChanges)
			{
				GlobalConstants.DlgFmt += "|>Equipment |>Equipment Changes";
			}
			GlobalConstants.DlgFmt += "|>Subcontract |>Subcontract Changes|>Other |>Other Changes";
			// Slots run from 0 to 4 and the counter is incremented before each store. The first
			// returned name therefore lands in slot 1 and the fourth in slot 4, while slot 0 is
			// never filled.
			string[] typeNames = new string[5];
			// Cost type records after the fifth are read in record order. Slot 1 feeds the
			// captions for the UserDefType6 pair, slot 2 those for UserDefType7, and so on.
			string query = "Select csttyp.typnme from csttyp where csttyp.recnum > 5 order by recnum";
			string[] fields = new string[2];
			List<string> fieldData = connection.ReadData(query, true, false).GetFieldData();
			int typeIndex = 0;
			foreach (string row in fieldData)
			{
				fields = row.ConvertToStringArray();
				typeIndex++;
				// Only the second field of each returned row is kept as the type name.
				typeNames[typeIndex] = fields[1];
			}
			// If the query returned fewer names, the slot stays null. C# concatenation treats null
			// as empty, so the caption shrinks to just ' Changes'.
			if (hasUserDef6 | hasUserDef6Changes)
			{
				GlobalConstants.DlgFmt = GlobalConstants.DlgFmt + "|>" + typeNames[1] + "|>" + typeNames[1] + " Changes";
			}
			if (hasUserDef7 | hasUserDef7Changes)
			{
				GlobalConstants.DlgFmt = GlobalConstants.DlgFmt + "|>" + typeNames[2] + "|>" + typeNames[2] + " Changes";
			}
			if (hasUserDef8 | hasUserDef8Changes)
			{
				GlobalConstants.DlgFmt = GlobalConstants.DlgFmt + "|>" + typeNames[3] + "|>" + typeNames[3] + " Changes";
			}
			if (hasUserDef9 | hasUserDef9Changes)
			{
				GlobalConstants.DlgFmt = GlobalConstants.DlgFmt + "|>" + typeNames[4] + "|>" + typeNames[4] + " Changes";
			}
			// The summary and quantity columns always follow the optional ones. Notes is the only
			// caption here without a '>' marker.
			GlobalConstants.DlgFmt += "|>Original Budget|>Approved Changes|>Current Budget|>Quantity|>Quantity Changes|>Unit Cost|Notes";
			StringBuilder output = new StringBuilder();
			// Grand totals accumulate the per-phase sums computed below, not the individual lines.
			decimal totalHours = 0m;
			decimal totalHoursChanged = 0m;
			decimal totalMaterial = 0m;
			decimal totalMaterialChanged = 0m;
			decimal totalLabor = 0m;
			decimal totalLaborChanged = 0m;
			decimal totalEquipment = 0m;
			decimal totalEquipmentChanged = 0m;
			decimal totalSubcontract = 0m;
			decimal totalSubcontractChanged = 0m;
			decimal totalOther = 0m;
			decimal totalOtherChanged = 0m;
			decimal totalUserDef6 = 0m;
			decimal totalUserDef6Changed = 0m;
			decimal totalUserDef7 = 0m;
			decimal totalUserDef7Changed = 0m;
			decimal totalUserDef8 = 0m;
			decimal totalUserDef8Changed = 0m;
			decimal totalUserDef9 = 0m;
			decimal totalUserDef9Changed = 0m;
			decimal totalOriginal = 0m;
			decimal totalChanges = 0m;
			decimal totalQuantity = 0m;
			decimal totalQuantityChanged = 0m;
			decimal totalUnitCost = 0m;
			// The sort order matters because Enumerable.GroupBy keeps groups in order of first
			// appearance and keeps element order inside each group. Phases therefore come out
			// ascending, with their cost codes ascending.
			List<BudgetWithChanges> sortedBudget = budgetWithChanges.OrderBy((BudgetWithChanges c) => c.Phase).ThenBy((BudgetWithChanges x) => x.CostCode).ToList<BudgetWithChanges>();
			var phaseGroups = from u in sortedBudget
			group u by u.Phase;
			int phaseCount = 0;
			foreach (var phaseGroup in phaseGroups)
			{
				// The phase text fills only the first cell of the group's first line. Later lines
				// of the same phase start with an empty cell, and phaseCount counts each group
				// once.
				bool phaseWritten = false;
				foreach (BudgetWithChanges item in phaseGroup)
				{
					if (!phaseWritten)
					{
						output.Append(item.Phase.ToString() + " - " + item.PhaseName + "\t");
						phaseWritten = true;
						phaseCount++;
					}
					else
					{
						output.Append("\t");
					}
					decimal costCode = item.CostCode;
					// The format gives at least one integer digit and exactly three decimals, so
					// 12.5 prints as '12.500' and 0.25 as '0.250'.
					output.Append(costCode.ToString("##############0.000") + " - " + item.CostCodeName + "\t");
					output.Append(item.Hours.Str_Fmt_Num() + "\t" + item.HoursChanged.Str_Fmt_Num() + "\t");
					output.Append(item.Material.Str_Fmt_Num() + "\t" + item.MaterialChanged.Str_Fmt_Num() + "\t");
					output.Append(item.Labor.Str_Fmt_Num() + "\t" + item.LaborChanged.Str_Fmt_Num() + "\t");
					if (hasEquipment | hasEquipmentChanges)
					{
						output.Append(item.Equipment.Str_Fmt_Num() + "\t" + item.EquipmentChanged.Str_Fmt_Num() + "\t");
					}
					output.Append(item.Subcontract.Str_Fmt_Num() + "\t" + item.SubcontractChanged.Str_Fmt_Num() + "\t");
					output.Append(item.Other.Str_Fmt_Num() + "\t" + item.OtherChanged.Str_Fmt_Num() + "\t");
					if (hasUserDef6 | hasUserDef6Changes)
					{
						output.Append(item.UserDefType6.Str_Fmt_Num() + "\t" + item.UserDefType6Changed.Str_Fmt_Num() + "\t");
					}
					if (hasUserDef7 | hasUserDef7Changes)
					{
						output.Append(item.UserDefType7.Str_Fmt_Num() + "\t" + item.UserDefType7Changed.Str_Fmt_Num() + "\t");
					}
					if (hasUserDef8 | hasUserDef8Changes)
					{
						output.Append(item.UserDefType8.Str_Fmt_Num() + "\t" + item.UserDefType8Changed.Str_Fmt_Num() + "\t");
					}
					if (hasUserDef9 | hasUserDef9Changes)
					{
						output.Append(item.UserDefType9.Str_Fmt_Num() + "\t" + item.UserDefType9Changed.Str_Fmt_Num() + "\t");
					}
					// Original budget sums every cost category, including hidden ones. That is
					// harmless, because a category is hidden only when all its base and changed
					// amounts are zero. Hours and quantity stay out of the sum. Example: Material
					// 100, Labor 50 and MaterialChanged 20 give original 150, changes 20 and
					// current 170.
					decimal originalBudget = item.Material + item.Labor + item.Equipment + item.Subcontract + item.Other + item.UserDefType6 + item.UserDefType7 + item.UserDefType8 + item.UserDefType9;
					decimal approvedChanges = item.MaterialChanged + item.LaborChanged + item.EquipmentChanged + item.SubcontractChanged + item.OtherChanged + item.UserDefType6Changed + item.UserDefType7Changed + item.UserDefType8Changed + item.UserDefType9Changed;
					output.Append(originalBudget.Str_Fmt_Num() + "\t" + approvedChanges.Str_Fmt_Num() + "\t" + (originalBudget + approvedChanges).Str_Fmt_Num() + "\t");
					// Notes is the last cell and '\r' ends the row. Detail values use Str_Fmt_Num,
					// while the subtotal and total rows below use Str_Fmt_Cur.
					output.Append(item.Quantity.Str_Fmt_Num() + "\t" + item.QuantityChanged.Str_Fmt_Num() + "\t" + item.UnitCost.Str_Fmt_Num() + "\t" + item.Notes + "\r");
				}
				// Each per-phase sum is a separate pass over the group's lines, one pass per
				// field.
				decimal phaseHours = phaseGroup.Select((BudgetWithChanges x) => x.Hours).Sum();
				decimal phaseHoursChanged = phaseGroup.Select((BudgetWithChanges x) => x.HoursChanged).Sum();
				decimal phaseMaterial = phaseGroup.Select((BudgetWithChanges x) => x.Material).Sum();
				decimal phaseMaterialChanged = phaseGroup.Select((BudgetWithChanges x) => x.MaterialChanged).Sum();
				decimal phaseLabor = phaseGroup.Select((BudgetWithChanges x) => x.Labor).Sum();
				decimal phaseLaborChanged = phaseGroup.Select((BudgetWithChanges x) => x.LaborChanged).Sum();
				decimal phaseEquipment = phaseGroup.Select((BudgetWithChanges x) => x.Equipment).Sum();
				decimal phaseEquipmentChanged = phaseGroup.Select((BudgetWithChanges x) => x.EquipmentChanged).Sum();
				decimal phaseSubcontract = phaseGroup.Select((BudgetWithChanges x) => x.Subcontract).Sum();
				decimal phaseSubcontractChanged = phaseGroup.Select((BudgetWithChanges x) => x.SubcontractChanged).Sum();
				decimal phaseOther = phaseGroup.Select((BudgetWithChanges x) => x.Other).Sum();
				decimal phaseOtherChanged = phaseGroup.Select((BudgetWithChanges x) => x.OtherChanged).Sum();
				decimal phaseUserDef6 = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType6).Sum();
				decimal phaseUserDef6Changed = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType6Changed).Sum();
				decimal phaseUserDef7 = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType7).Sum();
				decimal phaseUserDef7Changed = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType7Changed).Sum();
				decimal phaseUserDef8 = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType8).Sum();
				decimal phaseUserDef8Changed = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType8Changed).Sum();
				decimal phaseUserDef9 = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType9).Sum();
				decimal phaseUserDef9Changed = phaseGroup.Select((BudgetWithChanges x) => x.UserDefType9Changed).Sum();
				// The phase figures repeat the line formula on the group sums, so the subtotal
				// equals the sum of the lines' original and changed amounts.
				decimal phaseOriginal = phaseMaterial + phaseLabor + phaseEquipment + phaseSubcontract + phaseOther + phaseUserDef6 + phaseUserDef7 + phaseUserDef8 + phaseUserDef9;
				decimal phaseChanges = phaseMaterialChanged + phaseLaborChanged + phaseEquipmentChanged + phaseSubcontractChanged + phaseOtherChanged + phaseUserDef6Changed + phaseUserDef7Changed + phaseUserDef8Changed + phaseUserDef9Changed;
				decimal phaseQuantity = phaseGroup.Select((BudgetWithChanges x) => x.Quantity).Sum();
				decimal phaseQuantityChanged = phaseGroup.Select((BudgetWithChanges x) => x.QuantityChanged).Sum();
				// The unit cost subtotal is a plain sum of the lines' unit costs.
				decimal phaseUnitCost = phaseGroup.Select((BudgetWithChanges x) => x.UnitCost).Sum();
				// The running totals are updated for every phase, whether or not a grand total row
				// is written later.
				totalHours += phaseHours;
				totalHoursChanged += phaseHoursChanged;
				totalMaterial += phaseMaterial;
				totalMaterialChanged += phaseMaterialChanged;
				totalLabor += phaseLabor;
				totalLaborChanged += phaseLaborChanged;
				totalEquipment += phaseEquipment;
				totalEquipmentChanged += phaseEquipmentChanged;
				totalSubcontract += phaseSubcontract;
				totalSubcontractChanged += phaseSubcontractChanged;
				totalOther += phaseOther;
				totalOtherChanged += phaseOtherChanged;
				totalUserDef6 += phaseUserDef6;
				totalUserDef6Changed += phaseUserDef6Changed;
				totalUserDef7 += phaseUserDef7;
				totalUserDef7Changed += phaseUserDef7Changed;
				totalUserDef8 += phaseUserDef8;
				totalUserDef8Changed += phaseUserDef8Changed;
				totalUserDef9 += phaseUserDef9;
				totalUserDef9Changed += phaseUserDef9Changed;
				totalOriginal += phaseOriginal;
				totalChanges += phaseChanges;
				totalQuantity += phaseQuantity;
				totalQuantityChanged += phaseQuantityChanged;
				totalUnitCost += phaseUnitCost;
				// Two empty cells skip the phase and cost code columns, so the sums line up under
				// Hours onward.
				output.Append("\t\t");
				output.Append(phaseHours.Str_Fmt_Cur() + "\t" + phaseHoursChanged.Str_Fmt_Cur() + "\t");
				output.Append(phaseMaterial.Str_Fmt_Cur() + "\t" + phaseMaterialChanged.Str_Fmt_Cur() + "\t");
				output.Append(phaseLabor.Str_Fmt_Cur() + "\t" + phaseLaborChanged.Str_Fmt_Cur() + "\t");
				if (hasEquipment | hasEquipmentChanges)
				{
					output.Append(phaseEquipment.Str_Fmt_Cur() + "\t" + phaseEquipmentChanged.Str_Fmt_Cur() + "\t");
				}
				output.Append(phaseSubcontract.Str_Fmt_Cur() + "\t" + phaseSubcontractChanged.Str_Fmt_Cur() + "\t");
				output.Append(phaseOther.Str_Fmt_Cur() + "\t" + phaseOtherChanged.Str_Fmt_Cur() + "\t");
				if (hasUserDef6 | hasUserDef6Changes)
				{
					output.Append(phaseUserDef6.Str_Fmt_Cur() + "\t" + phaseUserDef6Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef7 | hasUserDef7Changes)
				{
					output.Append(phaseUserDef7.Str_Fmt_Cur() + "\t" + phaseUserDef7Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef8 | hasUserDef8Changes)
				{
					output.Append(phaseUserDef8.Str_Fmt_Cur() + "\t" + phaseUserDef8Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef9 | hasUserDef9Changes)
				{
					output.Append(phaseUserDef9.Str_Fmt_Cur() + "\t" + phaseUserDef9Changed.Str_Fmt_Cur() + "\t");
				}
				output.Append(phaseOriginal.Str_Fmt_Cur() + "\t" + phaseChanges.Str_Fmt_Cur() + "\t" + (phaseOriginal + phaseChanges).Str_Fmt_Cur() + "\t");
				output.Append(phaseQuantity.Str_Fmt_Cur() + "\t" + phaseQuantityChanged.Str_Fmt_Cur() + "\t" + phaseUnitCost.Str_Fmt_Cur() + "\t\r");
				// A second '\r' leaves an empty row between one phase's subtotal and the next
				// phase.
				output.Append("\r");
			}
			// With a single phase, its subtotal already equals the grand total, so the total row
			// is written only for two or more phases. An empty list writes neither.
			if (phaseCount > 1)
			{
				output.Append("\t\t");
				output.Append(totalHours.Str_Fmt_Cur() + "\t" + totalHoursChanged.Str_Fmt_Cur() + "\t");
				output.Append(totalMaterial.Str_Fmt_Cur() + "\t" + totalMaterialChanged.Str_Fmt_Cur() + "\t");
				output.Append(totalLabor.Str_Fmt_Cur() + "\t" + totalLaborChanged.Str_Fmt_Cur() + "\t");
				if (hasEquipment | hasEquipmentChanges)
				{
					output.Append(totalEquipment.Str_Fmt_Cur() + "\t" + totalEquipmentChanged.Str_Fmt_Cur() + "\t");
				}
				output.Append(totalSubcontract.Str_Fmt_Cur() + "\t" + totalSubcontractChanged.Str_Fmt_Cur() + "\t");
				output.Append(totalOther.Str_Fmt_Cur() + "\t" + totalOtherChanged.Str_Fmt_Cur() + "\t");
				if (hasUserDef6 | hasUserDef6Changes)
				{
					output.Append(totalUserDef6.Str_Fmt_Cur() + "\t" + totalUserDef6Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef7 | hasUserDef7Changes)
				{
					output.Append(totalUserDef7.Str_Fmt_Cur() + "\t" + totalUserDef7Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef8 | hasUserDef8Changes)
				{
					output.Append(totalUserDef8.Str_Fmt_Cur() + "\t" + totalUserDef8Changed.Str_Fmt_Cur() + "\t");
				}
				if (hasUserDef9 | hasUserDef9Changes)
				{
					output.Append(totalUserDef9.Str_Fmt_Cur() + "\t" + totalUserDef9Changed.Str_Fmt_Cur() + "\t");
				}
				output.Append(totalOriginal.Str_Fmt_Cur() + "\t" + totalChanges.Str_Fmt_Cur() + "\t" + (totalOriginal + totalChanges).Str_Fmt_Cur() + "\t");
				output.Append(totalQuantity.Str_Fmt_Cur() + "\t" + totalQuantityChanged.Str_Fmt_Cur() + "\t" + totalUnitCost.Str_Fmt_Cur() + "\t\r");
			}
			// The grid form takes its title, format and data from these shared fields, so all of
			// them are set before the form is opened by name.
			GlobalConstants.DlgDta = output.ToString();
			GlobalConstants.DlgEdt = 0;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}
	}
}
