using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// 11-2's window events (load, shown, resize, closing, keys), the calls the dispatch board makes
	/// into it, and the checks its save and post use. The window events follow 3-2's.
	/// </summary>
	internal partial class Frm11_2 : VbxForm
	{
		/// <summary>
		/// Text1 boxes the paste and void code addresses by role: the ledger link# and void record
		/// on load (Text1[114] srvinv.lgrrec and Text1[115] srvinv.vodrec) and the four entered
		/// Canada tax rates.
		/// </summary>
		private enum EtrObj
		{
			etrInvoiceNumberOnLoad = 114,
			etrTktNumOnLoad = 115,
			txtOverrideTaxRate1 = 120,
			txtOverrideTaxRate2 = 121,
			txtOverrideTaxRate3 = 122,
			txtOverrideTaxRate4 = 123
		}

		/// <summary>
		/// Columns of the invoice line grid (Grid2, srvlin), as the part and assembly imports fill
		/// them (see Grid2_LeaveCellSpecial).
		/// </summary>
		private enum SrvLineColumn
		{
			PartNum = 1,
			Description = 4,
			PartName = 4,
			AlphaNumber = 5,
			PartAmount = 6,
			LaborAmount = 7,
			Price = 8,
			CostType = 14,
			Taxable = 15,
			Income = 22,
			Expense = 23,
			PreferredVendorNotes = 29
		}

		/// <summary>
		/// How Get_Typ_Dft is called: a copy or paste loads the type's defaults without the
		/// missing-type message.
		/// </summary>
		private enum CallType
		{
			Copy = 0
		}

		/// <summary>
		/// Items of the grid pop-up menu, by the action number GridManager.Grd_Btn takes.
		/// </summary>
		private enum enumMenuPop
		{
			mnuSortInvoice = 17
		}

		/// <summary>
		/// Tells the open dispatch boards that a work order was saved, posted or removed.
		/// </summary>
		private readonly ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor _dbMonitor = new ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor();

		#region Window events

		private void Frm11_2_Load(Object eventSender, EventArgs eventArgs)
		{
			if (OnLoadRan)
			{
				return;
			}
			OnLoadRan = true;

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Grid1.Redraw = false;
				Grid2.Redraw = false;

				// The Canada edition shows the GST/PST/HST totals, the others the sales tax totals.
				bool isCanada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
				Frame_Total_Canada.Visible = isCanada;
				Frame_Total.Visible = !isCanada;
				(isCanada ? Frame_Total_Canada : Frame_Total).BringToFront();

				ThsFle = "srvinv";
				formBasicCaption = Text;
				ConfigureToolBar();
				FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
				ImportantNotes.SetFonts();
				// The statuses by number, as the status checks and Lst_Set_Itm's positions take them.
				ServInvComb[1].Items.AddRange(new object[] { "1 - Open", "2 - Review", "3 - Dispute", "4 - Paid", "5 - Void", "6 - Quote", "7 - Work Order", "8 - Completed", "9 - Route", "10 - Contract" });

				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
				FormManager.SetUDFDefaults(_udfMan);
				_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

				if (!GlobalConstants.gblnQAShowHiddenColumns)
				{
					// The last column holds the line's record id.
					Grid2.set_ColWidth(Grid2.Cols - 1, 0);
				}

				if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_ViewRecordHistory.Enabled = false;
					Mnu_ViewFieldHistory.Enabled = false;
				}
				else
				{
					MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				// The posting options are the company administrator's.
				Mnu_PostingOptions.Visible = Security.IsCurrentUserSupervisor;
				postingOptionsSeperator.Visible = Mnu_PostingOptions.Visible;

				FrmSave = GlobalConstants.PmSave;
				FrmVoid = GlobalConstants.PmVoid;
				FrmPrd = GlobalConstants.PmPrd;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
				if (!mblnHasFormDeleteRights)
				{
					Mnu_DeleteRec.Enabled = false;
				}
				Mnu_GoTrans.Enabled = false;
				Mnu_Delete.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnCut", false);
				Mnu_PayHist.Enabled = false;
				Mnu_ViewEmailHistory.Enabled = false;

				// The option menus keep the state last saved under their M11M2 keys.
				Mnu_ManufactDetails.Checked = ReadMenuSetting(connection, "M11M2Manufact");
				Mnu_HideAssembly.Checked = ReadMenuSetting(connection, "M11M2HideAsm");
				Mnu_HideLaborParts.Checked = ReadMenuSetting(connection, "M11M2HideLbrPrt");
				Mnu_Prt_Nte.Checked = ReadMenuSetting(connection, "M11M2PrtNte");
				Mnu_Asm_Nte.Checked = ReadMenuSetting(connection, "M11M2AsmNte");

				if (!GlobalConstants.EditingPostedTransactionsEnabled)
				{
					Mnu_ViewRelatedRecords.Visible = false;
				}

				if (isCanada)
				{
					SetGstTaxColumnsVisible(true);
					SetPstTaxColumnsVisible(true);
					SetHstTaxColumnsVisible(true);
					Mnu_OverrideSalesTaxRates.Enabled = false;
					Mnu_OverrideSalesTaxAmount.Enabled = false;
				}
				else
				{
					SetGstTaxColumnsVisible(false);
					SetPstTaxColumnsVisible(false);
					SetHstTaxColumnsVisible(false);
				}

				foreach (ToolStripMenuItem formMenuItem in MainMenu1.Items)
				{
					AddMenuItemHandlers(formMenuItem);
				}

				Grid1.Redraw = true;
				Grid2.Redraw = true;

				Changes = 0;
				if (GlobalConstants.SetChg == -1)
				{
					Changes = -1;
					GlobalConstants.SetChg = 0;
				}

				if (GlobalConstants.gblnQAShowHiddenPostingFields)
				{
					Text1[(int)Txt.RecordYear].Visible = true;
					Text1[(int)Txt.RecordPeriod].Visible = true;
				}

				StatusBar1.Items[0].Text = string.Empty;
				// Last, after the toolbar exists, since it may update the period button.
				SetPeriodFromDate(connection, false);

				WindowState = FormManager.GetDefaultWindowState(this);
			}
		}

		private static bool ReadMenuSetting(Connection connection, string key)
		{
			string value = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd(key, 150, false).ToUpper(), "dtanme");
			bool isChecked;
			return bool.TryParse(value.Trim(), out isChecked) && isChecked;
		}

		private void Frm11_2_Shown(Object eventSender, EventArgs eventArgs)
		{
			CompressTheForm();
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}
			FormManager.Frm_Tmp_Mnu(this, "M11M2");

			// A record handed over by another window (a drill-down) is shown once.
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				DisplayWorkOrder(MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				GlobalConstants.DlgDrl = "";
			}
			if (GlobalConstants.GblnDlgDrlNew)
			{
				GlobalConstants.GblnDlgDrlNew = false;
				New_Rcd();
			}
			_dropMan.Populate("reccln", MBString.Str_Num_Val(Text1[4].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[79].Text.Trim(), "Work Orders/Invoices");
		}

		private void Frm11_2_Resize(Object eventSender, EventArgs eventArgs)
		{
			if (!OnLoadRan)
			{
				return;
			}
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

			// Maximized, the docked custom fields window has no room and is closed.
			if (_udfMan.IsBoltedEntryScreen && customFields != null)
			{
				if (WindowState == FormWindowState.Maximized)
				{
					customFields.Close();
					customFields = null;
					_udfMan.SaveDocking(false);
				}
				else
				{
					customFields.Left = Left + Width;
					customFields.Top = Top;
					if (customFields.Height > Height)
					{
						customFields.Height = Height;
					}
				}
			}

			CompressTheForm();
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm11_2_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2:
							eventArgs.Cancel = true;
							break;
						case 6:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
		}

		private void Frm11_2_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}

		/// <summary>
		/// Leaving the window ends the edit of a grid cell, as leaving the grid does.
		/// </summary>
		private void Form_Deactivate(Object sender, EventArgs e)
		{
			if (Text2.Visible)
			{
				Text2_Leave(Text2, e);
			}
			if (Text3.Visible)
			{
				Text3_Leave(Text3, e);
			}
		}

		#endregion

		#region Calls from the dispatch board

		/// <summary>
		/// Shows the work order the dispatch board points at, offering to save pending changes
		/// first.
		/// </summary>
		internal void DisplayWorkOrder(decimal recordNumber)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, EventArgs.Empty);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			Changes = 0;
			_udfMan.Changes = false;
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(connection, recordNumber);
			}
		}

		/// <summary>
		/// Starts a new work order from the dispatch board.
		/// </summary>
		internal void CreateNew()
		{
			New_Rcd();
		}

		#endregion

		#region Posting options

		private static string PostingOptionKey
		{
			get { return MBString.Str_Pad_Wrd("M11M2PstOpt", 150, false).ToUpper(); }
		}

		private static string ExpiredContractKey
		{
			get { return MBString.Str_Pad_Wrd("M11M2ExCnt" + GlobalConstants.CurUsr, 150, false).ToUpper(); }
		}

		/// <summary>
		/// The invoice date the company posts work orders with (Posting Options); none chosen means
		/// the posting asks each time.
		/// </summary>
		private WorkOrderPostingOption GetCompanyPostingOption(Connection connection)
		{
			int option = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "MscTbl", "DtaLin", PostingOptionKey, "dtanme"));
			if (Enum.IsDefined(typeof(WorkOrderPostingOption), option))
			{
				return (WorkOrderPostingOption)option;
			}
			return WorkOrderPostingOption.eNoneSelected;
		}

		/// <summary>
		/// Company administrators set the invoice date used when work orders are posted and how
		/// expired service contracts are posted.
		/// </summary>
		private void Mnu_PostingOptions_Click(Object sender, EventArgs e)
		{
			if (!Security.IsCurrentUserSupervisor)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights are required to perform this task.");
				return;
			}
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				PostingOptionSettings settings = PostingOptionSettings.DefInstance;
				settings.IsCompanySetting = true;
				settings.SelectedPostingOption = (int)GetCompanyPostingOption(connection);
				settings.ExpiredContractOption = (ExpiredContractPosting)(int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "MscTbl", "DtaLin", ExpiredContractKey, "dtanme"));
				FormManager.Frm_Shw_Frm(PostingOptions.DefInstance, 1);
				bool cancel = settings.Cancel;
				int postingOption = settings.SelectedPostingOption;
				int expiredOption = (int)settings.ExpiredContractOption;
				settings.KillDefInstance();
				PostingOptions.DefInstance.Dispose();
				if (cancel)
				{
					return;
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", postingOption.ToString(), PostingOptionKey, "dtanme");
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", expiredOption.ToString(), ExpiredContractKey, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		/// <summary>
		/// Removes the paid, void and completed work orders and invoices up to a cutoff date, as
		/// 4-2 and 6-6-1 remove theirs. Administrator rights and exclusive access are required.
		/// </summary>
		private void Mnu_RemoveInvoices_Click(Object sender, EventArgs e)
		{
			if (!DatabaseConnection.singleton.ExclusiveAccess || !Security.IsCurrentUserSupervisor)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
				return;
			}
			string cutoffDate = string.Empty;
			bool approved = false;
			using (Common.RemoveRecords removeRecords = new Common.RemoveRecords())
			{
				removeRecords.Text = "Remove Paid/Void/Completed Records";
				removeRecords.lblInstruction.Text = "This option will remove all service invoices that are Paid or Void and all completed work orders dated on or before the entered cutoff date."
					+ GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Reminder: You should have a backup of this company data before continuing.";
				removeRecords.HasDateSelection = true;
				removeRecords.ShowDialog(this);
				if (removeRecords.DialogResult == DialogResult.OK)
				{
					approved = true;
					cutoffDate = removeRecords.CutoffDate;
				}
			}
			if (!approved || !MBDate.MbIsDate(cutoffDate))
			{
				return;
			}
			if (MBMessageBox.mbMsgBox("You have selected to remove all service invoices that are Paid or Void and all completed work orders dated on or before " + cutoffDate + "."
				+ GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", MBMessageBox.mbYesNo + MBMessageBox.mbDefaultButton2) == MBMessageBox.mbNo)
			{
				return;
			}

			int removed = 0;
			using (ProgressIndicator progress = new ProgressIndicator(GlobalConstants.dpiFactor))
			{
				progress.ProgressTitle = "Removing Paid/Void/Completed Records";
				progress.StaticDescription = "Removing service records...";
				progress.CancelVisible = true;
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
							MaintenanceFunctions.RemoveServiceInvoices(transaction, progress, cutoffDate, 0, ref removed);
							transaction.Commit();
						}
					}
					catch (SQLException ex)
					{
						Sage.Diagnostics.Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}
				}
			}
			if (removed == 1)
			{
				MBMessageBox.mbMsgBox("One service record removed.");
			}
			else if (removed > 1)
			{
				MBMessageBox.mbMsgBox(removed.ToString() + " service records removed.");
			}
			else
			{
				MBMessageBox.mbMsgBox("There were no service records that could be removed.");
			}
		}

		#endregion

		#region Record checks

		/// <summary>
		/// Reads the dispatch schedule (srvsch) of the record into Grid1, in line order, the way
		/// Dsp_Rcd reads the invoice lines.
		/// </summary>
		private void ReadScheduleGrid(Connection connection, string recordNumber)
		{
			string fields = ("srvsch.linnum," + Grid1.Tag).Replace(",,", ",");
			string query = "Select " + fields + " from srvsch where recnum = " + MBString.Str_Num_Val(recordNumber).ToString() + " order by srvsch.linnum";
			Data.DBFunctions.ReadGrid(connection, query, fields, Grid1, Text2);
		}

		/// <summary>
		/// True when the client's service contract (reccln.srvcon, a status 10 record) covers the
		/// work order's date, so the contract prices of parts and assemblies apply.
		/// </summary>
		private bool IsCoveredByServiceContract()
		{
			if (SrvCon <= 0)
			{
				return false;
			}
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string contract = MiddleMan.GetField(connection, "srvinv", "status,constd,conend", SrvCon.ToString(), "recnum");
				int status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref contract, "\t"));
				string start = MBString.Str_Nxt_Str(1, ref contract, "\t");
				string end = MBString.Str_Nxt_Str(1, ref contract, "\t");
				if (status != 10)
				{
					return false;
				}
				string workDate = MBDate.MbIsDate(Text1[76].Text) ? Text1[76].Text : MBDate.CurDte();
				if (MBDate.MbIsDate(start) && MBDate.Date2Num(workDate) < MBDate.Date2Num(start))
				{
					return false;
				}
				if (MBDate.MbIsDate(end) && MBDate.Date2Num(workDate) > MBDate.Date2Num(end))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// An invoice needs an invoice number that no other service record uses.
		/// </summary>
		private bool Valid_Invoice_Num()
		{
			string invoiceNumber = Text1[1].Text.Trim();
			if (invoiceNumber.Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to post. An Invoice# is required.");
				FormManager.Frm_Set_Fcs(Text1[1]);
				return false;
			}
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal other = MBString.Str_Num_Val(MiddleMan.GetField(connection, "srvinv", "recnum", new Dictionary<string, string> { { "invnum", invoiceNumber } }));
				if (other > 0 && other != MBString.Str_Num_Val(Text1[0].Text))
				{
					MBMessageBox.mbMsgBox("Unable to post. Invoice# " + invoiceNumber + " is already used by record# " + other.ToString() + ".");
					FormManager.Frm_Set_Fcs(Text1[1]);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The [Exceptions] lines of the custom markup table are "part\tvalue"; for each part the
		/// values must increase, as the [Material] ones must.
		/// </summary>
		private int Vfy_Exc_Ord(string[] exceptionLines, string lineType)
		{
			for (int i = 2; i <= exceptionLines.GetUpperBound(0); i++)
			{
				string previous = exceptionLines[i - 1];
				string current = exceptionLines[i];
				string previousPart = MBString.Str_Nxt_Str(1, ref previous, "\t");
				string currentPart = MBString.Str_Nxt_Str(1, ref current, "\t");
				if (previousPart == currentPart && MBString.Str_Num_Val(current) <= MBString.Str_Num_Val(previous))
				{
					MBMessageBox.mbMsgBox("Unable to continue. The " + lineType + " values for part " + currentPart + " in the [Exceptions] section of the custom markup table '" + MkupTbl + "' need to be in increasing order.");
					return -1;
				}
			}
			return 0;
		}

		/// <summary>
		/// The invoice lines' parts must exist, lines taken from an inventory location must be
		/// stock items, and no line posts straight to the dedicated inventory account.
		/// </summary>
		private bool Vld_Prt_Grd()
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				for (int row = 1; row <= GridManager.Fnd_Lst(Grid2); row++)
				{
					if (MBString.Str_Num_Val(Grid2.get_TextMatrix(row, (int)SrvLineColumn.Income)) == LedgerProps.LgrDed[3])
					{
						MBMessageBox.mbMsgBox("The account you entered is not valid. Posting to the dedicated Inventory ledger account is not allowed in this grid. (See line# " + row.ToString() + ")");
						SelectInvoiceCell(row, (int)SrvLineColumn.Income);
						return false;
					}
					decimal part = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 3));
					if (part <= 0)
					{
						continue;
					}
					string partData = MiddleMan.GetField(connection, "tkfprt", "recnum,stkitm", part.ToString(), "recnum");
					if (partData.Replace("\t", "").Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Part " + part.ToString() + " does not exist. (See line# " + row.ToString() + ")");
						SelectInvoiceCell(row, 3);
						return false;
					}
					MBString.Str_Nxt_Str(1, ref partData, "\t");
					bool isStockItem = MBString.Str_Num_Val(partData) != 0;
					if (Grid2.get_TextMatrix(row, 24).Trim().Length > 0 && !isStockItem)
					{
						MBMessageBox.mbMsgBox("Unable to save. Part " + part.ToString() + " is not a stock item, so it cannot be taken from an inventory location. (See line# " + row.ToString() + ")");
						SelectInvoiceCell(row, 24);
						return false;
					}
				}
			}
			return true;
		}

		private void SelectInvoiceCell(int row, int column)
		{
			SSTab1.SelectedIndex = (int)TabCategory.InvDt;
			Grid2.Row = row;
			Grid2.Col = column;
			Grid2.MakeCellVisible();
		}

		/// <summary>
		/// The invoice type must exist, and every cost type on the lines must be one of the cost
		/// types (csttyp).
		/// </summary>
		private bool IsValidCostTypeForServiceType(int invoiceType)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (!MiddleMan.RecordExists(connection, "srvtyp", invoiceType.ToString(), "recnum"))
				{
					MBMessageBox.mbMsgBox("Unable to save. Invoice type " + invoiceType.ToString() + " does not exist.");
					FormManager.Frm_Set_Fcs(ServInvComb[0]);
					return false;
				}
				for (int row = 1; row <= GridManager.Fnd_Lst(Grid2); row++)
				{
					decimal costType = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, (int)SrvLineColumn.CostType));
					if (costType != 0 && !MiddleMan.RecordExists(connection, "csttyp", costType.ToString(), "recnum"))
					{
						MBMessageBox.mbMsgBox("Unable to save. Cost type " + costType.ToString() + " on line# " + row.ToString() + " is not valid.");
						SelectInvoiceCell(row, (int)SrvLineColumn.CostType);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Cash taken when the invoice is posted (Text1[45]) is posted as its own receivable
		/// transaction: Lgr_Mak_Grd writes it as the "Cash" line pair, which moves here from the
		/// invoice's ledger lines into the payment's. Returns true when there is such a payment.
		/// </summary>
		private bool CreateSecondTransactionForPayment(int status, ref string ledgerData, out string receivableTransData)
		{
			receivableTransData = string.Empty;
			if (MBString.Str_Num_Val(Text1[45].Text) == 0)
			{
				return false;
			}
			string invoiceLines = string.Empty;
			foreach (string line in ledgerData.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (line.StartsWith("Cash\t"))
				{
					receivableTransData += line + "\r";
				}
				else
				{
					invoiceLines += line + "\r";
				}
			}
			ledgerData = invoiceLines;
			return receivableTransData.Length > 0;
		}

		#endregion
	}
}
