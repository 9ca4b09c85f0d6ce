/*
 * Backs an AR billing entry form whose grid rows carry unit price, scheduled, change, previous,
 * current, total and balance quantities and amounts, along with retention and tax columns. New_Rcd
 * asks whether to save pending edits, clears the form and grid, resets menus, toolbar buttons, tax
 * rates and user-defined fields, and zeroes the Changes counter last. Clc_Lin can apply the header
 * retention rate and, in the US edition, mark lines taxable. It then recomputes every grid row's
 * derived columns, writes them back formatted and finishes by calling Clc_Ttl on the same
 * connection. Chk_Prv_Qty tests whether the current grid selection covers unit prices on lines
 * with a previous quantity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_9
		: VbxForm
	{
		#region "Upgrade Support "
		private static Frm3_9 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion
		private int LstFcs;
		/// <summary>
		/// Passed by ref to Frm_Clr_Frm in New_Rcd and forced back to 0 at the end of it, so a
		/// freshly cleared record never counts as changed.
		/// </summary>
		private int Changes;
		private decimal PrvRcd;
		private int FrmVoid;
		private int FrmSave;
		private int FrmPrd;
		private bool TextPop;
		private bool focusOnImportantNotes;
		private bool RequiresCalculation;
		private decimal gstRate;
		private decimal pstRate;
		private decimal hstRate;
		private bool isJobGSTHSTExempt;
		private bool isJobPSTExempt;
		private bool isPstCompounded;
		private bool sortedEditableGridWithLineNum;
		private decimal invoiceTotalAtRecordDisplay;
		private decimal lastNewRecordNumber;
		private bool OnLoadRan;
		private bool isInitializingComponent;
		private bool isDisplayingRecord;
		#region Constants
		/// <summary>
		/// P/Invoke declaration of the Win32 mouse_event function, used with the MOUSEEVENTF_*
		/// flags below to synthesize button presses.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		private const int MOUSEEVENTF_LEFTDOWN = 0x2;
		private const int MOUSEEVENTF_LEFTUP = 0x4;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		/// <summary>
		/// Standard Win32 message identifiers for WM_PARENTNOTIFY and WM_LBUTTONDOWN.
		/// </summary>
		private const int WM_PARENTNOTIFY = 0x210;
		private const int WM_LBUTTONDOWN = 0x201;
		#endregion
		private bool skipBtnCmd;

		private System.ComponentModel.IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Find;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_FileSep3;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_SaveTmpl;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Period;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Calculate;
		public ToolStripSeparator Mnu_OptSep5;
		public ToolStripMenuItem Mnu_Setup;
		public ToolStripSeparator Mnu_Sep;
		public ToolStripMenuItem Mnu_Submit;
		public ToolStripMenuItem Mnu_Post;
		public ToolStripMenuItem Mnu_Next;
		public ToolStripSeparator Mnu_Sep3;
		public ToolStripMenuItem Mnu_Invoice;
		public ToolStripSeparator Mnu_Sep4;
		public ToolStripMenuItem Mnu_Proposal;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_UpdTtl;
		public ToolStripMenuItem Mnu_Update;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		private VbxCheckBox _Check1_1;
		private Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		private VbxCheckBox _Check1_0;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_40;
		private VbxTextBox _Text1_36;
		private VbxTextBox _Text1_35;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_38;
		private Button _Btn_View_5;
		private Button _Btn_View_1;
		private VbxTextBox _Text1_34;
		private VbxTextBox _Text1_32;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_29;
		private Button _Btn_View_4;
		private Button _Btn_View_3;
		private Button _Btn_View_2;
		private VbxTextBox _Text1_8;
		private VbxTextBox _Text1_19;
		private VbxTextBox _Text1_20;
		private VbxTextBox _Text1_21;
		private VbxTextBox _Text1_22;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_28;
		public VbxPanel Frame_Total;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Text1_7;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private Panel pnlOptionButtons;
		public VbxPanel Frame_Total_Canada;
		public VbxTextBox _Text1_45;
		public VbxTextBox _Text1_48;
		public VbxTextBox _Text1_47;
		public VbxTextBox _Text1_53;
		public VbxTextBox _Text1_50;
		public VbxTextBox _Text1_49;
		public VbxTextBox _Text1_57;
		public VbxTextBox _Text1_46;
		public VbxTextBox _Text1_55;
		public VbxTextBox _Text1_54;
		public VbxTextBox _Text1_63;
		public VbxTextBox _Text1_58;
		public VbxTextBox _Text1_60;
		public VbxTextBox _Text1_59;
		public VbxTextBox _Text1_56;
		public VbxTextBox _Text1_51;
		public VbxTextBox _Text1_62;
		public VbxTextBox _Text1_52;
		public VbxTextBox _Text1_64;
		public VbxTextBox _Text1_65;
		public VbxTextBox _Text1_66;
		public VbxTextBox _Text1_67;
		private ToolStripMenuItem Mnu_OverrideSalesTaxRates;
		public VbxTextBox _Text1_68;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripMenuItem Mnu_AllowDirectVoidOfInvoice;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_ViewSecurity;
		private ToolStripMenuItem Mnu_SavePrint;
		public AlertNotes ImportantNotes;
		private VbxCheckBox chkRetentionTotalOverridden;

		/// <summary>
		/// Checks whether the selected cells include the unit price of lines that already have a previous quantity
		/// </summary>
		private int Chk_Prv_Qty()
		{
			// Uses the integer convention -1 for true and 0 for false rather than bool.
			int hasPreviousQuantity = 0;
			int unitPriceSelected = 0;
			// Col/ColSel and Row/RowSel follow the order of the user's selection and can be
			// reversed after a leftward or upward drag, so each pair is swapped into ascending
			// order before looping.
			int firstCol = Grid1.Col;
			int lastCol = Grid1.ColSel;
			if (firstCol > lastCol)
			{
				MBNumber.Swp_Num_Int(ref firstCol, ref lastCol);
			}

			for (int col = firstCol; col <= lastCol; col++)
			{
				if (col == (int)GridColumn.UnitPrice)
				{
					unitPriceSelected = -1;
				}
			}

			// Returns 0 early when the selection doesn't cover the unit price column, so no rows
			// are read at all.
			if (unitPriceSelected == 0)
			{
				return hasPreviousQuantity;
			}

			int firstRow = Grid1.Row;
			int lastRow = Grid1.RowSel;
			if (firstRow > lastRow)
			{
				MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
			}

			// Scans every selected row without breaking early; any single row with a nonzero
			// previous quantity makes the result -1.
			for (int row = firstRow; row <= lastRow; row++)
			{
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.PrevQuantity)) != decimal.Zero)
				{
					hasPreviousQuantity = -1;
				}
			}

			return hasPreviousQuantity;
		}

		private void New_Rcd()
		{
			// Opens its own connection and a transaction from BeginNoopTransaction, runs the
			// transactional overload and commits only if it returns without throwing.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				using (NorveTor.SQL.Transaction transaction = connection.BeginNoopTransaction("", false))
				{
					New_Rcd(transaction);
					transaction.Commit();
				}
			}
		}

		private void New_Rcd(NorveTor.SQL.Transaction transaction)
		{
			// Frm_Ext_Msg receives the pending-change state: an answer of 2 leaves the current
			// record untouched, 6 saves first, and any other value goes on to clear the form
			// without saving.
			int answer = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch (answer)
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					// If changes are still pending after the save attempt, the save did not
					// complete, so the method stops rather than discard the user's data.
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// Repainting is suspended while the form and grid are cleared and turned back on once
			// clearing is done.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(transaction, this, ref Changes);
			_dropMan.ClearAll();
			ImportantNotes.Visible = false;
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;

			// The blank record starts with status "1 - Open", and the view buttons that act on a
			// saved record are disabled.
			Text1[35].Text = "1 - Open";
			Btn_View[5].Enabled = false;
			Btn_View[3].Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[4].Enabled = false;

			mbToolBar1.SetCommandButtonEnablement("btnSave", true);
			mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
			mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

			Mnu_Save.Enabled = true;
			Mnu_SavePrint.Enabled = true;
			Mnu_Calculate.Enabled = true;
			Mnu_Period.Enabled = false;
			Mnu_Submit.Enabled = false;
			Mnu_Post.Enabled = false;
			Mnu_Next.Enabled = false;
			Mnu_Delete.Enabled = false;
			Mnu_Invoice.Enabled = false;
			Mnu_Proposal.Enabled = true;
			Mnu_Template.Enabled = true;

			GrdCmp = "";
			bidItem = "";
			DisplayGridCellOverride(true);
			Text1[27].ForeColor = SystemColors.WindowText;
			Text1[46].ForeColor = SystemColors.WindowText;
			EntDta = "";

			// Field history starts as an empty list, and both history menus are disabled and
			// unchecked for the new record.
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			sortedEditableGridWithLineNum = false;
			IsShowingFieldHistory = false;
			lastNewRecordNumber = default(decimal);

			// User-defined fields are cleared, refreshed and then given their defaults in that
			// order, so ClearData cannot wipe the defaults; a bolted entry screen is shown
			// immediately.
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// SetPeriodToCompanyDefault runs on a separate new connection, not on the transaction
			// passed in.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				SetPeriodToCompanyDefault(connection);
			}

			// A single comma-separated, table-qualified column list with no spaces.
			GridManager.Grd_Set_Edt(Grid1, "untlin.biditm,untlin.itmcde,untlin.itmnme,untlin.untdsc,untlin.untcst,untlin.schamt,untlin.chgamt,untlin.curbll,untlin.retrte,untlin.retamt,untlin.taxabl,untlin.gstsbj,untlin.pstsbj,untlin.hstsbj,untlin.usrdf1,untlin.ntetxt");

			// When Frm6_12 is open, its Text1[1] value is copied into this form's Text1[6].
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[6].Text = Frm6_12.DefInstance.Text1[1].Text;
			}

			// Tax rates and job exemption flags are zeroed for the blank record.
			gstRate = default(decimal);
			pstRate = default(decimal);
			hstRate = default(decimal);
			isJobGSTHSTExempt = false;
			isJobPSTExempt = false;
			isPstCompounded = false;

			// The Canada edition shows the PST, GST and HST column sets, disables the tax rate
			// override menu and resets the PST labels with an empty string.
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				SetPstTaxColumnsVisible(true);
				SetGstTaxColumnsVisible(true);
				SetHstTaxColumnsVisible(true);
				Mnu_OverrideSalesTaxRates.Enabled = false;
				SetPSTLabelsForQuebec(string.Empty);
			}

			// Both change markers are cleared last, so any change the setup steps above might
			// record is not reported as a user edit.
			Changes = 0;
			_udfMan.Changes = false;
		}

		#region GatherRetainage
		/// <summary>
		/// Calculates the line amounts and the totals
		/// </summary>
		public void Clc_Lin(NorveTor.SQL.Connection connection)
		{
			// Stays zero unless the user accepts the prompt below; zero means the line retention
			// percentages are left as they are.
			decimal retYN;
			retYN = default(decimal);

			var LstRow = GridManager.Fnd_Lst(Grid1);
			List<Int32> columnFilter = new List<Int32>();
			columnFilter.Add(Convert.ToInt32(GridColumn.RetentionPercentage));

			GridManager.GridColumnValues values = GridManager.Grd_Get(Grid1, 1, 0, columnFilter);
			//check to see if and retainage rates are not set but if there is a retainage rate at header
			if (MBString.Str_Num_Val(Text1[2].Text) > decimal.Zero && !GridHasRetention(values))
			{
				//check to see if user with to apply retainage to
				string retainageText = "retention";
				// The Canada edition words the prompt as holdback instead of retention.
				string retainageHeader = "Retention";

				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					retainageText = "holdback";
					retainageHeader = "Holdback";
				}

				if (MBMessageBox.mbMsgBox(retainageHeader + " rates have not been assigned to lines.\n\nDo you want to apply " + retainageText
					+ " rate to all line items?", 36, "") == MBMessageBox.IDYES)
				{
					// Only a Yes answer copies the header rate, which the row loop then writes
					// into every line's retention percentage.
					retYN = MBString.Str_Num_Val(Text1[2].Text);
				}
			}

			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
			{
				columnFilter = new List<Int32>();
				columnFilter.Add(Convert.ToInt32(GridColumn.Taxable));
				values = GridManager.Grd_Get(Grid1, 1, 0, columnFilter);

				// In the US edition, when the header Text1[14] value is positive and no line is
				// marked taxable, the user may set the Taxable column to "Yes" on rows 1 through
				// the last row Fnd_Lst finds.
				if (MBString.Str_Num_Val(Text1[14].Text) > decimal.Zero && !GridHasTaxableYes(values))
				{
					if (MBMessageBox.mbMsgBox("No lines have been designated as taxable amounts." + "\n\n" +
						"Do you want to set all line items as taxable?", 36, "")
						== MBMessageBox.IDYES)
					{
						for (int i1 = 1; i1 <= LstRow; i1++)
						{
							Grid1.set_TextMatrix(i1, (int)GridColumn.Taxable, "Yes");
						}
					}
				}
			}
			#endregion

			// Grid rows from 1 to LstRow are processed, and a row is skipped when Grd_Get returns
			// no values for it from AmountCols.
			for (int i = 1; i <= LstRow; i++)
			{
				bool isRetAmountOverridden = false;

				values = GridManager.Grd_Get(Grid1, i, i, AmountCols);
				if (values.GridValues.Count > 0)
				{
					Dictionary<int, decimal> columnValues = new Dictionary<int, decimal>();

					foreach (GridManager.GridColumnValues.GridValue gridValue in values.GridValues)
					{
						// Each column read below must be among those Grd_Get returns for
						// AmountCols, or the dictionary lookup throws; a repeated column would
						// make Add throw.
						columnValues.Add(gridValue.Column, MBString.Str_Num_Val(gridValue.CellText));
					}

					//Execute the E/U/T Fctrl#1
					columnValues[(int)GridColumn.SchedAmount] = Math.Round(columnValues[(int)GridColumn.UnitPrice] * columnValues[(int)GridColumn.SchedQuantity], 2, MidpointRounding.AwayFromZero);
					columnValues[(int)GridColumn.ChangeAmount] = Math.Round(columnValues[(int)GridColumn.UnitPrice] * columnValues[(int)GridColumn.ChangeQuantity], 2, MidpointRounding.AwayFromZero);
					columnValues[(int)GridColumn.ContractQuantity] = columnValues[(int)GridColumn.SchedQuantity] + columnValues[(int)GridColumn.ChangeQuantity];
					columnValues[(int)GridColumn.ContractAmount] = columnValues[(int)GridColumn.SchedAmount] + columnValues[(int)GridColumn.ChangeAmount];

					//Execute the RtnAmt CRatFctrl#1

					columnValues[(int)GridColumn.TotalQuantity] = columnValues[(int)GridColumn.PrevQuantity] + columnValues[(int)GridColumn.CurrentQuantity];
					// When the full contract quantity is billed, the current amount is taken as
					// the remainder so the total matches the contract exactly: unit price 3.333,
					// scheduled quantity 3 gives 10.00; with previous 1 at 3.34 and current 2,
					// current becomes 10.00 - 3.34 = 6.66 instead of the rounded 6.67.
					if (columnValues[(int)GridColumn.TotalQuantity] == columnValues[(int)GridColumn.ContractQuantity])
					{
						columnValues[(int)GridColumn.CurrentAmount] = columnValues[(int)GridColumn.ContractAmount] - columnValues[(int)GridColumn.PrevAmount];
					}
					else
					{
						columnValues[(int)GridColumn.CurrentAmount] = Math.Round(columnValues[(int)GridColumn.UnitPrice] * columnValues[(int)GridColumn.CurrentQuantity], 2, MidpointRounding.AwayFromZero);
					}

					columnValues[(int)GridColumn.TotalAmount] = columnValues[(int)GridColumn.PrevAmount] + columnValues[(int)GridColumn.CurrentAmount];

					//Execute the BalCRatFctrl#1
					columnValues[(int)GridColumn.BalanceQuantity] = columnValues[(int)GridColumn.ContractQuantity] - columnValues[(int)GridColumn.TotalQuantity];
					// Balances are the contract figures minus the totals, so an overbilled line
					// gets a negative balance.
					columnValues[(int)GridColumn.BalanceAmount] = columnValues[(int)GridColumn.ContractAmount] - columnValues[(int)GridColumn.TotalAmount];

					//Excute the E/updateretention default
					if (retYN > decimal.Zero)
					{
						columnValues[(int)GridColumn.RetentionPercentage] = retYN;
					}

					// An override flag starting with "Y" (case-insensitive) keeps the amount
					// already in the cell; otherwise the amount is percentage times total amount
					// over 100, e.g. 10 on 10.00 gives 1.00.
					if (Grid1.get_TextMatrix(i, (int)GridColumn.IsRetainageAmountOverridden).ToUpper().StartsWith("Y"))
					{
						columnValues[(int)GridColumn.RetentionAmount] = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.RetentionAmount));
						isRetAmountOverridden = true;
					}
					else
					{
						columnValues[(int)GridColumn.RetentionAmount] = Math.Round(columnValues[(int)GridColumn.RetentionPercentage] * columnValues[(int)GridColumn.TotalAmount] / 100, 2, MidpointRounding.AwayFromZero);
					}

					//Canada Taxes  
					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						// The Canada tax step writes into the grid row directly, and its three tax
						// cells are then read back so the write loop below reformats them along
						// with the other columns.
						CalculateCanadaSalesTaxForGridRow(i);
						columnValues[(int)GridColumn.PSTAmount] = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.PSTAmount));
						columnValues[(int)GridColumn.GSTAmount] = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.GSTAmount));
						columnValues[(int)GridColumn.HSTAmount] = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.HSTAmount));
					}

					foreach (KeyValuePair<int, decimal> item in columnValues)
					{
						bool isHighPrecisionColumn = false;
						switch ((GridColumn)item.Key)
						{
							case GridColumn.UnitPrice:
							case GridColumn.SchedQuantity:
							case GridColumn.ChangeQuantity:
							case GridColumn.ContractQuantity:
							case GridColumn.PrevQuantity:
							case GridColumn.CurrentQuantity:
							case GridColumn.TotalQuantity:
							case GridColumn.BalanceQuantity:
								isHighPrecisionColumn = true;
								break;
							default:
								break;
						}

						// Zero values are written as blank cells, except an overridden retention
						// amount, which is always written through Str_Fmt_Cur; quantity and unit
						// price columns use four decimals, e.g. 1234.5 becomes "1,234.5000".
						if (Math.Abs(item.Value) > decimal.Zero || (item.Key == (int)GridColumn.RetentionAmount && isRetAmountOverridden))
						{
							if (isHighPrecisionColumn)
							{
								Grid1.set_TextMatrix(i, item.Key, item.Value.ToString("###,###,##0.0000"));
							}
							else
							{
								Grid1.set_TextMatrix(i, item.Key, MBString.Str_Fmt_Cur(item.Value));
							}
						}
						else
						{
							Grid1.set_TextMatrix(i, item.Key, string.Empty);
						}
					}
				}
			}

			// Totals are recomputed only after every row has been rewritten, using the caller's
			// connection.
			Clc_Ttl(connection);
		}
	}
}
