/*
 * Code-behind for a general ledger account form. The File menu, closing and Text1 handlers sit
 * here and all revolve around the shared Changes counter: exit, new, print and recall first call
 * Frm_Ext_Msg(Changes), and where a save was requested they go on only if Changes is back to 0.
 * Save and delete check ledger rules against lgract, lgrsub and lgtnln before writing inside a
 * transaction, and both end by calling Mnu_New_Click to reset the form. Budget edits in Text1 are
 * kept in periodBudgets until SaveBudgetAmounts writes them in the save transaction.
 */
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;
using static ZalriRix.MasterBuilder.UserMessages.MessageStrings;
using static ZalriRix.MasterBuilder.AppInit.GateKeeper;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_7
	{

		#region Event Methods

		/// <summary>
		/// Prompts about unsaved changes only for shutdown, user and Task Manager closes; any other
		/// close reason lets the form close with no prompt.
		/// </summary>
		private void Frm1_7_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;
            switch (Cancel)
			{
				case System.Windows.Forms.CloseReason.WindowsShutDown:
				case System.Windows.Forms.CloseReason.UserClosing:
				case System.Windows.Forms.CloseReason.TaskManagerClosing:
					var messageIndex = Frm_Ext_Msg(Changes);
					switch (messageIndex)
					{
						// Result 2 keeps the form open; result 6 saves first and still cancels the
						// close if the save left Changes non-zero, for example when a validation
						// rejected it.
						case 2:
							eventArgs.Cancel = true;
							break;
						case 6:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (Changes != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
   }		private void Frm1_7_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Menu handlers are detached before the reservation object is disposed, and OnlFrm is
			// cleared before Frm_Unl_Glb runs.
			foreach (System.Windows.Forms.ToolStripMenuItem Menu in MainMenu1.Items)
				RemoveMenuItemHandlers(Menu);

			glAccountRecordReservation.Dispose();

			OnlFrm = 0;
            Frm_Unl_Glb(this);
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The help manager is disposed when the method returns, right after the help for
			// HelpContextID is shown.
			using var help = new ZalriRix.HelpViewer.HelpManager(helpSystem: ZalriRix.HelpViewer.HelpSystem.RalviZo, GetProductEdition());

			help.ShowHelp(HelpContextID);
		}

		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using var connection = DatabaseConnection.singleton.Database.CreateConnection();
			int I_Bk_M3rd = 0;

			// Counts the rows of the table named in ThsFle and reports the number, for example "42
			// records found.".
			I_Bk_M3rd = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
			ZalriRix.Messaging.MBMessageBox.mbMsgBox(System.Convert.ToString(I_Bk_M3rd) + " records found.");
		}

		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using var connection = DatabaseConnection.singleton.Database.CreateConnection();
			int N_Pc__FR_Tran = 0;
			string SqlCmd = string.Empty;
			string frmMsg = string.Empty, strQry = string.Empty;

			int iQry = 0;

			decimal ctract = 0;
			ctract = MBString.Str_Num_Val(Text1[0].Text);
			// Deletion is refused when Frm_Vfy_Txt returns 0 for the account number or the user
			// lacks delete rights.
			if (Frm_Vfy_Txt(this, ctract) == 0)
				return;

			if (Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
				return;

			// For the ManagerOnly edition, entries 22 and 8 of the shared static LgrDed array are
			// zeroed before the search, so they cannot block the delete; the zeroing remains in
			// place for any later reader of the array.
			if (GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.ManagerOnly)
			{
				ZalriRix.BusinessLogic.LedgerProps.LgrDed[22] = 0;
				ZalriRix.BusinessLogic.LedgerProps.LgrDed[8] = 0;
			}


			// Searches LgrDed from index 1 to its upper bound for the account number; a positive
			// result means the account is designated in setup and cannot be deleted.
			iQry = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Cur(1, ZalriRix.BusinessLogic.LedgerProps.LgrDed, ctract, ZalriRix.BusinessLogic.LedgerProps.LgrDed.GetUpperBound(0));
			if (iQry > 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete accounts that are designated in General Ledger Setup!", 64, "");
				return;
			}

			// Each check below stops the delete at the first hit, in this order: subaccounts,
			// non-zero balances, current-year transaction lines, then other referencing records.
			strQry = "Select lgrsub.recnum from lgrsub where lgrsub.ctract = " + ctract.ToString() + " ";
			if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete accounts with subaccounts. First delete the subaccounts.", 64, "");
				return;
			}

			strQry = "Select lgract.recnum from lgract where lgract.recnum = " + ctract.ToString() + "  and (lgract.endbal <> 0 or lgract.begbal <> 0 or lgract.strbal <> 0) ";
			if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete accounts with balances in current year!", 64, "");
				return;
			}

			strQry = "Select lgtnln.recnum from lgtnln where lgtnln.lgract = " + ctract.ToString();
			if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete accounts with transactions in current year!", 64, "");
				return;
			}

			if (DBFunctions.HasDeleteReferences(connection, MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", "lgract"))
				return;

			frmMsg = Frm_Cpy_Txt(this);
			var recnum = Text1[0].Text;
			var sqlValues = new Dictionary<string, string>()
			{
				{ "recnum", recnum }
			};

			// The row is deleted only if the user confirms, and the transaction is committed only
			// when Dbs_Del_Rcd reports success; otherwise disposing the transaction leaves lgract
			// unchanged.
			if (DBFunctions.Dbs_Cnf_Del())
			{
				try
				{
					using var Dbs_Trn = connection.BeginTransaction();
					if (DBFunctions.Dbs_Del_Rcd(Dbs_Trn, "lgract", sqlValues, N_Pc__FR_Tran))
					{
						Dbs_Trn.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			// Runs after a confirmed delete and also after the confirmation is declined, so the
			// form is cleared in both cases; it is skipped only after a SQL error.
			Mnu_New_Click(Mnu_New, new System.EventArgs());
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same prompt handling as closing: 2 aborts the exit, and 6 saves and aborts if
			// Changes is still non-zero afterwards.
			int Ans = Frm_Ext_Msg(Changes);
			switch (Ans)
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (Changes != 0)
						return;
					break;
			}
			Close();
		}

		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry is -1 only while the Queries form is being shown; it is set back to 0 as soon
			// as Frm_Shw_Frm returns.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			Frm_Shw_Frm(Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using var connection = DatabaseConnection.singleton.Database.CreateConnection();
			// Unsaved edits are handled before anything is cleared, so choosing to save and
			// hitting a failed validation leaves the current record on screen.
			int Ans = Frm_Ext_Msg(Changes);
			switch (Ans)
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (Changes != 0)
						return;
					break;
			}

			// Release Record Reservation
			if (lastReservation.Length > 0)
			{
				// Releases the record reservation held for the displayed account before the form
				// is blanked, then empties lastReservation so it is not released twice.
				glAccountRecordReservation.Release(lastReservation);
				lastReservation = string.Empty;
			}

			Frm_Clr_Frm(this, ref Changes);
			ClearPeriodInfoFields();
			periodBudgets.Clear();
            ImportantNotes.Visible = false;

			// Resets the fiscal year combo to the current fiscal year read through the connection.
			ListBoxManager.Lst_Dft_Cmb(1, cmbFiscalYears, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection).ToString(), true);

			// Actions that need a saved account (subaccounts, inactive flag, delete) are disabled
			// until a record is displayed again.
			Qry_Btn[1].Enabled = false;
			Mnu_SubAccnts.Enabled = false;

			Mnu_Inactive.Enabled = false;
			Mnu_Inactive.Checked = false;
			Check1.CheckState = System.Windows.Forms.CheckState.Unchecked;
			Check1.Enabled = false;

			Mnu_Delete.Enabled = false;
			Combo1[1].Enabled = true;
			Combo1[2].Enabled = true;
			Cmb_Lst[2].Enabled = true;


			// Changes is zeroed after all the resets, so whatever they did to the counter, the
			// blank form starts with no pending edits.
			Changes = 0;
		}

		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The previous note text is passed on so DisplayImportantNote can compare it with the
			// edited Text1[33].
			string OldValue = Text1[33].Text;
			Frm_Edt_Nte(Text1[33], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(OldValue);
			}
			else
			{
				ImportantNotes.Visible = false;
            }
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Ans = Frm_Ext_Msg(Changes);
			switch (Ans)
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (Changes != 0)
						return;
					break;
			}
			// RptMn1, RptMn2 and RptMn3 choose which report the ReportPrinting form opens with.
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 7;
			GlobalConstants.RptMn3 = 0;
			Frm_Shw_Frm(Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}

		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using var connection = DatabaseConnection.singleton.Database.CreateConnection();
			int Ans = Frm_Ext_Msg(Changes);
			switch (Ans)
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					if (Changes != 0)
						return;
					break;
			}
			// Frm_Lst_Rcd gives the last record identifier from LstRcd, Dsp_Rcd loads it, and
			// focus then moves to the next tab stop.
			Dsp_Rcd(connection, Frm_Lst_Rcd(ref LstRcd, this));
			Frm_Nxt_Tab(this);
		}

		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using var connection = DatabaseConnection.singleton.Database.CreateConnection();
			decimal N_Pc_FileNum = 0;
			string SqlCmd = string.Empty;
			decimal sumto = 0, subrec = 0;
			string[] Info;
			string frmMsg = string.Empty, strQry = string.Empty, strMsg = string.Empty;

			decimal N_Pc_ctract = 0;
			// -------- Checking Security Start --------
			if (Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				return;
			// -------- Checking Security End --------
			if (Text1[44].Text == "" || Text1[45].Text == "")
			{
				Fnd_Acn_Inf(connection);
				if (Text1[44].Text == "" || Text1[45].Text == "")
				{
					return;
				}
			}

			N_Pc_ctract = MBString.Str_Num_Val(Text1[0].Text);
			if (Frm_Vfy_Txt(this, N_Pc_ctract) == 0)
				return;

			//validate the account is in the correct range
			if (N_Pc_ctract < ZalriRix.BusinessLogic.LedgerProps.LowLgr || N_Pc_ctract > ZalriRix.BusinessLogic.LedgerProps.HghLgr)
			{
					strMsg = "Unable to save. The Account# you entered is not valid.";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
			}

			//validate the account is available to save to if the Equipment Module is not available. Account 351-400	
			decimal actCatg = MBString.Str_Num_Val(Text1[44].Text);
			// Category 14 can be saved only when the equipment module is available.
			if (actCatg == 14 && !Is_Equipment_Available())
			{
				strMsg = "Unable to save. The chosen account number is in the Equipment/Shop Expense account range. This account range is unavailable because your " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " license does not include the Equipment module.";

				ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
				return;
			}

			// A subsidiary selection of 2 requires an account number of at least IncLow.
			if (MBString.Str_Num_Val(Combo1[1].Text) == 2 && (N_Pc_ctract < MBString.Str_Num_Val(IncLow)))
			{
					strMsg = "Unable to save. Departments are not allowed on an account outside of Income/Expense range!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
             }


            // A non-zero subsidiary selection is refused for cash-range accounts and for accounts
            // whose text appears in SubStr or PstStr, since IndexOf matches any substring.
            if (MBString.Str_Num_Val(Combo1[1].Text) > 0)
			{
				if (N_Pc_ctract >= LowCsh && N_Pc_ctract <= HghCsh)
				{
						strMsg = "Unable to save. Subaccounts are not allowed for cash accounts!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
                }
				if (SubStr.IndexOf(Text1[0].Text) >= 0)
				{
						strMsg = "Unable to save. Subaccounts are not allowed for this dedicated account!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
                }
				if (PstStr.IndexOf(Text1[0].Text) >= 0)
				{
						strMsg = "Unable to save. Subaccounts are not allowed for this posting account!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
				}
				// An account still marked subact 0 cannot gain a subsidiary ledger while any of
				// its three balances is positive, or while it has transaction lines whose lgrtrn
				// status is not 3.
				strQry = "Select lgract.recnum from lgract where lgract.recnum = " + N_Pc_ctract.ToString() + " and lgract.subact = 0 and (lgract.endbal > 0 or lgract.begbal > 0 or lgract.strbal > 0) ";
				if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
				{
						strMsg = "Unable to save. A subsidiary ledger cannot be created for accounts with starting, begining, or ending balances!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
					return;
				}
				strQry = "Select lgract.recnum from lgract where lgract.recnum = " + N_Pc_ctract.ToString() + " and lgract.subact = 0";

				if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
				{
						strQry = "Select lgtnln.recnum from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + N_Pc_ctract.ToString() + " and lgrtrn.status <> 3";
						Info = new string[2];
						var returnedRow1 = connection.ReadData(strQry);
						var rowTextList1 = returnedRow1.GetFieldData();
						if (rowTextList1.Count > 0)
						{
							strMsg = "Unable to save. Unable to change subsidiary selection because this account has activity this year!";

							ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
								return;
						}
				}
			}
			else
			{
				// Setting the selection to none is refused while lgrsub rows point to this
				// account, and, for an account marked subact > 0, while it has transaction lines
				// whose status is not 3.
				strQry = "Select lgrsub.recnum from lgrsub where lgrsub.ctract = " + N_Pc_ctract.ToString();
				if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
				{
						strMsg = "Unable to save. Subaccounts exist for this controlling account! They need to be deleted before account can have it's subsidiary selection changed to None.";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg);
					return;
				}
				strQry = "Select lgract.recnum from lgract where lgract.recnum = " + N_Pc_ctract.ToString() + " and lgract.subact > 0";

				if (DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
				{
						strQry = "Select lgtnln.recnum from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + N_Pc_ctract.ToString() + " and lgrtrn.status <> 3";
						Info = new string[2];
						var returnedRow2 = connection.ReadData(strQry);
						var rowTextList2 = returnedRow2.GetFieldData();
						if (rowTextList2.Count > 0)
						{
							strMsg = "Unable to save. Unable to change subsidiary selection because this account has activity this year!";

							ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg, 64, "");
								return;
						}
				}
			}

			// check summary account validity
			sumto = MBString.Str_Num_Val(Text1[17].Text);

			// If the summary account is not zero
			if (sumto > 0)
			{
				// if the summary account is the same as the current account
				if (sumto == MBString.Str_Num_Val(Text1[0].Text))
				{
						strMsg = "Unable to save. Summary accounts are not allowed to point to same account!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg);
					return;
				}
				strQry = "Select lgract.recnum from lgract where lgract.recnum = " + sumto.ToString();

				if (!DBFunctions.Dbs_Fnd_Qry(connection, strQry, false))
				{
						strMsg = "Unable to save. Summary account need to point to a valid account!";

					ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg);
					return;
                }
			}

			// additional validation for 'Direct Expense' and 'Equipment/Shop Expense' Account Types
			if (actCatg == 3 || actCatg == 13)
			{
				// Cost Type selection is required on direct exp accounts business rule is met
				if (ZalriRix.BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount == 1 && MBString.Str_Num_Val(Combo1[2].Text) == 0)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Cost Type selection is required for this direct expense account.");

					Frm_Set_Fcs(Combo1[2]);
					return;
				}
			}

			N_Pc_FileNum = MBString.Str_Num_Val(Text1[0].Text);

			try
			{
				using (var trn = connection.BeginTransaction())
				{
					var resultRecnum = string.Empty;
					// Dbs_Sav_Frm returns the saved account number; 0 means it did not save, and
					// the early return leaves the transaction uncommitted when it is disposed.
					N_Pc_ctract = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(trn, ref LstRcd, ThsFle, this, string.Empty, out resultRecnum);
					if (N_Pc_ctract == 0)
						return;

					// Budget rows are written in the same transaction, so they and the account row
					// are committed together or not at all.
					SaveBudgetAmounts(trn);

					trn.Commit();
				}
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				ShowSQLErrorMessage(ex.Message);
				return;
			}

			if (GlobalConstants.AssNew == -1)
				DBFunctions.Dbs_Sav_Frm_AssNewMsg(N_Pc_ctract);
			// Changes is zeroed before Mnu_New_Click so that clearing the form raises no save
			// prompt.
			Changes = 0;
			Mnu_New_Click(Mnu_New, new System.EventArgs());
			// When OnlFrm is set, the saved account number is handed back through DlgTxt and the
			// form exits.
			if (OnlFrm != 0)
			{
				GlobalConstants.DlgTxt = N_Pc_ctract.ToString();
				Mnu_Exit_Click(Mnu_Exit, new System.EventArgs());
			}
		}

		public void Mnu_SubAccnts_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Qry_Btn_Click(Qry_Btn[1], new System.EventArgs());
		}

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			System.Windows.Forms.SendKeys.Send("^Z");
		}
        private void Qry_Btn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (eventSender is System.Windows.Forms.ToolStripMenuItem)
			{
				// An action is blocked when the sender's Tag names a restricted action; a sender
				// with no Tag skips this check.
				if(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null && FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
				{
					return;
				}
			}
			else if (eventSender is System.Windows.Forms.Button)
			{
				if(((System.Windows.Forms.Control)eventSender).Tag != null && FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
				{
					return;
				}
			}
			// Only button 1 does anything here: it passes the account number, save permission and
			// delete rights through GlobalConstants to the SubAccounts form before showing it.
			int Index = System.Array.IndexOf(Qry_Btn, eventSender);
			if (Index == 1)
			{
				GlobalConstants.CtlAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
				GlobalConstants.DlgTxt = "";
				GlobalConstants.PmSave = FrmSave;
				GlobalConstants.gblnHasDeleteRights = mblnHasFormDeleteRights;
				Frm_Shw_Frm(SubAccounts.DefInstance, 1);
			}
			Qry_Btn[System.Array.IndexOf(Qry_Btn, eventSender)].Enabled = false;
			Qry_Btn[System.Array.IndexOf(Qry_Btn, eventSender)].Enabled = true;
		}

		private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text1[45] sets the Debit or Credit label, and Text1[44] sets the category label from
			// its code 1 to 17; any other text leaves the label as it was.
			if (System.Array.IndexOf(Text1, eventSender) == 45)
			{
				if (Text1[45].Text == "1")
				{
					Label4.Text = "Debit";
				}
				else if (Text1[45].Text == "2")
				{
					Label4.Text = "Credit";
				}
			}
			else if (System.Array.IndexOf(Text1, eventSender) == 44)
			{
				switch (Text1[44].Text)
				{
					case "1":
						Label2.Text = "Cash Accounts";
						break;
					case "2":
						Label2.Text = "Current Assets";
						break;
					case "3":
						Label2.Text = "WIP Assets";
						break;
					case "4":
						Label2.Text = "Other Assets";
						break;
					case "5":
						Label2.Text = "Fixed Assets";
						break;
					case "6":
						Label2.Text = "Depreciation";
						break;
					case "7":
						Label2.Text = "Current Liabilities";
						break;
					case "8":
						Label2.Text = "Long Term Liabilities";
						break;
					case "9":
						Label2.Text = "Equity";
						break;
					case "10":
						Label2.Text = "Owner's Drawing";
						break;
					case "11":
						Label2.Text = "Operating Income";
						break;
					case "12":
						Label2.Text = "Other Income";
						break;
					case "13":
						Label2.Text = "Direct Expense";
						break;
					case "14":
						Label2.Text = "Equip/Shop Expense";
						break;
					case "15":
						Label2.Text = "Overhead Expense";
						break;
					case "16":
						Label2.Text = "Administrative Expense";
						break;
					case "17":
						Label2.Text = "After Tax Inc/Expense";
						break;
				}
			}
			else // Check if it is the budget fields
			{
                // Any other box counts as a budget field only if GetPeriodForBudgetTextBox maps it
                // to a period; edits made while isDisplayingBalances is set, or with no account or
                // fiscal year, are not recorded.
                decimal ledgerAccount = MBString.Str_Num_Val(Text1[0].Text);
                int year = (int)MBString.Str_Num_Val(cmbFiscalYears.Text);
				int period = GetPeriodForBudgetTextBox(System.Array.IndexOf(Text1, eventSender));

				if (!isDisplayingBalances && ledgerAccount > 0 && year > 0 && period > 0 )
				{
                    decimal enteredAmount = 0;
                    enteredAmount = MBString.Str_Num_Val(((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender).Text);
					// At most one entry is kept per account, year and period. For example, editing
					// Text1[13] for account 1010 updates the period 3 entry if it exists, or else
					// adds one.
					PeriodBudget periodBudget = periodBudgets.Find(pb => pb.LedgerAccount == ledgerAccount && pb.FiscalYear == year && pb.Period == period);
					if(periodBudget != null)
					{
						periodBudget.Budget = enteredAmount;
					}
					else
					{
						// Not found, so add a new one.
						periodBudgets.Add(new PeriodBudget(ledgerAccount, year, period, enteredAmount));
					}
			}
		}
        }


		/// <summary>
		/// Maps budget text box indexes to periods 1 to 12 (7, 10, 13 to 16 and 19 to 24); any
		/// other index gives -1, which callers treat as not a budget box.
		/// </summary>
		private int GetPeriodForBudgetTextBox(int index)
		{
			switch(index)
            {
                case 7: return 1;
                case 10: return 2;
                case 13: return 3;
                case 14: return 4;
                case 15: return 5;
                case 16: return 6;
                case 19: return 7;
                case 20: return 8;
                case 21: return 9;
                case 22: return 10;
                case 23: return 11;
                case 24: return 12;               
                default: return -1;
            }
        }

				private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
				{
					// Resets LstFcs, scrolls boxes inside pnlScrollingPanel into view, then lets
					// Frm_Txt_Gfc handle focus entry using Changes.
					LstFcs = 0;
					// Scroll appropriate panel control into view when textbox gets focus:
					if (((System.Windows.Forms.Control)eventSender).Parent == pnlScrollingPanel)
					{
						pnlScrollingPanel.ScrollControlIntoView((System.Windows.Forms.Control)eventSender);
					}

					Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
				}

				private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
				{
					int KeyCode = (int)eventArgs.KeyCode;
					// Dividing KeyData by 0x10000 moves the modifier bits down, giving Shift 1,
					// Ctrl 2 and Alt 4; for example, Ctrl+Shift gives 3.
					int Shift = (int)eventArgs.KeyData / 0x10000;

					// If Security is enabled then cancel key press
					if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
					{
						eventArgs.Handled = true;
						return;
					}

					LstFcs = 0;
					Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

					// Update the Security Notification if necessary:
					if (IsShowingSecurity)
					{
						UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
					}
				}

				private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
				{
					int KeyAscii = eventArgs.KeyChar;
					// Frm_Txt_Lng may change KeyAscii; a result of 0 suppresses the keystroke, and
					// any other value replaces the typed character.
					Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
					if (KeyAscii == 0)
					{
						eventArgs.Handled = true;
					}
					eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
				}
        #endregion
    }
}
