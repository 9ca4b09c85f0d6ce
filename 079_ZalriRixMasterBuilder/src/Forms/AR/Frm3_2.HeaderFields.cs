using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VbCompat;
using ZalriRix.MasterBuilder.CodePort.VbCompat.Devices;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Services.AppSettingsService;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.CM;
using ZalriRix.BusinessLogic.Services.ServerRegistry;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic.Services.ApplicationTelemetry;
using ZalriRix.BusinessLogic.Exceptions;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ORM;
using ZalriRix.BusinessLogic.Services.AR;
using ZalriRix.BusinessLogic.Vesta;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.PJ;
using ZalriRix.BusinessLogic.Services.SecurityLog;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.ViewModels.AR;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.GLTransactionPreviewUI;
using ZalriRix.BankingAPI.Services;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_2 : VbxForm
	{
		/// <summary>
		/// Len of the ported code: the length of a string, 0 when there is none.
		/// </summary>
		private static class Conversion
		{
			public static int Len2(string value) => value == null ? 0 : value.Length;
		}

		/// <summary>
		/// Key codes the history and security key checks compare with.
		/// </summary>
		private static class mbKeyCode
		{
			public const int vbKeyF7 = 118;
			public const int vbKeyF12 = 123;
		}

		/// <summary>
		/// Message box styles and results of the holdback questions (Yes/No with a question mark;
		/// Yes is 6, No is 7).
		/// </summary>
		private static class MBCMDefs
		{
			public enum esbMessageBoxStyles { esbYesNo = 4, esbQuestion = 32 }
			public enum esbMessageBoxReturnValues { esbMsgResultYes = 6, esbMsgResultNo = 7 }
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			string ThsVal = string.Empty;
      var index = System.Array.IndexOf(Text1, eventSender);
      // Defaults are filled only for an editable field on a new invoice (empty invoice number), so
      // opening an existing invoice never overwrites its stored values.
      if (Text1[index].BackColor.Equals(System.Drawing.SystemColors.Window) == true && Text1[0].Text.Trim() == "")
			{
				switch (index)
				{
					case 10 : 
						if (Conversion.Len2(Text1[10].Text) == 0)
						{
							// PchNum, DueTerm, DscTerm and DftTxDst are set by Get_Job_Defaults
							// when the job field is left; until then they keep the previous job's
							// or cleared values.
							Text1[10].Text = PchNum;
							if (Conversion.Len2(Text1[10].Text) > 0)
							{
								// Changes is only flagged when the job actually supplied a
								// purchase order number, so entering the field does not mark the
								// record dirty.
								Changes = -1;
							}
						}
						break;
					case 11 : 
						if (Conversion.Len2(Text1[11].Text) == 0)
						{
							// The due date is computed from the invoice date in Text1[2] and the
							// job's due term, so the invoice date must be entered before this
							// field is entered.
							Text1[11].Text = MBDate.Dte_New_Trm(Text1[2].Text, DueTerm);
							Changes = -1;
						}
						break;
					case 12 : 
						if (Conversion.Len2(Text1[12].Text) == 0)
						{
							Text1[12].Text = MBDate.Dte_New_Trm(Text1[2].Text, DscTerm);
							Changes = -1;
						}
						break;
					case 9 : 
						if (Conversion.Len2(Text1[9].Text) == 0 && Conversion.Len2(DftTxDst) > 0)
						{
              using (var Cnn = DatabaseConnection.singleton.Database.CreateConnection())
              {
                // Looks up the tax district name by record number so the field shows "district -
                // name".
                ThsVal = MiddleMan.GetField(Cnn, "taxdst", "dstnme", DftTxDst.ToString(), "recnum");
                Text1[9].Text = DftTxDst.Trim() + " - " + ThsVal;
                Changes = -1;
              }
						}
						break;
				}
			}
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)], _userCanEditPostedRecord, string.Empty);
			// LstFcs is reset to 0 so the next Leave runs its field logic; Leave treats -1 as skip
			// it once.
			LstFcs = 0;
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			using (var Cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyCode = System.Convert.ToInt32(eventArgs.KeyCode);
				// KeyData holds the modifier flags in the high word; dividing by 65536 gives the
				// VB6-style Shift/Ctrl/Alt mask (1, 2, 4, combined up to 7).
				int ShiftKey = (int)eventArgs.KeyData / 65536;

				if (IsShowingFieldHistory)
				{
					//Only allow the user to press the F12 key while field history is open.  We want them to close field history
					//before they do anything else.
					if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
					{
						VbxTextBox txtBox = (VbxTextBox)eventSender;
						RecordHistory.ShowFieldHistory(headerHistories, txtBox.DataField, "Invoice", Text1[0].Text, this);
					}
					eventArgs.Handled = true;
					return;
				}
				else if (IsShowingSecurity & eventArgs.KeyCode != Keys.F7)
				{
					// don't let the user do anything while security is open, except press the F7 key to close it
					eventArgs.Handled = true;
					return;
				}

                // Record lock if its edit.
                if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill && _receivableInvoiceToVoid == null && Conversion.Len2(Text1[0].Text) != 0) // Empty if its new record
                {
                    if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, ShiftKey, string.Empty, _userCanEditPostedRecord))
                    {
                        MessagedAndUnlockedForEdit(Cnn);
                        FormManager.Frm_Set_Fcs(Text1[System.Array.IndexOf(Text1, eventSender)]);
                    }
                }

				LstFcs = 0;
				//We need to pass the "jobDescriptionFieldName1" parameter because the Phase Description field must be kept up to date
				//when the press the F7 key
				FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, ShiftKey, ref Changes, this.ThsFle + ".phsnum", this.ThsFle + ".jobnum", "job");  //jobDescriptionFieldName2 will default to "SPECIAL:RUNTIME:phsnme%sub filename%"

				//update the Security indicator in case we moved to a new record
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
				}
			}
		}
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

    private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			var index = System.Array.IndexOf(Text1, eventSender);
			decimal ThsInv = 0m, AmtMsc = 0m, AmtRtn = 0m, ThsVal = 0m;
			int LenSpc = 0;
			// -1 means focus was moved by code, so this one Leave is skipped and the flag reset.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
				if (Form.ActiveForm != null)
				{
					// Field logic runs only when the field's own form is the active one, so focus
					// moving to another window does not trigger lookups or defaults.
					if (Text1[index].FindForm().Text == Form.ActiveForm.Text)
					{
						if (index == 8)
						{
							// Leaving field 8 publishes the current job number globally, for use
							// by code elsewhere.
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						}
					}
				}
				LenSpc = FormManager.Frm_Txt_Lfc(Text1[index]);
				//Make sure this is not a bad ActiveForm change issue
				if (Form.ActiveForm != null)
				{
					if (Text1[index].FindForm().Text == Form.ActiveForm.Text)
					{
            using (var Cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
              switch (index)
              {
                case 0 : //Txt_Trx_Nmb
                  if (Conversion.Len2(Text1[0].Text) > 0)
                  {
                    ThsVal = MBString.Str_Num_Val(Text1[0].Text);
                    Dsp_Rcd(Cnn, ThsVal);
                  }
                  break;
                case 2 : //Txt_Trx_Dte
                  // The period follows the date only for a new invoice; an existing invoice keeps
                  // its period.
                  if (MBString.Str_Num_Val(Text1[0].Text) == 0)
                  {
                    SetPeriodFromDate(Cnn);
                  }
                  break;
                case 3 : //Txt_Jbn_Idx
                  Get_Job_Defaults();
                  // After job defaults load, the cursor moves into the detail grid.
                  GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                  break;
                case 20 : //Txt_Dtl_Dbt_Ctx_Two
                  if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                  {
                    if (Text1[20].BackColor.Equals(System.Drawing.SystemColors.Window))
                    {
                      AmtRtn = MBString.Str_Num_Val(Text1[27].Text);
                      AmtMsc = MBString.Str_Num_Val(Text1[20].Text);
                      // Example: 1,000.00 in field 27 with 150.00 in field 20 gives 850.00 in
                      // field 32. Only for the Standard edition and only when field 20 is
                      // editable.
                      ThsInv = AmtRtn - AmtMsc;
                      Text1[32].Text = MBString.Str_Fmt_Cur(ThsInv);
                    }
                  }
                  break;

              }
            }
          }
        }
			}
        }

        /// <summary>
        /// Get job Default
        /// </summary>
        private void Get_Job_Defaults()
		{
			using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{			

				string tmpLgr = string.Empty;
				string ThsAct = string.Empty;
				string thsVal = string.Empty;
				string tmpCnx = string.Empty;
				string tmpDpt = string.Empty;
				string tmpSst = string.Empty;
				string ShtNme = string.Empty;
				string SubAct = string.Empty;
				string tmpCst = string.Empty;
				string pstAndGstAndBalRetainFromJob = string.Empty;
				decimal ThsRow = 0m;

				// A zero or non-numeric job value takes the else branch, which clears every
				// job-derived default so nothing from a previous job carries over.
				ThsRow = MBString.Str_Num_Val(Text1[3].Text);

				if (ThsRow != 0)
				{
					tmpLgr = MiddleMan.GetField(cnn, "actrec", "clnnum,lgract,dptmnt,slstax,pchord,duedte,dscdte", ThsRow.ToString(), "recnum");
					// The actrec fields come back as one tab-separated string, consumed left to
					// right; the reads must stay in the same order as the field list clnnum,
					// lgract, dptmnt, slstax, pchord, duedte, dscdte.
					tmpCnx = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					tmpDpt = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					tmpSst = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					DftTxDst = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					PchNum = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					DueTerm = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");
					DscTerm = MBString.Str_Nxt_Str(1, ref tmpLgr, "\t");

					if (Conversion.Len2(tmpCnx) > 0)
					{
						thsVal = MiddleMan.GetField(cnn, "reccln", "bilbas,clndsc", tmpCnx, "recnum");
						// bilbas and clndsc come from the client record; with no client on the
						// job, both are zero.
						BilBas = decimal.ToInt32(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref thsVal, "\t")));
						ClnDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref thsVal, "\t"));
					}
					else
					{
						BilBas = 0;
						ClnDsc = 0; 
					}

					if (Conversion.Len2(tmpDpt) > 0)
					{
						ThsAct = MiddleMan.GetField(cnn, "lgract", "shtnme,subact", tmpDpt, "recnum");
						ShtNme = MBString.Str_Nxt_Str(1, ref ThsAct, "\t");
						SubAct = MBString.Str_Nxt_Str(1, ref ThsAct, "\t");
						DftAcct = tmpDpt.ToString().Trim() + " - " + ShtNme;
					}
					else
					{
						DftAcct = "";
					}

					// get subaccount long name
					if (Conversion.Len2(tmpSst) > 0)
					{
						// If the account has no subaccount flag, DftSubAcct is left unchanged
						// rather than cleared.
						if (Conversion.Len2(SubAct) > 0)
						{
							// The subaccount is keyed by both its number and the parent ledger
							// account, so the same subaccount number under different accounts
							// stays distinct.
							thsVal = MiddleMan.GetField(cnn, "lgrsub", "lngnme", new Dictionary<string, string>() { { "recnum", tmpSst }, { "ctract", tmpDpt } });

							DftSubAcct = (tmpSst + " - " + thsVal).Trim();
						}
					}
					else
					{
						DftSubAcct = "";
					}

					if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
					{
						// get holdback percent, gst/pst settings and pstRate for this job
						pstAndGstAndBalRetainFromJob = MiddleMan.GetField(cnn, "actrec", "retain,state_,catxex,pstexm", ThsRow.ToString(), "recnum");
						// Str_Nxt_Stx consumes the fields in the order retain, state_, catxex,
						// pstexm; after three reads, only the pstexm value is left in the string,
						// so it is parsed directly.
						holdbackRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pstAndGstAndBalRetainFromJob, "\t"));
						tmpCst = MBString.Str_Nxt_Stx(ref pstAndGstAndBalRetainFromJob, "\t");    // job province code
						isJobGSTHSTExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pstAndGstAndBalRetainFromJob, "\t")) == 1;
						isJobPSTExempt = MBString.Str_Num_Val(pstAndGstAndBalRetainFromJob) == 1;

						// Rates are looked up unless the job is exempt from both GST/HST and PST;
						// if it is exempt from only one, the looked-up rates for that tax are
						// zeroed afterwards.
						if (!isJobGSTHSTExempt || !isJobPSTExempt)
						{
							// get nomcode rates
							if (Text1[0].Text.Length == 0 && tmpCst.Length == 0) MBMessageBox.mbMsgBox("WARNING: A province is not specified in the address for the selected job, therefore sales tax cannot be computed.");
							// do not change rates after the invoice has been posted and voided
							if (_receivableInvoiceToVoid == null)
							{
								CanadaSalesTax.GetCanadaSalesTaxRates(cnn, tmpCst, out gstRate, out pstRate, out hstRate, out isPstCompounded);
								// If a job is PST Exempt, set the PST rate to 0 to avoid taxes being applied to grid details
								if (isJobPSTExempt) pstRate = 0;
								if (isJobGSTHSTExempt)
								{
									gstRate = 0;
									hstRate = 0;
								}
							}
						}
						else // PST/GST/HST Exempt Job
						{
							gstRate = 0;
							pstRate = 0;
							hstRate = 0;
							isPstCompounded = false;
						}

						// The override menus are only set for a new invoice with a two-character
						// province code; otherwise they keep their current enabled state.
						if (Text1[0].Text.Length == 0 && tmpCst.Length == 2)
						{
							// Allow override of rates for Canadian customers only
							Mnu_OverrideSalesTaxRates.Enabled = MBString.IsCanadaAddress(tmpCst) && (pstRate + gstRate + hstRate) > 0;
							allowCanadaSalesTaxEntry = false;
							// Allow override of amounts 
							Mnu_OverrideSalesTaxAmount.Enabled = Mnu_OverrideSalesTaxRates.Enabled;
						}
					}
				}
				else
				{
					// There is no job number, clear defaults
					DftTxDst = "";
					PchNum = "";
					DueTerm = "";
					DscTerm = "";
					BilBas = 0;
					ClnDsc = 0;
					DftAcct = "";
					DftSubAcct = "";
					holdbackRate = 0;
					gstRate = 0;
					pstRate = 0;
					hstRate = 0;
					isJobGSTHSTExempt = false;
					isJobPSTExempt = false;
					isPstCompounded = false;
				}

				if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
				{
					// do not change visibility after the invoice has been posted and voided
					if (_receivableInvoiceToVoid == null)
					{ 
						// Column visibility runs even when no job was chosen; tmpCst is then
						// empty.
						SetCanadaSalesTaxColumnVisibility(cnn, tmpCst);
					}
					SetPSTLabelsForQuebec(tmpCst);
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
			int KeyCode = System.Convert.ToInt32(eventArgs.KeyCode);

			//The value of ShiftKey has to account for the possibility of the Shift, Ctrl, and Alt key being pressed simultaneously.
			//Therefore, we can't just use the eventDetails.Shift value, because if the Ctrl and Alt key where also being
			//pressed, then the eventDetails.Shift would end up being equal to 7.  The old VB6 compatiable incoding scheme expects the value
			//of ShiftKey to be 1, if just Shift is pressed, 2, if just Ctrl is pressed, 4 if just Alt are pressed, 3 if Shift and Ctrl are bressed,
			//5 if Shift and Alt are pressed, 6 if Ctrl and Alt are pressed, or 7 if all three are pressed.
			int ShiftKey = (int)eventArgs.KeyData / 0x10000;
			
			// 119 is F8; it opens the pick list only when a single cell is selected, otherwise the
			// key goes to normal grid navigation.
			if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(cnn);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}

		}
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (var Cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(Cnn, Grid1, Text2, ref Changes, ref KeyAscii);
				// 13 (Enter) is also swallowed after the grid handles it, so it does not reach the
				// text box.
				if (KeyAscii == 0 || KeyAscii == 13)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}
	}
}
