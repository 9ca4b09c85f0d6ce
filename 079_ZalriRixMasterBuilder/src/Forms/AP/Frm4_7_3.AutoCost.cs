/*
 * Handles the menus, combo boxes and check box of a card-charge entry form. It manages
 * attachments, the card-issuer and credit-card pickers, automatic job costing into the CrdCst
 * form, pre-filling from a bank-feed or manually imported transaction, showing Canadian sales-tax
 * columns, and asking whether sales tax should be recalculated on edited rows. The handlers share
 * the Changes flag: -1 means unsaved edits, and the Shown handler resets it to 0. The Shown
 * handler sets the issuer default before the card default and only then applies the
 * imported-transaction values, so an import leaves the form dirty. Closing disposes the attachment
 * managers and closes the CrdCst and CrdEqp forms.
 */
#define Trace

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.SecurityManager;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using ZalriRix.SageConnectedServices.IntegratedFilter;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.Interop;
using ZalriRix.MasterBuilder.AppInit;
using static ZalriRix.MasterBuilder.Data.DBFunctions;
using ZalriRix.RuleController;
using MBCboBox = ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_3
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Chooses one of two attachment managers. A positive Text1[5] value selects the AP
		/// manager, which gets that value as its owner; otherwise the GL manager is used with a
		/// zero owner. The chosen manager is shown in the shared Attachments form, and the
		/// attachment button is then refreshed from what the manager reports.
		/// </summary>
		private void Mnu_Attachments_Click(Object sender, EventArgs e)
		{
			var uploadsExist = false;

			if (MBString.Str_Num_Val(Text1[5].Text) > 0)
			{
				// The owner is refreshed from the current Text1[5] and trimmed Text1[1] values
				// before the manager is handed over, because the header may have changed since the
				// Shown handler populated it.
				_dropManAP.UpdateParentOwner(MBString.Str_Num_Val(Text1[5].Text), 0m,
				                             Text1[1].Text.Trim());
				Common.Attachments.DefInstance.SetDropManager(_dropManAP);
				FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
				if (_dropManAP.Changes)
				{
					// Any attachment change marks the whole form as having unsaved edits.
					Changes = -1;
				}

				if (_dropManAP.HasUndeletedItems())
				{
					uploadsExist = true;
				}
			}
			else
			{
				_dropManGL.UpdateParentOwner(0m, 0m, Text1[1].Text.Trim());
				Common.Attachments.DefInstance.SetDropManager(_dropManGL);
				FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
				if (_dropManGL.Changes)
				{
					Changes = -1;
				}

				if (_dropManGL.HasUndeletedItems())
				{
					uploadsExist = true;
				}
			}

			// uploadsExist stays false unless the manager that was just shown still holds
			// undeleted items.
			FormManager.Frm_Load_Attachment_Button(uploadsExist, this);
		}

		/// <summary>
		/// Clears the global WndSql/WndSrc values, disposes the popup and both attachment managers,
		/// and unloads the form. CrdCst and CrdEqp are then closed and set to null, so nothing can
		/// use them after this point.
		/// </summary>
		private void Frm4_7_3_FormClosed(System.Object sender,
		                                 System.Windows.Forms.FormClosedEventArgs e)
		{
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

			this.popup.Dispose();
			_dropManAP.Dispose();
			_dropManGL.Dispose();

			FormManager.Frm_Unl_Glb(this);

			CrdCst.Close();
			CrdEqp.Close();

			CrdCst = null;
			CrdEqp = null;
		}

		private void Frm4_7_3_Shown(System.Object sender, EventArgs e)
		{
			// The form is compressed before the title is built, because GetDynamicWindowTitle uses
			// the current Width.
			CompressTheForm();
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font,
			                                              ControlBox, MinimizeBox, MaximizeBox);

			FormManager.Frm_Tmp_Mnu(this, "M4M7M3");
			// The attachment managers are populated from Text1[5] and Text1[1] as they stand when
			// the form is shown; Mnu_Attachments_Click refreshes the owner later.
			_dropManAP.Populate("actpay", MBString.Str_Num_Val(Text1[5].Text), ThsFle, 0m,
			                    Text1[1].Text.Trim(), "AP Invoices");
			_dropManGL.Populate("lgrtrn", 0, "lgrtrn", 0m, Text1[1].Text.Trim(), "");
			FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

			// The issuer default is set before the card default. SetDefaultCreditCard does nothing
			// while the card combo is empty, and that combo is filled in
			// cmbCardIssuer_SelectedIndexChanged.
			SetDefaultCardIssuer();
			SetDefaultCreditCard();

			// Resets the dirty flag that the default selections above may have set.
			// SetDisplayForBankFeeds runs afterwards, so an imported transaction sets it back to
			// -1.
			Changes = 0;
			SetDisplayForBankFeeds();
			SetFirstFocus();
		}

		/// <summary>
		/// Opens Frm4_7_2 only if an issuer is selected and Dbs_Vfy_Grp returns non-zero for 4, 7,
		/// 2. The card list is then rebuilt for that issuer, and the previously chosen card is
		/// selected again if it is still listed.
		/// </summary>
		private void Cmb_Lst_5_Click(Object sender, EventArgs e)
		{
			if (MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
			{
				using (NorveTor.SQL.Connection localconnection2 =
				       DatabaseConnection.singleton.Database.CreateConnection())
				{
					Frm4_7_2 frm4_7_2 = null;
					if (Dbs_Vfy_Grp(localconnection2, 4, 7, 2) != 0)
					{
						using (frm4_7_2 = new Frm4_7_2())
						{
							FormManager.Frm_Shw_Frm(frm4_7_2, 1);
						}
					}

					// The current card is captured before PopulateCreditCardCombo replaces the
					// items. For example, if card 12 was chosen, "12" is passed to Lst_Dft_Cmb
					// afterwards to select it again.
					decimal previousSelectedIndexedItemId =
						MBString.Str_Num_Val(cmbCreditCard.Text);
					FormManager.PopulateCreditCardCombo(cmbCreditCard,
					                                    MBString.Str_Num_Val(cmbCardIssuer.Text));

					if (previousSelectedIndexedItemId > 0)
					{
						ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard,
						                           previousSelectedIndexedItemId.ToString());
					}
				}
			}
			else
			{
				// Without an issuer there is no card list to maintain, so the user is sent back to
				// the issuer combo.
				MBMessageBox.mbMsgBox(
					"You need to first select a Card Issuer Account.");
				FormManager.Frm_Set_Fcs(cmbCardIssuer);
			}
		}

		private void cmbCreditCard_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			Int32 keyCode = (Int32) eventArgs.KeyCode;

			// While the security display is active, every key except F7 is swallowed before it
			// reaches the combo.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			{
				// keyCode is passed by reference, but the result is not written back to eventArgs.
				FormManager.Frm_Cmb_Dwn(cmbCreditCard, ref keyCode);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(cmbCreditCard);
				}
			}
		}

		private void cmbCreditCard_KeyPress(Object sender, KeyPressEventArgs eventArgs)
		{
			Int32 keyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs may rewrite keyAscii. A result of 0 marks the key as handled, and any
			// other result replaces the typed character.
			FormManager.Frm_Cmb_Prs(ref keyAscii);
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		private void cmbCreditCard_Enter(Object sender, EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc(cmbCreditCard);
		}

		private void cmbCreditCard_SelectedIndexChanged(Object sender, EventArgs e)
		{
			Changes = -1;
		}

		/// <summary>
		/// Rebuilds the card list when a positive issuer is chosen and marks the form dirty.
		/// Otherwise it only clears the card selection and leaves Changes unchanged.
		/// </summary>
		private void cmbCardIssuer_SelectedIndexChanged(Object sender, EventArgs e)
		{
			if (MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
			{
				FormManager.PopulateCreditCardCombo(cmbCreditCard,
				                                    MBString.Str_Num_Val(cmbCardIssuer.Text));
				// A card is picked automatically only when nothing is selected and the issuer has
				// exactly one card.
				if (cmbCreditCard.SelectedIndex == -1 && cmbCreditCard.Items.Count == 1)
				{
					cmbCreditCard.SelectedIndex = 0;
				}

				Changes = -1;
			}
			else
			{
				cmbCreditCard.SelectedIndex = -1;
			}
		}

		private void cmbCardIssuer_Enter(Object sender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
		}

		private void cmbCardIssuer_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			Int32 keyCode = (Int32) eventArgs.KeyCode;

			// Same key blocking during the security display as for the card combo.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			{
				FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref keyCode);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(cmbCardIssuer);
				}
			}
		}

		private void cmbCardIssuer_KeyPress(Object sender, KeyPressEventArgs eventArgs)
		{
			Int32 keyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref keyAscii);
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		/// <summary>
		/// Opens Frm4_7_1 when Dbs_Vfy_Grp allows 4, 7, 1, then rebuilds the issuer list. Both the
		/// issuer and the card captured beforehand are selected again, because rebuilding the
		/// issuer list can disturb the card selection.
		/// </summary>
		private void Cmb_Lst_3_Click(Object sender, EventArgs e)
		{
			using (NorveTor.SQL.Connection localconnection2 =
			       DatabaseConnection.singleton.Database.CreateConnection())
			{
				Frm4_7_1 frm4_7_1 = null;

				if (Dbs_Vfy_Grp(localconnection2, 4, 7, 1) != 0)
				{
					using (frm4_7_1 = new Frm4_7_1())
					{
						FormManager.Frm_Shw_Frm(frm4_7_1, 1);
					}
				}

				decimal previousIssuerIndexedItemId = MBString.Str_Num_Val(cmbCardIssuer.Text);
				decimal previousCardIndexedItemId = MBString.Str_Num_Val(cmbCreditCard.Text);
				FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

				if (previousIssuerIndexedItemId > 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer,
					                           previousIssuerIndexedItemId.ToString());
				}

				if (previousCardIndexedItemId > 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard,
					                           previousCardIndexedItemId.ToString());
				}
			}
		}

		/// <summary>
		/// Builds a job-cost distribution for this charge and saves it. Checks run in order:
		/// security, a job in Text1[6], and a vendor in Text1[5]. With no vendor, the charge must
		/// be a manually imported receipt that carries both a cost code and a cost type. Costing
		/// then follows one of three paths: the purchase order in Text1[9], else the subcontract in
		/// Text1[4], else the vendor or imported default cost code and type.
		/// </summary>
		private void Mnu_AutoCost_Click(System.Object sender, EventArgs e)
		{
			using (NorveTor.SQL.Connection localconnection2 =
			       DatabaseConnection.singleton.Database.CreateConnection())
			{
				String g2S1 = String.Empty;
				Int32 row_Renamed = 0;
				decimal act_Renamed = 0m;
				decimal amt_Renamed = 0m;
				Int32 ret_Renamed = 0;
				String a_Renamed = String.Empty;
				decimal tamt_Renamed = 0m;
				String rec_Renamed = String.Empty;
				String aid_Renamed = String.Empty;
				String phs_Renamed = String.Empty;
				decimal vko_Renamed = 0m;
				decimal jko_Renamed = 0m;
				Boolean lsw_Renamed = false;

				// Totals are redisplayed first, so the Text1[42] tax amount added below is
				// current.
				Dsp_Ttl();

				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}

				vko_Renamed = MBString.Str_Num_Val(Text1[5].Text);
				jko_Renamed = MBString.Str_Num_Val(Text1[6].Text);

				if (jko_Renamed == 0m)
				{
					MBMessageBox.mbMsgBox(
						"You are unable to job cost automatically because a Job has not been entered.");
					return;
				}

				if (vko_Renamed == 0m)
				{
					if (!IsManualImportCreditCardReceipt)
					{
						MBMessageBox.mbMsgBox(
							"You are unable to job cost automatically because a Vendor has not been entered.");
						return;
					}

					if (string.IsNullOrEmpty(_AddTranJobCostCode))
					{
						MBMessageBox.mbMsgBox(
							"To job cost automatically, you need to enter a valid cost code for the imported credit card transaction.");
						return;
					}

					if (string.IsNullOrEmpty(_AddTranJobCostType))
					{
						MBMessageBox.mbMsgBox(
							"To job cost automatically, you need to enter a valid job cost type for the imported credit card transaction.");
						return;
					}
				}

				// A true result from FixMissingUseTaxAmount stops auto-costing before anything is
				// built.
				if (FixMissingUseTaxAmount())
				{
					return;
				}

				if (Text1[8].Text != "")
				{
					phs_Renamed = Text1[8].Text.Trim();
				}

				if (Text1[9].Text != "")
				{
					// The order number is padded to 20 characters and looked up in pchord. The
					// docsrc and docnum fields come back tab-separated and are read in that order;
					// only when the source value is 4 does the document number become the first
					// column of the cost row.
					rec_Renamed = MBString.Str_Pad_Wrd(Text1[9].Text, 20, false);
					aid_Renamed = MiddleMan.GetField(localconnection2, "pchord", "docsrc,docnum",
					                                 rec_Renamed, "ordnum");

					// Parse doc source and type.
					Int32 temp_Renamed = (Int32) MBString.Str_Num_Val(
						MBString.Str_Nxt_Str(1, ref aid_Renamed, "\t"));
					String temp_Renamed2 = MBString.Str_Nxt_Str(1, ref aid_Renamed, "\t");
					if (temp_Renamed == 4)
					{
						g2S1 = temp_Renamed2;
					}
				}
				else
				{
					g2S1 = "";
				}

				a_Renamed = Text1[7].Text;

				// The purchase-order path skips everything inside this block, including the grid
				// walk and the building of the cost row.
				if (Text1[9].Text == "")
				{
					if (Text1[4].Text == "")
					{
						// Each of code and type can come from either the vendor default
						// (DftCde/DftTyp) or the imported transaction's string. A missing code is
						// reported before a missing type.
						if (DftCde > 0 || !string.IsNullOrEmpty(_AddTranJobCostCode))
						{
							if (DftTyp > 0 || !string.IsNullOrEmpty(_AddTranJobCostType))
							{
								var expenseTaxCodeHasQSTPaidAccount = false;

								// The QST-paid-account check needs a positive tax code. With no
								// tax code the flag stays false, so tax amounts are folded into
								// the cost.
								var taxCode = (Int32) MBString.Str_Num_Val(Text1[45].Text);
								if (taxCode > 0)
								{
									expenseTaxCodeHasQSTPaidAccount =
										CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(
											localconnection2, taxCode);
								}


								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
								// Walks each Grid1 line until GrdStp. The GL account in column 14
								// is looked up for its acttyp, and only lines whose type is 3 or
								// 13 add their column 7 amount. Their column 12 tax is also added
								// when ritcRate is non-zero and the tax code has no QST-paid
								// account. For example, a type-3 line of 100.00 with 8.00 in
								// column 12 adds 108.00, and a type-1 line adds nothing.
								aid_Renamed = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
								while (MBString.Str_Not_Ins(0, aid_Renamed, GlobalConstants.GrdStp))
								{
									String[] gvA = new String[Grid1.Cols];
									GridManager.Grd_Lin(ref row_Renamed, ref aid_Renamed, gvA);
									tamt_Renamed = MBString.Str_Num_Val(gvA[14]);
									amt_Renamed = MBString.Str_Num_Val(gvA[7]);
									ret_Renamed =
										(Int32) MBString.Str_Num_Val(MiddleMan.GetField(
											localconnection2, "LgrAct", "acttyp", tamt_Renamed.ToString(),
											"Recnum"));

									if (ret_Renamed == 3 || ret_Renamed == 13)
									{
										act_Renamed = act_Renamed + amt_Renamed;
										if (ritcRate != decimal.Zero && !expenseTaxCodeHasQSTPaidAccount)
										{
											act_Renamed = act_Renamed +
											              MBString.Str_Num_Val(gvA[12]);
										}
									}
								}

								// The header tax in Text1[42] is added under the same QST
								// condition. Continuing the example, 5.00 there gives a total of
								// 113.00.
								if (!expenseTaxCodeHasQSTPaidAccount)
								{
									act_Renamed = act_Renamed + MBString.Str_Num_Val(Text1[42].Text);
								}

								// Both vendor defaults must be positive to be used. If only one is
								// set, both imported strings are used instead. The row holds these
								// tab-separated fields: document number, job, description, phase,
								// code, type, and total, ended by a carriage return.
								if (DftCde > 0 && DftTyp > 0)
								{
									// The split format strings join to "###,###,##0.00", so 113 is
									// written as "113.00" and 1234.5 as "1,234.50".
									g2S1 = g2S1 + "\t" + Text1[6].Text + "\t" + a_Renamed + "\t" +
									       phs_Renamed +
									       "\t" + DftCde.ToString().Trim() + "\t" +
									       DftTyp.ToString()
									                 .Trim() + "\t" + act_Renamed.ToString(
										       "###" + ",###,##0" + ".00") + "\r";
								}
								else
								{
									g2S1 = g2S1 + "\t" + Text1[6].Text + "\t" + a_Renamed + "\t" +
									       phs_Renamed +
									       "\t" + _AddTranJobCostCode + "\t" + _AddTranJobCostType +
									       "\t" + act_Renamed
									            .ToString("###,###,##0"
									                      + ".00") + "\r";
								}

								// The ledger total and the cost total get the same figure, so the
								// distribution starts balanced.
								GridManager.Grd_Put(CrdCst.Grid1, 1, 0, 2, 0, g2S1);
								CrdCst.lbl_LgrTotal.Text = act_Renamed.ToString("###" + ",###,##0"
									+ ".00");
								CrdCst.lbl_CostTotal.Text = act_Renamed.ToString("###,###,##0" +
								                                                 ".00");

								// lsw_Renamed is still false here. If the budget check fails,
								// CrdCst is shown and saved through its own handler; otherwise
								// this form's Save menu is clicked. The cursor is reset before
								// either path can show UI.
								if (!CrdCst.BudgetIsVerified(localconnection2, lsw_Renamed))
								{
									FormManager.Frm_Shw_Frm(CrdCst, 0);
									System.Windows.Forms.Cursor.Current
										= System.Windows.Forms.Cursors.Default;
									CrdCst.Mnu_Save_Click(CrdCst.Mnu_Save, e);
								}
								else
								{
									System.Windows.Forms.Cursor.Current
										= System.Windows.Forms.Cursors.Default;
									Mnu_Save.PerformClick();
								}
							}
							else
							{
								MBMessageBox.mbMsgBox("No default Cost Type was found for this Vendor.");
							}
						}
						else
						{
							MBMessageBox.mbMsgBox("No default Cost Code was found for this Vendor.");
						}
					}
					else
					{
						// The subcontract flag is set on CrdCst before AutoCost_Subcontract fills
						// it.
						CrdCst._parentHasPOSubcontract = true;
						AutoCost_Subcontract();

						// Save the job cost record.
						if (!CrdCst.BudgetIsVerified(localconnection2, lsw_Renamed))
						{
							FormManager.Frm_Shw_Frm(CrdCst, 0);
							System.Windows.Forms.Cursor.Current
								= System.Windows.Forms.Cursors.Default;
							CrdCst.Mnu_Save_Click(sender, e);
						}
						else
						{
							Mnu_Save_Click(sender, e);
						}
					}
				}
				else
				{
					// isAutoCostingPO is true only while the purchase-order save calls below run.
					JobCostPurchaseOrder(localconnection2, false);
					isAutoCostingPO = true;

					// Save the job cost record.
					if (!CrdCst.BudgetIsVerified(localconnection2, lsw_Renamed))
					{
						FormManager.Frm_Shw_Frm(CrdCst, 0);
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						CrdCst.Mnu_Save_Click(sender, e);
					}
					else
					{
						Mnu_Save_Click(sender, e);
					}

					isAutoCostingPO = false;
				}
			}
		}

		private void lnkEnterVendorHelp_LinkClicked(System.Object sender,
		                                            System.Windows.Forms.LinkLabelLinkClickedEventArgs
			                                            e)
		{
			using (ZalriRix.HelpViewer.HelpManager hm =
			       new ZalriRix.HelpViewer.HelpManager(
				       ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				hm.ShowHelp(18011);
			}
		}

		/// <summary>
		/// Clicking or changing the check state marks the form dirty; CheckStateChanged routes to
		/// this handler.
		/// </summary>
		private void chkPrintReceiptOnSave_Click(System.Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void chkPrintReceiptOnSave_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			chkPrintReceiptOnSave_Click(eventSender, eventArgs);
		}

		private void chkPrintReceiptOnSave_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(chkPrintReceiptOnSave);
		}

		private void chkPrintReceiptOnSave_KeyDown(Object eventSender,
		                                           System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// Unlike the combos, keys are not blocked while the security display is active; the
			// indicator is only refreshed.
			Int32 KeyCode = (Int32) eventArgs.KeyCode;
			FormManager.Frm_Chk_Dwn(chkPrintReceiptOnSave, KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(chkPrintReceiptOnSave);
			}
		}

		private void chkPrintReceiptOnSave_KeyPress(Object eventSender,
		                                            KeyPressEventArgs eventArgs)
		{
			Int32 KeyAscii = eventArgs.KeyChar;
			// Uses the combo key-press routine; a result of 0 suppresses the key.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Applies the field's stored default first, then the single-item fallback, and last the
		/// imported issuer account, so an imported issuer overrides both. An empty list is left
		/// alone.
		/// </summary>
		private void SetDefaultCardIssuer()
		{
			if (cmbCardIssuer.Items.Count > 0)
			{
				MiddleMan.FldPrp prp = MiddleMan.Dbs_Get_Prp_New(cmbCardIssuer.DataField);
				ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, prp.Defalt);

				if (cmbCardIssuer.SelectedIndex == -1 && cmbCardIssuer.Items.Count == 1)
				{
					cmbCardIssuer.SelectedIndex = 0;
				}

				if (_AddTranIssuerAccount > 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer,
					                           _AddTranIssuerAccount.ToString());
				}
			}
		}

		/// <summary>
		/// An imported card account is used instead of the field default. If neither matches, the
		/// single-item fallback still selects the only card.
		/// </summary>
		private void SetDefaultCreditCard()
		{
			if (cmbCreditCard.Items.Count > 0)
			{
				if (_AddTranCardAccount > 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard,
					                           _AddTranCardAccount.ToString());
				}
				else
				{
					MiddleMan.FldPrp prp = MiddleMan.Dbs_Get_Prp_New(cmbCreditCard.DataField);
					ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, prp.Defalt);
				}

				if (cmbCreditCard.SelectedIndex == -1 && cmbCreditCard.Items.Count == 1)
				{
					cmbCreditCard.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// For a bank-feed transaction, the header and the first grid line are filled from the
		/// imported values, the issuer combo is locked and New is disabled. A manual import fills
		/// the same fields from its own values but leaves New enabled. If neither applies, nothing
		/// changes.
		/// </summary>
		private void SetDisplayForBankFeeds()
		{
			if (bankFeedsTransaction != null)
			{
				cmbCardIssuer.Enabled = false;
				String formattedAmount;
				// The imported payee and number are used if either one is set. Otherwise the
				// feed's displayed payee is used, with the check number preferred over the
				// reference number.
				if ((!string.IsNullOrEmpty(_AddTranPayee)) ||
				    (!string.IsNullOrEmpty(_AddTranTransactionNumber)))
				{
					// The payee is cut to at most 50 characters.
					Text1[3].Text = _AddTranPayee.Substring(0,
					                                        Math.Min(_AddTranPayee.Length, 50));
					Text1[1].Text = _AddTranTransactionNumber;
				}
				else
				{
					String payee = bankFeedsTransaction.DisplayedPayee;
					Text1[3].Text = payee.Substring(0, Math.Min(payee.Length, 50));
					if (bankFeedsTransaction.CheckNumber.Length > 0)
					{
						Text1[1].Text = bankFeedsTransaction.CheckNumber;
					}
					else if (bankFeedsTransaction.ReferenceNumber.Length > 0)
					{
						Text1[1].Text = bankFeedsTransaction.ReferenceNumber;
					}
				}

				Text1[7].Text = _AddTranDescription;
				Text1[45].Text = _AddTranTaxCode;
				Text1[2].Text = MBDate.FormatDate(bankFeedsTransaction.PostedDate);
				Text1[2].BackColor = Text1[2].FindForm().BackColor;
				using (Connection localconnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// The period is derived from the date just written to Text1[2], so this step
					// must follow it.
					SetPeriodFromDate(localconnection);
				}

				// The sign is flipped for the total. A feed amount of -45.20 shows 45.20, with
				// 1.0000 in grid column 5 and 45.20 in column 6. An amount of 30 shows -30.00 and
				// -1.0000, so the sign is carried in column 5 and column 6 always holds the
				// absolute value.
				formattedAmount = MBString.Str_Fmt_Num(
					(Decimal) (bankFeedsTransaction.TransactionAmount) * -1);
				Text1[10].Visible = true;
				lblTotalCharge.Visible = true;
				Text1[10].Text = formattedAmount;
				Text1[33].Text = _AddTranNotes;
				mbToolBar1.SetNotesImage(Text1[33].Text.Length > 0);
				Text1[6].Text = _AddTranJob;
				Text1[8].Text = _AddTranPhase;
				Grid1.set_TextMatrix(1, 2, _AddTranDescription);
				if (bankFeedsTransaction.TransactionAmount > 0)
				{
					Grid1.set_TextMatrix(1, 5, "-1.0000");
				}
				else
				{
					Grid1.set_TextMatrix(1, 5, "1.0000");
				}

				Grid1.set_TextMatrix(1, 6,
				                     MBString.Str_Fmt_Num(
					                     Math.Abs(
						                     (Decimal) bankFeedsTransaction.TransactionAmount)));
				Grid1.set_TextMatrix(1, 14, _AddTranGLAccount);
				Grid1.set_TextMatrix(1, 15, _AddTranSubAccount);

				// Only the Premium edition also copies the amount into Text1[47].
				if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
				{
					Text1[47].Text = formattedAmount;
					Text1[47].BackColor = Text1[47].FindForm().BackColor;
				}

				Dsp_Ttl();
				mbToolBar1.SetCommandButtonEnablement("btnNew", false);
				Mnu_New.Enabled = false;

				Changes = -1;
			}
			else if (IsManualImportCreditCardReceipt)
			{
				Text1[3].Text = _AddTranPayee.Substring(0,
				                                        Math.Min(_AddTranPayee.Length, 50));
				Text1[1].Text = _AddTranTransactionNumber;
				Text1[7].Text = _AddTranDescription;
				Text1[45].Text = _AddTranTaxCode;
				Text1[2].Text = _AddTranManualPostedDate;
				String formattedAmount;
				using (Connection localconnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					SetPeriodFromDate(localconnection);
				}
				// A manual amount keeps its own sign, unlike the feed amount. A negative value
				// puts -1.0000 in column 5.
				formattedAmount = MBString.Str_Fmt_Num(_AddTranManualCardAmount);
				Text1[10].Visible = true;
				lblTotalCharge.Visible = true;
				Text1[10].Text = formattedAmount;
				Text1[33].Text = _AddTranNotes;
				mbToolBar1.SetNotesImage(Text1[33].Text.Length > 0);
				Text1[6].Text = _AddTranJob;
				Text1[8].Text = _AddTranPhase;
				Grid1.set_TextMatrix(1, 2, _AddTranDescription);
				if (_AddTranManualCardAmount < 0)
				{
					Grid1.set_TextMatrix(1, 5, "-1.0000");
				}
				else
				{
					Grid1.set_TextMatrix(1, 5, "1.0000");
				}

				Grid1.set_TextMatrix(1, 6,
				                     MBString.Str_Fmt_Num(Math.Abs(_AddTranManualCardAmount)));
				Grid1.set_TextMatrix(1, 14, _AddTranGLAccount);
				Grid1.set_TextMatrix(1, 15, _AddTranSubAccount);

				if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
				{
					Text1[47].Text = formattedAmount;
					Text1[47].BackColor = Text1[47].FindForm().BackColor;
				}

				Dsp_Ttl();
				Changes = -1;
			}
		}

		/// <summary>
		/// A tax code of 0 shows all three tax columns. An HST code shows only HST, and any other
		/// code shows only GST and PST. The PST caption is then set for Quebec.
		/// </summary>
		private void SetTaxAmountColumnsVisible(NorveTor.SQL.Connection connection)
		{
			Int32 taxCode = (Int32) MBString.Str_Num_Val(Text1[45].Text);
			if (taxCode == 0)
			{
				SetPSTGSTAmountColumnsVisible(visible: true);
				SetHSTAmountColumnVisible(visible: true);
			}
			else if (CanadaSalesTax.IsTaxCodeForHST(connection, taxCode))
			{
				SetPSTGSTAmountColumnsVisible(visible: false);
				SetHSTAmountColumnVisible(visible: true);
			}
			else
			{
				SetPSTGSTAmountColumnsVisible(visible: true);
				SetHSTAmountColumnVisible(visible: false);
			}

			SetPSTLabelsForQuebec(connection, taxCode);
		}

		private void SetPSTGSTAmountColumnsVisible(Boolean visible)
		{
			List<GridColumn> columns = new List<GridColumn>();
			columns.Add(GridColumn.GSTAmount);
			columns.Add(GridColumn.PSTAmount);
			SetColumnVisibility(columns, visible);
		}

		private void SetHSTAmountColumnVisible(Boolean visible)
		{
			List<GridColumn> columns = new List<GridColumn>();
			columns.Add(GridColumn.HSTAmount);
			SetColumnVisibility(columns, visible);
		}

		/// <summary>
		/// Hiding a column stores its width in hiddenColumnsAndWidths and sets it to 0. Showing it
		/// restores only a width stored here. For example, a PST column 900 wide is stored as 900
		/// and set to 0, and showing it again restores 900 and removes the entry.
		/// </summary>
		private void SetColumnVisibility(List<GridColumn> columns, Boolean visible)
		{
			foreach (GridColumn column in columns)
			{
				if (visible)
				{
					if (hiddenColumnsAndWidths.Keys.Contains(column))
					{
						int pixelWidth = hiddenColumnsAndWidths[column];
						Grid1.set_ColWidth((int) column, pixelWidth);
						// The restored width is recorded through Grd_View_Upd; UserTag1 keeps the
						// returned value.
						Grid1.UserTag1 = GridManager.Grd_View_Upd(
							Grid1, ((int) column).ToString(), pixelWidth.ToString());
						hiddenColumnsAndWidths.Remove(column);
					}
				}
				else
				{
					// The Contains check means hiding twice does not overwrite the stored width
					// with 0.
					if (!hiddenColumnsAndWidths.Keys.Contains(column))
					{
						hiddenColumnsAndWidths[column] = Grid1.get_ColWidth((int) column);

						Grid1.set_ColWidth((int) column, 0);
						// A hidden column is recorded through Grd_View_Upd as "-1" rather than a
						// width.
						Grid1.UserTag1 = GridManager.Grd_View_Upd(
							Grid1, ((int) column).ToString(), "-1");
					}
				}
			}
		}

		private void SetPSTLabelsForQuebec(NorveTor.SQL.Connection connection, Int32 taxCode)
		{
			// The PST column heading in row 0 and the Text1[42] label both read QST for a Quebec
			// tax code and PST otherwise.
			if (CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCode))
			{
				Grid1.set_TextMatrix(0, (Int32) GridColumn.PSTAmount, "QST Amount");
				Text1[42].UpdateDynamicLabel("QST", Text1[42].ForeColor);
			}
			else
			{
				Grid1.set_TextMatrix(0, (Int32) GridColumn.PSTAmount, "PST Amount");
				Text1[42].UpdateDynamicLabel("PST", Text1[42].ForeColor);
			}
		}

		/// <summary>
		/// Finds the selected rows with sales tax amounts, and prompts
		/// to ask if they should be cleared out in order to recalculate
		/// sales tax.
		/// </summary>
		/// <returns>A list of row indexes to potentially recalculate.</returns>
		private List<int> RecalcSalesTaxOnRows()
		{
			var rowsWithSalesTaxAmounts = new List<int>();

			// Row and RowSel are reversed when the selection was made upward, so they are swapped
			// to give an ascending range.
			int firstRow = this.Grid1.Row;
			int lastRow = this.Grid1.RowSel;

			if (firstRow > lastRow)
			{
				MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
			}

			bool hasRowWithMultipleTaxAmounts = false;

			for (int row = firstRow; row <= lastRow; row++)
			{
				// Columns 11, 13 and 12 hold the GST, HST and PST amounts, and a row is collected
				// if any of them is non-zero.
				decimal gstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 11));
				decimal hstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 13));
				decimal pstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 12));

				if (gstAmount != 0.0m || hstAmount != 0.0m || pstAmount != 0)
				{
					rowsWithSalesTaxAmounts.Add(row);

					var taxSum = gstAmount + hstAmount + pstAmount;
					// The sum differs from every single amount only when at least two are
					// non-zero. GST 5 alone gives a sum of 5, which equals GST, so the row has a
					// single tax amount; GST 5 with PST 3 gives 8, which matches none of them.
					if (taxSum != gstAmount && taxSum != hstAmount && taxSum != pstAmount)
					{
						hasRowWithMultipleTaxAmounts = true;
					}
				}
			}

			// The user is only prompted when some selected row has a tax amount; otherwise the
			// empty list is returned at once.
			if (rowsWithSalesTaxAmounts.Count > 0)
			{
				// The message names the heading of the current column.
				var gridColumnHeader = this.Grid1.get_TextMatrix(0, this.Grid1.Col);
				var affectedMessageBody = "You have changed the " + gridColumnHeader;
				string affectedMessageMiddle = string.Empty;
				// Plural wording is used for several rows. For one row, "have" is used if it holds
				// more than one tax amount and "has" if it holds only one.
				if (rowsWithSalesTaxAmounts.Count > 1)
				{
					affectedMessageMiddle = " on rows that already have sales tax amounts.";
				}
				else
				{
					if (hasRowWithMultipleTaxAmounts)
					{
						affectedMessageMiddle = " on a row that already have sales tax amounts.";
					}
					else
					{
						affectedMessageMiddle = " on a row that already has a sales tax amount.";
					}
				}

				affectedMessageBody = affectedMessageBody + affectedMessageMiddle;

				var affectedMessageEnd =
					"\n\nDo you want the sales tax to be automatically recalculated?";

				int result = MBMessageBox.mbMsgBox(affectedMessageBody + affectedMessageEnd,
				                              4); // Yes No
				if (result == 7) // No
				{
					// Answering No empties the list, so no rows are returned for recalculation.
					rowsWithSalesTaxAmounts.Clear();
				}
			}

			return rowsWithSalesTaxAmounts;
		}
	}
}
