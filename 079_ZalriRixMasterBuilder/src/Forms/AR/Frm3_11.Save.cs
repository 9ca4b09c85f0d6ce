/*
 * Handles keyboard and focus events for a recurring receivable form's header text boxes and its
 * line-item grid editor, and saves the form. Header keystrokes go to FormManager, except in
 * field-history mode, where only F12 does anything, and in security mode, where only F7 passes.
 * Leaving a header box runs a lookup chosen by the box's index: record number, date or job. The
 * grid editor Text2 sends its events to GridManager. Save3_11sav checks permissions, job status,
 * fields, the grid and the discount and retention totals, then writes the header, lines, job and
 * equipment distributions and attachments in one transaction before starting a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SDK;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Core;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.BusinessObjects.ObjectUtilities;
using ZalriRix.MasterBuilder.ErrorManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Fox;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Lookups;
using ZalriRix.DataAccess.UIInterface.Models;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_11
		: VbxForm
	{

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int)eventArgs.KeyCode;
			// KeyData holds the key code in its low word and the modifier flags in its high word,
			// so dividing by 0x10000 leaves only the modifiers: Shift gives 1, Control 2 and Alt
			// 4.
			int Shift = ((int)eventArgs.KeyData) / 0x10000;

			// Special case to enable popping up header field change histories.
			if ( IsShowingFieldHistory )
			{
				// The cast assumes every sender wired to this handler is a VbxTextBox.
				var txtBox = (VbxTextBox)eventSender;
				if ( txtBox.HasChangeHistory &&
					eventArgs.KeyCode == System.Windows.Forms.Keys.F12 )
					RecordHistory.ShowFieldHistory(headerHistories, txtBox.DataField, "Recurring Receivable", Text1[0].Text, this);
				// Prevent the control from reacting to any key except those managed above.
				eventArgs.Handled = true;
				// Returning here means FormManager never sees the key, so the box cannot be edited
				// while history is shown.
				return;
			}

			// Prevent the control from reacting to modifications of data by user.
			if ( IsShowingSecurity && eventArgs.KeyCode != Keys.F7 )
			{
				// In security mode F7 is the only key passed on to Frm_Key_Dwn; every other key is
				// swallowed.
				eventArgs.Handled = true;
				return;
			}

			// Resetting LstFcs to 0 lets the next Leave run its lookups; a value of -1 makes
			// Text1_Leave skip them once.
			LstFcs = 0;

			// The box is found by its position in the Text1 array, and Frm_Key_Dwn may update the
			// shared Changes counter.
			FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

			// Update security indicator.
			if ( IsShowingSecurity )
			{
				FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}

		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;

			int argKeyAscii = KeyAscii;

			// Frm_Txt_Lng can change the key code and sets it to 0 to reject the keystroke.
			FormManager.Frm_Txt_Lng(ref Changes, ref argKeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);

			KeyAscii = argKeyAscii;
			if ( KeyAscii == 0 )
			{
				eventArgs.Handled = true;
			}

			// KeyChar is written back, so any key code Frm_Txt_Lng substituted is what the box
			// receives.
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);

		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{

			int Ret_Cde = 0;
			decimal Rcd_Nbr = 0;

			// A value of -1 cancels this one Leave and resets the flag, so the next Leave is
			// processed normally.
			if ( LstFcs == -01 )
			{
				LstFcs = 0;
				return;
			}

			if ( LstFcs == 0 )
			{
				if ( System.Windows.Forms.Form.ActiveForm != null )
				{
					// The lookups run only when this box's form has the same caption as the active
					// form, so leaving the box because another window was activated does nothing.
					if ( Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == (System.Windows.Forms.Form.ActiveForm == null ? "" : System.Windows.Forms.Form.ActiveForm.Text) )
					{
						// When box 8 is left, the numeric value of the job box 3 is stored in
						// GlobalConstants.JobAct before Frm_Txt_Lfc runs.
						if ( System.Array.IndexOf(Text1, eventSender) == 8 )
						{
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						}
					}
				}
				Ret_Cde = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);


				if ( System.Windows.Forms.Form.ActiveForm != null )
				{
					if ( Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == (System.Windows.Forms.Form.ActiveForm == null ? "" : System.Windows.Forms.Form.ActiveForm.Text) )
					{
						switch ( System.Array.IndexOf(Text1, eventSender) )
						{
							// Box 0 holds the record number; a non-empty value loads that record
							// through Dsp_Rcd on a connection that is disposed straight after.
							case 0 :

								if ( Text1[0].Text.Length > 0 )
								{
									Rcd_Nbr = MBString.Str_Num_Val(Text1[0].Text);
									using ( var sqlConnection = DatabaseConnection.singleton.Database.CreateConnection() )
										Dsp_Rcd(sqlConnection, Rcd_Nbr);
								}
								break;
							case 1 :
								break;
							// Each date change recomputes the period on its own short-lived
							// connection.
							case 2 :  //Date

								using ( var sqlConnection = DatabaseConnection.singleton.Database.CreateConnection() )
									SetPeriodFromDate(sqlConnection);
								break;
							// After the job defaults load, the grid cursor is moved so entry can
							// continue in the line grid.
							case 3 :
								Get_Job_Defaults();
								GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
								break;
						}
					}
				}
			}
		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int)eventArgs.KeyCode;

			// F8 opens the pick list only when a single cell is selected; a range selection sends
			// F8 to Grt_Dwn like any other key.
			if ( KeyCode == (int)Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel )
			{
				using ( var sqlConnection = DatabaseConnection.singleton.Database.CreateConnection() )
					Pck_Lst(sqlConnection);
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}

		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// A connection is opened for each keystroke because Grd_Prt needs one.
			using ( var sqlConnection = DatabaseConnection.singleton.Database.CreateConnection() )
			{
				int KeyAscii = eventArgs.KeyChar;

				GridManager.Grd_Prt(sqlConnection, Grid1, Text2, ref Changes, ref KeyAscii);
				// A KeyAscii of 0 from Grd_Prt means the character is rejected.
				if ( KeyAscii == 0 )
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Clc_Grd()
		{

			decimal agExt = 0;

			// Column 7 is set to column 5 times column 6; for example, 3 × 12.50 gives 37.50 in
			// currency format.
			agExt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 6));
			// Products within half a cent of zero blank the cell instead, so 0.001 × 2 = 0.002
			// leaves column 7 empty.
			if ( System.Math.Abs(agExt) > 0.004m )
			{
				Grid1.set_TextMatrix(Grid1.Row, 7, MBString.Str_Fmt_Cur(agExt));
				// If the editor is over column 7, it is updated as well so it shows the new
				// product.
				if ( Grid1.Col == 7 )
				{
					Text2.Text = MBString.Str_Fmt_Cur(agExt);
				}
			}
			else
			{
				Grid1.set_TextMatrix(Grid1.Row, 7, "");
			}

			// Only the Canadian edition recalculates holdback and sales tax for the row.
			if ( GateKeeper.GetProductEdition() == ProductEdition.Canada )
			{
				CalculateCanadaHoldbackForGridRow(Grid1.Row);
				CalculateCanadaSalesTaxForGridRow(Grid1.Row);
			}
		}

		public void Save3_11sav()
		{
			using ( Connection sqlConnection = DatabaseConnection.singleton.Database.CreateConnection() )
			{

				decimal rcPhsNum = 0;
				decimal rcPhsRec = 0;
				string rcPhsStr = "";
				decimal rcPseAmt = 0;
				string rcEnmDsc = "";
				decimal rcRteAmt = 0;
				decimal rcCstTyp = 0;
				string rcCstCde = "";
				decimal rcCstAmt = 0;
				decimal rcCerTxt = 0;
				string[] rcJtArray = new string[19];
				decimal[] rcArray = new decimal[10];
				int Ret_Cde = 0;

				// Every exit path below sets the cursor back to Default.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// The save goes ahead only when Sec_Msg and then Dbs_Job_Sts both return false.
				if ( MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave) == false )
				{
					if ( DBFunctions.Dbs_Job_Sts(sqlConnection, MBString.Str_Num_Val(Text1[3].Text), Ret_Cde) == false )
					{
						decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
						GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						// Saving requires a nonzero result from Frm_Vfy_Txt and a zero result from
						// Dbs_Grd_Vld.
						if ( FormManager.Frm_Vfy_Txt(this, recnum) != 0 && DBFunctions.Dbs_Grd_Vld(Grid1, 0) == 0 )
						{
							// The Calculate handler runs first, so the total in box 25 and the
							// amounts in boxes 19 and 20 are current when checked.
							Mnu_Calculate_Click(Mnu_Calculate, new System.EventArgs());

							var retentionText = "retention";
							if ( GateKeeper.GetProductEdition() == ProductEdition.Canada )
								retentionText = "holdback";

							// In the US edition, discount (19) and retention (20) must not have
							// the opposite sign to the total (25), and their combined absolute
							// value must not exceed it. For example, with a total of 1000, 50 +
							// 100 passes and 600 + 500 is rejected. A zero total skips both sign
							// checks.
							if ( GateKeeper.GetProductEdition() == ProductEdition.UnitedStates )
							{
								if ( MBString.Str_Num_Val(Text1[25].Text) > 0m )
								{
									if ( MBString.Str_Num_Val(Text1[19].Text) < 0m || MBString.Str_Num_Val(Text1[20].Text) < 0m )
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount amount or " + retentionText + " is not valid.", 64, "");
										System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								if ( MBString.Str_Num_Val(Text1[25].Text) < 00m )
								{
									if ( MBString.Str_Num_Val(Text1[19].Text) > 0m || MBString.Str_Num_Val(Text1[20].Text) > 0m )
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount amount or  " + retentionText + " is not valid.", 64, "");
										System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								decimal rtaAmt = 0;
								rtaAmt = Math.Abs(MBString.Str_Num_Val(Text1[19].Text) + MBString.Str_Num_Val(Text1[20].Text));
								if ( rtaAmt > Math.Abs(MBString.Str_Num_Val(Text1[25].Text)) )
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount Available plus the Retention is larger than the Total Invoice.");
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									return;
								}
							}
							else if ( GateKeeper.GetProductEdition() == ProductEdition.Canada )
							{
								if ( MBString.Str_Num_Val(Text1[25].Text) > 0m && MBString.Str_Num_Val(Text1[19].Text) < 0m )
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount amount is not valid.", 64, "");
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									return;
								}
								if ( MBString.Str_Num_Val(Text1[25].Text) < 0m && MBString.Str_Num_Val(Text1[19].Text) > 0m )
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount amount is not valid.", 64, "");
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									return;
								}
								decimal rtaAmt = 0;
								rtaAmt = Math.Abs(MBString.Str_Num_Val(Text1[19].Text));
								if ( rtaAmt > Math.Abs(MBString.Str_Num_Val(Text1[25].Text)) )
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Discount Available is larger than the Total Invoice.");
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									return;
								}
							}

							// The distribution subforms get their context in Tag: job details
							// joined by tabs for RcArJb, and box 7 alone for RcArEq.
							RcArJb.Tag = Text1[7].Text + "\t" + Text1[3].Text + "\t" + Text1[8].Text;

							RcArEq.Tag = Text1[7].Text;

							rcJtArray[2] = invoiceNumber;

							rcJtArray[3] = Text1[2].Text;

							rcJtArray[7] = "6";

							// Builds totals from the grid, then checks costs against the job
							// distribution and then the equipment distribution. The && stops at
							// the first nonzero result, and the code falls through to the cursor
							// reset without saving.
							if ( LedgerProcessor.Lgr_Mak_Grd(0, 6, 0, ref rcCerTxt, ref rcPseAmt, ref rcRteAmt, ref rcCstAmt, ref rcCstTyp, ref rcCstCde, Grid1, ref rcEnmDsc, 0, ref rcArray) == 0 && LedgerProcessor.Lgr_Vfy_Cst(sqlConnection, rcCerTxt, rcRteAmt, rcCstTyp, RcArJb, rcArray) == 0 && LedgerProcessor.Lgr_Vfy_Eqc(sqlConnection, rcPseAmt, rcCstAmt, RcArEq) == 0 )
							{

								// The user and date are stamped before Dbs_Sav_Frm so that they
								// are saved with the header.
								Text1[30].Text = GlobalConstants.CurUsr;
								Text1[28].Text = MBDate.CurDte();

								rcPhsRec = MBString.Str_Num_Val(Text1[0].Text);

								try
								{
									using ( var transaction = sqlConnection.BeginTransaction() )
									{
										var table = string.Empty;
										string id;
										// Dbs_Sav_Frm returns the record number and gives the row
										// id, and both go into ids so every child grid row is
										// keyed to this header.
										rcPhsNum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, table, out id);

										rcPhsStr = rcPhsNum.ToString();

										var ids = new Dictionary<string, string>();
										ids.Add("_idref", id);
										ids.Add("recnum", rcPhsNum.ToString());

										DBFunctions.SaveGrid(transaction, "rcarln", Grid1, ids);

										var keyFields = "rcarjb.recnum,rcarjb.wrkord,rcarjb.jobnum,rcarjb.dscrpt,rcarjb.phsnum,rcarjb.cstcde,rcarjb.csttyp,rcarjb.cstamt,rcarjb.ntetxt,rcarjb._idnum";

										// The job and equipment grids are saved with explicit
										// field lists, while rcarln uses SaveGrid's default
										// fields.
										DBFunctions.SaveGrid(transaction, "rcarjb", RcArJb.Grid1, ids, keyFields);

										keyFields = "rcareq.recnum,rcareq.eqpnum,rcareq.dscrpt,rcareq.cstcde,rcareq.csttyp,rcareq.cstamt,rcareq.ntetxt,rcareq._idnum";

										DBFunctions.SaveGrid(transaction, "rcareq", RcArEq.Grid1, ids, keyFields);

										// Attachments are linked to the job in box 3 and the new
										// record number, and are written in the same transaction.
										_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), rcPhsNum);
										_dropMan.Save(transaction);

										// Commit comes last, so an SQLException from any step
										// leaves the transaction uncommitted when it is disposed.
										transaction.Commit();
									}
								}
								catch ( NorveTor.SQL.Exceptions.SQLException sqlException )
								{
									Log.Exception(sqlException, string.Empty, string.Empty);
									MessageStrings.ShowSQLErrorMessage(sqlException.Message);
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									// On failure Changes is left as it is and the form keeps the
									// user's entries.
									return;
								}

								// Changes is cleared only after a successful commit and before the
								// form is reset to a new record.
								Changes = 0;
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
								Mnu_New_Click(Mnu_New, new System.EventArgs());
								// recnum was read before saving; if it was zero, focus goes to the
								// job box 3.
								if ( recnum == 0m )
								{
									FormManager.Frm_Set_Fcs(Text1[3]);
								}

								return;
							}
						}
					}
				}
				// Reached when any permission, validation or ledger check stops the save.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

		}

	}
}
