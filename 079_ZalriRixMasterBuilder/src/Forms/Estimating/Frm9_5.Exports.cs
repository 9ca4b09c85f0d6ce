/*
 * The handlers behind the takeoff form's Options, Recaps, Update, Export and Import menus, all
 * working on the takeoff lines held in Grid_Data. Most of them first call Sav_Grd so that edits in
 * the visible grid reach Grid_Data. They then either rewrite columns of the matching rows and
 * recalculate them, or read the saved takeoff lines from the database. Rows count as the shown
 * grid when their bid item (column 1) and phase (column 2) equal LstItm and LstPhs. The proposal
 * and budget exports total lines in nested sorted dictionaries and replace the job's records in
 * one transaction. The vendor and change order exports build tab-separated lists and pass them
 * through globals to the Export dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: the Options, Recap, Update, Export and Import menus. The proposal by bid item
	// follows Mnu_ByCostCode_Click; the other exports hand the takeoff's vendors or change bid
	// items to the Export dialog, which writes the records; the price and rate updates work on
	// the grid shown or on the whole takeoff.
	internal partial class Frm9_5 : VbxForm
	{
		#region Options

		/// <summary>
		/// Opens the generic grid form on the stock of the part on Grid6's current row, with the
		/// part number taken from column 3.
		/// </summary>
		public void Mnu_Inventory_Click(object eventSender, EventArgs eventArgs)
		{
			// Str_Num_Val turns a blank or non-numeric cell into a value of zero or less, which
			// the check below rejects before any query is built.
			decimal part = MBString.Str_Num_Val(Grid6.get_TextMatrix(Grid6.Row, 3));
			if (part <= 0)
			{
				MBMessageBox.mbMsgBox("There is no part number on this line.");
				return;
			}
			// The part's stock by location, read only, as 9-2's Inventory view lists it.
			GlobalConstants.DlgTxt = "Select invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.lststk,invqty.lstpck,invqty.lstinv,invqty.mstcnt,invqty.begqty,invqty.minstk,invqty.maxstk from invqty where invqty.prtnum = " + part.ToString() + " order by invqty.locnum";
			GlobalConstants.DlgTtl = "Inventory";
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgSav = 0;
			// The grid form is opened by name and takes its query, title and edit/save flags from
			// the globals set just above, so they must be set before this call.
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		/// <summary>
		/// Manufacturer Details: whether parts brought in from the parts database carry their
		/// manufacturer details (Grd_Imp_Estimating's manufacturer flag), kept with the options.
		/// </summary>
		public void MManufact_Click(object eventSender, EventArgs eventArgs)
		{
			MManufact.Checked = !MManufact.Checked;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Toggles part notes and stores the option. Update_Part_Prices passes this flag to
		/// Grd_Imp_Estimating, and Show_Export hands it to the Export dialog as pblnIncludeNotes.
		/// </summary>
		public void mnu_Prt_Nte_Click(object eventSender, EventArgs eventArgs)
		{
			Mnu_Prt_Nte.Checked = !Mnu_Prt_Nte.Checked;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Toggles the assembly notes option and stores it with the other menu options through
		/// Sav_Mnu_Opt.
		/// </summary>
		public void mnu_Asm_Nte_Click(object eventSender, EventArgs eventArgs)
		{
			mnu_Asm_Nte.Checked = !mnu_Asm_Nte.Checked;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Shows the row tags dialog for the loaded takeoff. It marks the tags the user removed as
		/// deleted, and it either moves to the tag the user picked or refreshes the grid's tag
		/// marks.
		/// </summary>
		private void Mnu_RowTags_Click(object eventSender, EventArgs eventArgs)
		{
			// With the job field still enabled and no template loaded, nothing is open to tag, so
			// the dialog is not shown.
			if (Text1[0].Enabled && !IsTemplate)
			{
				return;
			}
			// Saves the visible grid into Grid_Data first, so that the tagged rows and their row
			// numbers match the current edits.
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			using (RowTagsGrid tags = new RowTagsGrid(MBString.Str_Num_Val(Text1[0].Text)))
			{
				tags.PopulateList(taggedRows);
				tags.ShowDialog(this);
				// Removed tags stay in taggedRows with IsDeleted set rather than being taken out
				// of the list. Changes = -1 flags the form as changed so the removal is saved.
				if (tags.Removed != null && tags.Removed.Count > 0)
				{
					foreach (TaggedRow tag in taggedRows)
					{
						if (tags.Removed.Contains(tag.ID))
						{
							tag.IsDeleted = true;
						}
					}
					Changes = -1;
				}
				// GoToID is empty when the user picked no tag. A tag whose ID is no longer in
				// taggedRows also gives null here.
				TaggedRow goTo = string.IsNullOrEmpty(tags.GoToID) ? null : taggedRows.Find(t => t.ID == tags.GoToID);
				if (goTo != null)
				{
					// The tag's bid item, phase and visible row number are used to bring that grid
					// and line into view.
					Itm_Phs_Lin((int)goTo.BidItem, (int)goTo.Phase, goTo.VisibleGridRowNum);
				}
				else
				{
					UpdateGridRowTagIndicators();
				}
			}
		}

		#endregion

		#region Recaps

		/// <summary>
		/// The recap names in button and menu order. Both Btn_RCap (indexes 0-7) and the items
		/// array in OnRecapMenu_Click must keep this order. The last name falls to Show_Recap's
		/// default case.
		/// </summary>
		private static readonly string[] RecapNames = { "Assemblies", "Bid Items", "Cost Codes", "Cost Types", "Phases", "Tasks", "Vendors", "Cost Codes by Bid Item" };

		public void OnRecapButton_Click(object eventSender, EventArgs eventArgs)
		{
			// Btn_RCap index 8 is the print button. Indexes 0-7 pick a recap by name, and an
			// unknown sender (-1) does nothing.
			int index = Array.IndexOf(Btn_RCap, eventSender);
			if (index == 8)
			{
				mnu_print_recap_Click(eventSender, eventArgs);
				return;
			}
			if (index >= 0 && index < RecapNames.Length)
			{
				Show_Recap(RecapNames[index]);
			}
		}

		public void OnRecapMenu_Click(object eventSender, EventArgs eventArgs)
		{
			// The menu items must be listed in the same order as RecapNames, since the index found
			// here picks the name.
			ToolStripItem[] items = { Mnu_RecapAssemblies, Mnu_RecapBidItem, Mnu_RecapCostCde, Mnu_RecapType, Mnu_RecapPhase, Mnu_RecapTask, Mnu_RecapVendor, mnu_RecapCCbyBidITem };
			int index = Array.IndexOf(items, eventSender);
			if (index >= 0)
			{
				Show_Recap(RecapNames[index]);
			}
		}

		/// <summary>
		/// Totals the takeoff lines by one of their codes into Grid3 (code, hours, cost,
		/// overhead, profit, price), with the grand total in Grid4.
		/// </summary>
		private void Show_Recap(string recap)
		{
			// Sav_Grd runs only when a job or template is loaded, that is when the job field is
			// disabled or IsTemplate is set.
			if (!Text1[0].Enabled || IsTemplate)
			{
				Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			}
			// currentRecap is what mnu_print_recap_Click prints, and its title is set here.
			currentRecap = recap;
			// Moves to the recap tab (index 2) when another tab is shown.
			if (SSTab1.SelectedIndex != 2)
			{
				SSTab1.SelectedIndex = 2;
			}
			// Groups are kept sorted by their key text with an ordinal comparison, so "10 - x"
			// comes before "9 - y". The order list only counts the groups so that Grid3 can be
			// sized.
			SortedDictionary<string, TemplateRecap> groups = new SortedDictionary<string, TemplateRecap>(StringComparer.Ordinal);
			List<string> order = new List<string>();
			// Row 0 of Grid_Data is the header, and blank rows are skipped.
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (Grid_Data.IsBlankRow(row))
				{
					continue;
				}
				string key;
				switch (recap)
				{
					// In the assemblies recap, lines without an assembly number in column 3 are
					// left out. The key joins the assembly number with column 6, e.g. "12 -
					// Panel".
					case "Assemblies":
						key = Grid_Data.get_TextMatrix(row, 3);
						if (MBString.Str_Num_Val(key) <= 0)
						{
							continue;
						}
						key = key + " - " + Grid_Data.get_TextMatrix(row, 6);
						break;
					case "Bid Items":
						// Bid items and phases are shown by their combo text where the combo has a
						// matching entry, otherwise by the number alone.
						key = RecapLabel(ptotkfcomb[1], Grid_Data.get_TextMatrix(row, 1));
						break;
					case "Phases":
						key = RecapLabel(ptotkfcomb[5], Grid_Data.get_TextMatrix(row, 2));
						break;
					case "Cost Codes":
						key = Grid_Data.get_TextMatrix(row, 23);
						break;
					case "Cost Types":
						key = Grid_Data.get_TextMatrix(row, 24);
						break;
					case "Tasks":
						key = Grid_Data.get_TextMatrix(row, 25);
						break;
					case "Vendors":
						key = Grid_Data.get_TextMatrix(row, 22);
						break;
					// "Cost Codes by Bid Item" uses this case: the bid item label and the cost
					// code, e.g. "3 - Roof / 200".
					default:
						key = RecapLabel(ptotkfcomb[1], Grid_Data.get_TextMatrix(row, 1)) + " / " + Grid_Data.get_TextMatrix(row, 23);
						break;
				}
				// Lines with an empty code are grouped under "None", so every non-blank line still
				// counts in the totals.
				if (string.IsNullOrEmpty(key))
				{
					key = "None";
				}
				TemplateRecap group;
				if (!groups.TryGetValue(key, out group))
				{
					group = new TemplateRecap(key);
					groups.Add(key, group);
					order.Add(key);
				}
				// Cost is the sum of columns 14 and 16. Overhead, profit and price come from
				// columns 18, 20 and 21.
				decimal cost = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 14)) + MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 16));
				group.Cost += cost;
				group.Overhead += MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 18));
				group.Profit += MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 20));
				group.Price += MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 21));
				// Hours (column 13) are added only for cost type 2 lines. Other types leave the
				// Hours column at zero.
				if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 24)) == 2)
				{
					group.Hours += MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 13));
				}
			}

			// Redraw is off while the grid is erased and filled, and turned back on after the last
			// group is written.
			Grid3.Redraw = false;
			GridManager.Grd_Ers(Grid3, 0, Grid3.Rows - 1, 0, Grid3.Cols - 1, true);
			string[] headers = { recap, "Hours", "Cost", "Overhead", "Profit", "Price" };
			for (int col = 0; col < headers.Length; col++)
			{
				Grid3.set_TextMatrix(0, col, headers[col]);
			}
			// Grid3 grows to one header row plus the groups plus one spare row. It is never shrunk
			// here; the erase above has already blanked its old rows.
			if (Grid3.Rows < order.Count + 2)
			{
				Grid3.Rows = order.Count + 2;
			}
			TemplateRecap total = new TemplateRecap();
			int line = 1;
			// Rows are written in sorted key order while the grand total builds up, e.g. groups of
			// 100.00 and 250.00 give a total cost of 350.00.
			foreach (TemplateRecap group in groups.Values)
			{
				Grid3.set_TextMatrix(line, 0, group.Code);
				Grid3.set_TextMatrix(line, 1, MBString.Str_Fmt_Num(group.Hours, 2));
				Grid3.set_TextMatrix(line, 2, MBString.Str_Fmt_Cur(group.Cost));
				Grid3.set_TextMatrix(line, 3, MBString.Str_Fmt_Cur(group.Overhead));
				Grid3.set_TextMatrix(line, 4, MBString.Str_Fmt_Cur(group.Profit));
				Grid3.set_TextMatrix(line, 5, MBString.Str_Fmt_Cur(group.Price));
				total.Hours += group.Hours;
				total.Cost += group.Cost;
				total.Overhead += group.Overhead;
				total.Profit += group.Profit;
				total.Price += group.Price;
				line++;
			}
			Grid3.Redraw = true;
			// Records that this recap fills Grid3 columns 0-5.
			recapGridColumns[recap] = new List<int> { 0, 1, 2, 3, 4, 5 };

			// The grand total goes in Grid4 row 1, columns 0-4, in the Hours, Cost, Overhead,
			// Profit, Price order of Grid3's columns 1-5.
			Grid4.set_TextMatrix(1, 0, MBString.Str_Fmt_Num(total.Hours, 2));
			Grid4.set_TextMatrix(1, 1, MBString.Str_Fmt_Cur(total.Cost));
			Grid4.set_TextMatrix(1, 2, MBString.Str_Fmt_Cur(total.Overhead));
			Grid4.set_TextMatrix(1, 3, MBString.Str_Fmt_Cur(total.Profit));
			Grid4.set_TextMatrix(1, 4, MBString.Str_Fmt_Cur(total.Price));
			Label1[0].Text = recap + " Recap";
		}

		/// <summary>
		/// Returns the first combo entry whose numeric value equals that of number. Comparing
		/// values means "03" and "3" find the same entry.
		/// </summary>
		private static string RecapLabel(VbxComboBox combo, string number)
		{
			decimal wanted = MBString.Str_Num_Val(number);
			foreach (object item in combo.Items)
			{
				if (MBString.Str_Num_Val(item.ToString()) == wanted)
				{
					return item.ToString();
				}
			}
			// When no entry matches, the number's value is returned as text, so "003" becomes "3".
			// An empty or non-numeric number gives its Str_Num_Val result.
			return wanted.ToString();
		}

		/// <summary>
		/// Prints the recap shown, as the grid's text with its totals.
		/// </summary>
		private void mnu_print_recap_Click(object eventSender, EventArgs eventArgs)
		{
			// currentRecap is empty until Show_Recap has run, and then there is nothing to print.
			if (currentRecap.Length == 0)
			{
				MBMessageBox.mbMsgBox("Choose a recap to print first.");
				return;
			}
			StringBuilder text = new StringBuilder();
			// The text starts with the form caption, the recap name and a blank line, followed by
			// Grid3's rows as tab-separated lines.
			text.Append(this.Text).Append(" - ").Append(currentRecap).Append(" Recap").Append(GlobalConstants.CrtLnf).Append(GlobalConstants.CrtLnf);
			// Fnd_Lst gives the last used row of Grid3, so the spare rows Show_Recap leaves are
			// not printed. Row 0 brings the headers.
			int last = GridManager.Fnd_Lst(Grid3);
			for (int row = 0; row <= last; row++)
			{
				for (int col = 0; col <= 5; col++)
				{
					text.Append(Grid3.get_TextMatrix(row, col)).Append(col < 5 ? "\t" : GlobalConstants.CrtLnf);
				}
			}
			// The total line puts "Total" under the code column and Grid4's five totals under
			// Grid3's columns 1-5.
			text.Append("Total\t");
			for (int col = 0; col <= 4; col++)
			{
				text.Append(Grid4.get_TextMatrix(1, col)).Append(col < 4 ? "\t" : GlobalConstants.CrtLnf);
			}
			string toPrint = text.ToString();
			// position is shared by the PrintPage handler and counts the characters already
			// printed across pages.
			int position = 0;
			using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
			using (System.Drawing.Font font = new System.Drawing.Font("Courier New", 9f))
			{
				document.DocumentName = currentRecap + " Recap";
				// Each page measures how many of the remaining characters fit in the margin
				// rectangle, draws only those, and moves position on by that count. HasMorePages
				// asks for another page until the whole text has been drawn.
				document.PrintPage += (sender, e) =>
				{
					int charsFitted;
					int linesFilled;
					e.Graphics.MeasureString(toPrint.Substring(position), font, e.MarginBounds.Size, System.Drawing.StringFormat.GenericTypographic, out charsFitted, out linesFilled);
					e.Graphics.DrawString(toPrint.Substring(position, charsFitted), font, System.Drawing.Brushes.Black, e.MarginBounds, System.Drawing.StringFormat.GenericTypographic);
					position += charsFitted;
					e.HasMorePages = position < toPrint.Length;
				};
				using (PrintDialog dialog = new PrintDialog())
				{
					dialog.Document = document;
					// The document prints only when the user confirms the print dialog. Disposing
					// the document and font afterwards needs no further step.
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						document.Print();
					}
				}
			}
		}

		#endregion

		#region Update

		/// <summary>
		/// The Grid menu's part cost default: the option is marked and the grid's part prices
		/// are read again with it.
		/// </summary>
		private void PriceOption_Click(object eventSender, EventArgs eventArgs)
		{
			// The Grid menu's options update only the shown grid's part lines. PriceOptionTkf
			// below updates the whole takeoff with the same mapping.
			Set_Price_Option(PriceOption, Array.IndexOf(PriceOption, eventSender), false);
		}

		private void PriceOptionTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Set_Price_Option(PriceOptionTkf, Array.IndexOf(PriceOptionTkf, eventSender), true);
		}

		/// <summary>
		/// Price options 1-3 and 5, 7, 8 are the toolbar picker's entries 0-5.
		/// </summary>
		private void Set_Price_Option(ToolStripItem[] options, int index, bool wholeTakeoff)
		{
			// Menu index to picker entry: 1→0, 2→1, 3→2, 5→3, 7→4, 8→5. Indexes 0, 4 and 6, and
			// anything past 8, have no entry (-1) and are ignored.
			int[] pickerIndex = { -1, 0, 1, 2, -1, 3, -1, 4, 5 };
			if (index < 1 || index >= pickerIndex.Length || pickerIndex[index] < 0)
			{
				return;
			}
			// Checks only the chosen menu item from index 1 up. Item 0 and items that are not
			// ToolStripMenuItems are left as they are.
			for (int i = 1; i < options.Length; i++)
			{
				if (options[i] is ToolStripMenuItem)
				{
					((ToolStripMenuItem)options[i]).Checked = i == index;
				}
			}
			// PrcOpt is the picker index, and Update_Part_Prices passes it to Grd_Imp_Estimating
			// as the price option.
			PrcOpt = pickerIndex[index];
			// The toolbar picker is looked up by name and set only when it has that many entries.
			// FrmLod is -1 only while its index changes and is left at 0 afterwards.
			ToolStripComboBox picker = (ToolStripComboBox)mbToolBar1.toolStrip_DataControl.Items["cmbPartCostDefault"];
			if (picker != null && picker.Items.Count > PrcOpt)
			{
				FrmLod = -1;
				picker.SelectedIndex = PrcOpt;
				FrmLod = 0;
			}
			Update_Part_Prices(wholeTakeoff);
		}

		/// <summary>
		/// Reads the parts of the grid shown, or of the whole takeoff, again from the parts
		/// database with the takeoff's price option.
		/// </summary>
		private void Update_Part_Prices(bool wholeTakeoff)
		{
			// Runs only with a job or template loaded and the takeoff not edit-locked; && binds
			// tighter than ||.
			if (Text1[0].Enabled && !IsTemplate || IsEditLocked)
			{
				return;
			}
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			this.Cursor = Cursors.WaitCursor;
			// The Canada edition flag is passed to Grd_Imp_Estimating for each line.
			bool isCanada = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// One connection serves every part lookup and is disposed when the loop ends.
				for (int row = 1; row < Grid_Data.Rows; row++)
				{
					// When wholeTakeoff is false, only rows of the shown bid item and phase are
					// read again.
					if (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs))
					{
						continue;
					}
					if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 5)) > 0)
					{
						// Grd_Imp_Estimating takes the grid but no row number, so the row to
						// import is made the grid's current Row first.
						Grid_Data.Row = row;
						GridManager.Grd_Imp_Estimating(connection, PrcOpt, TaxDst, Mnu_Prt_Nte.Checked, Grid_Data, MManufact.Checked, isCanada);
					}
				}
			}
			// The details are refreshed once, after all the rows have been read again.
			RefreshDetails();
			this.Cursor = Cursors.Default;
		}

		private void Mnu_UpdatePartsGrid_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Part_Prices(false);
		}

		private void Mnu_UpdatePartsTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Part_Prices(true);
		}

		private void Mnu_UpdateVendorsGrid_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Vendor_Prices(false);
		}

		private void Mnu_UpdateVendorsTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Vendor_Prices(true);
		}

		/// <summary>
		/// Prices from a vendor entered by hand: each part line gets that vendor's price for the
		/// part (vndprc), where the vendor has one.
		/// </summary>
		private void Update_Vendor_Prices(bool wholeTakeoff)
		{
			if (Text1[0].Enabled && !IsTemplate || IsEditLocked)
			{
				return;
			}
			// The last vendor used is offered as the default. Cancelling or entering a non-numeric
			// value gives zero, and the method returns.
			string answer = Interaction.InputBox("Vendor number to take prices from:", "Prices from Vendor", UpdVndPrc);
			decimal vendor = MBString.Str_Num_Val(answer);
			if (vendor <= 0)
			{
				return;
			}
			// The vendor is remembered as the next default before its record is checked, so an
			// unknown number is offered again next time.
			UpdVndPrc = vendor.ToString();
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			int updated = 0;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// A vendor with no actpay record gives an empty name. The message is shown and no
				// line is touched; the grid has already been saved through Sav_Grd.
				string vendorName = DBFunctions.Dbs_Red_Dsc(connection, "actpay", vendor.ToString());
				if (vendorName.Length == 0)
				{
					MBMessageBox.mbMsgBox("Vendor " + vendor.ToString() + " was not found.");
					return;
				}
				for (int row = 1; row < Grid_Data.Rows; row++)
				{
					if (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs))
					{
						continue;
					}
					decimal part = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 5));
					if (part <= 0)
					{
						continue;
					}
					// The vendor price is looked up by the part number (recnum) and the vendor
					// number (vndnum). An empty result means that vendor has no price for the
					// part, and the line is left as it is.
					Dictionary<string, string> key = new Dictionary<string, string>();
					key.Add("recnum", part.ToString());
					key.Add("vndnum", vendor.ToString());
					string price = MiddleMan.GetField(connection, "vndprc", "vndprc", key);
					if (price.Length > 0)
					{
						// The price goes to column 10 with four decimals. Column 22 gets "vendor -
						// name", which becomes the line's key in the Vendors recap. Recalc_Line
						// then works out the line's totals again.
						Grid_Data.set_TextMatrix(row, 10, MBString.Str_Fmt_Num(MBString.Str_Num_Val(price), 4));
						Grid_Data.set_TextMatrix(row, 22, vendor.ToString() + " - " + vendorName);
						Recalc_Line(row);
						updated++;
					}
				}
			}
			if (updated > 0)
			{
				RefreshDetails();
			}
			// The count shown covers only lines that got a price. It reads "1 line was" or "N
			// lines were".
			MBMessageBox.mbMsgBox(updated.ToString() + (updated == 1 ? " line was" : " lines were") + " updated with prices from vendor " + vendor.ToString() + ".");
		}

		private void Mnu_UpdateOverheadGrid_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Overhead(false);
		}

		private void Mnu_UpdateOverheadTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Overhead(true);
		}

		/// <summary>
		/// Overhead and profit percents of each line from the takeoff's rates for its cost type
		/// (ptotkf matovh..cs9ovh, matpft..cs9pft).
		/// </summary>
		private void Update_Overhead(bool wholeTakeoff)
		{
			if (Text1[0].Enabled && !IsTemplate || IsEditLocked)
			{
				return;
			}
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			// Arrays of 10 are indexed directly by cost type 1-9; slot 0 is never used.
			string[] overhead = new string[10];
			string[] profit = new string[10];
			// A template takes its rates from templateOverheadRates and templateProfitRates, and
			// the first 10 entries of each are copied.
			if (IsTemplate)
			{
				Array.Copy(templateOverheadRates, overhead, 10);
				Array.Copy(templateProfitRates, profit, 10);
			}
			else
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// The nine rates come back as one tab-separated string in cost type order.
					// Each Str_Nxt_Str call takes the next field off rates, which it receives by
					// ref, so the order of the field list must match types 1-9.
					string rates = MiddleMan.GetField(connection, "ptotkf", "matovh,labovh,eqpovh,subovh,otrovh,cs6ovh,cs7ovh,cs8ovh,cs9ovh", GlobalConstants.TkfJob, "recnum");
					for (int i = 1; i <= 9; i++)
					{
						overhead[i] = MBString.Str_Nxt_Str(1, ref rates, "\t");
					}
					rates = MiddleMan.GetField(connection, "ptotkf", "matpft,labpft,eqppft,subpft,otrpft,cs6pft,cs7pft,cs8pft,cs9pft", GlobalConstants.TkfJob, "recnum");
					for (int i = 1; i <= 9; i++)
					{
						profit[i] = MBString.Str_Nxt_Str(1, ref rates, "\t");
					}
				}
			}
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs))
				{
					continue;
				}
				// Column 24 holds the cost type. Lines outside types 1-9 keep their percentages.
				int type = (int)MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 24));
				if (type < 1 || type > 9)
				{
					continue;
				}
				// Overhead percent goes in column 17 and profit percent in column 19, both
				// formatted with no decimals. Recalc_Line then works out the line's amounts from
				// them.
				Grid_Data.set_TextMatrix(row, 17, MBString.Str_Fmt_Num(MBString.Str_Num_Val(overhead[type]), 0));
				Grid_Data.set_TextMatrix(row, 19, MBString.Str_Fmt_Num(MBString.Str_Num_Val(profit[type]), 0));
				Recalc_Line(row);
			}
			RefreshDetails();
		}

		private void mnuUpdateGridSubjectToPST_Click(object sender, EventArgs e)
		{
			Set_Subject_To_PST(false, true);
		}

		private void mnuUpdateTakeoffSubjectToPST_Click(object sender, EventArgs e)
		{
			Set_Subject_To_PST(true, true);
		}

		private void mnuClearSubjectToPSTColumnGrid_Click(object sender, EventArgs e)
		{
			Set_Subject_To_PST(false, false);
		}

		private void mnuClearSubjectToPSTColumnTakeoff_Click(object sender, EventArgs e)
		{
			Set_Subject_To_PST(true, false);
		}

		/// <summary>
		/// Marks the material lines (cost type 1) subject to PST, or clears the column.
		/// </summary>
		private void Set_Subject_To_PST(bool wholeTakeoff, bool setMaterial)
		{
			if (Text1[0].Enabled && !IsTemplate || IsEditLocked)
			{
				return;
			}
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				// Blank rows are skipped in both modes. When wholeTakeoff is false, rows outside
				// the shown bid item and phase are skipped too.
				if (Grid_Data.IsBlankRow(row) || (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs)))
				{
					continue;
				}
				// Clearing empties column 15 on every row. Setting writes "Yes" only on cost type
				// 1 lines and leaves other lines' values as they were.
				if (!setMaterial)
				{
					Grid_Data.set_TextMatrix(row, 15, string.Empty);
				}
				else if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 24)) == 1)
				{
					Grid_Data.set_TextMatrix(row, 15, "Yes");
				}
			}
			RefreshDetails();
		}

		private void Mnu_MinQtyPhs_Click(object eventSender, EventArgs eventArgs)
		{
			Toggle_Min_Qty(Mnu_MinQtyPhs);
		}

		private void Mnu_MinQtyTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Toggle_Min_Qty(Mnu_MinQtyTkf);
		}

		private void Mnu_MinQtyTask_Click(object eventSender, EventArgs eventArgs)
		{
			Toggle_Min_Qty(Mnu_MinQtyTask);
		}

		/// <summary>
		/// The three minimum quantity choices exclude each other; the next calculation uses it.
		/// </summary>
		private void Toggle_Min_Qty(ToolStripMenuItem chosen)
		{
			// The new state is read before all three are cleared. Clicking the checked choice
			// leaves none checked, and clicking another checks only that one.
			bool check = !chosen.Checked;
			Mnu_MinQtyPhs.Checked = false;
			Mnu_MinQtyTkf.Checked = false;
			Mnu_MinQtyTask.Checked = false;
			chosen.Checked = check;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Project Values: each project value row takes its value again from its formula.
		/// </summary>
		private void mnu_Upd_ProjectValues_Click(object eventSender, EventArgs eventArgs)
		{
			// A null result stops the update with nothing changed.
			Dictionary<string, double> values = PopulateVariablesWithProjectValues(FormulaContainsTLU());
			if (values == null)
			{
				return;
			}
			int last = GridManager.Fnd_Lst(Grid1);
			int updated = 0;
			// Rows are read top to bottom from row 1 to the last used row. Only rows whose formula
			// in column 6 starts with "=" are worked out again.
			for (int row = 1; row <= last; row++)
			{
				string formula = Grid1.get_TextMatrix(row, 6).Trim();
				if (formula.StartsWith("="))
				{
					string expression = formula.Substring(1);
					// ReplaceVariables puts the known values into the expression and returns the
					// names it could not resolve, tab-separated. A row with such names is reported
					// and skipped, and the rows after it are still done.
					string missing = ReplaceVariables(ref expression, ref values, formula);
					if (missing.Length > 0)
					{
						MBMessageBox.mbMsgBox("Project value " + Grid1.get_TextMatrix(row, 2) + " uses undeclared names: " + missing.Replace("\t", ", "));
						continue;
					}
					double value = (double)MBString.Evaluate(ref expression);
					Grid1.set_TextMatrix(row, 4, MBString.Str_Fmt_Num((decimal)value, 4));
					// The new value is stored under the row's upper-cased, trimmed name (column
					// 2). A formula further down that uses this name gets the new value, so row
					// order matters.
					values[Grid1.get_TextMatrix(row, 2).ToUpper().Trim()] = value;
					updated++;
				}
			}
			if (updated > 0)
			{
				Changes = -1;
			}
			// Changes = -1 is set only when at least one value was updated, but the count message
			// is always shown.
			MBMessageBox.mbMsgBox(updated.ToString() + " project values were updated.");
		}

		/// <summary>
		/// Takeoff Prices to Parts Database: the cost of each part line becomes the part's cost in
		/// 9-2.
		/// </summary>
		private void mnu_UpdPartPriceGrid_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Parts_Database(false);
		}

		private void mnu_UpdPartPriceTkf_Click(object eventSender, EventArgs eventArgs)
		{
			Update_Parts_Database(true);
		}

		/// <summary>
		/// Writes each part's takeoff cost (column 10) to tkfprt.prtcst with today's date in
		/// lstupd, for the shown grid or the whole takeoff, in one transaction.
		/// </summary>
		private void Update_Parts_Database(bool wholeTakeoff)
		{
			// Needs access to the menu item and a loaded job or template.
			if (!hasAccess(mnu_UpdPartPrices) || (Text1[0].Enabled && !IsTemplate))
			{
				return;
			}
			if (MBMessageBox.mbMsgBox("The cost of each part in the parts database will be replaced with its price in the takeoff.\n\nDo you want to continue?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
			{
				return;
			}
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			// Keyed by part number: a part on several lines gets the cost of the last row read.
			// Lines with an empty column 10 are not collected.
			Dictionary<decimal, decimal> prices = new Dictionary<decimal, decimal>();
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs))
				{
					continue;
				}
				decimal part = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 5));
				if (part > 0 && Grid_Data.get_TextMatrix(row, 10).Length > 0)
				{
					prices[part] = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 10));
				}
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						foreach (KeyValuePair<decimal, decimal> price in prices)
						{
							// Field names and values are each written as tab-terminated lists, so
							// the two lists must stay in the same order.
							MiddleMan.IsUpdatedField(transaction, "tkfprt", "prtcst" + GlobalConstants.CrtTab + "lstupd" + GlobalConstants.CrtTab,
								price.Value.ToString() + GlobalConstants.CrtTab + MBDate.CurDte() + GlobalConstants.CrtTab, price.Key.ToString(), "recnum");
						}
						// If a SQL error is raised before Commit, the catch below reports it and
						// returns without the count message.
						transaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
					return;
				}
			}
			// The count is the number of distinct parts collected, not the rows on which an update
			// was made.
			MBMessageBox.mbMsgBox(prices.Count.ToString() + " parts were updated.");
		}

		#endregion

		#region Export

		/// <summary>
		/// Checks that the takeoff can be exported: a job is shown, the takeoff is saved (the user
		/// is asked) and, when mustCalculate is set, recalculated. The job number, or empty.
		/// </summary>
		private string Vld_Export(ref string action, int mustSave, int mustHaveLines, int mustCalculate, int allowTemplate)
		{
			// The int flags are on when non-zero. Templates are refused unless allowTemplate is
			// set.
			if (IsTemplate && allowTemplate == 0)
			{
				MBMessageBox.mbMsgBox("A template must be assigned to a job before you can " + action + ".");
				return string.Empty;
			}
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// The job field is disabled once a job is loaded. An enabled field, or a job number of
			// zero or less, means no job is shown.
			if (job <= 0 || Text1[0].Enabled)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered before you can " + action + ".");
				return string.Empty;
			}
			// The calculation runs before the save check, so the save check sees the takeoff as
			// calculated. A false result from Clc_Tkf stops the export.
			if (mustCalculate != 0 && !Clc_Tkf(true))
			{
				return string.Empty;
			}
			if (mustSave != 0 && IsRecordChanged() != 0)
			{
				if (MBMessageBox.mbMsgBox("The takeoff must be saved before you can " + action + ".\n\nDo you want to save it now?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
				{
					return string.Empty;
				}
				// savingFromReminder is set while the save runs and is cleared in the finally
				// block, even if the save throws.
				savingFromReminder = true;
				try
				{
					Mnu_Save_Click(Mnu_Save, EventArgs.Empty);
				}
				finally
				{
					savingFromReminder = false;
				}
				// The export stops when the takeoff still has unsaved changes after the save, for
				// example because the save did not complete.
				if (IsRecordChanged() != 0)
				{
					return string.Empty;
				}
			}
			// The lines check reads tkflin in the database, which is why it follows the save.
			if (mustHaveLines != 0)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (!MiddleMan.RecordExists(connection, "tkflin", job.ToString(), "recnum"))
					{
						MBMessageBox.mbMsgBox("The takeoff has no lines to " + action + " from.");
						return string.Empty;
					}
				}
			}
			// The job number as the value's text, e.g. "1042". Callers treat an empty string as a
			// refusal that has already been reported.
			return job.ToString();
		}

		/// <summary>
		/// Non-zero, with a message, when priced takeoff lines have no cost code or cost type: a
		/// proposal line is built from both.
		/// </summary>
		private int Vld_Prp_Cst(string recnum)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// ReadRows returns each row's fields from index 1 in select order, so first[1],
				// first[2] and first[3] are the bid item, phase and line.
				List<string[]> missing = ReadRows(connection, "Select tkflin.itmnum,tkflin.phsnum,tkflin.linnum From tkflin Where tkflin.recnum = @recnum" +
					" And tkflin.bidprc <> 0 And (tkflin.cstcde Is Null Or tkflin.cstcde = 0 Or tkflin.csttyp Is Null Or tkflin.csttyp = 0)", "@recnum", MBString.Str_Num_Val(recnum));
				if (missing.Count == 0)
				{
					return 0;
				}
				string[] first = missing[0];
				MBMessageBox.mbMsgBox(missing.Count.ToString() + " priced takeoff lines have no cost code or cost type; the first is bid item " + first[1] + ", phase " + first[2] + ", line " + first[3] + ".\n\nEnter them before creating the proposal.");
				return -1;
			}
		}

		/// <summary>
		/// The factor that brings the takeoff's extended prices to the final bid amount less the
		/// insurance, tax and bonding added as their own lines.
		/// </summary>
		private decimal Calc_Proposal_Export_Multiplier()
		{
			// Example: a takeoff of 10,000.00 (Grid2 row 2, column 4), a final bid of 11,500.00
			// and 500.00 in adjustments give 11,000.00 / 10,000.00 = 1.1. A zero takeoff, or a bid
			// of zero or less after the adjustments, gives 1.
			decimal takeoff = MBString.Str_Num_Val(Grid2.get_TextMatrix(2, 4));
			decimal adjustments = MBString.Str_Num_Val(lblInsurancePrice.Text) + MBString.Str_Num_Val(lblUseTaxPrice.Text) + MBString.Str_Num_Val(lblBondingPrice.Text);
			decimal bid = MBString.Str_Num_Val(Text7[11].Text) - adjustments;
			if (takeoff == 0 || bid <= 0)
			{
				return 1;
			}
			return bid / takeoff;
		}

		/// <summary>
		/// Puts the rounding difference between the proposal lines and the final bid on the last
		/// line written (by cost code or by bid item).
		/// </summary>
		private void Proposal_Export_Adjust_Last_Line(Transaction transaction, bool byCostCode, string recnum, decimal phase, decimal code, decimal total)
		{
			// The difference is the final bid less the written total, rounded to cents. It is
			// applied only when it is non-zero, under 1.00 either way, and a line has been
			// written.
			decimal difference = MBNumber.Rnd_Num(MBString.Str_Num_Val(Text7[11].Text) - total, 2);
			if (difference == 0 || LinNum == 0 || Math.Abs(difference) >= 1)
			{
				return;
			}
			Dictionary<string, string> key = new Dictionary<string, string>();
			key.Add("recnum", recnum);
			key.Add("phsnum", phase.ToString());
			key.Add("linnum", LinNum.ToString());
			// The line is found by job, phase, LinNum and either the cost code or the bid item.
			// LinNum holds the last line number the caller wrote.
			key.Add(byCostCode ? "cstcde" : "itmnum", code.ToString());
			string line = MiddleMan.GetField(transaction, "prplin", "ttlprp,matprp,labprp,eqpprp,subprp,othprp,usrcs6,usrcs7,usrcs8,usrcs9", key);
			if (line.Length == 0)
			{
				return;
			}
			string[] names = { "ttlprp", "matprp", "labprp", "eqpprp", "subprp", "othprp", "usrcs6", "usrcs7", "usrcs8", "usrcs9" };
			decimal[] amounts = new decimal[names.Length];
			// amounts[0] is the total. The search covers the cost type columns from index 1 and
			// picks the largest absolute amount; on a tie the earlier column is kept.
			int largest = 1;
			for (int i = 0; i < names.Length; i++)
			{
				amounts[i] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref line, "\t"));
				if (i > 0 && Math.Abs(amounts[i]) > Math.Abs(amounts[largest]))
				{
					largest = i;
				}
			}
			// Example: a final bid of 11,000.00 against lines totalling 10,999.97 adds 0.03 to the
			// line's ttlprp and to its largest cost type column.
			MiddleMan.IsUpdatedField(transaction, "prplin", names[0] + GlobalConstants.CrtTab + names[largest] + GlobalConstants.CrtTab,
				(amounts[0] + difference).ToString() + GlobalConstants.CrtTab + (amounts[largest] + difference).ToString() + GlobalConstants.CrtTab, key);
		}

		/// <summary>
		/// The proposal (6-10) by bid item: one line a bid item in each phase, its prices by cost
		/// type, with insurance, tax and bonding on the bid item and phase chosen for them.
		/// </summary>
		public void Mnu_ByBidItem_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender))
			{
				return;
			}
			string action = "create proposal";
			// Saves, requires lines and calculates first, and refuses templates. Vld_Prp_Cst then
			// refuses priced lines that have no cost code or cost type.
			string recnum = Vld_Export(ref action, 1, 1, 1, 0);
			if (recnum.Length == 0 || Vld_Prp_Cst(recnum) != 0)
			{
				return;
			}
			if (MBMessageBox.mbMsgBox("Warning: Any existing proposal for this job will be overwritten.\n\nDo you want to continue?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			// Line prices are multiplied up to the final bid without adjustments. The adjustment
			// amounts below are added unmultiplied, because the multiplier already leaves them
			// out.
			decimal multiplier = Calc_Proposal_Export_Multiplier();
			// The three adjustment amounts: the first sums Text3[14..16], the second is Text3[17],
			// and the third sums Text3[18..20].
			decimal[] adjustmentAmounts = { MBString.Str_Num_Val(Text3[14].Text) + MBString.Str_Num_Val(Text3[15].Text) + MBString.Str_Num_Val(Text3[16].Text), MBString.Str_Num_Val(Text3[17].Text), MBString.Str_Num_Val(Text3[18].Text) + MBString.Str_Num_Val(Text3[19].Text) + MBString.Str_Num_Val(Text3[20].Text) };

			// Phase, then bid item: the proposal prices by cost type (1-9) and the total in 10.
			SortedDictionary<decimal, SortedDictionary<decimal, decimal[]>> phases = new SortedDictionary<decimal, SortedDictionary<decimal, decimal[]>>();
			// slot returns the amounts array for a phase and bid item and creates it on first use.
			// Index 1-9 hold the cost types and 10 holds the total.
			Func<decimal, decimal, decimal[]> slot = (phase, item) =>
			{
				SortedDictionary<decimal, decimal[]> items;
				if (!phases.TryGetValue(phase, out items))
				{
					items = new SortedDictionary<decimal, decimal[]>();
					phases.Add(phase, items);
				}
				decimal[] amounts;
				if (!items.TryGetValue(item, out amounts))
				{
					amounts = new decimal[11];
					items.Add(item, amounts);
				}
				return amounts;
			};

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (string[] fields in ReadRows(connection, "Select tkflin.phsnum,tkflin.itmnum,tkflin.csttyp,tkflin.bidprc From tkflin Where tkflin.recnum = @recnum", "@recnum", MBString.Str_Num_Val(recnum)))
				{
					int type = (int)MBString.Str_Num_Val(fields[3]);
					// Each line's bid price is multiplied and then rounded to cents before it is
					// added, e.g. 1,000.00 × 1.1 gives 1,100.00. Zero prices and cost types
					// outside 1-9 are skipped.
					decimal price = MBNumber.Rnd_Num(MBString.Str_Num_Val(fields[4]) * multiplier, 2);
					if (price == 0 || type < 1 || type > 9)
					{
						continue;
					}
					decimal[] amounts = slot(MBString.Str_Num_Val(fields[1]), MBString.Str_Num_Val(fields[2]));
					amounts[type] += price;
					amounts[10] += price;
				}
				// Each non-zero adjustment goes on the phase (ptotkfcomb[6+i]) and bid item
				// (ptotkfcomb[2+i]) chosen for it, under the cost type in Combo1[i].
				for (int i = 0; i < 3; i++)
				{
					int type = (int)ListBoxManager.Lst_Cmb_Val(Combo1[i]);
					if (adjustmentAmounts[i] != 0 && type >= 1 && type <= 9)
					{
						decimal[] amounts = slot(MBString.Str_Num_Val(ptotkfcomb[6 + i].Text), MBString.Str_Num_Val(ptotkfcomb[2 + i].Text));
						amounts[type] += adjustmentAmounts[i];
						amounts[10] += adjustmentAmounts[i];
					}
				}

				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						Dictionary<string, string> proposalLines = new Dictionary<string, string>();
						proposalLines.Add("recnum", recnum);
						// All of the job's proposal lines are deleted first. The header is then
						// updated by recnum and its _idnum is read, to be the _idref of each new
						// line.
						MiddleMan.DeleteRecord(transaction, "prplin", proposalLines);
						List<RecordDataInfo> header = new List<RecordDataInfo>();
						header.Add(new RecordDataInfo("recnum", recnum));
						header.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
						header.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
						header.Add(new RecordDataInfo("colshw", "1"));
						header.Add(new RecordDataInfo("ntetxt", Text1[3].Text));
						MiddleMan.IsUpdatedRecord(transaction, "propsl", header, recnum, "recnum");
						string proposalID = MiddleMan.GetField(transaction, "propsl", "_idnum", recnum, "recnum");

						// The column names are indexed by cost type, so amounts[c] lands in
						// columns[c]. Index 0 is unused and 10 is the total.
						string[] columns = { null, "matprp", "labprp", "eqpprp", "subprp", "othprp", "usrcs6", "usrcs7", "usrcs8", "usrcs9", "ttlprp" };
						decimal total = 0;
						decimal lastPhase = 0;
						decimal lastItem = 0;
						foreach (KeyValuePair<decimal, SortedDictionary<decimal, decimal[]>> phase in phases)
						{
							// Line numbers start at 1 again in each phase. Phases and bid items
							// come out in ascending numeric order.
							LinNum = 0;
							foreach (KeyValuePair<decimal, decimal[]> item in phase.Value)
							{
								// A bid item whose total came to zero gets no line and no line
								// number.
								if (item.Value[10] == 0)
								{
									continue;
								}
								LinNum++;
								List<RecordDataInfo> line = new List<RecordDataInfo>();
								line.Add(new RecordDataInfo("_idref", proposalID));
								line.Add(new RecordDataInfo("recnum", recnum));
								line.Add(new RecordDataInfo("phsnum", phase.Key.ToString()));
								line.Add(new RecordDataInfo("linnum", LinNum.ToString()));
								line.Add(new RecordDataInfo("itmnum", item.Key.ToString()));
								for (int c = 1; c <= 10; c++)
								{
									line.Add(new RecordDataInfo(columns[c], item.Value[c].ToString()));
								}
								// A child record that fails to add rolls back the delete and every
								// line written so far, and the method returns without the
								// completion message.
								if (!MiddleMan.AddNewChildRecord(transaction, "prplin", line))
								{
									transaction.Rollback();
									this.Cursor = Cursors.Default;
									return;
								}
								// total adds up every written line, adjustments included, for the
								// rounding step after the loop.
								total += item.Value[10];
								lastPhase = phase.Key;
								lastItem = item.Key;
							}
						}
						Proposal_Export_Adjust_Last_Line(transaction, false, recnum, lastPhase, lastItem, total);
						transaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
					this.Cursor = Cursors.Default;
					return;
				}
			}
			this.Cursor = Cursors.Default;
			MBMessageBox.mbMsgBox("Proposal Complete.");
		}

		/// <summary>
		/// Budget (6-2): the takeoff's costs by phase and cost code, split by cost type, replace the
		/// job's budget lines; insurance, tax and bonding marked Include in Budget go on their
		/// own cost code and phase.
		/// </summary>
		private void Mnu_Budget_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender))
			{
				return;
			}
			string action = "create the budget";
			// The budget uses the same checks as the proposal. A budget is refused for templates.
			string recnum = Vld_Export(ref action, 1, 1, 1, 0);
			if (recnum.Length == 0)
			{
				return;
			}
			if (MBMessageBox.mbMsgBox("Warning: Any existing budget for this job will be overwritten.\n\nDo you want to continue?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			// Phase, then cost code: hours, costs by cost type (1-9), total in 10, units in 11.
			SortedDictionary<decimal, SortedDictionary<decimal, decimal[]>> budget = new SortedDictionary<decimal, SortedDictionary<decimal, decimal[]>>();
			// slot returns the amounts for a phase and cost code and creates them on first use.
			// Index 0 holds hours, 1-9 the cost types and 10 the total.
			Func<decimal, decimal, decimal[]> slot = (phase, code) =>
			{
				SortedDictionary<decimal, decimal[]> codes;
				if (!budget.TryGetValue(phase, out codes))
				{
					codes = new SortedDictionary<decimal, decimal[]>();
					budget.Add(phase, codes);
				}
				decimal[] amounts;
				if (!codes.TryGetValue(code, out amounts))
				{
					amounts = new decimal[12];
					codes.Add(code, amounts);
				}
				return amounts;
			};
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// fields[3] is the cost type, fields[4] the extended total and fields[5] the
				// extended quantity, following ReadRows' numbering from 1.
				foreach (string[] fields in ReadRows(connection, "Select tkflin.phsnum,tkflin.cstcde,tkflin.csttyp,tkflin.extttl,tkflin.extqty From tkflin Where tkflin.recnum = @recnum", "@recnum", MBString.Str_Num_Val(recnum)))
				{
					int type = (int)MBString.Str_Num_Val(fields[3]);
					decimal cost = MBString.Str_Num_Val(fields[4]);
					// A line is kept when either its cost or its quantity is non-zero. Only cost
					// type 2 adds its quantity to the hours.
					if (type < 1 || type > 9 || (cost == 0 && MBString.Str_Num_Val(fields[5]) == 0))
					{
						continue;
					}
					decimal[] amounts = slot(MBString.Str_Num_Val(fields[1]), MBString.Str_Num_Val(fields[2]));
					amounts[type] += cost;
					amounts[10] += cost;
					if (type == 2)
					{
						amounts[0] += MBString.Str_Num_Val(fields[5]);
					}
				}
				decimal[] extras = { MBString.Str_Num_Val(Text3[14].Text) + MBString.Str_Num_Val(Text3[15].Text) + MBString.Str_Num_Val(Text3[16].Text), MBString.Str_Num_Val(Text3[17].Text), MBString.Str_Num_Val(Text3[18].Text) + MBString.Str_Num_Val(Text3[19].Text) + MBString.Str_Num_Val(Text3[20].Text) };
				for (int i = 0; i < 3; i++)
				{
					int type = (int)ListBoxManager.Lst_Cmb_Val(Combo1[i]);
					decimal code = MBString.Str_Num_Val(Text3[21 + i].Text);
					// An adjustment goes into the budget only when its Include box (chk_Include[i
					// + 1]) is checked, its amount is non-zero, its cost type is 1-9 and a cost
					// code is entered in Text3[21 + i]. It goes on the phase from ptotkfcomb[6 +
					// i].
					if (chk_Include[i + 1].Checked && extras[i] != 0 && type >= 1 && type <= 9 && code > 0)
					{
						decimal[] amounts = slot(MBString.Str_Num_Val(ptotkfcomb[6 + i].Text), code);
						amounts[type] += extras[i];
						amounts[10] += extras[i];
					}
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						Dictionary<string, string> budgetLines = new Dictionary<string, string>();
						budgetLines.Add("recnum", recnum);
						// Existing budget lines are deleted. The budget header is kept when
						// present, or created, and its _idnum becomes the lines' _idref.
						MiddleMan.DeleteRecord(transaction, "bdglin", budgetLines);
						string budgetID;
						if (!MiddleMan.RecordExists(transaction, "budget", recnum, "recnum"))
						{
							List<RecordDataInfo> header = new List<RecordDataInfo>();
							header.Add(new RecordDataInfo("recnum", recnum));
							header.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
							header.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
							MiddleMan.AddNewParentRecord(transaction, "budget", header, out budgetID);
						}
						else
						{
							budgetID = MiddleMan.GetField(transaction, "budget", "_idnum", recnum, "recnum");
						}
						// columns[c] receives amounts[c]: hours at 0, cost types 1-9, and the
						// total at 10.
						string[] columns = { "hrsbdg", "matbdg", "labbdg", "eqpbdg", "subbdg", "othbdg", "usrcs6", "usrcs7", "usrcs8", "usrcs9", "ttlbdg" };
						foreach (KeyValuePair<decimal, SortedDictionary<decimal, decimal[]>> phase in budget)
						{
							// Lines are numbered from 1 within each phase, in ascending cost code
							// order, and each value is rounded to cents.
							int line = 0;
							foreach (KeyValuePair<decimal, decimal[]> code in phase.Value)
							{
								line++;
								List<RecordDataInfo> fields = new List<RecordDataInfo>();
								fields.Add(new RecordDataInfo("_idref", budgetID));
								fields.Add(new RecordDataInfo("recnum", recnum));
								fields.Add(new RecordDataInfo("phsnum", phase.Key.ToString()));
								fields.Add(new RecordDataInfo("linnum", line.ToString()));
								fields.Add(new RecordDataInfo("cstcde", code.Key.ToString()));
								for (int c = 0; c < columns.Length; c++)
								{
									fields.Add(new RecordDataInfo(columns[c], MBNumber.Rnd_Num(code.Value[c], 2).ToString()));
								}
								MiddleMan.AddNewChildRecord(transaction, "bdglin", fields);
							}
						}
						transaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
					this.Cursor = Cursors.Default;
					return;
				}
			}
			this.Cursor = Cursors.Default;
			MBMessageBox.mbMsgBox("Budget Complete.");
		}

		/// <summary>
		/// Change orders from the takeoff's change bid items (type 4), by job or by phase, through
		/// the Export dialog.
		/// </summary>
		private void ExportChangeOrders(bool byPhase)
		{
			// Change orders take the same checks as the other exports, then build their list with
			// Takeoffs.ExportCOPrime.
			string action = "export change orders";
			string recnum = Vld_Export(ref action, 1, 1, 1, 0);
			if (recnum.Length == 0)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Takeoffs.ExportCOPrime changes = new Takeoffs.ExportCOPrime();
				string changeList = changes.BuildExportList(connection, recnum);
				if (changeList.Length == 0)
				{
					MBMessageBox.mbMsgBox("The takeoff has no priced lines on change bid items.");
					return;
				}
				// A non-empty result is a message naming what is invalid, and the export stops
				// there.
				string invalid = changes.ValidateCostCodeAndType(changeList, recnum);
				if (invalid.Length > 0)
				{
					MBMessageBox.mbMsgBox(invalid);
					return;
				}
				// The phase list is cleared each time so that a by-job export does not carry the
				// list of an earlier by-phase export. GetPhaseList may also rewrite changeList
				// through ref.
				Export.DefInstance.strCObyPhaseList = string.Empty;
				if (byPhase)
				{
					Export.DefInstance.strCObyPhaseList = changes.GetPhaseList(connection, ref changeList, recnum);
				}
				// No amounts are passed for change orders.
				Show_Export(byPhase ? "Change Orders by Phase" : "Change Orders", recnum, changeList, string.Empty);
			}
		}

		private void Mnu_POJob_Click(object eventSender, EventArgs eventArgs)
		{
			// The purchase order, subcontract and RFP menus differ only in title, action text,
			// grouping field and whether only subcontract lines are taken.
			Export_Vendor_Lines(eventSender, "Purchase Orders", "export purchase orders", string.Empty, false);
		}

		private void Mnu_POPhase_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "Purchase Orders by Job/Phase", "export purchase orders", "phsnum", false);
		}

		private void Mnu_POChange_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "Purchase Orders by Change", "export purchase orders", "itmnum", false);
		}

		private void Mnu_POTask_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "Purchase Orders by Task", "export purchase orders", "tsknum", false);
		}

		private void Mnu_SubJob_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "Subcontracts", "export subcontracts", string.Empty, true);
		}

		private void Mnu_SubPhase_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "Subcontracts by Job/Phase", "export subcontracts", "phsnum", true);
		}

		private void mnu_RFP_Job_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "RFP", "export requests for proposal", string.Empty, false);
		}

		private void mnu_RFP_Phase_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Vendor_Lines(eventSender, "RFP by Job/Phase", "export requests for proposal", "phsnum", false);
		}

		/// <summary>
		/// Hands the takeoff's vendors (and, grouped, their phases, bid items or tasks) with their
		/// line costs to the Export dialog, which lists them and writes the chosen records. The
		/// lines are those the export classes take (ExportLines.BuildLinesSQL): no assembly
		/// headers; subcontracts only cost type 4, the others cost type 4 only when asked.
		/// </summary>
		private void Export_Vendor_Lines(object sender, string title, string action, string groupField, bool subcontracts)
		{
			if (!hasAccess(sender))
			{
				return;
			}
			string recnum = Vld_Export(ref action, 1, 1, 1, 0);
			if (recnum.Length == 0)
			{
				return;
			}
			// Only lines outside assemblies and with a non-zero extended quantity are taken.
			// Subcontracts take cost type 4 alone.
			string lineFilter = "tkflin.asmnum = 0 And tkflin.extqty <> 0";
			if (subcontracts)
			{
				UpdIncSub = 0;
				lineFilter += " And tkflin.csttyp = 4";
			}
			else
			{
				// UpdIncSub records the answer and Show_Export passes it to the Export dialog as
				// DlgRtn, so it must be set before Show_Export. Answering No leaves out cost type
				// 4 lines.
				UpdIncSub = MBMessageBox.mbMsgBox("Do you want to include subcontract lines (cost type 4)?", MBMessageBox.MsgBoxStyle.YesNo) == MBMessageBox.eRtnMsg.MB_Yes ? -1 : 0;
				if (UpdIncSub == 0)
				{
					lineFilter += " And tkflin.csttyp <> 4";
				}
			}
			string fields = "tkflin.prmvnd,tkflin.extttl" + (groupField.Length > 0 ? ",tkflin." + groupField : string.Empty);
			Dictionary<string, decimal> amounts = new Dictionary<string, decimal>();
			List<string> order = new List<string>();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Only lines with a vendor are read, sorted by vendor and then the group field.
				// That sort gives the order of the lists built below.
				foreach (string[] values in ReadRows(connection, "Select " + fields + " From tkflin Where tkflin.recnum = @recnum And tkflin.prmvnd > 0 And " + lineFilter +
					" Order By tkflin.prmvnd" + (groupField.Length > 0 ? ",tkflin." + groupField : string.Empty), "@recnum", MBString.Str_Num_Val(recnum)))
				{
					// The key is the vendor, or the vendor and the group value separated by a tab,
					// both as numeric values. Extended totals of lines with the same key add up.
					string key = MBString.Str_Num_Val(values[1]).ToString() + (groupField.Length > 0 ? "\t" + MBString.Str_Num_Val(values[3]).ToString() : string.Empty);
					if (!amounts.ContainsKey(key))
					{
						amounts.Add(key, 0);
						order.Add(key);
					}
					amounts[key] += MBString.Str_Num_Val(values[2]);
				}
			}
			// No matching line means no vendor to list, and the dialog is not opened.
			if (order.Count == 0)
			{
				MBMessageBox.mbMsgBox("The takeoff has no lines with a vendor to " + action + ".");
				return;
			}
			// The two strings are parallel and tab-terminated. Vendor 12 with phases 1 and 2, for
			// example, gives vendors "12\t12\t" and totals "500\t1\t300\t2\t"; without a group the
			// totals are just "800\t".
			StringBuilder vendors = new StringBuilder();
			StringBuilder totals = new StringBuilder();
			foreach (string key in order)
			{
				string vendor = key;
				string group = string.Empty;
				int tab = key.IndexOf('\t');
				if (tab >= 0)
				{
					vendor = key.Substring(0, tab);
					group = key.Substring(tab + 1);
				}
				vendors.Append(vendor).Append("\t");
				totals.Append(MBNumber.Rnd_Num(amounts[key], 2).ToString()).Append("\t");
				if (groupField.Length > 0)
				{
					totals.Append(group).Append("\t");
				}
			}
			Show_Export(title, recnum, vendors.ToString(), totals.ToString());
		}

		/// <summary>
		/// Opens the Export dialog on a list: DlgTxt carries the list, DlgTtl its amounts and
		/// DlgRtn whether subcontract lines are included ("Y"/"N"), as Export's MyOnLoad reads
		/// them.
		/// </summary>
		private void Show_Export(string title, string recnum, string list, string amounts)
		{
			// The Export instance's properties and the three globals must all be set before the
			// dialog is shown, since it reads them as it loads.
			Export.DefInstance.TypTtl = title;
			Export.DefInstance.JobNum = recnum;
			Export.DefInstance.IsCanada = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada;
			Export.DefInstance.pblnIncludeNotes = Mnu_Prt_Nte.Checked;
			GlobalConstants.DlgTxt = list;
			GlobalConstants.DlgTtl = amounts;
			GlobalConstants.DlgRtn = UpdIncSub != 0 ? "Y" : "N";
			FormManager.Frm_Shw_Frm(Export.DefInstance, 1);
		}

		private void Mnu_WrkOrd_Grid_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Work_Order(eventSender, false);
		}

		private void Mnu_WrkOrd_Takeoff_Click(object eventSender, EventArgs eventArgs)
		{
			Export_Work_Order(eventSender, true);
		}

		/// <summary>
		/// Service work order lines from the grid shown or the whole takeoff: the parts and
		/// assemblies with their quantities and prices go to the clipboard in the work order
		/// grid's layout, to be pasted into 11-2.
		/// </summary>
		private void Export_Work_Order(object sender, bool wholeTakeoff)
		{
			// Needs access to the menu item and a loaded job or template. Sav_Grd then brings the
			// visible edits into Grid_Data.
			if (!hasAccess(sender) || (Text1[0].Enabled && !IsTemplate))
			{
				return;
			}
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			StringBuilder lines = new StringBuilder();
			int count = 0;
			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (Grid_Data.IsBlankRow(row) || (!wholeTakeoff && !(MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1)) == LstItm && MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2)) == LstPhs)))
				{
					continue;
				}
				// Each line holds Grid_Data columns 3, 5, 6, 7, 13, 10 and 21, tab-separated and
				// ended by CRLF, in the order of the work order grid.
				lines.Append(Grid_Data.get_TextMatrix(row, 3)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 5)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 6)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 7)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 13)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 10)).Append("\t")
					.Append(Grid_Data.get_TextMatrix(row, 21)).Append("\r\n");
				count++;
			}
			if (count == 0)
			{
				MBMessageBox.mbMsgBox("There are no lines to export.");
				return;
			}
			// The clipboard is replaced only when at least one line was found.
			Clipboard.SetText(lines.ToString());
			MBMessageBox.mbMsgBox(count.ToString() + " lines were copied for pasting into a service work order.");
		}

		/// <summary>
		/// Export > Takeoff File: the takeoff (or template) as a template file.
		/// </summary>
		private void Mnu_TakeoffFile_Click(object eventSender, EventArgs eventArgs)
		{
			// Takeoff File export is handled by mnuExportTemplate_Click with the same sender and
			// arguments.
			mnuExportTemplate_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// Export > Project Values File: the project values grid to a file.
		/// </summary>
		private void mnu_ProjVal_Export_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender))
			{
				return;
			}
			// An empty file name means the dialog was cancelled.
			string fileName = FileIO.Fil_Fle_Nme_SaveFileDialog("*.Project_Values", " Project Values (*.Project_Values)|*.Project_Values", PathHelper.CompanyDataFolderUNC, "Save File", "*.Project_Values");
			if (fileName.Length == 0)
			{
				return;
			}
			List<string> lines = new List<string>();
			// ExportTemplateVariables fills the lines written to the file. Import > Project Values
			// File reads them back as tab-separated values.
			ExportTemplateVariables(ref lines);
			FileIO.WriteData(fileName, lines, false);
			MBMessageBox.mbMsgBox("Project values export complete.");
		}

		#endregion

		#region Import

		/// <summary>
		/// Import > Project Values File: the values of a file written by Export > Project Values
		/// File are added below the project values.
		/// </summary>
		private void mnu_ProjVal_Import_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender) || (Text1[0].Enabled && !IsTemplate))
			{
				return;
			}
			string fileName = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Project_Values", " Project Values (*.Project_Values)|*.Project_Values", PathHelper.CompanyDataFolderUNC, "Open File", string.Empty);
			if (fileName.Length == 0)
			{
				return;
			}
			// Imported values go below the last used row of Grid1, so existing project values are
			// kept and duplicates are not checked.
			int row = GridManager.Fnd_Lst(Grid1);
			foreach (string line in FileIO.ReadData(fileName))
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				row++;
				if (row >= Grid1.Rows)
				{
					Grid1.Rows = row + 1;
				}
				string[] values = line.Split('\t');
				// Field k of a line goes into column k + 1. Column 0 and the last column are never
				// written, and extra fields are dropped.
				for (int col = 1; col < Grid1.Cols - 1 && col <= values.Length; col++)
				{
					Grid1.set_TextMatrix(row, col, values[col - 1]);
				}
			}
			GridManager.Grd_Ren(Grid1, 1);
			// Marks the takeoff changed so the imported values are saved.
			Changes = -1;
		}

		/// <summary>
		/// Import > Takeoff File: a template file opens as a template when no job is shown;
		/// with a job, its lines and project values are added to the job's takeoff.
		/// </summary>
		private void Mnu_ImpTakeoffFile_Click(object eventSender, EventArgs eventArgs)
		{
			if (!hasAccess(eventSender))
			{
				return;
			}
			string fileName = FileIO.Fil_Fle_Nme_OpenFileDialog("*.template", " Takeoff Template (*.template)|*.template", PathHelper.CompanyTakeoffTemplatesFolder, "Open File", string.Empty);
			if (fileName.Length == 0)
			{
				return;
			}
			string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
			// With no job shown, or with a template open, the file is loaded as a template. The
			// user is first asked about unsaved changes.
			if (Text1[0].Enabled || IsTemplate)
			{
				// Frm_Ext_Msg's answer 2 stops the import, and 6 saves first, stopping if changes
				// remain. Any other answer goes on without saving.
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
				}
				// LoadTemplate is given the file name without its folder or extension.
				LoadTemplate(name);
				return;
			}

			// With a job shown, the visible grid is saved first, because the file's lines are
			// added to Grid_Data.
			Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			string section = string.Empty;
			int variableRow = GridManager.Fnd_Lst(Grid1);
			int added = 0;
			foreach (string line in FileIO.ReadData(fileName))
			{
				// A line of the form "*** name ***" starts a section. Lines before the first
				// header, and sections other than the two below, are ignored.
				if (line.StartsWith("*** ") && line.EndsWith(" ***"))
				{
					section = line;
					continue;
				}
				if (line.Trim().Length == 0)
				{
					continue;
				}
				// Each takeoff line is split on tabs and added as a row through AddTemplateRow.
				// Only these rows are counted in the message.
				if (section == "*** Takeoff Lines ***")
				{
					Grid_Data.AddTemplateRow(line.Split('\t'));
					added++;
				}
				else if (section == "*** Global Variables ***")
				{
					// Global variables are added after Grid1's last used row, in the same way as
					// the project values import.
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
				}
			}
			// Grid pointers are rebuilt after rows have been added to Grid_Data, and the details
			// are then refreshed.
			UpdateGridPointers();
			RefreshDetails();
			MBMessageBox.mbMsgBox(added.ToString() + " takeoff lines were imported.");
		}

		#endregion
	}
}
