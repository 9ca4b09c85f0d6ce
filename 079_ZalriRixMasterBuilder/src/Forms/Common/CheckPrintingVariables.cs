/*
 * Collects the starting check or voucher number, the check date and the bank or clearing account
 * before checks or vouchers are printed or previewed, and hands the answers back through shared
 * globals rather than return values. Load reads one-shot flags from GlobalConstants (ShwPayAct,
 * ShwGnrlAct, PrnVch, DftChkAct), resets them to 0, hides and subtracts the height of each account
 * panel not requested, and proposes a starting number. Leaving a text box re-derives the posting
 * period from the date, or the starting number from a newly entered account. Command1_Click, also
 * reached from the Print and Exit menu items, writes GlobalValues.VarDta, DlgTxt and Upd1099 and
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class CheckPrintingVariables : VbxForm
	{
		/// <summary>
		/// Caption as set in Load after the button text and edition wording are chosen; Shown fits
		/// this text to the form width.
		/// </summary>
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// Account whose next-check field seeds the starting number; comes from DftChkAct or from
		/// the visible account box.
		/// </summary>
		decimal ChkActNum;
		/// <summary>
		/// Set to -1 in Load when the voucher panel is shown; Text1_Enter then shows voucher
		/// wording in the status bar.
		/// </summary>
		int PrintVch;
		/// <summary>
		/// -1 while the pointer is over a lookup button, so that focus leaving a text box for that
		/// button skips Text1_Leave's lookups; any other focus change sets it back to 0.
		/// </summary>
		int LstFcs;
		/// <summary>
		/// True only for printer output with the general account or voucher panel shown; enables
		/// the period checks in Command1_Click and keeps the toolbar and Edit menu.
		/// </summary>
		private bool mblnVerifyPostingDate;
		public bool IsDirectDepsit;
		public bool IsAssigningDirectDepsitCheckNumber;
		/// <summary>
		/// VarDta slot that also receives the check date; when not positive, Command1_Click finds
		/// the slot from the chqfmt entry in VarLst.
		/// </summary>
		public int FormattedCheckDatePosition;

		/// <summary>
		/// Set when leaving the date box moved the toolbar period; either this or PrintMenuExecuted
		/// makes printing ask the user to confirm the period.
		/// </summary>
		private bool ChangedPeriodFromDate;
		private bool PrintMenuExecuted;

		#region Default Instance

		private static CheckPrintingVariables defInstance;

		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Creates a new form when none exists or the last was disposed; the flag around
		/// construction lets the constructor adopt that instance as the default.
		/// </summary>
		public static CheckPrintingVariables DefInstance
		{
			get
			{
				if (defInstance == null || defInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					defInstance = new CheckPrintingVariables();
					m_InitializingDefInstance = false;
					defInstance.mHasDefInstance = true;
				}

				return defInstance;
			}
			set
			{
				defInstance = value;
			}
		}

		#endregion

		#region Menu
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// Exit takes the Cancel button path, so the caller sees the same cancel values.
			Command1_Click(Command1[1], eventArgs);
		}

		public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Act_Prd(this);
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			// Forces the period confirmation prompt even when the date was not edited, then runs
			// the print/preview path of button 0.
			this.PrintMenuExecuted = true;
			this.Command1_Click(this.Command1[0], eventArgs);
		}
		#endregion

		public CheckPrintingVariables()
		{
			// Only the first instance, created via DefInstance or as the entry form, becomes the
			// default; later instances never replace it here.
			if (defInstance == null)
			{
				if (CheckPrintingVariables.m_InitializingDefInstance)
				{
					defInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							defInstance = this;
						}
					}
					catch
					{
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// The arrays can only be filled after InitializeComponent has created the controls;
			// slots never assigned, such as Text1[0] and Check1[0], stay null.
			InitializeCommand1();
			InitializeCheck1();
			InitializeText1();
		}

		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			// Every button left on the toolbar opens the period dialog.
			Mnu_Period_Click(Mnu_Period, eventArgs);
		}

		private void Btn_Wnd3_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int argiBtn = 0;
			// Opens the lookup for the general checking account box.
			FormManager.Frm_Wnd_Clk(Text1[3], ref argiBtn);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Marks that the next Leave is caused by moving to a lookup button.
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			var index = Array.IndexOf(Check1, eventSender);
			FormManager.Frm_Cmb_Gfc(Check1[index]);
		}

		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			var index = Array.IndexOf(Check1, eventSender);
			FormManager.Frm_Chk_Dwn(Check1[index], KeyCode);
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The helper may rewrite the key; a result of 0 marks the key as handled so it is not
			// typed.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int vspPrd1 = 0;
			int vspYr1 = 0;
			int vspFormattedCheckDatePosition;
			// Index 0 is print/preview, 1 is Cancel; any other sender matches neither case but
			// still sets the account text below and closes.
			var index = Array.IndexOf(Command1, eventSender);
			switch (index)
			{	//-Preview Check or Vouchers
				case 0:
					//--Patch 5.50.1: Handle Posting Period
					//--When running in preview mode, print the check based on the RangePosPrd1, and RangePosYr1; display them on the screen
					//--When checks are sent to the printer, user may change these values from the check control screen
					if (GlobalValues.IsPrinterOutput)
					{
						using (NorveTor.SQL.Connection defaultConn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// Default period is the equipment period for equipment checks,
							// otherwise the payables period.
							var defaultPrd1 = 0;
							var defaultYr1 = 0;
							if (EquipmentReports.pblnIsEquipmentCheck)
							{
								defaultPrd1 = EquipmentReports.EqpPrd;
								defaultYr1 = EquipmentReports.EqpPostingYear;
							}
							else
							{
								defaultPrd1 = PayableReports.APPrd;
								defaultYr1 = PayableReports.APPostingYear;
							}

							//--Patch 5.50.1a: Immediately after Preview, change the posting period from the Date
							if (GlobalConstants.UsePeriodSetFromDate && (this.ChangedPeriodFromDate || this.PrintMenuExecuted))
							{
								this.PrintMenuExecuted = false;
								this.ChangedPeriodFromDate = false;
								this.mbToolBar1.GetPeriodAndYearFromButton(out vspPrd1, out vspYr1);
								string dateMismatchMessage = "The period was changed to " + vspPrd1 + " of fiscal year " + vspYr1 + " based on the transaction date of " + Text1[2].Text + ".";
								dateMismatchMessage += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
								dateMismatchMessage += "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
								// Example: default period 3 but toolbar period 4 of the same year
								// gives a three-button prompt; a return of 2 abandons the click, 7
								// (the No the text offers) puts period 3 back on the toolbar, and
								// any other keeps 4.
								if (defaultPrd1 != vspPrd1 || defaultYr1 != vspYr1)
								{
									dateMismatchMessage += "Click No if you want to post to period " + defaultPrd1 + " of fiscal year " + defaultYr1 + ".";
									int userRetrunCode = MBMessageBox.mbMsgBox(dateMismatchMessage, 3);
									if (userRetrunCode == 2)
									{
										return;
									}
									else if (userRetrunCode == 7)
									{
										vspPrd1 = defaultPrd1;
										vspYr1 = defaultYr1;
										this.mbToolBar1.SetPostingPeriodOnButton(vspPrd1, vspYr1);
									}
								}
								else
								{
									// Periods agree, so the prompt only confirms; 7 abandons the
									// click.
									dateMismatchMessage += "Click No to cancel.";
									var returncode = MBMessageBox.mbMsgBox(dateMismatchMessage, 4);
									if (returncode == 7)
									{
										return;
									}
								}
							}
							else
							{
								this.mbToolBar1.GetPeriodAndYearFromButton(out vspPrd1, out vspYr1);
							}
						}
						if (mblnVerifyPostingDate)
						{
							///////--- Validate the Posting Date ---///////
							var vingReturn = 0;
							var vspPPrd = 0;

							// An empty date skips the check, leaving vingReturn at 0 so processing
							// continues.
							if (Text1[2].Text.Trim().Length > 0)
							{
								Control objTemp = Text1[2];
								vingReturn = MessageStrings.Pst_Msg(vspPrd1, vspYr1, ref objTemp);
							}

							if (vingReturn == -1)
							{
								return;
							}

							///////--- Get Within the PP files Range ---///////
							if (EquipmentReports.pblnIsEquipmentCheck)
							{
								vspPPrd = EquipmentReports.EqpPrd;
							}
							else
							{
								vspPPrd = PayableReports.APPrd;
							}
							// A toolbar period of 0 while a real default period exists triggers
							// the archive warning; a true result abandons the click.
							if (vspPrd1 == 0 && vspPPrd != 0)
							{
								if (LedgerProcessor.Lgr_Archive_Warning())
								{
									return;
								}
							}

							////////--- Save Posting Period to be Reported to AP---///////
							if (EquipmentReports.pblnIsEquipmentCheck)
							{
								// Writes the chosen period back into the shared report statics so
								// posting uses it.
								this.mbToolBar1.GetPeriodAndYearFromButton(out EquipmentReports.EqpPrd, out EquipmentReports.EqpPostingYear);
							}
							else
							{
								this.mbToolBar1.GetPeriodAndYearFromButton(out PayableReports.APPrd, out PayableReports.APPostingYear);
							}
						}
					}
					vspFormattedCheckDatePosition = 0;
					if (FormattedCheckDatePosition > 0)
					{
						vspFormattedCheckDatePosition = FormattedCheckDatePosition;
					}
					else
					{
						// Looks up the position of the chqfmt entry in the comma list held in
						// VarLst; a positive result is used as a VarDta index below.
						vspFormattedCheckDatePosition = MBString.Str_Ins_Col(GlobalValues.VarLst.ToLower(), "chqfmt[*]", ",");
					}
					// Slot 1 carries the starting check or voucher number.
					GlobalValues.VarDta[1] = Text1[1].Text;
					if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
					{
						// For Canada the voucher case passes the date as typed; checks pass it
						// only when it parses, reformatted as day/month/year, so an unparsable
						// date leaves slot 2 unchanged.
						if (pnlVoucherClearingAccount.Visible)
						{
							GlobalValues.VarDta[2] = Text1[2].Text;
						}
						else
						{
							if (MBDate.MbIsDate(Text1[2].Text))
							{
								System.DateTime argDate = MBDate.Parse(Text1[2].Text);
								GlobalValues.VarDta[2] = argDate.ToString("dd/MM/yyyy");
								if (vspFormattedCheckDatePosition > 0)
								{
									GlobalValues.VarDta[vspFormattedCheckDatePosition] = Text1[2].Text;
								}
							}
						}
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
					{
						// For the United States the date goes through as typed into both slots;
						// other editions write no date here.
						GlobalValues.VarDta[2] = Text1[2].Text;
						if (vspFormattedCheckDatePosition > 0)
						{
							GlobalValues.VarDta[vspFormattedCheckDatePosition] = Text1[2].Text;
						}
					}
					break;
				//-Cancel
				//Manipulate endings strings so that only canceled check records will be updated--
				case 1:
					// Slot values the caller reads as a cancelled run.
					GlobalValues.VarDta[1] = "Cancel"; //-Check Ending Number
					GlobalValues.VarDta[2] = "";//-Check Date
					GlobalConstants.Upd1099 = 0;
					break;
			}
			// Only one account reaches the caller: the first visible panel in the order general,
			// payroll, voucher.
			GlobalConstants.DlgTxt = "";
			if (pnlGeneralCheckingAccount.Visible)
			{
				GlobalConstants.DlgTxt = FormManager.Frm_Fst_Str(Text1[3]);
			}
			else if (pnlPayrollCheckingAccount.Visible)
			{
				GlobalConstants.DlgTxt = FormManager.Frm_Fst_Str(Text1[4]);
			}
			else if (pnlVoucherClearingAccount.Visible)
			{
				GlobalConstants.DlgTxt = FormManager.Frm_Fst_Str(Text1[5]);
				// The 1099/T5018 option is read only when the voucher panel is shown; checked
				// becomes -1, unchecked 0.
				if (this.Check1[1].CheckState == CheckState.Checked)
				{
					GlobalConstants.Upd1099 = -1;
				}
				else
				{
					GlobalConstants.Upd1099 = 0;
				}
			}

			this.Close();
		}

		private void Command2_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int argiBtn = 0;
			// Opens the lookup for the payroll checking account box.
			FormManager.Frm_Wnd_Clk(Text1[4], ref argiBtn);
		}

		private void Command3_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int argiBtn = 0;
			// Opens the lookup for the voucher clearing account box.
			FormManager.Frm_Wnd_Clk(Text1[5], ref argiBtn);
		}

		private void CheckPrintingVariables_Activated(Object eventSender, EventArgs eventArgs)
		{
			// Consumes a one-time skip request set elsewhere; the handler does nothing else.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		private void CheckPrintingVariables_Load(Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection scnConn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal vdbRec = 0;
				string vspNbr = string.Empty;
				int vspMscFld = 0;
				string vspFld = "";
				int vbnPyr = 0;
				int vbnGnrl = 0;
				int vspFP = 0;
				int vspFY = 0;

				// Edit menu stays hidden unless period verification is enabled below.
				Mnu_Edit.Visible = false;
				mblnVerifyPostingDate = false;
				GlobalConstants.DlgTxt = "";

				var checkString = "Checks";
				var chequeString = "Check";
				// Canadian edition uses cheque spelling and the T5018 label.
				if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
				{
					Check1[1].Text = "Update T5018 balances";
					checkString = "Cheques";
					chequeString = "Cheque";
				}
				if (GlobalValues.IsPrinterOutput)
				{
					// Button caption is chosen from output (print or preview) and mode: vouchers,
					// direct deposit number assignment, or checks.
					if (GlobalConstants.PrnVch != 0)
					{	//-Print Vouchers
						Command1[0].Text = "Print Vouchers";
					}
					else if (this.IsAssigningDirectDepsitCheckNumber)
					{
						Command1[0].Text = "Print " + chequeString + "#";
					}
					else
					{	//-Print Checks
						Command1[0].Text = "Print " + checkString;
					}
				}
				else
				{
					if (GlobalConstants.PrnVch != 0)
					{	//-Preview Vouchers
						Command1[0].Text = "Preview Vouchers";
					}
					else if (this.IsAssigningDirectDepsitCheckNumber)
					{
						Command1[0].Text = "Preview " + chequeString + "#";
					}
					else
					{	//-Preview Checks
						Command1[0].Text = "Preview " + checkString;
					}
				}
				// Print menu mirrors the button caption.
				Mnu_Print.Text = Command1[0].Text;

				if (this.IsAssigningDirectDepsitCheckNumber)
				{
					this.Text = "Direct Deposit " + chequeString + "# Assignment";
				}
				else
				{
					this.Text = Command1[0].Text;
				}

				// Each show flag is -1 to request its panel and is reset to 0 so the next opening
				// starts hidden; a hidden panel's height is removed from the form.
				if (GlobalConstants.ShwPayAct == -1)
				{	//--Payroll Checking Account
					GlobalConstants.ShwPayAct = 0;
					vbnPyr = -1;
					Text1[4].Visible = true;
					Command2.Visible = true;
				}
				else
				{
					pnlPayrollCheckingAccount.Visible = false;
					this.Height -= pnlPayrollCheckingAccount.Height;
				}

				if (GlobalConstants.ShwGnrlAct == -1)
				{	//--General Checking Account
					GlobalConstants.ShwGnrlAct = 0;
					vbnGnrl = -1;
					Text1[3].Visible = true;
					Btn_Wnd3.Visible = true;

					// General account printing verifies the posting period against the equipment
					// or payables period.
					if (GlobalValues.IsPrinterOutput)
					{
						mblnVerifyPostingDate = true;
						if (EquipmentReports.pblnIsEquipmentCheck)
						{
							vspFP = EquipmentReports.EqpPrd;
							vspFY = EquipmentReports.EqpPostingYear;
						}
						else
						{
							vspFP = PayableReports.APPrd;
							vspFY = PayableReports.APPostingYear;
						}
					}
				}
				else
				{
					pnlGeneralCheckingAccount.Visible = false;
					this.Height -= pnlGeneralCheckingAccount.Height;
				}

				if (GlobalConstants.PrnVch != 0)
				{	//--Voucher Clearing Account
					GlobalConstants.PrnVch = 0;
					PrintVch = -1;
					Text1[5].Visible = true;
					Command3.Visible = true;
					Check1[1].Visible = true;    //-Update 1099 balances

					// Voucher printing always uses the payables period, overriding any value
					// chosen just above.
					if (GlobalValues.IsPrinterOutput)
					{
						mblnVerifyPostingDate = true;
						vspFP = PayableReports.APPrd;
						vspFY = PayableReports.APPostingYear;
					}
				}
				else
				{
					pnlVoucherClearingAccount.Visible = false;
					this.Height -= pnlVoucherClearingAccount.Height;
				}

				vspFld = "mscfld";
				formBasicCaption = this.Text;

				// Runs before the account boxes are read below, so any values it places in them
				// feed the starting number.
				FormManager.Frm_Frm_Lod(ref vspMscFld, vspFld, this, false);
				ConfigureToolBar(vspFP, vspFY);

				// Without verification the toolbar and menu are removed and their height taken off
				// the form.
				if (mblnVerifyPostingDate)
				{
					Mnu_Edit.Visible = true;
				}
				else
				{
					//We want to start using our new toolbar for new report print, so remove the
					//default toolbar return a panel to the original state
					this.Controls.RemoveByKey("mbToolBar1");
					this.Controls.RemoveByKey("MainMenu1");
					this.Height -= mbToolBar1.Height;
				}

				// Consumes the caller-supplied default account so it applies to this opening only.
				ChkActNum = GlobalConstants.DftChkAct;
				GlobalConstants.DftChkAct = 0;

				//-Work out the next Check/Nbr
				//-Has a specific Number been provided?

				// If not, the Check account decides
				if (ChkActNum == 0)
				{
					if ((Text1[4].Text != "") && (vbnPyr == -1))
					{
						ChkActNum = MBString.Str_Num_Val(Text1[4].Text);
					}
					if ((Text1[5].Text != "") && (PrintVch == -1))
					{
						ChkActNum = MBString.Str_Num_Val(Text1[5].Text);
					}
					if ((Text1[3].Text != "") && (vbnGnrl == -1))
					{
						ChkActNum = MBString.Str_Num_Val(Text1[3].Text);
					}
				}
				string vspActNum = ChkActNum.ToString();
				if (vspActNum != "0")
				{
					// Starting number is the account's stored next-check value plus one; e.g. 4520
					// gives 4521.
					vdbRec = MBString.Str_Num_Val(MiddleMan.GetField(scnConn, "lgract", "nxtchk", vspActNum, "Recnum"));
					vdbRec = vdbRec + 1;
					Text1[1].Text = vdbRec.ToString();
				}
				else
				{
					if (IsDirectDepsit)
					{
						// Direct deposit numbering keeps its last number in MscTbl under a name
						// padded to 150 characters; 0 becomes 1, otherwise the stored value plus
						// one.
						vspActNum = "LASTDIRECTDEPOSITCHECKNUMBER";
						vspActNum = MBString.Str_Pad_Wrd(vspActNum, 150, false);
						vdbRec = MBString.Str_Num_Val(MiddleMan.GetField(scnConn, "MscTbl", "DtaLin", vspActNum, "dtanme"));
						vspNbr = vdbRec.ToString();
						if (vspNbr == "0")
						{
							vspNbr = "1";
						}
						else
						{
							vspNbr = (MBString.Str_Num_Val(vspNbr) + 1).ToString();
						}
						Text1[1].Text = vspNbr.Trim();
					}

					// Falls back to 1 when nothing else supplied a number.
					if (string.IsNullOrEmpty(Text1[1].Text))
					{
						Text1[1].Text = "1";
					}
				}

				// Date defaults to today and the toolbar period is derived from it.
				Text1[2].Text = MBDate.CurDte();

				FormManager.SetPostingPeriodFromDate(scnConn, mbToolBar1, Text1[2].Text);
			}
		}

		private void ConfigureToolBar(int postingPeriod, int postingYear)
		{
			// add Period combo to the toolbar
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);

			// remove all other buttons
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPeriod" });

			// adjust the menu strip - make it narrower
			MainMenu1.Width = mbToolBar1.Left;

			// set handling for the toolbar commands
			// first handle clicks on the buttons on the toolstrip
			foreach (var item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// Only ToolStripButton items get the period handler; other item kinds are left
				// alone.
				if (item is ToolStripButton)
				{
					ToolStripItem button = (ToolStripItem)item;
					button.Click += Btn_Cmd_Click;
				}
			}

			mbToolBar1.SetPostingPeriodOnButton(postingPeriod, postingYear);
		}

		private void CheckPrintingVariables_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason Cancel = eventArgs.CloseReason;
			switch (Cancel)
			{
				// On these close reasons the cancel values are written, matching the Cancel
				// button.
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					{
						GlobalValues.VarDta[1] = "Cancel";
						GlobalValues.VarDta[2] = "";
						GlobalConstants.Upd1099 = 0;
						GlobalConstants.DlgTxt = "";
						break;
					}
			}
		}

		private void CheckPrintingVariables_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Form-level cleanup through FormManager after the window has closed.
			FormManager.Frm_Unl_Glb(this);
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int argiCd = 0;
			var index = Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref argiCd, Text1[index]);
			// Voucher mode replaces the status help for the number and date boxes.
			if (PrintVch != 0)
			{
				switch (index)
				{
					case 1:
						{
							StatusBar1.Items[0].Text = "First voucher form number to be printed  |  * Entry is required";
							break;
						}
					case 2:
						{
							StatusBar1.Items[0].Text = "Voucher date printed on form  |  * Entry is required";
							break;
						}
				}
			}
			LstFcs = 0;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Keys keeps modifiers above bit 16, so dividing by 0x10000 yields Shift=1, Control=2,
			// Alt=4; e.g. Ctrl+Shift gives 3.
			int Shift = ((int)eventArgs.KeyData / 0x10000);
			int argiCd = 0;
			LstFcs = 0;
			var index = Array.IndexOf(Text1, eventSender);
			FormManager.Frm_Key_Dwn(Text1[index], KeyCode, Shift, ref argiCd);
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int argiCd = 0;
			var index = Array.IndexOf(Text1, eventSender);
			// The helper may rewrite or clear the key; 0 marks it handled.
			FormManager.Frm_Txt_Lng(ref argiCd, ref KeyAscii, Text1[index]);

			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal vdbRec = 0;
			int argiCd = 0;
			// Focus moved to a lookup button: skip processing once and reset the marker.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				var index = Array.IndexOf(Text1, eventSender);
				argiCd = FormManager.Frm_Txt_Lfc(Text1[index]);
				using (NorveTor.SQL.Connection scnConn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					index = Array.IndexOf(Text1, eventSender);
					// Leaving the date box re-derives the period; a true result means the period
					// changed, which arms the confirmation prompt at print time.
					if (index == 2)
					{
						//--Patch 5.50.1: Handle Posting Period
						if (FormManager.SetPostingPeriodFromDate(scnConn, this.mbToolBar1, Text1[2].Text))
						{
							this.ChangedPeriodFromDate = true;
						}
					}
					else if ((index == 3) || (index == 4) || (index == 5))
					{
						if (Text1[index].Text != "")
						{
							// A new account replaces the starting number with its next-check value
							// plus one and selects it for overtyping.
							vdbRec = MBString.Str_Num_Val(MiddleMan.GetField(scnConn, "lgract", "nxtchk", FormManager.Frm_Fst_Str(Text1[index]), "Recnum"));
							vdbRec = vdbRec + 1;
							Text1[1].Text = vdbRec.ToString();
							Text1[1].SelectionLength = Text1[1].Text.Length;
							// A result of 1 means no stored number, so the user is not told that a
							// number was defaulted.
							if (Text1[1].Text != "1")
							{
								string promptString = string.Empty;
								if (GlobalConstants.PrnVch == 0)
								{
									var checkString = "check";
									var checkingString = "checking";
									if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
									{
										checkString = "cheque";
										checkingString = "chequing";
									}
									promptString = "The starting " + checkString + " number has defaulted from the selected " + checkingString + " account.";
								}
								else
								{
									promptString = "The starting voucher form number has defaulted from the selected clearing account.";
								}

								if (promptString.Length > 0)
								{
									using (ScrollableMessage optionsMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										// The message is keyed by a name padded to 150 characters
										// that includes the current user.
										string keyName = MBString.Str_Pad_Wrd("CheckNumberDefaulted-" + GlobalConstants.CurUsr.ToUpper(), 150);
										optionsMessage.Show(promptString, false, 0, true, keyName);
									}
								}
							}
						}
					}
				}
			}
		}

		private void CheckPrintingVariables_Shown(object sender, EventArgs e)
		{
			// Uses the caption captured in Load, not the current text, so the title fits the final
			// form width.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Btn_Wnd2_Click(object sender, EventArgs e)
		{
			var argiBtn = 0;
			// Opens the calendar for the date box.
			FormManager.Frm_Wnd_Clk(Text1[2], ref argiBtn);
		}
	}
}
