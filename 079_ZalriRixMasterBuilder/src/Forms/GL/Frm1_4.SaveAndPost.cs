/*
 * Saves, posts and deletes a transaction form made of header fields, a line grid (rctnln) and two
 * sub-forms, RecCst for job cost lines (rccjob) and RecEqp for equipment cost lines (rcceqp), and
 * also handles resizing, closing and grid events. Save1_4sav and Save1_4pst run the same chain of
 * checks in the same order. Lgr_Mak_Grd fills account numbers, allocation amounts and control
 * totals that the two sub-form checks then read. Save1_4sav then writes the header, the three
 * grids and the attachments in one transaction. Save1_4pst instead writes ledger, job and
 * equipment cost records, updates a date on the rcctrn record and sends program alerts, returning
 * a code that tells its caller whether to keep posting.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_4 : VbxForm
	{
		/// <summary>
		/// Runs five checks in order: Frm_Vfy_Txt, Dbs_Grd_Vld, Lgr_Mak_Grd, Lgr_Vfy_Cst and
		/// Lgr_Vfy_Eqc. Any nonzero or failing result returns before anything is written.
		/// </summary>
		public void Save1_4sav()
		{
			// This connection is used only for the verification reads; all writes go through conn2
			// below.
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string strSql = string.Empty;
				string strWhereSql = string.Empty;
				decimal intRecordNumber = 0M;
				string strLastRcd = string.Empty;
				int blnFileExists = 0;
				string strCodeOrNo = string.Empty;
				string strNewAcctNum = string.Empty;
				decimal curCtlAccount = 0M;
				decimal curEquipAccount = 0M;
				decimal intNormalCreditBalance = 0M;
				decimal curAllocationAmount = 0M;
				decimal curEquipAllocationAmount = 0M;
				decimal[] adblCtlTotals = new decimal[10];
				Cursor.Current = Cursors.WaitCursor;
				// Totals are refreshed, and the footer user and date fields are filled, before the
				// checks run, so the saved row carries the current user and date.
				Dsp_Ttl();
				Text1[30].Text = GlobalConstants.CurUsr;
				Text1[28].Text = MBDate.CurDte();
				RecCst.Tag = Text1[7].Text;
				RecEqp.Tag = Text1[7].Text;
				// The record number shown in Text1[0]; zero means no stored record is loaded.
				decimal intPosition = MBString.Str_Num_Val(Text1[0].Text);
				if (FormManager.Frm_Vfy_Txt(this, intPosition) == 0)
				{
					Cursor.Current = Cursors.Default;
					return;
				}
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					return;
				}
				// Lgr_Mak_Grd fills its ref arguments (control and equipment accounts, normal
				// credit balance, allocation amounts, strCodeOrNo, adblCtlTotals). The two
				// verification calls that follow consume those values, so this call must come
				// first.
				if (LedgerProcessor.Lgr_Mak_Grd(0, 4, 0, ref curCtlAccount, ref curEquipAccount, ref intNormalCreditBalance, ref curEquipAllocationAmount, ref curAllocationAmount, ref strCodeOrNo, Grid1, ref strNewAcctNum, blnFileExists, ref adblCtlTotals) != 0)
				{
					Cursor.Current = Cursors.Default;
					return;
				}
				if (LedgerProcessor.Lgr_Vfy_Cst(conn, curCtlAccount, intNormalCreditBalance, curAllocationAmount, RecCst, adblCtlTotals) != 0)
				{
					Cursor.Current = Cursors.Default;
					return;
				}
				if (LedgerProcessor.Lgr_Vfy_Eqc(conn, curEquipAccount, curEquipAllocationAmount, RecEqp) != 0)
				{
					Cursor.Current = Cursors.Default;
					return;
				}
				// Header, line grid, cost grids and attachments share one transaction, so nothing
				// is committed unless every step reaches Commit.
				using (Connection conn2 = DatabaseConnection.singleton.Database.CreateConnection())
				{

					try
					{
						using (Transaction sty = conn2.BeginTransaction())
						{
							string grdError = string.Empty;
							// Dbs_Sav_Frm returns the record number and passes back an id
							// reference through grdError. Both become the keys that tie every
							// child row to this header.
							intRecordNumber = DBFunctions.Dbs_Sav_Frm(sty, ref LstRcd, ThsFle, this, "", out grdError);
							strLastRcd = intRecordNumber.ToString();
							// The same key dictionary is handed to each SaveGrid call, so rctnln,
							// rccjob and rcceqp rows all get the same _idref and recnum.
							Dictionary<string, string> _idrefValuePair = new Dictionary<string, string>();
							_idrefValuePair.Add("_idref", grdError);
							_idrefValuePair.Add("recnum", intRecordNumber.ToString());
							DBFunctions.SaveGrid(sty, "rctnln", Grid1, _idrefValuePair);

							// Limits the rccjob save to these columns of the RecCst grid; the
							// rcceqp list below does the same for RecEqp.
							strWhereSql = "rccjob.recnum,rccjob.wrkord,rccjob.jobnum,rccjob.dscrpt,rccjob.phsnum,rccjob.cstcde,rccjob.csttyp,rccjob.cstamt,rccjob.ntetxt,rccjob._idnum";
							DBFunctions.SaveGrid(sty, "rccjob", RecCst.Grid1, _idrefValuePair, strWhereSql);

							strWhereSql = "rcceqp.recnum,rcceqp.eqpnum,rcceqp.dscrpt,rcceqp.cstcde,rcceqp.csttyp,rcceqp.cstamt,rcceqp.ntetxt,rcceqp._idnum";
							DBFunctions.SaveGrid(sty, "rcceqp", RecEqp.Grid1, _idrefValuePair, strWhereSql);

							// Attachments are re-keyed to the saved record number and written
							// inside the same transaction.
							_dropMan.UpdateAttachments(intRecordNumber, intRecordNumber);
							_dropMan.Save(sty);

							sty.Commit();
						}
					}
					catch (SQLException ex)
					{
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						Cursor.Current = Cursors.Default;
						return;
					}
				}
				// Changes is the count the closing handler passes to Frm_Ext_Msg. It is cleared
				// here and the form is then reset through Mnu_New_Click.
				Changes = 0;
				Mnu_New_Click(Mnu_New, new EventArgs());
				// When the record was new (position 0), focus goes to Text1[1] for the next entry.
				if (intPosition == 0M)
				{
					FormManager.Frm_Set_Fcs(Text1[1]);
				}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Return codes: 0 tells the caller to skip this transaction and continue, 2 tells it to
		/// stop, -1 means this one was posted. A position of 0 does nothing and returns 0. Period
		/// and year come from the toolbar button.
		/// </summary>
		public int Save1_4pst()
		{
			int returnSave = 0;
			string strNextDate = string.Empty;
			decimal curCtlAccount = 0M;
			decimal curEquipAccount = 0M;
			decimal curAccountNumber = 0M;
			decimal recordNumber = 0M;
			decimal curGroupNumber = 0M;
			decimal curVendorNumber = 0M;
			decimal curCharge = 0M;
			string strTransaction = string.Empty;
			string strCodeOrNo = string.Empty;
			int blnFileExists = 0;
			string strNewAcctNum = string.Empty;
			decimal intNormalCreditBalance = 0M;
			decimal curAllocationAmount = 0M;
			decimal curEquipAllocationAmount = 0M;
			int intPeriod = 0;
			int intYear = 0;
			string[] strTransactionValuePair = new string[19];
			decimal[] adblCtlTotals = new decimal[10];
			decimal curPosition = MBString.Str_Num_Val(Text1[0].Text);
			mbToolBar1.GetPeriodAndYearFromButton(out intPeriod, out intYear);
			if (curPosition > 0M)
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{

					Cursor.Current = Cursors.WaitCursor;
					Dsp_Ttl();
					// Each failed check asks whether to skip. Yes returns 0 and No returns 2. The
					// date check below differs: it asks whether to continue, and in both answers
					// it moves focus to the date field.
					if (FormManager.Frm_Vfy_Txt(this, curPosition) == 0)
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, true) != 0)
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else if (DateFunctions.Dte_Vfy_Pst(conn, intPeriod, intYear, Text1[2].Text) == VerifyPost.DoNotPost)
					{
						if (MessageBox.Show("Do you want to continue posting other transactions?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
						{
							returnSave = 2;
							FormManager.Frm_Set_Fcs(Text1[2]);
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 0;
						FormManager.Frm_Set_Fcs(Text1[2]);
						Cursor.Current = Cursors.Default;
						return returnSave;
					}

					else if (LedgerProcessor.Lgr_Mak_Grd(0, 4, 0, ref curCtlAccount, ref curEquipAccount, ref intNormalCreditBalance, ref curEquipAllocationAmount, ref curAllocationAmount, ref strCodeOrNo, Grid1, ref strNewAcctNum, blnFileExists, ref adblCtlTotals) != 0)
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else if (LedgerProcessor.Lgr_Vfy_Cst(conn, curCtlAccount, intNormalCreditBalance, curAllocationAmount, RecCst, adblCtlTotals) != 0)
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else if (LedgerProcessor.Lgr_Vfy_Eqc(conn, curEquipAccount, curEquipAllocationAmount, RecEqp) != 0)
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else if (!RecCst.BudgetIsVerified(conn, true))
					{
						if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", 4) == MBMessageBox.mbYes)
						{
							returnSave = 0;
							Cursor.Current = Cursors.Default;
							return returnSave;
						}
						returnSave = 2;
						Cursor.Current = Cursors.Default;
						return returnSave;
					}
					else
					{
						// The header is built as tab-separated name/value pairs, each pair ending
						// in a tab, for example "status\t1\t". Dbs_Lgr_Rcd receives them as one
						// string.
						strTransaction = "trnnum\t" + Text1[1].Text + "\t";
						strTransaction = strTransaction + "trndte\t" + Text1[2].Text + "\t";
						strTransaction = strTransaction + "dscrpt\t" + Text1[7].Text + "\t";
						strTransaction += "status\t1\t";
						// Source code 4 is the same value given to Lgr_Mak_Grd,
						// strTransactionValuePair[7] and the alert's TransactionSource.
						strTransaction += "srcnum\t4\t";
						strTransaction = strTransaction + "actprd\t" + intPeriod.ToString() + "\t";
						strTransaction = strTransaction + "postyr\t" + intYear.ToString() + "\t";
						strTransaction = strTransaction + "entdte\t" + MBDate.CurDte() + "\t";
						strTransaction = strTransaction + "ntetxt\t" + Text1[33].Text + "\t";
						strTransaction = strTransaction + "usrdf1\t" + Text1[17].Text + "\t";
						strTransaction = strTransaction + "usrdf2\t" + Text1[18].Text + "\t";
						strTransaction += "pchord\t\t";
						strTransaction = strTransaction + "payee1\t" + Text1[3].Text + "\t";
						strTransaction = strTransaction + "payee2\t" + Text1[4].Text + "\t";
						strTransaction = strTransaction + "addrs1\t" + Text1[5].Text + "\t";
						strTransaction = strTransaction + "addrs2\t" + Text1[6].Text + "\t";
						strTransaction = strTransaction + "ctynme\t" + Text1[11].Text + "\t";
						strTransaction = strTransaction + "state_\t" + Text1[10].Text + "\t";
						strTransaction = strTransaction + "zipcde\t" + Text1[9].Text + "\t";
						strTransaction = strTransaction + "usrnme\t" + GlobalConstants.CurUsr + "\t";
						curVendorNumber = MBString.Str_Num_Val(Text1[8].Text);
						strTransaction = strTransaction + "vndnum\t" + curVendorNumber.ToString() + "\t";
						// Only the numeric value of the combo text is stored.
						strTransaction = strTransaction + "bnkcat\t" + MBString.Str_Num_Val(Combo2.Text).ToString() + "\t";
						try
						{
							// Posting reuses the connection that ran the checks; all writes below
							// commit together.
							using (Transaction sty = conn.BeginTransaction())
							{
								string grdError = string.Empty;
								// Dbs_Lgr_Rcd returns the new ledger record number, sets
								// curGroupNumber by ref and passes back grdError. Dbs_Lgr_Grd then
								// writes the grid lines using that reference and the strCodeOrNo
								// produced by Lgr_Mak_Grd.
								recordNumber = BusinessLogic.GL.Dbs_Lgr_Rcd(sty, strTransaction, ref curGroupNumber, out grdError);
								BusinessLogic.GL.Dbs_Lgr_Grd(sty, grdError, strCodeOrNo, recordNumber, intPeriod, intYear, LedgerProps.LgrDed);
								// Only slots 2, 3 and 7 of the 19-slot array are filled; the rest
								// stay null.
								strTransactionValuePair[2] = Text1[1].Text;

								strTransactionValuePair[3] = Text1[2].Text;

								strTransactionValuePair[7] = "4";

								MBGrid _grid = FormManager.GetMBGridFromForm(RecCst);
								// Job and equipment cost lines are posted under the same group and
								// vendor number as the ledger record.
								LedgerProcessor.Lgr_Job_Cst(sty, 1, curGroupNumber, curVendorNumber, strTransactionValuePair, _grid, intPeriod, intYear);
								MBGrid _grid1 = FormManager.GetMBGridFromForm(RecEqp);
								LedgerProcessor.Lgr_Eqp_Cst(sty, 1, curGroupNumber, curVendorNumber, strTransactionValuePair, _grid1, intPeriod, intYear);
								// Runs only when a vendor number was entered. Row 0 is skipped as
								// the header row. For each row whose account has acttyp 1 in
								// lgract, column 5 minus column 4 is added. Rows (4:100, 5:0) and
								// (4:0, 5:30) give -100 + 30 = -70, and Dbs_Upd_199 receives that
								// total.
								if (Text1[8].Text.Length > 0)
								{
									for (int _xLoop = 1; _xLoop <= Grid1.Rows - 1; _xLoop++)
									{
										curAccountNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(_xLoop, 2));
										if (MBString.Str_Num_Val(MiddleMan.GetField(sty, "lgract", "acttyp", curAccountNumber.ToString(), "recnum")) == 1M)
										{
											curCharge = curCharge - MBString.Str_Num_Val(Grid1.get_TextMatrix(_xLoop, 4)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(_xLoop, 5));
										}
									}
									DBFunctions.Dbs_Upd_199(sty, curGroupNumber, curCharge);
								}
								// The date built from Text1[2] and Text1[14] is written into
								// trndte of the rcctrn row whose recnum is the posted position.
								strNextDate = MBDate.Dte_New_Trm(Text1[2].Text, Text1[14].Text);
								MiddleMan.IsUpdatedField(sty, "rcctrn", "trndte", strNextDate, curPosition.ToString(), "recnum", false);
								bool postingDateMismatched = DateFunctions.AlertPostDateMismatch(sty, intPeriod, intYear, Text1[2].Text);
								var overBudgetMessages = new Dictionary<int, string>();
								var noBudgetMessages = new Dictionary<int, string>();
								// Budget checks run only when alert subscribers exist; otherwise
								// both dictionaries stay empty and cannot trigger an alert.
								if (ProgramAlertManager.JobCostVerificationSubscribersExist(sty))
									RecCst.JobCostBudgetVerification(sty, curGroupNumber, ref overBudgetMessages, ref noBudgetMessages);
								// One alert carries the date mismatch and both budget lists, and
								// it is sent only if at least one of them applies.
								if (postingDateMismatched || overBudgetMessages.Count > 0 || noBudgetMessages.Count > 0)
								{
									var programAlert = ProgramAlertManager.InitializeAlert();
									programAlert.RecordNumber = recordNumber;
									programAlert.DrillTable = "lgrtrn";
									programAlert.TransactionSource = 4;
									programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
									programAlert.PostDateMismatch = postingDateMismatched;
									programAlert.JobCostOverBudget = (overBudgetMessages.Count > 0);
									programAlert.JobCostNoBudget = (noBudgetMessages.Count > 0);
									programAlert.JobCostNoBudgetList = noBudgetMessages;
									programAlert.JobCostOverBudgetList = overBudgetMessages;
									programAlert.PostingYear = intYear;
									programAlert.Period = intPeriod;
									programAlert.TransactionDate = Text1[2].Text;
									ProgramAlertManager.SendProgamAlerts(sty, programAlert);
								}
								sty.Commit();
								// Messages gathered on the transaction are shown only after the
								// commit.
								if (sty.HasMessages())
								{
									using (var messageAccumulator = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										messageAccumulator.Show(sty.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
									}
								}
							}
						}
						catch (SQLException ex)
						{
							Cursor.Current = Cursors.Default;
							MessageStrings.ShowSQLErrorMessage(ex.Message);

							returnSave = 2;
							return returnSave;
						}
						// Success clears the form and returns -1.
						Changes = 0;
						Mnu_New_Click(Mnu_New, new EventArgs());
						returnSave = -1;
					}
				}
			}
			Cursor.Current = Cursors.Default;
			return returnSave;
		}

		/// <summary>
		/// Only shutdown, user and task-manager closes prompt about unsaved changes. Result 2
		/// cancels the close. Result 6 saves first, and the close is cancelled if Changes is still
		/// nonzero afterwards. Any other result lets the form close.
		/// </summary>
		private void Frm1_4_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(Changes))
					{
						case 2:
							eventArgs.Cancel = true;
							return;
						case 6:
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (Changes != 0)
							{
								eventArgs.Cancel = true;
								return;
							}
							break;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Skipped while the designer code is still building controls. Redraw is switched off while
		/// the grid's edit controls are repositioned, then the layout and window title are
		/// recomputed.
		/// </summary>
		private void Frm1_4_Resize(object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;
			CompressTheForm();
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// widthDiff is the design width minus the current width. Main fields lose half of it and
		/// footer fields a quarter. A form 200 px narrower than design makes the fields 100 px and
		/// 50 px narrower; a wider form gives a negative diff and they grow. Integer division
		/// truncates, so 7 becomes 3.
		/// </summary>
		private void CompressTheForm()
		{
			int widthDiff = formDesignWidth - this.Width;
			Text1[1].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[2].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[14].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[7].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[17].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[18].Width = textBoxDesignWidth - widthDiff / 2;
			Combo2.Width = textBoxDesignWidth - widthDiff / 2;
			Text1[8].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[3].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[4].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[5].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[6].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[11].Width = textBoxDesignWidth - widthDiff / 2;
			Text1[9].Width = zipCodeTextBoxDesignWidth - widthDiff / 2;

			// The second column starts just right of Text1[1], so it follows the first column's
			// new width.
			int colTwoLeftPosition = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
			Text1[8].Left = colTwoLeftPosition;
			Text1[3].Left = colTwoLeftPosition;
			Text1[4].Left = colTwoLeftPosition;
			Text1[5].Left = colTwoLeftPosition;
			Text1[6].Left = colTwoLeftPosition;
			Text1[11].Left = colTwoLeftPosition;
			Text1[10].Left = colTwoLeftPosition;
			// The zip box is right-aligned with the city field.
			Text1[9].Left = Text1[11].Right - Text1[9].Width;
			FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[10], Text1[9], isZipCodeRequired);

			Text1[28].Width = footerTextBoxDesignWidth - widthDiff / 4;
			Text1[30].Width = footerTextBoxDesignWidth - widthDiff / 4;
			Label2[0].Width = footerTextBoxDesignWidth - widthDiff / 4;
			Label2[1].Width = footerTextBoxDesignWidth - widthDiff / 4;

			int footerLabelTwoLeft = Text1[28].Right + spaceBeforeFooterColumns - 8;
			Text1[30].Left = footerLabelTwoLeft;
			int footerLabelThreeLeft = Text1[30].Right + spaceBeforeFooterColumns;
			Label2[0].Left = footerLabelThreeLeft;
			label4.Left = footerLabelThreeLeft - label4.Width - 4;
			int footerLabelFourLeft = Label2[0].Right + spaceBeforeFooterColumns + 4;
			// The last footer label is clamped so it ends 12 DPI-scaled pixels inside the grid's
			// right edge.
			if ((footerLabelFourLeft + Label2[1].Width) > (Grid1.Right - (int)(12 * GlobalConstants.dpiFactor)))
			{
				footerLabelFourLeft = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Label2[1].Width;
			}
			Label2[1].Left = footerLabelFourLeft;
			label3.Left = footerLabelFourLeft - label3.Width - 4;
		}

		/// <summary>
		/// Detaches menu handlers and disposes the popup and attachment manager. It then
		/// unregisters the form and closes both sub-forms, dropping their references.
		/// </summary>
		private void Frm1_4_Closed(object eventSender, EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menu in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menu);
			}
			popup.Dispose();
			_dropMan.Dispose();
			FormManager.Frm_Unl_Glb(this);
			RecCst.Close();
			RecEqp.Close();
			RecCst = null;
			RecEqp = null;
		}

		/// <summary>
		/// Keeps the grid's edit controls aligned after a column is resized.
		/// </summary>
		private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
		{
			// Sorting clears any multi-cell selection and repaints, so the selection does not
			// point at moved rows.
			GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}

		private void Grid1_EnterCell(object eventSender, EventArgs eventArgs)
		{
			// Captures the cell text on entry so LeaveCell can tell whether it changed.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Enter(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		/// <summary>
		/// F12 on a cell with change history shows that history. The row id comes from the grid's
		/// last column and the field from the current column's data field, and gridHistories
		/// entries must match both. Any other key goes to the grid helpers, and Delete or Ctrl+X
		/// recomputes the totals.
		/// </summary>
		private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
		{
			int rowIdColumn;
			string columnDataField;
			if (eventArgs.KeyCode == Keys.F12 && this.Grid1.CurrentCellHasChangeHistory)
			{
				rowIdColumn = Grid1.Cols - 1;
				columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> fieldHistory = gridHistories.FindAll(delegate (FieldChange x) { return (x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField); });
				if (fieldHistory.Count > 0)
				{
					RecordHistory.ShowFieldHistory(fieldHistory, fieldHistory[0].DataField, "Row", Grid1.Row.ToString(), this);
				}
				eventArgs.Handled = true;
			}
			else
			{
				int noChange = 0;
				GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
				GridManager.Grd_Dwn(ref noChange, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Grid1);
				}
				if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
				{
					Dsp_Ttl();
				}
			}
		}

		private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
		{
			// The key character is passed by ref as an int, so Grd_Prs can change it and update
			// Changes.
			int keyAsci = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref keyAsci, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}

		/// <summary>
		/// Totals are recomputed only when the text differs from what EnterCell captured; EntDta is
		/// then reset.
		/// </summary>
		private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(this.Grid1);
			if (EntDta != Convert.ToString(Grid1.CtlText))
			{
				Dsp_Ttl();
			}
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Leave(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		/// <summary>
		/// When redraw is on, the status bar shows the sum of the selected cells. Landing on an
		/// empty first cell of row 1 while Text1[7] has text calls Grd_Dft with that text.
		/// </summary>
		private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
				if (Grid1.Col == 1 && Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0 && Text1[7].Text.Length > 0)
				{
					GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
				}
			}
		}
		private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		public void mnu_Context_Click(object eventSender, EventArgs eventArgs)
		{
			// Shows help for this form's context id; the manager is disposed after the call.
			using (HelpManager hm = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				hm.ShowHelp(HelpContextID);
			}
		}
		public void Mnu_Copy_Click(object eventSender, EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}
		/// <summary>
		/// Shows the record count for ThsFle from its own short-lived connection.
		/// </summary>
		public void Mnu_Count_Click(object eventSender, EventArgs eventArgs)
		{
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int returnCount = 0;
				returnCount = DBFunctions.Dbs_Rcd_Cnt(conn, ThsFle);
				MBMessageBox.mbMsgBox(returnCount.ToString() + " records found.");
			}
		}
		/// <summary>
		/// Needs delete rights and a loaded record. The form text is copied to CpyTxt before
		/// deleting.
		/// </summary>
		public void Mnu_Delete_Click(object eventSender, EventArgs eventArgs)
		{
			int returnCode = 0;
			string strSql = string.Empty;
			string strRwaSql = string.Empty;

			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
				return;

			if (MBString.Str_Num_Val(Text1[0].Text) == 0M)
			{
				MBMessageBox.mbMsgBox("You need to first select a record to delete.");
				return;

			}
			CpyTxt = FormManager.Frm_Cpy_Txt(this);

			// Holds the numeric value of Text1[0], not its raw text, and is used both in the SQL
			// and as the key.
			strRwaSql = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (DBFunctions.Dbs_Cnf_Del())
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						// Child rows in rccjob, rcceqp and rctnln are removed first, then the
						// attachments, then the header. The commit and form reset happen only if
						// Dbs_Del_Rcd returns true.
						using (var sty = conn.BeginTransaction())
						{
							strSql = "Select rccjob.recnum from rccjob Where rccjob.recnum = " + strRwaSql;
							MiddleMan.DeleteRecords(sty, strSql);
							strSql = "Select rcceqp.recnum from rcceqp Where rcceqp.recnum = " + strRwaSql;
							MiddleMan.DeleteRecords(sty, strSql);
							strSql = "Select rctnln.recnum from rctnln Where rctnln.recnum = " + strRwaSql;
							MiddleMan.DeleteRecords(sty, strSql);

							_dropMan.DeleteAttachments(sty);

							var deletedKeys = new Dictionary<string, string>();
							deletedKeys.Add("recnum", strRwaSql);
							if (DBFunctions.Dbs_Del_Rcd(sty, ThsFle, deletedKeys, returnCode))
							{
								sty.Commit();
								Changes = 0;
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}
					catch (SQLException ex)
					{
						MessageStrings.ShowSQLErrorMessage(ex.Message);
					}
				}
			}
		}
	}
}
