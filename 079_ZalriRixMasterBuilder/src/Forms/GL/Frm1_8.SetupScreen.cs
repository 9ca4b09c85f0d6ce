/*
 * Shows the single lgrset row as text boxes and check boxes spread over three tabs, then writes it
 * back and refreshes the in-memory ledger setup. The static tables drive both the layout and the
 * field list, so the field names become keys of fieldBoxes and fieldChecks. Load asks MiddleMan
 * for all those fields at once and splits the reply. Save first validates the ranges and accounts,
 * then writes one record in a transaction and reloads LedgerProps. The Changes counter links the
 * typing, load, save and closing handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-8 General Ledger Setup: the one-record ledger setup table (lgrset) shown and saved as 7-1
	// Company Information does its one-record cmpany table: Frm_Frm_Lod, the fields read with
	// MiddleMan.GetField, the save in one transaction. The fields are the ones LedgerSetup.
	// GetLedgerSetUp hands to posting (account ranges, posting accounts, period settings), the
	// inventory method and offset account (Lgr_Inv_Method), the holdback accounts and the
	// period-from-date switch the main menu reads; after a save they are read into LedgerProps again.
	internal partial class Frm1_8 : VbxForm
	{
		/// <summary>
		/// Each row holds the low field, the high field and the caption. Save rejects a row whose
		/// low value is above its high, for example low 1500 with high 1499.
		/// </summary>
		private static readonly string[,] AccountRanges =
		{
			{ "lowcsh", "hghcsh", "Cash" }, { "lowast", "hghast", "Current Assets" }, { "lowwip", "hghwip", "WIP Assets" },
			{ "lowoth", "hghoth", "Other Assets" }, { "lowfix", "hghfix", "Fixed Assets" }, { "lowdpr", "hghdpr", "Depreciation" },
			{ "lowcur", "hghcur", "Current Liabilities" }, { "lowlng", "hghlng", "Long Term Liabilities" }, { "loweqt", "hgheqt", "Equity" },
			{ "lowown", "hghown", "Owner's Drawing" }, { "lowopr", "hghopr", "Operating Income" }, { "lowinc", "hghinc", "Other Income" },
			{ "lowdir", "hghdir", "Direct Expense" }, { "loweqp", "hgheqp", "Equipment/Shop Expense" }, { "lowovh", "hghovh", "Overhead Expense" },
			{ "lowadm", "hghadm", "Administrative Expense" }, { "lowtax", "hghtax", "After Tax Income/Expense" }
		};

		// In the order GetLedgerSetUp reads them, named as LedgerSetup.DedAccounts names their slots.
		private static readonly string[,] PostingAccounts =
		{
			{ "ded_ar", "Accounts Receivable" }, { "ded_sr", "Service Receivables" }, { "ded_ap", "Accounts Payable" },
			{ "dedinv", "Inventory" }, { "dedeqp", "Equipment Assets" }, { "deddpr", "Equipment Depreciation" },
			{ "dedlns", "Equipment Loans" }, { "ar_tax", "Sales Tax Payable" }, { "ar_fin", "Finance Charges" },
			{ "ar_dsc", "Discounts Given" }, { "ar_wip", "WIP Payroll" }, { "ar_ern", "Retained Earnings" },
			{ "eqpjcs", "Direct Equipment" }, { "eqprpr", "Equipment Repair" }, { "eqprvn", "Equipment Revenue" },
			{ "ap_cmp", "Workers' Compensation" }, { "ap_dsc", "Discounts Earned" }, { "ap_tax", "PO Sales Tax" },
			{ "fv_wip", "Freight WIP" }, { "fv_dcs", "Freight Direct Cost" }, { "fv_ohc", "Freight Overhead" },
			{ "dftact", "Imported Payroll Default" }, { "ar_hld", "Receivable Holdback" }, { "ap_hld", "Payable Holdback" },
			{ "ap_sub", "PO Sales Tax Subaccount" }, { "fv_dsb", "Freight Direct Subaccount" }, { "fv_ohs", "Freight Overhead Subaccount" },
			{ "use_ap", "Use Tax Payable" }, { "usewip", "Use Tax WIP" }, { "usedcs", "Use Tax Direct Cost" },
			{ "useohc", "Use Tax Overhead" }, { "useeqc", "Use Tax Equipment" }, { "invofs", "Inventory Offset" }
		};

		// These hold subaccounts (LedgerProps.POTaxSub, DirCostSub, OvrCstSub), not ledger accounts.
		private static readonly HashSet<string> SubaccountFields = new HashSet<string> { "ap_sub", "fv_dsb", "fv_ohs" };

		private static readonly string[,] PeriodSettings =
		{
			{ "fscyrd", "Fiscal Year End" }, { "curprd", "Default Period" }, { "vfydte", "Verify Period" }, { "invmth", "Inventory Method" }
		};

		/// <summary>
		/// These are stored as 1 or 0. After a save, prddte is copied into
		/// GlobalConstants.UsePeriodSetFromDate.
		/// </summary>
		private static readonly string[,] Switches =
		{
			{ "blkexp", "Require a cost type on expense accounts" },
			{ "requse", "Require use tax expense posting accounts" },
			{ "prddte", "Set the posting period from the transaction date" }
		};

		/// <summary>
		/// This is the unsaved-edit flag, passed by ref to the FormManager helpers, and zero means
		/// clean. Check boxes set it to -1. Load and a successful save reset it. FormClosing hands
		/// it to Frm_Ext_Msg.
		/// </summary>
		private int Changes = 0;
		/// <summary>
		/// Taken from GlobalConstants.PmSave on load and passed to Sec_Msg before every save.
		/// </summary>
		private int FrmSave = 0;
		/// <summary>
		/// Keyed by the bare column name, without the lgrset prefix. The keys are exactly the
		/// columns read on load and written on save.
		/// </summary>
		private readonly Dictionary<string, VbxTextBox> fieldBoxes = new Dictionary<string, VbxTextBox>();
		private readonly Dictionary<string, CheckBox> fieldChecks = new Dictionary<string, CheckBox>();
		private MenuStrip MainMenu1;
		private ToolStripMenuItem Mnu_Save;
		private ToolStripMenuItem Mnu_Exit;

		/// <summary>
		/// Posting accounts fill two columns of 17 rows. Entry 20, for example, gets column 20/17 =
		/// 1 and row 20%17 = 3, so its caption sits at left 340, its box at left 520, and both at
		/// top 10+3*26 = 88.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			MainMenu1 = new MenuStrip();
			ToolStripMenuItem mnuFile = new ToolStripMenuItem("&File");
			Mnu_Save = new ToolStripMenuItem("&Save", null, Mnu_Save_Click) { ShortcutKeys = Keys.Control | Keys.S };
			Mnu_Exit = new ToolStripMenuItem("E&xit", null, Mnu_Exit_Click);
			mnuFile.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Save, new ToolStripSeparator(), Mnu_Exit });
			MainMenu1.Items.Add(mnuFile);

			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			TabPage ranges = new TabPage("Account Ranges") { AutoScroll = true };
			TabPage accounts = new TabPage("Posting Accounts") { AutoScroll = true };
			TabPage periods = new TabPage("Periods and Options") { AutoScroll = true };
			tabs.TabPages.AddRange(new[] { ranges, accounts, periods });

			ranges.Controls.Add(new Label { Text = "Low", Location = new Point(190, 8), AutoSize = true });
			ranges.Controls.Add(new Label { Text = "High", Location = new Point(290, 8), AutoSize = true });
			for (int i = 0; i < AccountRanges.GetLength(0); i++)
			{
				int top = 28 + i * 26;
				AddCaption(ranges, AccountRanges[i, 2], 10, top);
				AddBox(ranges, AccountRanges[i, 0], 190, top, 90);
				AddBox(ranges, AccountRanges[i, 1], 290, top, 90);
			}
			for (int i = 0; i < PostingAccounts.GetLength(0); i++)
			{
				int column = i / 17, top = 10 + (i % 17) * 26;
				AddCaption(accounts, PostingAccounts[i, 1], 10 + column * 330, top);
				AddBox(accounts, PostingAccounts[i, 0], 190 + column * 330, top, 90);
			}
			for (int i = 0; i < PeriodSettings.GetLength(0); i++)
			{
				AddCaption(periods, PeriodSettings[i, 1], 10, 10 + i * 26);
				AddBox(periods, PeriodSettings[i, 0], 190, 10 + i * 26, 90);
			}
			for (int i = 0; i < Switches.GetLength(0); i++)
			{
				CheckBox check = new CheckBox { Text = Switches[i, 1], Location = new Point(10, 130 + i * 26), AutoSize = true };
				check.CheckedChanged += (s, e) => Changes = -1;
				fieldChecks.Add(Switches[i, 0], check);
				periods.Controls.Add(check);
			}

			Controls.Add(tabs);
			Controls.Add(MainMenu1);
			MainMenuStrip = MainMenu1;
			ClientSize = new Size(680, 520);
			Name = "Frm1_8";
			Load += Frm1_8_Load;
			FormClosing += Frm1_8_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}

		private static void AddCaption(Control parent, string text, int left, int top)
		{
			// The caption is 175 wide and right-aligned, so starting at 10 it ends at 185, just
			// before a box at 190. The extra 3 pixels line its text up with the 20-high box.
			parent.Controls.Add(new Label { Text = text, Location = new Point(left, top + 3), Size = new Size(175, 18), TextAlign = ContentAlignment.TopRight });
		}

		private void AddBox(Control parent, string field, int left, int top, int width)
		{
			VbxTextBox box = new VbxTextBox { DataField = "lgrset." + field, Location = new Point(left, top), Size = new Size(width, 20), Name = "lgrset_" + field };
			// The lambdas capture the form, so the ref points at the form's own Changes field.
			box.Enter += (s, e) => FormManager.Frm_Txt_Gfc(ref Changes, box);
			box.KeyPress += Field_KeyPress;
			box.Leave += (s, e) => FormManager.Frm_Txt_Lfc(box);
			// Dictionary.Add throws on a repeated key, so every column name must be unique across
			// all the tables.
			fieldBoxes.Add(field, box);
			parent.Controls.Add(box);
		}

		private void Field_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng can replace the key code through the ref, and setting it to 0 means the
			// key is swallowed.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, (VbxTextBox)sender);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			// Written back so that a replacement code, not the typed one, reaches the box.
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private List<string> FieldNames()
		{
			// The same list builds the query and drives the parsing, so the values and the names
			// stay in step.
			List<string> names = new List<string>(fieldBoxes.Keys);
			names.AddRange(fieldChecks.Keys);
			return names;
		}

		private void Frm1_8_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod(ref Changes, "lgrset", this);
			FrmSave = GlobalConstants.PmSave;
			List<string> names = FieldNames();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string values = MiddleMan.GetField(connection, "lgrset", string.Join(",", names), "", "");
				// The values come back tab-separated in the order the fields were asked for.
				foreach (string name in names)
				{
					string value = MBString.Str_Nxt_Stx(ref values, "\t");
					if (fieldBoxes.ContainsKey(name))
					{
						fieldBoxes[name].Text = value;
					}
					else
					{
						// Only a stored value that reads as 1 checks the box; anything else leaves
						// it unchecked.
						fieldChecks[name].Checked = MBString.Str_Num_Val(value) == 1;
					}
				}
			}
			// Filling Checked above fires CheckedChanged, which sets Changes to -1, so it is
			// cleared here to keep a freshly loaded form clean.
			Changes = 0;
		}

		private void Mnu_Save_Click(object sender, EventArgs eventArgs)
		{
			// A true result stops the save before any check or write, and Changes keeps its value.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Every check runs before any write. The first failure shows a message, focuses
				// the offending box and returns with nothing saved.
				for (int i = 0; i < AccountRanges.GetLength(0); i++)
				{
					if (MBString.Str_Num_Val(fieldBoxes[AccountRanges[i, 0]].Text) > MBString.Str_Num_Val(fieldBoxes[AccountRanges[i, 1]].Text))
					{
						MBMessageBox.mbMsgBox("The low account of the " + AccountRanges[i, 2] + " range is above its high account.");
						FormManager.Frm_Set_Fcs(fieldBoxes[AccountRanges[i, 0]]);
						return;
					}
				}
				for (int i = 0; i < PostingAccounts.GetLength(0); i++)
				{
					string field = PostingAccounts[i, 0];
					decimal account = MBString.Str_Num_Val(fieldBoxes[field].Text);
					// A zero account is allowed and skipped, and subaccount fields skip the
					// lookup. Any other value must match a recnum in lgract.
					if (account != 0 && !SubaccountFields.Contains(field) && !MiddleMan.RecordExists(connection, "lgract", account.ToString(), "recnum"))
					{
						MBMessageBox.mbMsgBox("Ledger account " + account.ToString() + " (" + PostingAccounts[i, 1] + ") does not exist.");
						FormManager.Frm_Set_Fcs(fieldBoxes[field]);
						return;
					}
				}

				List<RecordDataInfo> record = new List<RecordDataInfo>();
				foreach (KeyValuePair<string, VbxTextBox> box in fieldBoxes)
				{
					// fscyrd is saved as typed, while every other box is saved as its Str_Num_Val
					// number.
					record.Add(new RecordDataInfo(box.Key, box.Key == "fscyrd" ? box.Value.Text : MBString.Str_Num_Val(box.Value.Text).ToString()));
				}
				foreach (KeyValuePair<string, CheckBox> check in fieldChecks)
				{
					record.Add(new RecordDataInfo(check.Key, check.Value.Checked ? "1" : "0"));
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// All columns go in as one record, and they are committed only if no
						// exception occurs. On an SQLException the method returns before
						// LedgerProps is refreshed and before Changes is reset.
						MiddleMan.IsUpdatedField(transaction, "lgrset", record, new Dictionary<string, string>(), false);
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}

				// Posting reads the setup from LedgerProps, as loaded when the company was opened.
				LedgerSetup.GetLedgerSetUp(connection, ref LedgerProps.LgrDed, ref LedgerProps.FiscalYearEnd, ref LedgerProps.DefaultPeriod, ref LedgerProps.VerifyPeriod, ref LedgerProps.RequireCostTypeOnExpenseAccount, ref LedgerProps.RequireUseTaxExpensePostingAccounts);
				// Taken from the check box as saved, not read back from the table.
				GlobalConstants.UsePeriodSetFromDate = fieldChecks["prddte"].Checked;
			}
			// Reached only after a committed save.
			Changes = 0;
		}

		private void Mnu_Exit_Click(object sender, EventArgs eventArgs)
		{
			Close();
		}

		private void Frm1_8_FormClosing(object sender, FormClosingEventArgs eventArgs)
		{
			// Only closes started by the user prompt about unsaved changes; any other close reason
			// goes through unasked.
			if (eventArgs.CloseReason != CloseReason.UserClosing)
			{
				return;
			}
			// Changes is passed in here. A result of 2 cancels the close, 6 saves first, and any
			// other result lets the form close.
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2:
					eventArgs.Cancel = true;
					break;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					// Every early return in Mnu_Save_Click leaves Changes nonzero, so a refused or
					// failed save keeps the form open.
					eventArgs.Cancel = Changes != 0;
					break;
			}
		}
	}
}
