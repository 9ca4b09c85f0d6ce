/*
 * Event handlers for a company-information form whose entry fields sit in the control arrays Text1
 * and Check1, reached by fixed index. Entering a field switches SSTab1 to the tab holding it, and
 * switching tabs moves focus to that tab's first field; on the direct-deposit tab it can also copy
 * payroll banking entries into the vendor entries. Keystrokes go through FormManager unless
 * field-history or security mode is on. Leaving a field runs the per-index checks only while
 * LstFcs is 0. Edits set the shared Changes flag to -1, and menu handlers open the tax-id dialogs,
 * set the archive flag and re-encrypt the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.SPS;
using System.Drawing;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.HelpViewer;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	partial class Frm7_1
	{

		/// <summary>
		/// Tag-restricted items stop here. The US Small Business edition opens a grid form; every
		/// other edition needs a valid business number in Text1[39] before opening the account
		/// dialog. Qry_Btn_Click also calls this with Mnu_StateId as sender, so the
		/// ToolStripMenuItem cast holds for both callers.
		/// </summary>
		public void Mnu_StateId_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				{
					return;
				}
			}
			GlobalConstants.PmSave = FrmSave;
			if (GateKeeper.GetProductEdition() == ProductEdition.Small_Business_US_Edition)
			{
				// The grid form is passed null, so its query, title and edit mode reach it through
				// these shared globals, which must be set before Frm_Shw_Frm runs.
				GlobalConstants.DlgTxt = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Mak_Qry("stetax");
				GlobalConstants.DlgTtl = "State Tax Id#";
				GlobalConstants.DlgEdt = -1;
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
			else
			{
				// Passing false checks only the nine-digit prefix, not the program identifier or
				// the account number.
				if (IsCanadaBusinessNumberValid(false))
				{
					//accounts
					CRA_Accounts frmCraAccount = new CRA_Accounts();
					// Substring(0, 9) cannot throw, because the check above already required at
					// least nine characters.
					frmCraAccount.BusinessNumber = Text1[39].Text.Substring(0, 9);
					FormManager.Frm_Shw_Frm(frmCraAccount, 1);
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to first enter a valid business number.");
					FormManager.Frm_Set_Fcs(Text1[39]); //-V3091
				}
			}
		}

		/// <summary>
		/// Checks the business number in Text1[39]. With isSave false, any nine leading digits
		/// pass. With isSave true, "123456789RT0001" passes (chars 9-10 are "RT", the last four are
		/// digits), "123456789RX" fails, and "123456789R" (length 10) passes because neither the
		/// program check nor the account check applies. Lengths 12 to 14 get only the program
		/// check, and anything over 15 fails.
		/// </summary>
		private bool IsCanadaBusinessNumberValid(bool isSave)
		{
			//Valid BN if not less than 9 characters and is 9 whole numbers  -V3115
			if (Text1[39].Text.Length < 9)
			{
				return false;
			}
			else if (!MBString.IsNumeric(Text1[39].Text.Substring(0, 9)))
			{
				return false;
			}
			else if (!isSave)
			{
				return true;
			}

			string onlyThirdAndFourthCharOfUserInput = string.Empty;

			//don't need to check BN Program Identifier if it's not less than 11 characters  -V3115
			if (Text1[39].Text.Length >= 11)
			{
				//get the Program Identifier's 3rd and 4th characters in the BN, which should always appear after the 9 whole numbers (so BNxxxxxxxxx***xxxx)
				onlyThirdAndFourthCharOfUserInput = Text1[39].Text.Substring(9, 2).ToUpper();
				//Valid Program Identifier for BN is when 3rd and 4th chars is: RC, RM, RP, or RT
				if (onlyThirdAndFourthCharOfUserInput != "RC" && onlyThirdAndFourthCharOfUserInput != "RM" && onlyThirdAndFourthCharOfUserInput != "RP" && onlyThirdAndFourthCharOfUserInput != "RT")
				{
					return false;
				}
			}

			//if BN has 15 characters (don't need to check if BN has greater than 15), then we check for if the account number is valid (so BNxxxxxxxxx***nnnn).  -V3115
			if (Text1[39].Text.Length == 15)
			{
				if (!MBString.IsNumeric(Text1[39].Text.Substring(11, 4)))
				{
					//BN's account number can only be whole numbers
					return false;
				}
			}

			//if BN has greater than 15 characters, then it's not valid
			if (Text1[39].Text.Length > 15)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the state-id menu handler, then disables and re-enables the clicked button, found
		/// by its position in Qry_Btn, so it ends enabled.
		/// </summary>
		private void Qry_Btn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_StateId_Click(Mnu_StateId, eventArgs);
			System.Windows.Forms.Button[] tempArray = Qry_Btn;
			object[] tempArray2 = Qry_Btn;
			tempArray[Array.IndexOf(tempArray2, eventSender)].Enabled = false;
			tempArray = Qry_Btn;
			tempArray2 = Qry_Btn;
			tempArray[Array.IndexOf(tempArray2, eventSender)].Enabled = true;
		}

		/// <summary>
		/// Maps the focused Text1 index to its tab: 7 to tab 0, 12 and 50 to tab 1, 24 and 40 to
		/// tab 2, 58 to tab 3, and 13 to tab 4. Other indexes leave the tab as it is.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = 0;
			var tempArray = Text1;
			Index = Array.IndexOf(tempArray, eventSender);
			switch (Index)
			{
				case 7: 
					SSTab1.SelectedIndex = 0; 
					break;
				case 12 : 
				case 50: 
					SSTab1.SelectedIndex = 1; 
					break;
				case 24: 
				case 40: 
					SSTab1.SelectedIndex = 2; 
					break;
				case 58: 
					SSTab1.SelectedIndex = 3; 
					break;
				case 13: 
					SSTab1.SelectedIndex = 4; 
					break;
			}
			if (Array.IndexOf(tempArray, eventSender) == 14)
			{
				// An empty Text1[14] gets a default on entry, and the value depends on Check1[5].
				// A value the user has already typed is never overwritten.
				if (Text1[14].Text == string.Empty)
				{
					if (Check1[5].Checked)
					{
						Text1[14].Text = "465";
					}
					else
					{
						Text1[14].Text = "25";
					}
				}
			}
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(tempArray, eventSender)]);
			// Resetting LstFcs to 0 arms the validation in Text1_Leave for this field.
			LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// The modifier flags of Keys sit above the low 16 bits, so dividing by 65536 leaves
			// only them. For example, Ctrl+S is 0x20000 | 0x53 = 131155, and 131155 / 65536 = 2.
			int Shift = ((int) eventArgs.KeyData / 65536);
			object[] tempArray;
			VbxTextBox tbTextBox;

			// In field-history mode every key is swallowed, and F12 opens the change history of a
			// field that has one. In security mode only F7 reaches the normal handling.
			if(IsShowingFieldHistory) {
				if(((VbxTextBox) eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					tbTextBox = ((VbxTextBox) eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, tbTextBox.DataField, "Company Information", String.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			} else if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;

			// F6 on Text1[9] by a non-supervisor disables Btn_Sht[9] and skips Frm_Key_Dwn
			// entirely.
			if(KeyCode == (int) Keys.F6) {
				tempArray = Text1;
				if(Array.IndexOf(tempArray, eventSender) == 9) {
					if(!Security.IsCurrentUserSupervisor) {
						Btn_Sht[9].Enabled = false;
						return;
					}
				}
			}
			// tempArray is assigned inline here, and the security-indicator update below reuses
			// it.
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(tempArray = Text1, eventSender)], KeyCode, Shift, ref Changes);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(tempArray, eventSender)]);
			}
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			object[] tempArray;
			// Frm_Txt_Lng may replace or zero the character. Zero marks the key as handled, and
			// any other value is written back as the typed character.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(tempArray = Text1, eventSender)]);
			if(KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Cancel = 0;
			// LstFcs of -1 skips validation for this one leave and re-arms it. Any other non-zero
			// value also skips it and is reset to 0 at the end.
			if(LstFcs == -1) {
				LstFcs = 0;
			} else if(LstFcs == 0) {
				object[] tempArray = Text1;
				if(Array.IndexOf(tempArray, eventSender) == 13) {
					// Each check below shows a message, puts focus back on the field and returns
					// before LstFcs is reset.
					if(Text1[13].Text.IndexOf("@") >= 0) {
						MBMessageBox.mbMsgBox("The Email Server you entered is not valid. Email server names do not contain the '@' character. For example, 'mail.server.net'.");
						FormManager.Frm_Set_Fcs(Text1[13]);
						return;
					}
				}

				tempArray = Text1;
				if (Array.IndexOf(tempArray, eventSender) == 58)
				{
					// An empty value or one of 12 or more characters passes here. Only lengths 1
					// to 11 are rejected.
					if (Text1[58].Text.Length > 0 && Text1[58].Text.Length < 12)
					{
						MBMessageBox.mbMsgBox("The Merchant ID you entered is not valid. The Merchant ID needs to be 12 characters long.");
						FormManager.Frm_Set_Fcs(Text1[58]);
						return;
					}
				}

				tempArray = Text1;
				if (Array.IndexOf(tempArray, eventSender) == 59)
				{
					if (Text1[59].Text.Length > 0 && Text1[59].Text.Length < 12)
					{
						MBMessageBox.mbMsgBox("The Merchant Key you entered is not valid. The Merchant Key needs to be 12 characters long.");
						FormManager.Frm_Set_Fcs(Text1[59]);
						return;
					}
				}

				tempArray = Text1;
				if (Array.IndexOf(tempArray, eventSender) == 68)
				{
					// A non-empty value for which Str_Not_Ins reports true against the digit list
					// is rejected with the numbers-only message. Text1[69] gets the same check
					// below.
					if (Text1[68].Text.Length > 0 && MBString.Str_Not_Ins(0, Text1[68].Text, "1234567890"))
					{
						MBMessageBox.mbMsgBox("The Company ID you entered is not valid. The Company ID needs to contain only numbers.");
						FormManager.Frm_Set_Fcs(Text1[68]);
						return;
					}
				}

				tempArray = Text1;
				if (Array.IndexOf(tempArray, eventSender) == 69)
				{
					if (Text1[69].Text.Length > 0 && MBString.Str_Not_Ins(0, Text1[69].Text, "1234567890"))
					{
						MBMessageBox.mbMsgBox("The Company ID you entered is not valid. The Company ID needs to contain only numbers.");
						FormManager.Frm_Set_Fcs(Text1[69]);
						return;
					}
				}
				tempArray = Text1;
				// Frm_Txt_Lfc runs for every field that passes the index checks, before the
				// ledger-account lookup.
				Cancel = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(tempArray, eventSender)]);
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					tempArray = Text1;
					// The method returns true when the value is acceptable. A false result means
					// it has already cleared the field and moved focus back.
					if (!IsInvalidLedgerPostingAccount(connection, Array.IndexOf(tempArray, eventSender)))
					{
						return;
					}
				}
			}
			LstFcs = 0;
		}

		private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
            object[] tempArray = Text1;
            switch (Array.IndexOf(tempArray, eventSender))
            {
                case 58:
                case 59:
                    // The validate button is enabled only while both the merchant ID and key are
                    // exactly 12 characters after trimming, so it tracks every keystroke in either
                    // field.
                    if (Text1[58].Text.Trim().Length == 12 && Text1[59].Text.Trim().Length == 12)
                    {
                        btnValidateMerchant.Enabled = true;
                    }
                    else
                    {
                        btnValidateMerchant.Enabled = false;
                    }
                    break;
            }
        }

		/// <summary>
		/// Applies only to Text1 fields 30, 48 and 61 when they are non-empty. The text is turned
		/// into a number, and acttyp is read from lgract through MiddleMan.GetField with that
		/// number and "recnum". For example, "1050" is looked up as 1050 and passes only if acttyp
		/// reads as 1. Any other result, including a failed lookup that Str_Num_Val turns into a
		/// non-1 value, clears the field, refocuses it and returns false. All other indexes return
		/// true.
		/// </summary>
		bool IsInvalidLedgerPostingAccount(Connection connection, int textBox)
		{
			switch (textBox)
			{
				case 30:
				case 48:
				case 61:
					if (Text1[textBox].Text.Length > 0)
					{
						decimal Account = MBString.Str_Num_Val(Text1[textBox].Text);
						int IsCashActType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", Account.ToString(), "recnum"));
						if (IsCashActType != 1)
						{
							MBMessageBox.mbMsgBox("The account you entered is not valid. The ledger posting account needs to be in the Cash account range.");
							Text1[textBox].Text = String.Empty;
							FormManager.Frm_Set_Fcs(Text1[textBox]);
							return false;
						}
					}
					break;
			}
			return true;
		}

		private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			// Each tab focuses its first entry field. On tabs 1 and 2 the field depends on
			// edition, because the Canadian edition uses the 40-57 block and the other editions
			// use the 11-29 and 68-79 fields.
			switch (SSTab1.SelectedIndex)
			{
				case 0 : 
					FormManager.Frm_Set_Fcs(Text1[7]);
					break;
				case 1 :
					if (GateKeeper.GetProductEdition() == ProductEdition.Small_Business_CA_Edition)
					{
						FormManager.Frm_Set_Fcs(Text1[50]);
					}
					else
					{
						FormManager.Frm_Set_Fcs(Text1[12]);
					}
					break;
				case 2 :
					if(GateKeeper.GetProductEdition() == ProductEdition.Small_Business_CA_Edition) {
						// The copy is offered only when the vendor's first field is empty and the
						// payroll one is filled, so existing vendor entries are never overwritten.
						// The prompt uses style 4, and only the Yes answer copies.
						if(Text1[40].Text.Length == 0 && Text1[50].Text.Length > 0) {
							if(MBMessageBox.mbMsgBox("Do you want to copy the Payroll Direct Deposit Setup entries to the Vendor EFT Payment Setup?", 4, "") == MBMessageBox.mbYes) {
								//Copy the values from the Payroll Direct Deposit Setup to the Vendor EFT Payment Setup
								Text1[40].Text = Text1[50].Text;
								Text1[41].Text = Text1[51].Text;
								Text1[42].Text = Text1[52].Text;
								Text1[43].Text = Text1[53].Text;
								Text1[44].Text = Text1[54].Text;
								Text1[45].Text = Text1[55].Text;
								Text1[46].Text = Text1[56].Text;
								Text1[47].Text = Text1[57].Text;
								Check1[11].CheckState = Check1[9].CheckState;
								Check1[12].CheckState = Check1[10].CheckState;
								Text1[63].Text = Text1[62].Text;
							}
						}
						FormManager.Frm_Set_Fcs(Text1[40]);
					} 
					else 
					{
						if(Text1[24].Text.Length == 0 && Text1[12].Text.Length > 0) {
							if(MBMessageBox.mbMsgBox("Do you want to copy the Payroll Direct Deposit Setup entries to the Vendor ACH Payment Setup?", 4, "") == MBMessageBox.mbYes) {
								//Copy the values from the Payroll Direct Deposit Setup to the Vendor ACH Payment Setup
								Text1[24].Text = Text1[12].Text;
								Text1[25].Text = Text1[11].Text;
								ActTypVnd.SelectedIndex = ActTyp.SelectedIndex;
								Text1[26].Text = Text1[23].Text;
								Text1[28].Text = Text1[21].Text;
								Text1[29].Text = Text1[22].Text;
								cmbIdCodeDesignatorVendor.SelectedIndex = cmbIdCodeDesignator.SelectedIndex;
								Text1[69].Text = Text1[68].Text;
								Text1[79].Text = Text1[78].Text;
								Text1[76].Text = Text1[74].Text;
								Text1[77].Text = Text1[75].Text;
								Check1[6].CheckState = Check1[2].CheckState;
								Check1[7].CheckState = Check1[1].CheckState;
								Check1[8].CheckState = Check1[3].CheckState;
								if(radioOriginName1.Checked) {
									radioOriginNameVendor1.Checked = true;
								} else {
									radioOriginNameVendor2.Checked = true;
								}
								if(radioDestinationName1.Checked) {
								    radioDestinationNameVendor1.Checked = true;
								} else {
									radioDestinationNameVendor2.Checked = true;
								}
								// When none of the first three origin-routing options is checked,
								// the vendor's fourth option is selected.
								if(radioOriginRouting1.Checked) {
									radioOriginRoutingVendor1.Checked = true;
								} else if(radioOriginRouting2.Checked) {
									radioOriginRoutingVendor2.Checked = true;
								} else if(radioOriginRouting3.Checked) {
									radioOriginRoutingVendor3.Checked = true;
								} else {
									radioOriginRoutingVendor4.Checked = true;
								}
								if(radioDestinationRouting1.Checked) {
									radioDestinationRoutingVendor1.Checked = true;
								} else {
									radioDestinationRoutingVendor2.Checked = true;
								}
							}
						}
						FormManager.Frm_Set_Fcs(Text1[24]);
					}
					break;
				case 3:
					//SPS Payment tab, if merchant ID is blank then show SPS promo form.
					if (Text1[58].Text.Length == 0)
					{
						using (SpsPromo frmSpsPromo = new SpsPromo())
						{
							frmSpsPromo.ConfigureFor7_1();
							frmSpsPromo.ShowDialog();
						}
					}
					FormManager.Frm_Set_Fcs(Text1[58]);
					break;
				case 4 :
					FormManager.Frm_Set_Fcs(Text1[13]);
					break;
			}
		}

		private void cmbIdCodeDesignator_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}
		/// <summary>
		/// Only the first designator entry allows a company ID in Text1[68]. Choosing any other
		/// entry disables the field and clears its text, so no stale ID remains.
		/// </summary>
		private void cmbIdCodeDesignator_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			cmbIdCodeDesignator_Click(eventSender, eventArgs);
			Text1[68].Enabled = cmbIdCodeDesignator.SelectedIndex == 0;
			if(!Text1[68].Enabled) {
				Text1[68].Text = String.Empty;
			}
		}
		private void cmbIdCodeDesignator_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(cmbIdCodeDesignator);
		}
		/// <summary>
		/// Same field-history and security gating as Text1_KeyDown, then the combo key handling.
		/// </summary>
		private void cmbIdCodeDesignator_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			if(IsShowingFieldHistory) {
				if(((VbxComboBox) eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					VbxComboBox cmbCombo = ((VbxComboBox) eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, cmbCombo.DataField, "Company Information", String.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			} else if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(cmbIdCodeDesignator, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(cmbIdCodeDesignator);
			}
		}
		private void cmbIdCodeDesignator_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// A KeyAscii of zero after Frm_Cmb_Prs marks the key as handled.
			FormManager.Frm_Cmb_Prs( ref KeyAscii);
			if(KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void radioButton_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Clears the first status-bar panel when any radio button gains focus.
			StatusBar1.Items[0].Text = String.Empty;
		}
		private void radioButton_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = - 1;
		}

		/// <summary>
		/// A non-supervisor who tries to uncheck the item is refused only when the stored isarch
		/// value in dbprps is already 1. Checking it, or unchecking before that value is saved, is
		/// allowed. Every allowed click flips the check and sets Changes.
		/// </summary>
		private void mnuSetAsCompanyArchive_Click(System.Object sender, System.EventArgs e)
		{
			if (!Security.IsCurrentUserSupervisor)
			{
				if (mnuSetAsCompanyArchive.Checked)
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "isarch", "", String.Empty)) == 1)
						{
							MBMessageBox.mbMsgBox("Company administrator rights are required to change this option.");
							return;
						}
					}
				}
			}
			Changes = -1;
			mnuSetAsCompanyArchive.Checked = !mnuSetAsCompanyArchive.Checked;
		}

		private void ActTypVnd_Click(System.Object sender, System.EventArgs e)
		{
			Changes = -1;
		}

		private void ActTypVnd_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(ActTypVnd);
		}

		private void ActTypVnd_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			if(IsShowingFieldHistory) {
				if(((VbxComboBox) sender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					VbxComboBox cmbCombo = ((VbxComboBox) sender);
					RecordHistory.ShowFieldHistory(headerHistories, cmbCombo.DataField, "Company Information", String.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			} else if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(ActTypVnd, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(ActTypVnd);
			}
		}

		private void ActTypVnd_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs( ref KeyAscii);
			if(KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void ActTypVnd_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ActTypVnd_Click(eventSender, eventArgs);
		}
		/// <summary>
		/// Mirror of cmbIdCodeDesignator_SelectedIndexChanged for the vendor designator and
		/// Text1[69].
		/// </summary>
		private void cmbIdCodeDesignatorVendor_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			cmbIdCodeDesignatorVendor_Click(eventSender, eventArgs);
			Text1[69].Enabled = cmbIdCodeDesignatorVendor.SelectedIndex == 0;
			if(!Text1[69].Enabled) {
				Text1[69].Text = String.Empty;
			}
		}
		private void cmbIdCodeDesignatorVendor_Click(System.Object sender, System.EventArgs e)
		{
			Changes = -1;
		}
		private void cmbIdCodeDesignatorVendor_Enter(System.Object sender, System.EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc(cmbIdCodeDesignatorVendor);
		}
		private void cmbIdCodeDesignatorVendor_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;

			if(IsShowingFieldHistory) {
				if(((VbxComboBox) sender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					VbxComboBox cmbCombo = ((VbxComboBox) sender);
					RecordHistory.ShowFieldHistory(headerHistories, cmbCombo.DataField, "Company Information", String.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			} else if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(cmbIdCodeDesignatorVendor, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(cmbIdCodeDesignatorVendor);
			}
		}
		private void cmbIdCodeDesignatorVendor_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs( ref KeyAscii);
			if(KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void btnValidateMerchant_Click(object sender, EventArgs e)
		{
			IsValidMerchantIDAndKey(true);
		}

		/// <summary>
		/// Builds a request from the merchant ID and key fields and asks the response handler to
		/// verify them for the current user. The handler decides whether a success message is
		/// shown. On failure, focus returns to the merchant ID and the method returns false.
		/// </summary>
		private bool IsValidMerchantIDAndKey(bool showValidAccountMessage)
		{
			ReceiptsRequestor receiptsRequestor = new ReceiptsRequestor(Text1[58].Text, Text1[59].Text);
			ReceiptsResponseHandler spsHandler = new ReceiptsResponseHandler();
			if (!spsHandler.IsValidMerchant(GlobalConstants.CurUsr, receiptsRequestor, showValidAccountMessage))
			{
				FormManager.Frm_Set_Fcs(Text1[58]);
				return false;
			}
			return true;
		}

        private void lnkWhatIsVault_MouseEnter(object sender, EventArgs e)
        {
            // A new Font is built for each hover, bold on enter and regular on leave, keeping the
            // same family and size.
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Bold);
        }

        private void lnkWhatIsVault_MouseLeave(object sender, EventArgs e)
        {
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Regular);
        }

        private void lnkWhatIsVault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed help topic for the current edition and disposes the help manager
            // afterward.
            using(var help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(635);
            }
        }

		private void OnEncryptionToggleClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			bool toEncrypt = true;			
			// The direction comes from the item's name, with a case-insensitive "off" suffix
			// meaning decrypt, so the two menu items must keep names that follow this rule.
			if (item.Name.ToLower().EndsWith("off"))
			{
				toEncrypt = false;				
			}

			if (!Security.IsCurrentUserSupervisor)
			{
				MBMessageBox.mbMsgBox("Company administrator rights are required to change this option.");
				return;
			}
			string msg = "";
			if (toEncrypt)
			{
				msg = "Encrypting the database can prevent third party reporting tools from accessing the data in some fields. See Help for list of fields affected.\n\nDo you want to encrypt the database?";
			}
			else
			{
				msg = "It is recommended that decrypting the database should only be done if third party reporting tools need to access fields that would otherwise be encrypted. See Help for list of fields affected.\n\nDo you want to decrypt the database?";
			}
			// Any answer other than No continues with the change.
			if (MBMessageBox.mbMsgBox(msg, 4) == MBMessageBox.mbNo)
			{
				return;
			}
			// The menu checkmarks and the global encryption setting are switched before the
			// database work. The previous setting is kept in wasEncrypted so that a SQL failure
			// can put both back.
			SetEncryptionMenu(toEncrypt);
			Disable_Form(false);
			bool wasEncrypted = MiddleMan.GetEncryption();
			MiddleMan.SetEncryption(toEncrypt);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Every field update and the oneise flag in dbprps are written in one
					// transaction, so a SQLException before Commit leaves the stored data
					// unchanged.
					using (var transaction = connection.BeginTransaction())
					{
						// Get the current DPI factor so we can keep the popup looking nice
						using (var progressIndicator = new ProgressIndicator(GlobalConstants.dpiFactor))
						{
							progressIndicator.ProgressTitle = "Updating Security";
							progressIndicator.StaticDescription = "Updating security...";
							progressIndicator.CancelVisible = false;
							// The progress window is disposed before the flag update and commit,
							// which run with no progress shown.
							DBFunctions.DoFieldEncryption(transaction, progressIndicator);
						}

                        if (toEncrypt)
                        {
                            MiddleMan.IsUpdatedField(transaction, "dbprps", "oneise", "1",  "", "", false);
                        }
                        else
                        {
                            MiddleMan.IsUpdatedField(transaction, "dbprps", "oneise", "0",  "", "", false);
                        }

                        transaction.Commit();

                        // Messages collected on the transaction during the update are shown
                        // together in one scrollable window after the commit.
                        if (transaction.HasMessages())
                        {
                            // Get the current DPI factor so we can keep the popup looking nice
                            using (ScrollableMessage smWnd = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                smWnd.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                            }
                        }
                    }
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
				{
					Sage.Diagnostics.Log.Exception(sqlEx);
					MiddleMan.SetEncryption(wasEncrypted);
					MessageStrings.ShowSQLErrorMessage(sqlEx.Message);				
					if (item.Name.ToLower().EndsWith("off"))
					{
						SetEncryptionMenu(true);
					}
					else
					{
						SetEncryptionMenu(false);
					}
				}
			}

			Enable_Form();
		}

		/// <summary>
		/// Keeps exactly one of the two encryption menu items checked.
		/// </summary>
		private void SetEncryptionMenu(bool isEncrypt)
		{
			if (isEncrypt)
			{
				mnuEncryptOn.Checked = true;
				mnuEncryptOff.Checked = false;
			}
			else
			{
				mnuEncryptOn.Checked = false;
				mnuEncryptOff.Checked = true;
			}
		}

		/// <summary>
		/// Disables each control held directly in this.Controls and shows the wait cursor while the
		/// encryption work runs.
		/// </summary>
		private void Disable_Form(bool enableCancel)
		{
			foreach (Control ctl in this.Controls)
			{
				ctl.Enabled = false;
			}
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Restores the default cursor and enables every control held directly in this.Controls. It
		/// is called after Disable_Form once the encryption work ends.
		/// </summary>
		private void Enable_Form()
		{
			Cursor.Current = Cursors.Default;
			foreach (Control ctl in this.Controls)
			{
				ctl.Enabled = true;
			}
		}
	}
}
