/*
 * Builds a positive pay export for one general ledger cash account. The user picks the account,
 * the check sources to include, and either a starting date for unreported checks or a single date
 * or date range; the form then writes a text file or fills an Excel sheet. Leaving the account box
 * validates the account and loads its saved settings through Dsp_Rcd. Both output buttons run
 * IsValidEntry, which reloads positivePayRecord, and then GetData, which turns each ledger
 * transaction into one FieldOrderValue per configured slot and must pass HasDuplicateCheckNumbers
 * before values are grouped into one line per check number. Only the file path flags the reported
 * ledger records, puts a new entry at the front of the account's log in msctbl and saves the
 * chosen options back to pospay, all in one transaction, and it deletes the file if that
 * transaction fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    /// <summary>
    /// A default instance is kept in a static field, so callers that go through DefInstance share
    /// one window until it is disposed. Every handler works out which box or button raised it from
    /// that control's slot in the control arrays below.
    /// </summary>
    internal class Frm1_11 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        #region Form Variables

        /// <summary>
        /// Result code that Std_Msg fills by reference when the output file cannot be opened;
        /// nothing in this form reads it afterwards.
        /// </summary>
        private int Rst;
        /// <summary>
        /// Change flag passed by reference to the FormManager and DBFunctions helpers. Check box
        /// events set it to -1, and several paths reset it to 0 so that loading or forcing values
        /// does not count as an edit by the user.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Set to -1 while the pointer is over a lookup or shortcut button, so that the Leave event
        /// raised when that button takes focus skips validation once; Text1_Leave then puts it back
        /// to 0.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Letter that tells apart several files made on the same day: A by default, or the letter
        /// after the one in the newest log entry for today's yyMMdd date.
        /// </summary>
        private string FlIdMod = string.Empty;
        /// <summary>
        /// Current date as yyMMdd. It is compared with the date stored in each log entry and
        /// written into the new entry.
        /// </summary>
        private string FlCrDt = string.Empty;
        /// <summary>
        /// Creation time as HHmm with two digits each, so 9:05 becomes 0905; it is stored in the
        /// log entry after the date.
        /// </summary>
        private string FlCrTm = string.Empty;
        /// <summary>
        /// Set once on load. It switches labels, message wording, header text and the bank and
        /// routing numbers to the Canadian versions kept in the settings.
        /// </summary>
        private bool isCanada;
        /// <summary>
        /// Caption as designed. Shown rebuilds the title from it so that the title fits the window
        /// width.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Settings for the current account, loaded by IsValidEntry before each export and by
        /// Dsp_Rcd. GetData and both formatters read the field order, lengths, file format and
        /// indicators from it, so it must be loaded before they run.
        /// </summary>
        private ZalriRix.BusinessObjects.GL.PositivePay positivePayRecord;
        /// <summary>
        /// True only while InitializeComponent runs, when the control arrays are still empty;
        /// Option1_CheckedChanged returns early while it is set.
        /// </summary>
        private bool isInitializingComponent;

		#region Default Instance

		/// <summary>
		/// Lazily created shared instance. The flag below tells the constructor that DefInstance is
		/// building it, so the new form registers itself as the shared one.
		/// </summary>
		private static Frm1_11 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static Frm1_11 DefInstance {
			get {
				// A disposed form cannot be shown again, so a closed instance is replaced by a
				// fresh one on the next access.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm1_11();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			// Lets callers replace the shared instance or clear it, so that the next read builds a
			// new form.
			set { m_vb6FormDefInstance = value; }
		}

		#endregion

		#endregion
		#region Control Arrays

        /// <summary>
        /// These arrays mimic indexed controls. Each designer control is stored at the slot of its
        /// number, so Array.IndexOf(array, sender) in the handlers returns that number. Unused
        /// slots stay null, for example Text1 slots 2 to 5, Check1 slot 3 and Option1 slot 0.
        /// </summary>
        public Button[] Btn_Wnd = new Button[1];
        public Button[] Btn_Sht = new Button[1];
        public CodePort.Controls.VbxTextBox[] Text1 = new CodePort.Controls.VbxTextBox[9];
        public CodePort.Controls.VbxCheckBox[] Check1 = new CodePort.Controls.VbxCheckBox[5];
        public RadioButton[] Option1 = new RadioButton[3];

		#endregion
		#region Form Events

		public Frm1_11()
		{
            // With no shared instance yet, a form built inside DefInstance registers itself. Any
            // other form registers only when its type declares the program's entry point; a
            // failure of that reflection check is logged and ignored.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception exc) { Sage.Diagnostics.Log.Exception(exc); }
                }
            }

            // The arrays are filled only after InitializeComponent, so this flag stops
            // Option1_CheckedChanged from indexing null slots while the designer code sets
            // properties and wires events.
            isInitializingComponent = true;
			InitializeComponent();
            isInitializingComponent = false;
            InitializeText1();
			InitializeCheck1();
            InitializeOption1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
			}

        private void Frm1_11_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Saved before the caption is changed, because Frm1_11_Shown builds the displayed
            // title from this value.
            this.formBasicCaption = this.Text;

            int tmpRst = 0;
            // Frm_Frm_Lod prepares the form against table pospay and discards its result code.
            // After this call, Btn_Wnd may hold extra lookup buttons, which EnableWndButton below
            // relies on.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref tmpRst, "pospay", this);

            //Determine if the current edition is Canadian.
            this.isCanada = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada;
            // The form opens in starting-date mode, matching Option1[1] being checked in the
            // designer. The date-range boxes, their buttons and the include-reported box are
            // cleared and disabled, just as Option1_CheckedChanged case 1 does.
            Text1[7].Text = "";
            // Painting a disabled box in the form's back color makes it look inactive.
            // Option1_CheckedChanged restores the Window color when the box is enabled again.
            Text1[7].BackColor = Text1[7].FindForm().BackColor;
            Text1[7].Enabled = false;
            Text1[8].Text = "";
            Text1[8].BackColor = Text1[8].FindForm().BackColor;
            Text1[8].Enabled = false;
            EnableWndButton(7, false);
            EnableWndButton(8, false);
            Check1[4].Checked = false;
            Check1[4].Enabled = false;

            // Only the wording changes for the Canadian edition. The layout below then recomputes
            // positions from these labels, whose autosized widths follow the new text.
            if (this.isCanada)
            {
                Option1[1].Text = "Include only unreported cheques starting from cheque date";
                Option1[2].Text = "Include cheques dated";
                Check1[4].Text = "Include previously reported cheques";
            }

            // move right based on the label's length
            Text1[6].Left = Option1[1].Right + (int)(4 * GlobalConstants.dpiFactor);
            Text1[7].Left = Option1[2].Right + (int)(4 * GlobalConstants.dpiFactor);

            // place the end date to the right of the start date
            Text1[8].Left = Text1[7].Right + (int)(28 * GlobalConstants.dpiFactor);
            Check1[4].Left = Text1[7].Left;

            // width needs to at least go to the start date textbox
            Text1[1].Width = Text1[6].Right - Text1[1].Left;

            //If payroll administration rights exist and the current user does not have payroll administration rights, we should not allow the 
            //user to include payroll checks.
            if (ZalriRix.DataAccess.PayrollSecurity.PayrollAdminExists && !ZalriRix.DataAccess.PayrollSecurity.UserHasPayrollAdminRights)
            {
                this.Check1[1].Enabled = false;
            }

            // When Excel output is turned off for the whole program, the Excel button stays
            // disabled. Dsp_Rcd and cmd_GoToSettings_Click may set it again from the account's
            // file format.
            if (!GlobalConstants.gblnExcelEnabled)
            {
                this.cmd_GoToExcel.Enabled = false;
            }
            
            // Unchecking Check1[4] above can raise CheckStateChanged, which sets Changes to -1.
            // Resetting the flag here keeps the freshly opened form marked as unchanged.
            this.Changes = 0;
            this.WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
        }

        private void Frm1_11_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Frm_Unl_Glb runs on close with this form. DefInstance builds a new form the next
            // time it is read after disposal.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
        }

		#endregion
		#region Control Events

		#region Menu Controls

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Close();
        }

		#endregion
        #region Text1 Text Box Array

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Slot of the box within Text1, which is 8 for the end-date box.
            int Index = Array.IndexOf(Text1, eventSender);
            
            // When the user enters the end-date box and it is blank, the start date is copied into
            // it, so a single-day range needs only one typed date. GetData treats equal start and
            // end dates as a single-day match.
            if (Index == 8)
            {
                if (!string.IsNullOrEmpty(Text1[7].Text) && string.IsNullOrEmpty(Text1[8].Text))
                {
                    Text1[8].Text = Text1[7].Text;
                }
            }

            // Frm_Txt_Gfc receives the change flag by reference together with the box that got
            // focus.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref this.Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData holds the modifier bits above the key code, with Shift at 0x10000, Control
            // at 0x20000 and Alt at 0x40000. Dividing by 0x10000 gives a 1/2/4 mask;
            // Ctrl+Shift+F7, for example, gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // While the security view is showing, every key except F7 is swallowed, so field
            // values cannot be edited then.
            if (this.IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
            }
            else
            {
                // The change flag is cleared before Frm_Key_Dwn, so only that helper decides
                // whether this key counts as a change.
                this.Changes = 0;

                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref this.Changes);

                // F7: Toggle field security status
                if ((ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor) && (eventArgs.KeyCode == Keys.F7))
                {
                    // Supervisors can toggle field security with F7, but only on the account box.
                    if (Array.IndexOf(Text1, eventSender) == 1)
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Prp(Text1[Array.IndexOf(Text1, eventSender)]);
                    }
                }
            }
        }
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // KeyAscii goes by reference to Frm_Txt_Lng, which may rewrite it. A result of 0 marks
            // the key as handled; otherwise the possibly changed character replaces the one that
            // was typed.
            int KeyAscii = eventArgs.KeyChar;
            int Index = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Index, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // If code should be skipped, ...
            if (this.LstFcs == -1)
            {
                // ... reset flag, and ...
                this.LstFcs = 0;
                // ... exit Sub.
                return;
            }

            // Validation runs only after a normal focus change, which means LstFcs is 0 rather
            // than -1 from hovering a lookup or shortcut button.
            if (this.LstFcs == 0)
            {
                // Frm_Txt_Lfc processes the box that lost focus; its return value is not used
                // here.
                int UpdatedDataField = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    // Comparing captions with the active form skips the account checks when focus
                    // left because another window was activated.
                    if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        // Only the account box triggers a lookup: an account that is not a cash
                        // account is rejected, and a valid one has its saved pospay settings
                        // loaded into the form.
                        if (Array.IndexOf(Text1, eventSender) == 1)
                        {
                            if (this.IsInvalidLedgerCashAccount())
                            {
                                return;
                            }
                            else
                            {
                                Dsp_Rcd();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true, after warning the user and clearing the account box, when the entered
        /// ledger account's acttyp is not 1. A false result lets Text1_Leave go on to Dsp_Rcd.
        /// </summary>
        private bool IsInvalidLedgerCashAccount()
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

                // A record number of 0 or less skips the lookup and is reported as valid.
                if (recordNumber > 0)
                {
                    int accountType = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", recordNumber.ToString(), "recnum"));

                    // Only acttyp 1 is accepted. This is the same filter that Btn_Wnd_Click
                    // applies to the account lookup window.
                    if (accountType != 1)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("The account you entered is not valid. The ledger account needs to be in the Cash account range.");
                        // The box is cleared and focus is put back on it, and true makes
                        // Text1_Leave return before loading any settings.
                        Text1[1].Text = string.Empty;
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion
        #region Check Check Box Array

        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Any click on an include option marks the form as changed.
            this.Changes = -1;
        }
        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // CheckStateChanged also fires when code sets Checked, as Dsp_Rcd does. That is why
            // loading paths reset Changes to 0 afterwards.
            this.Check1_Click(eventSender, eventArgs);
        }
        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Frm_Cmb_Gfc handles focus arriving on the check box.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(this.Check1[Array.IndexOf(this.Check1, eventSender)]);
        }
        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;
            // Only the key code is passed on; the modifier mask computed above is not used by this
            // call.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(this.Check1[Array.IndexOf(this.Check1, eventSender)], KeyCode);
        }
        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may clear KeyAscii to 0, which marks the key press as handled.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion

        /// <summary>
        /// Creates the file. The order of steps is security, validation (which loads the settings),
        /// data, duplicate check, formatting, file letter, save dialog and writing. One database
        /// transaction then flags the reported records, logs the file and stores the options; if
        /// that transaction fails, the written file is removed.
        /// </summary>
        private void cmd_Create_Click(object sender, EventArgs e)
        {
            // A true result from Sec_Msg for the current user and PmSave ends the click before any
            // query runs or any file is written.
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
            {
                return;
            }

            // IsValidEntry also loads positivePayRecord, which GetData reads, so this call must
            // come first.
            if (!this.IsValidEntry())
            {
                return;
            }
            
            List<decimal> voidedRecordsReported;
            List<decimal> issuedRecordsReported;
            SortedDictionary<int, string> fileHeaderRow;
            // GetData returns the formatted field values and fills the GL record numbers of voided
            // and issued checks, which the transaction below flags as reported. It also fills the
            // header text keyed by slot.
            List<FieldOrderValue> fieldValues = this.GetData(out voidedRecordsReported, out issuedRecordsReported, out fileHeaderRow);

            if (fieldValues.Count == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("There are no records matching the criteria for Positive Pay.", 64, "");
                return;
            }

            // Lines are grouped by numeric check number, so two transactions with the same number
            // would merge into one line; in that case the export stops.
            if (this.HasDuplicateCheckNumbers(fieldValues))
            {
                return;
            }

            List<string> outputData;
            // FileFormat 1 gives comma-delimited lines; any other value gives lines made of the
            // fields joined with no separator.
            if (this.positivePayRecord.FileFormat == 1)
            {
                outputData = this.GetCommaDelimitedData(fieldValues, fileHeaderRow);
            }
            else
            {
                outputData = this.GetFixedLengthData(fieldValues);
            }
            
            //Generate a positive pay file
            this.FlCrDt = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.DateUtilities.MBDate.CurDte()).ToString("yyMMdd");
            string FlCrDtLong = ZalriRix.DateUtilities.MBDate.CurDte();
            this.FlIdMod = "A";

            // The account's record number as text. It is part of the msctbl key POSITIVE PAY LOG
            // followed by this number.
            string GLNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString();

            string dtaDsc = string.Empty;
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string positivePayLog = ZalriRix.DataAccess.MiddleMan.GetField(connection, "msctbl", "dtalin", "POSITIVE PAY LOG " + GLNumber, "dtanme");
                // Only the first tab-separated part of the stored dtalin value is kept as the list
                // of earlier entries.
                string logEntries = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref positivePayLog, Convert.ToString("\t")).Trim();

                // Each stored entry ends with the CHR165 separator, and new entries are put in
                // front, so walking from the start visits entries newest first. An entry is the
                // text before the next separator, and the loop ends when no separator is left.
                for (string remainingEntries = logEntries; remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165) >= 0; remainingEntries = remainingEntries.Substring(remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165) + 1))
                {
                    dtaDsc = remainingEntries.Substring(0, Math.Min(remainingEntries.Length, remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165)));

                    // An entry whose first ten characters equal today's date text belongs to a
                    // file already made today, so the user is asked whether to make another one.
                    if (dtaDsc.Substring(0, Math.Min(dtaDsc.Length, 10)) == FlCrDtLong)
                    {
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("A positive pay file for GL account " + Text1[1].Text + " was already created for today." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to create another file for today?", 4, "") == MBMessageBox.mbYes)
                        {
                            break;
                        }
                    }
                }

                // A second pass over the same entries looks for the file letter that follows the
                // newest letter used for today's yyMMdd date.
                for (string remainingEntries = logEntries; remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165) >= 0; remainingEntries = remainingEntries.Substring(remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165) + 1))
                {
                    dtaDsc = remainingEntries.Substring(0, Math.Min(remainingEntries.Length, remainingEntries.IndexOf(ZalriRix.StringUtilities.MBString.CHR165)));

                    // Entries are built as shown further below: the date text, then the letter at
                    // index 10, then yyMMdd at indexes 11 to 16, then the HHmm time. Shorter
                    // entries are skipped.
                    if ((dtaDsc.Length >= 17))
                    {
                        if (dtaDsc.Substring(Math.Min(11, dtaDsc.Length - 1), Math.Min(6, dtaDsc.Length - 1)) == FlCrDt)
                        {
                            // 26=A-Z 10=0-9 these are the usable file id letters
                            int letterPosition = Convert.ToString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789").IndexOf(dtaDsc[10].ToString()) + 1;
                            // Example: an entry with letter C has IndexOf 2, so letterPosition is
                            // 3, and the next letter is the character at index 3, D. The last
                            // character, 9, has position 36 and falls back to A, as does a letter
                            // that is not in the list, whose position is 0.
                            if (Convert.ToDouble(letterPosition) > 0d && Convert.ToDouble(letterPosition) < 36)
                            {
                                this.FlIdMod = Convert.ToString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789")[(int)(Convert.ToDouble(letterPosition) + 1d) - 1].ToString();
                                break;
                            }
                            else
                            {
                                this.FlIdMod = "A";
                                break;
                            }
                        }
                    }
                }

                // this gives us a nice unique name: date + letter + company name + account number
                string companyName = ZalriRix.DataAccess.MiddleMan.GetField(connection, "cmpany", "cmpnme", string.Empty, "");
                // Suggested file name: the current date text, the letter, the account number and
                // the trimmed company name.
                dtaDsc = FlCrDtLong + " " + this.FlIdMod + " Positive Pay For GL Account " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString() + " " + companyName.Trim();
                // Each call is given one of the characters that Windows rejects in file names,
                // plus the apostrophe, before the text becomes the save dialog's suggested name.
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "\\");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "/");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, ":");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "*");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "?");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "\"");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "<");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, ">");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "|");
                dtaDsc = ZalriRix.StringUtilities.MBString.Str_Stp_Chr(dtaDsc, "'");

                // The dialog opens in the folder stored for this user's positive pay files. The
                // folder of the file the user chooses is saved back as that default.
                string savedIn = ZalriRix.BusinessLogic.UserFileSystemDefaults.GetUsersDefaultFolderForPositivePay(connection, GlobalConstants.CurUsr);
                string positivePayFileName = string.Empty;

                // Save pos pay file
                if (this.positivePayRecord.FileFormat == 1)
                {
                    // The extension and filter follow the same FileFormat test that chose the line
                    // layout above.
                    positivePayFileName = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.Csv", " Csv Files (*.Csv)|*.Csv", savedIn, "Select the destination file", dtaDsc);
                }
                else
                {
                    positivePayFileName = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.Txt", " Txt Files (*.Txt)|*.Txt", savedIn, "Select the destination file", dtaDsc);
                }

                // An empty name from the dialog ends the click with nothing written and nothing
                // recorded.
                if (positivePayFileName.Length > 0)
                {
                    ZalriRix.BusinessLogic.UserFileSystemDefaults.SaveUsersFolderForPositivePay(connection, GlobalConstants.CurUsr, System.IO.Path.GetDirectoryName(positivePayFileName));
                }
                else
                {
                    return;
                }

                this.FlCrDt = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.DateUtilities.MBDate.CurDte()).ToString("yyMMdd");
                DateTime now = DateTime.Now;
                // Hour and minute are each formatted as two digits; the result goes into the log
                // entry after the date.
                this.FlCrTm = now.Hour.ToString("0#") + now.Minute.ToString("0#");

                Cursor.Current = Cursors.WaitCursor;
                ZalriRix.MasterBuilder.IO.GenWriter fileWriter = null;
                try
                {
                    // If the writer cannot be created, the failure is logged, the cursor is reset
                    // and a standard message is shown, and no database changes are made.
                    fileWriter = new ZalriRix.MasterBuilder.IO.GenWriter(positivePayFileName);
                    fileWriter.SecureOnClose = false;
                }
                catch (System.Exception writerException)
                {
                    Sage.Diagnostics.Log.Exception(writerException);
                    Cursor.Current = Cursors.Default;
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(3, ref this.Rst, "1_11");
                    return;
                }

                // All lines are written before the database transaction, which is why a failed
                // transaction has to delete the file.
                foreach (string output in outputData)
                {
                    fileWriter.WriteLine(output);
                }

                bool success = false;
                try
                {
                    // Flags, log entry and saved options are committed together. success becomes
                    // true only after Commit, and the success branch below depends on it.
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        foreach (decimal glRecordNumber in voidedRecordsReported)
                        {
                            this.StatusBar1.Items[0].Text = "Updating GL record#" + glRecordNumber.ToString();
                            // DoEvents lets the status bar repaint while each record is updated.
                            System.Windows.Forms.Application.DoEvents();
                            // pospyv marks voided checks and pospyi marks issued checks as
                            // reported. GetData's reportedCondition leaves out records with either
                            // flag set unless a date range is used with Check1[4] checked.
                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "lgrtrn", "pospyv", "1", glRecordNumber.ToString(), "recnum", false);
                        }

                        foreach (decimal glRecordNumber in issuedRecordsReported)
                        {
                            this.StatusBar1.Items[0].Text = "Updating GL record#" + glRecordNumber.ToString();
                            System.Windows.Forms.Application.DoEvents();
                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "lgrtrn", "pospyi", "1", glRecordNumber.ToString(), "recnum", false);
                        }
                        
                        dtaDsc = "POSITIVE PAY LOG " + GLNumber;
                        // The key is padded to 150 characters and upper-cased before it is matched
                        // against dtanme.
                        dtaDsc = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(dtaDsc, 150, false);
                        // The new entry is the current date text, the letter, yyMMdd and HHmm with
                        // no separators between them, followed by CHR165 and then all older
                        // entries. For a second file made at 09:05, the tail of the entry reads B,
                        // then yyMMdd, then 0905.
                        string dtaLin = FlCrDtLong + this.FlIdMod + this.FlCrDt + this.FlCrTm + ZalriRix.StringUtilities.MBString.CHR165 + logEntries;
                        ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", dtaLin, dtaDsc.ToUpper(), "dtanme");

                        // filopt is 1 for the date-range option and 0 for the starting-date
                        // option; Dsp_Rcd reads it back through FileOption to choose the option
                        // button.
                        int filOpt = 0;
                        if (Option1[2].Checked)
                        {
                            filOpt = 1;
                        }
                        
                        List<ZalriRix.DataAccess.RecordDataInfo> rdi = new List<ZalriRix.DataAccess.RecordDataInfo>();
                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("filopt", filOpt.ToString()));

                        // Each include box is saved as 1 or 0 in its pospay column.
                        int apChk = 0;
                        int payChk = 0;
                        int othChk = 0;

                        if (Check1[0].Checked)
                        {
                            // Save ap checks switch
                            apChk = 1;
                        }

                        if (Check1[1].Checked)
                        {
                            // Save payroll checks switch
                            payChk = 1;
                        }

                        if (Check1[2].Checked)
                        {
                            // Save other checks switch
                            othChk = 1;
                        }

                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("apchck", apChk.ToString()));
                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("pyrchk", payChk.ToString()));
                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("othchk", othChk.ToString()));
                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("filopt", filOpt.ToString()));
                        // The starting date is saved as typed in the start-date box.
                        rdi.Add(new ZalriRix.DataAccess.RecordDataInfo("strdte", Text1[6].Text.ToString()));

                        Dictionary<string, string> condition = new Dictionary<string, string>();
                        condition.Add("recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString());
                        // The options are written to the pospay row whose recnum is the account's
                        // record number.
                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "pospay", rdi, condition, false);

                        transaction.Commit();
                        success = true;
                    } 
                }
                catch (NorveTor.SQL.Exceptions.SQLException innerException)
                {
                    // On a database error the message is shown and the file is removed, and
                    // success stays false.
                    Sage.Diagnostics.Log.Exception(innerException);
                    Cursor.Current = Cursors.Default;
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(innerException.Message);
                    
                    //Delete the file that was just created since its creation could not be recorded in the database.
                    try
                    {
                        // A failed delete is only logged, so the file may remain on disk.
                        System.IO.File.Delete(positivePayFileName);
                    }
                    catch (Exception fileDeleteException)
                    {
                        Sage.Diagnostics.Log.Exception(fileDeleteException);
                    }
                }

                // Inform user and display pos pay file (optional)
                try
                {
                    // Only a committed transaction leads to the completion message and the offer
                    // to open the file.
                    if (success)
                    {
                        this.StatusBar1.Items[0].Text = "Positive Pay File Process Complete!";
                        System.Windows.Forms.Application.DoEvents();
                        Cursor.Current = Cursors.Default;
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Positive pay file processing is complete.", 64, "");
                        this.StatusBar1.Items[0].Text = "";
                        System.Windows.Forms.Application.DoEvents();
                        fileWriter.Dispose();
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to display the positive pay file?", 4) == MBMessageBox.mbYes)
                        {
                            try
                            {
                                // WaitForExit blocks this form until Notepad is closed.
                                Process.Start("NOTEPAD.EXE", positivePayFileName).WaitForExit();
                            }
                            catch (Exception processException)
                            {
                                Sage.Diagnostics.Log.Exception(processException);
                                string message = processException.Message;
                                // The inner exception's message, when present, is appended so the
                                // user sees both messages.
                                if (processException.InnerException != null && !string.IsNullOrEmpty(processException.InnerException.Message))
                                {
                                    message += " " + processException.InnerException.Message;
                                }

                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to open the positive pay file due to the following error: " + message);
                            }
                        }
                    }
                    else
                    {
                        // After a failed transaction only the cursor is reset; the SQL error
                        // message has already been shown.
                        Cursor.Current = Cursors.Default;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch (System.Exception exception)
                {
                    Sage.Diagnostics.Log.Exception(exception);
                    return;
                }
                finally
                {
                    // The writer is disposed on every path that created it, including after an
                    // exception.
                    if (fileWriter != null)
                    {
                        fileWriter.Dispose();
                    }

                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Returns true, after listing the offending ledger records in a scrollable message, when
        /// two values share both a numeric check number and a slot. Each transaction adds one value
        /// per configured slot, so any repeated check number across transactions shows up here.
        /// </summary>
        private bool HasDuplicateCheckNumbers(List<FieldOrderValue> fieldOrderValues)
        {
            //ensure we don't have a situation where more than 1 check has the same number.
            var duplicateChecks = fieldOrderValues.GroupBy(i => new { i.NumericCheckNumber, i.Order }).Where(g => g.Count() > 1).Select(g => g.Key);
            // Example: if records 50 and 73 both use check 1001 and three slots are configured,
            // there are three duplicate groups, each containing both records.
            if (duplicateChecks.Count() > 0)
            {
                System.Text.StringBuilder messageBuilder = new System.Text.StringBuilder();
                string chequeWord = "check";
                if (this.isCanada)
                {
                    chequeWord = "cheque";
                }

                messageBuilder.Append("Unable to continue. The results include the following duplicate " + chequeWord + " numbers:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

                // Keyed by GL record number, so each offending record is listed once even though
                // it shows up in every duplicate slot group.
                Dictionary<decimal, decimal> invalidRecords = new Dictionary<decimal, decimal>();
                foreach (var row in duplicateChecks)
                {
                    var recordsMessedOrder = fieldOrderValues.Where(b => b.NumericCheckNumber == row.NumericCheckNumber && b.Order == row.Order).Select(b => new { CheckNumber = b.NumericCheckNumber, GLRecordNumber = b.GLRecordNumber });
                    foreach (var record in recordsMessedOrder)
                    {
                        if (!invalidRecords.ContainsKey(record.GLRecordNumber))
                        {
                            invalidRecords.Add(record.GLRecordNumber, record.CheckNumber);
                        }
                    }
                }

                // append all rows after to avoid duplicates in dictionary
                foreach (var tahini in invalidRecords)
                {
                    // Each line shows the check number followed by the ledger record number.
                    messageBuilder.Append(tahini.Value.ToString() + "    Ledger Record " + tahini.Key.ToString() + GlobalConstants.CrtLnf);
                }

                messageBuilder.Append(GlobalConstants.CrtLnf);
                string dtaDsc = "Verify the original " + chequeWord + " numbers and then correct the misnumbered " + chequeWord + " transaction in the 1 - 3 Journal Transactions window, as necessary.";
                messageBuilder.Append(dtaDsc);

                // The scrollable message box handles long lists and is disposed once the user
                // closes it.
                using (ZalriRix.Messaging.ScrollableMessage scrollableMessage = new Messaging.ScrollableMessage(
                    ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    scrollableMessage.Show(messageBuilder.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Exclamation, Messaging.ScrollableMessage.MsgBoxButtons.OKOnly);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Passes the current account to the settings form when the record number is positive, and
        /// shows that form. Afterwards it re-reads filfmt so that the Excel button follows any
        /// change to the file format.
        /// </summary>
        private void cmd_GoToSettings_Click(object sender, EventArgs e)
        {
            decimal recordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

            if (recordNumber > 0)
            {
                PositivePaySettings.DefInstance.GLRecNum = recordNumber;
                PositivePaySettings.DefInstance.GLNumberName = Text1[1].Text;
            }
            
            // Frm_Shw_Frm is called with mode 1 for the shared settings form.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(PositivePaySettings.DefInstance, 1);

            if (recordNumber > 0)
            {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The Excel button is enabled only for file format 1, the same value that
                    // selects comma-delimited output.
                    int fileFormat = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "pospay", "filfmt", recordNumber.ToString(), "recnum"));
                    this.cmd_GoToExcel.Enabled = fileFormat == 1;
                }
            }
        }

        /// <summary>
        /// Loads the pospay record of the entered account into the form's bound controls through
        /// Dbs_Dsp_Rcd, then applies payroll rights and acts on the returned code. For -1 it loads
        /// the settings and chooses the option button; for 0 it clears the date boxes and include
        /// boxes.
        /// </summary>
        private void Dsp_Rcd()
        {
            decimal fileSize;
            fileSize = 0;
            string description = string.Empty;
            int lineCount = 0;
            string previousField = string.Empty;
            int currentCursorFocus = 0;

            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
                if (RecordNumber > 0)
                {
                    // Dbs_Dsp_Rcd receives the change flag and the form by reference and returns a
                    // code that the branches below test.
                    decimal myRecord = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(conn, ref fileSize, ref description, ref this.Changes, lineCount, "pospay", RecordNumber, this, previousField, ref currentCursorFocus);
                    // The hidden box in slot 0 is given the record number and disabled.
                    Text1[0].Text = RecordNumber.ToString();
                    Text1[0].Enabled = false;

                    //There should be no changes if the user does not have payroll administration rights. If payroll administration rights exist, disable/uncheck
                    //the include payroll checks textbox.
                    if (ZalriRix.DataAccess.PayrollSecurity.PayrollAdminExists && !ZalriRix.DataAccess.PayrollSecurity.UserHasPayrollAdminRights)
                    {
                        this.Check1[1].Checked = false;
                        this.Check1[1].Enabled = false;
                        // The forced uncheck raises CheckStateChanged, which sets Changes to -1;
                        // resetting the flag keeps this from counting as an edit.
                        this.Changes = 0;
                    }

                    //Record does not exist - add a new record
                    if (myRecord == -1)
                    {
                        // For -1, the settings are read into positivePayRecord, and the Excel
                        // button and date option are taken from them.
                        this.positivePayRecord = GetPositivePayRecord();

                        this.cmd_GoToExcel.Enabled = this.positivePayRecord.FileFormat == 1; // Excel file format

                        // FileOption 0 selects starting-date mode and any other value selects
                        // date-range mode, matching the filopt values that cmd_Create_Click saves.
                        if (this.positivePayRecord.FileOption == 0)
                        {
                            Option1[1].Checked = true;
                        }
                        else
                        {
                            Option1[2].Checked = true;
                        }

                        this.Changes = 0;
                    }
                    //Invalid account type - clear screen
                    //account_type = 0
                    else if (myRecord == 0)
                    {
                        // For 0, slots 6 to 8 and include boxes 0 to 2 are cleared, Check1[4] is
                        // unchecked and starting-date mode is selected. Slot 3 is null and is
                        // skipped.
                        int index;
                        for (index = 6; index < 9; index++)
                        {
                            Text1[index].Text = string.Empty;
                        }

                        for (index = 0; index < 3; index++)
                        {
                            Check1[index].Checked = false;
                        }

                        this.Check1[4].Checked = false;

                        Option1[1].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the header text per slot and one FieldOrderValue per configured slot for each
        /// qualifying transaction. It does this by summing the transaction's ledger lines and then
        /// formatting every field according to positivePayRecord. GL record numbers of the
        /// transactions are split into voided and issued lists for cmd_Create_Click.
        /// </summary>
        private List<FieldOrderValue> GetData(out List<decimal> voidedRecordsReported, out List<decimal> issuedRecordsReported, out SortedDictionary<int, string> headerRow)
        {
            List<FieldOrderValue> outputValues = new List<FieldOrderValue>();
            voidedRecordsReported = new List<decimal>();
            issuedRecordsReported = new List<decimal>();
            headerRow = new SortedDictionary<int, string>();

            string checkText = "Check";
            if (this.isCanada)
            {
                checkText = "Cheque";
            }
            
            //Setup header row.
            for (int i = 0; i < 9; i++)
            {
                // FieldOrders maps each of the nine output slots to a field kind, and 0 leaves the
                // slot empty. Headers are keyed by slot in a SortedDictionary, so the header line
                // follows slot order.
                int fieldOrder = this.positivePayRecord.FieldOrders[i];
                if (fieldOrder > 0)
                {
                    // Kinds 1 to 8 are bank account, routing, check number, amount, date, payee 1
                    // or combined payee, payee 2 and type indicator. Kinds 9 and 10 are both
                    // labelled Filler.
                    switch (fieldOrder)
                    {
                        case 1:
                            headerRow.Add(i, "Bank Account#");
                            break;
                        case 2:
                            headerRow.Add(i, "Routing#");
                            break;
                        case 3:
                            headerRow.Add(i, checkText + "#");
                            break;
                        case 4:
                            headerRow.Add(i, "Amount");
                            break;
                        case 5:
                            headerRow.Add(i, checkText + " Date");
                            break;
                        case 6:
                            // checks layout setting set to Combined or Single name
                            if (this.positivePayRecord.CombinePayee)
                            {
                                headerRow.Add(i, "Payee");
                            }
                            else
                            {
                                headerRow.Add(i, "Payee 1");
                            }
                            break;
                        case 7:
                            headerRow.Add(i, "Payee 2");
                            break;
                        case 8:
                            headerRow.Add(i, checkText + " Type Indicator");
                            break;
                        case 9:
                        case 10:
                            headerRow.Add(i, "Filler");
                            break;

                        default:
                            break;
                    }
                }
            }

            // The seven selected columns come back as fields[1] to fields[7] in this order, which
            // is how the loop below reads them.
            string selectFields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.crdamt,lgrtrn.payee1,lgrtrn.payee2,lgrtrn.status";

            // transaction sources of the selected check types
            string sourceCondition = "(";
            string orText = string.Empty;
            // Source numbers per include box are 14 for AP; 16 and 17 for payroll; and 1, 20 and
            // 28 for other checks. With AP and other checked, the condition reads (lgrtrn.srcnum =
            // 14 Or lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 20 Or lgrtrn.srcnum = 28).
            if (Check1[0].Checked)
            {
                sourceCondition += "lgrtrn.srcnum = 14";
                orText = " Or ";
            }

            if (Check1[1].Checked)
            {
                sourceCondition = sourceCondition + orText + "lgrtrn.srcnum = 16 Or lgrtrn.srcnum = 17";
                orText = " Or ";
            }

            if (Check1[2].Checked)
            {
                sourceCondition = sourceCondition + orText + "lgrtrn.srcnum = 1 Or lgrtrn.srcnum = 20  Or lgrtrn.srcnum = 28";
                orText = " Or ";
            }

            sourceCondition += ")";

            string statusCondition = string.Empty;
            // Status 3 is what the loop below reports as voided, so voided checks are included
            // only when the settings ask for them.
            if (this.positivePayRecord.IncludeVoidedChecks)
            {
                statusCondition = "lgrtrn.status <= 3";
            }
            else
            {
                statusCondition = "lgrtrn.status < 3";
            }

            string dateCondition = string.Empty;
            string reportedCondition = string.Empty;
            // Starting-date mode always leaves out records already flagged as reported. Date-range
            // mode leaves them out unless Check1[4] is checked.
            if (Option1[1].Checked)
            {
                dateCondition = "lgrtrn.trndte >= #" + Text1[6].Text + "#";
                reportedCondition = " And (lgrtrn.pospyi = 0 And lgrtrn.pospyv = 0)";
            }
            else
            {
                // A blank end date, or one equal to the start, matches a single day; otherwise
                // Between covers both ends of the range.
                if (string.IsNullOrEmpty(Text1[8].Text) || Text1[7].Text == Text1[8].Text)
                {
                    dateCondition = "lgrtrn.trndte = #" + Text1[7].Text + "#";
                }
                else
                {
                    dateCondition = "lgrtrn.trndte Between #" + Text1[7].Text + "# And #" + Text1[8].Text + "#";
                }

                if (!Check1[4].Checked)
                {
                    reportedCondition = " And (lgrtrn.pospyi = 0 And lgrtrn.pospyv = 0)";
                }
            }

            // Records with an empty first payee are left out unless the settings allow a blank
            // payee.
            string payeeCondition = " And LEN(lgrtrn.payee1) > 0";
            if (this.positivePayRecord.AllowBlankPayee)
            {
                payeeCondition = string.Empty;
            }

            // With payroll checks included, payrec is joined on lgrrec so that payroll records can
            // be filtered further below.
            string query = "Select " + selectFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum";
            if (Check1[1].Checked)
            {
                query = "Select " + selectFields + " from lgtnln,lgrtrn,payrec,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum, lgrtrn inner join payrec on lgrtrn.lgrrec = payrec.lgrrec";
            }

            // Restricts the query to ledger lines posted to the entered account and to the
            // selected sources, and the next line requires a non-empty transaction number.
            query = query + " where lgtnln.lgract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString() + " And " + sourceCondition;
            query = query + " And " + statusCondition + " And " + dateCondition + reportedCondition + payeeCondition + " And LEN(lgrtrn.trnnum) > 0";
            // Payroll records whose payrec ddpbch or dirdep is nonzero are left out.
            if (Check1[1].Checked)
            {
                query += " And payrec.ddpbch = 0 And payrec.dirdep = 0";
            }

            // Sorting by record number keeps all lines of a transaction next to each other, which
            // the summing loop below depends on.
            query += " Order By lgrtrn.recnum";

            ZalriRix.DataAccess.RowData rowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, query);
            List<string> rows = rowData.GetFieldData();
            string[] fields = new string[8];
            // Padding and truncation apply only to FileFormat 2; other formats keep each value as
            // it is.
            bool isFixedLength = this.positivePayRecord.FileFormat == 2;
            int rowIndex = 0;

            // rowIndex is advanced inside the body: by the summing loop for accepted transactions,
            // or by one for skipped rows.
            while (rowIndex < rows.Count)
            {
                fields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rows[rowIndex]);
                string checkNumber = fields[2];
                // Rows whose check number fails the Str_Not_Ins test against the digits are
                // skipped one row at a time.
                if (!ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, checkNumber, "0123456789"))
                {
                    decimal numericCheckNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(checkNumber);
                    int status = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[7]);
                    string typeIndicator = string.Empty;
                    decimal glRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[1]);
                    // Status 3 records are listed as voided and get the void indicator; every
                    // other status is listed as issued and gets the issue indicator.
                    if (status == 3)
                    {
                        voidedRecordsReported.Add(glRecordNumber);
                        typeIndicator = this.positivePayRecord.VoidIndicator;
                    }
                    else
                    {
                        issuedRecordsReported.Add(glRecordNumber);
                        typeIndicator = this.positivePayRecord.IssueIndicator;
                    }

                    decimal amount = 0;
                    // Check number, date and payees are captured before the summing loop, because
                    // that loop overwrites fields with the next row.
                    string checkDate = fields[3];
                    string payee1 = fields[5];
                    string payee2 = fields[6];
                    decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[1]);
                    decimal transactionRecordNumber = currentRecordNumber;

                    // add up the ledger lines of the transaction
                    while (currentRecordNumber == transactionRecordNumber)
                    {
                        // The credit amounts of consecutive rows with the same record number are
                        // added up. Lines of 100.00 and 25.50, for example, give 125.50. The loop
                        // stops at the next record, whose fields stay loaded for the outer loop,
                        // or at the end of the list, where -1 ends it.
                        amount += ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[4]);
                        rowIndex++;
                        if (rowIndex == rows.Count)
                        {
                            currentRecordNumber = -1;
                        }
                        else
                        {
                            fields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rows[rowIndex]);
                            currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(fields[1]);
                        }
                    }

                    // One value is added per configured slot, tagged with its slot, check number
                    // and GL record. The formatters sort and group by the slot and check number.
                    for (int fieldIndex = 0; fieldIndex < 9; fieldIndex++)
                    {
                        int fieldOrder = this.positivePayRecord.FieldOrders[fieldIndex];
                        int fieldLength = this.positivePayRecord.FieldLengths[fieldIndex];
                        if (fieldOrder > 0)
                        {
                            switch (fieldOrder)
                            {
                                case 1:
                                    // Bank account number
                                    string bankAccountNumber = this.positivePayRecord.BankAccountNumber;
                                    if (this.isCanada)
                                    {
                                        bankAccountNumber = this.positivePayRecord.CanadaBankAccountNumber;
                                    }

                                    // In fixed-length files a longer bank account number is cut to
                                    // the field length, and a shorter one is padded with 0 through
                                    // Str_Pad_Str.
                                    if (isFixedLength)
                                    {
                                        if (bankAccountNumber.Length > fieldLength)
                                        {
                                            bankAccountNumber = bankAccountNumber.Substring(0, fieldLength);
                                        }
                                        else
                                        {
                                            bankAccountNumber = ZalriRix.StringUtilities.MBString.Str_Pad_Str(bankAccountNumber, "0", fieldLength);
                                        }
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = bankAccountNumber, GLRecordNumber = glRecordNumber });
                                    break;
                                case 2:
                                    // Routing number
                                    string routingNumber = this.positivePayRecord.RoutingNumber;
                                    if (this.isCanada)
                                    {
                                        routingNumber = this.positivePayRecord.CanadaRoutingNumber;
                                    }

                                    // The routing number is written as stored, with no padding or
                                    // truncation in either format.
                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = routingNumber, GLRecordNumber = glRecordNumber });
                                    break;
                                case 3:
                                    // Check number
                                    if (isFixedLength)
                                    {
                                        // The check number is cut or zero-padded to the field
                                        // length in fixed-length files. NumericCheckNumber keeps
                                        // the unpadded numeric value for grouping.
                                        if (checkNumber.Length > fieldLength)
                                        {
                                            checkNumber = checkNumber.Substring(0, fieldLength);
                                        }
                                        else
                                        {
                                            checkNumber = ZalriRix.StringUtilities.MBString.Str_Pad_Str(checkNumber, "0", fieldLength);
                                        }
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = checkNumber, IsCheckNumber = true, GLRecordNumber = glRecordNumber });
                                    break;
                                case 4:
                                    // Check amount
                                    string amountText = amount.ToString("########.00");
                                    // Example: 1234.5 formats as 1234.50. With
                                    // FormatAmountWithoutDecimal it becomes 123450, the text
                                    // before the point plus the last two characters, and it is
                                    // then zero-padded to the field length.
                                    if (isFixedLength)
                                    {
                                        if (this.positivePayRecord.FormatAmountWithoutDecimal)
                                        {
                                            amountText = amountText.Substring(0, amountText.IndexOf(".")) + amountText.Substring(amountText.Length - Math.Min(amountText.Length, 2));
                                        }

                                        amountText = ZalriRix.StringUtilities.MBString.Str_Pad_Str(amountText, "0", fieldLength);
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = amountText, IsAmount = true, GLRecordNumber = glRecordNumber });
                                    break;
                                case 5:
                                    // Check date
                                    string dateFormat = this.positivePayRecord.DateFormat.Replace("mm", "MM");
                                    // In .NET format strings mm means minutes, so a stored mm is
                                    // switched to MM for the month; mm/dd/yyyy becomes MM/dd/yyyy.
                                    string formattedDate = ZalriRix.DateUtilities.MBDate.Parse(checkDate).ToString(dateFormat);
                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = formattedDate, GLRecordNumber = glRecordNumber });
                                    break;
                                case 6:
                                    // checks layout setting set to Combined or Single name
                                    if (this.positivePayRecord.CombinePayee && payee2.Length > 0)
                                    {
                                        // With CombinePayee set and a second payee present, the
                                        // value becomes the first payee, the word And and the
                                        // second payee. The kind 7 slot still carries the second
                                        // payee on its own.
                                        payee1 = payee1 + " And " + payee2;
                                    }

                                    if (isFixedLength)
                                    {
                                        if (payee1.Length > fieldLength)
                                        {
                                            payee1 = payee1.Substring(0, fieldLength);
                                        }
                                        else
                                        {
                                            // Payee text is cut to the field length, or padded to
                                            // it through Str_Pad_Wrd, in fixed-length files.
                                            payee1 = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(payee1, fieldLength, true);
                                        }
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = payee1, GLRecordNumber = glRecordNumber });
                                    break;
                                case 7:
                                    // Secondary payee name
                                    if (isFixedLength)
                                    {
                                        if (payee2.Length > fieldLength)
                                        {
                                            payee2 = payee2.Substring(0, fieldLength);
                                        }
                                        else
                                        {
                                            payee2 = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(payee2, fieldLength, true);
                                        }
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = payee2, GLRecordNumber = glRecordNumber });
                                    break;
                                case 8:
                                    // Check type indicator
                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = typeIndicator, GLRecordNumber = glRecordNumber });
                                    break;
                                case 9:
                                case 10:
                                    // filler
                                    string filler = string.Empty;
                                    // Kind 9 fills the slot with spaces and kind 10 with zeros,
                                    // each as long as the slot's field length, in every file
                                    // format.
                                    if (fieldOrder == 9)
                                    {
                                        filler = new string(' ', fieldLength);
                                    }
                                    else
                                    {
                                        filler = new string('0', fieldLength);
                                    }

                                    outputValues.Add(new FieldOrderValue() { Order = fieldIndex, NumericCheckNumber = numericCheckNumber, FieldValue = filler, GLRecordNumber = glRecordNumber });
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // A skipped row is passed over alone, so the other lines of the same
                    // transaction are tested and skipped one by one.
                    rowIndex++;
                }
            }

            return outputValues;
        }
        
        /// <summary>
        /// Returns the optional header line and then one line per check number, in ascending
        /// numeric order, with that check's values in slot order and separated by commas.
        /// </summary>
        private List<string> GetCommaDelimitedData(List<FieldOrderValue> fieldOrderValues, SortedDictionary<int, string> fileHeaderRow)
        {
            List<string> outputData = new List<string>();
            string separator = string.Empty;
            string result = string.Empty;

            if (this.positivePayRecord.IncludeHeader)
            {
                //These are the first row headers.
                foreach (var fileHeaderColumn in fileHeaderRow)
                {
                    // The separator starts empty, so the first header has no leading comma.
                    result += separator + fileHeaderColumn.Value;
                    separator = ",";
                }

                outputData.Add(result);
            }

            // might not be a good idea if the data is large
            List<FieldOrderValue> sortedFieldOrderValues = fieldOrderValues.OrderBy(x => x.NumericCheckNumber).ThenBy(x => x.Order).ToList();
            // Sorting by check number and then slot before grouping puts each check's values
            // together in column order.
            var groupedValues = sortedFieldOrderValues.GroupBy(r => r.NumericCheckNumber);
            foreach (var row in groupedValues)
            {
                string rowSeparator = string.Empty;
                result = string.Empty;
                foreach (var m in row)
                {
                    string temp = m.FieldValue;
                    // A value that contains a comma is wrapped in double quotes so that it stays
                    // in one column.
                    if (temp.Contains(","))
                    {
                        // add quotes around a field if it contains a comma
                        temp = "\"" + temp + "\"";
                    }
                    result = result + rowSeparator + temp;
                    rowSeparator = ",";
                }

                outputData.Add(result);
            }

            return outputData;
        }
        
        /// <summary>
        /// Returns one line per check number with its values concatenated in slot order. Column
        /// widths come entirely from the padding done in GetData, and no header line is written.
        /// </summary>
        private List<string> GetFixedLengthData(List<FieldOrderValue> fieldOrderValues)
        {
            List<string> outputData = new List<string>();
            string result = string.Empty;

            // might not be a good idea if the data is large
            List<FieldOrderValue> sortedFieldOrderValues = fieldOrderValues.OrderBy(x => x.NumericCheckNumber).ThenBy(x => x.Order).ToList();
            var groupedValues = sortedFieldOrderValues.GroupBy(r => r.NumericCheckNumber);
            foreach (var row in groupedValues)
            {
                result = string.Empty;
                foreach (var m in row)
                {
                    string temp = m.FieldValue;
                    result += temp;
                }

                outputData.Add(result);
            }

            return outputData;
        }

        /// <summary>
        /// Returns false, after telling the user and moving focus where needed, when the form fails
        /// Frm_Vfy_Txt, has no pospay settings, lacks the date its mode requires or has no check
        /// type selected. On success positivePayRecord holds the account's settings.
        /// </summary>
        private bool IsValidEntry()
        {
            // Frm_Vfy_Txt checks the form with the account box disabled; the box is re-enabled on
            // both outcomes, and a result of 0 stops the export.
            Text1[1].Enabled = false;

            if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this) == 0)
            {
                Text1[1].Enabled = true;
                return false;
            }

            Text1[1].Enabled = true;

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Without a pospay row for the account the user may open the settings form. The
                // export continues only if the row exists once that form returns.
                if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "pospay", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString(), "recnum"))
                {
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. You need to define file settings for this account..\n\nDo you want to define the settings now?", 4) == MBMessageBox.mbYes)
                    {
                        cmd_GoToSettings.PerformClick();
                        if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "pospay", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString(), "recnum"))
                        {
                            this.positivePayRecord = GetPositivePayRecord();
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    this.positivePayRecord = GetPositivePayRecord();
                }
            }

            string checkWord = "check";
            string checksWord = "checks";
            if (this.isCanada)
            {
                checkWord = "cheque";
                checksWord = "cheques";
            }

            // Starting-date mode needs the start date, and date-range mode needs at least the
            // first date of the range.
            if (Option1[1].Checked)
            {
                if (string.IsNullOrEmpty(Text1[6].Text))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. You need to enter a starting " + checkWord + " date.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(Text1[7].Text))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. You need to enter a " + checkWord + " date.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[7]);
                    return false;
                }
            }

            // At least one source must be selected; otherwise GetData would build an empty source
            // condition.
            if (!Check1[0].Checked && !Check1[1].Checked && !Check1[2].Checked)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. You must include accounts payable, payroll or other " + checksWord + ".");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Check1[0]);
                return false;
            }
            
            return true;
        }

        private void Mnu_Topics_Click(object sender, EventArgs e)
        {
            // Help opens at the form's HelpContextID, which is 4596 in the designer.
            using (ZalriRix.HelpViewer.HelpManager helpViewer = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpViewer.ShowHelp(this.HelpContextID);
            }
        }

        private void Frm1_11_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt from the designed caption to fit the window width, font and
            // caption buttons; then focus goes to the account box.
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(this.Text1[1]);
        }

        /// <summary>
        /// Btn_Wnd holds only slot 0 until Frm_Frm_Lod adds a box's lookup or calendar button,
        /// which it does only where the box's field definition asks for one, leaving the slots
        /// between empty; a box without its button is left as it is.
        /// </summary>
        private void EnableWndButton(int index, bool enabled)
        {
            if (index < this.Btn_Wnd.Length && this.Btn_Wnd[index] != null)
            {
                this.Btn_Wnd[index].Enabled = enabled;
            }
        }

        /// <summary>
        /// Switches between starting-date mode (slot 1) and date-range mode (slot 2) by enabling,
        /// coloring and clearing the matching boxes and their lookup buttons.
        /// </summary>
        private void Option1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.isInitializingComponent)
            {
                return;
            }

            // Changing the selection raises the event on both buttons, and only the newly checked
            // one acts.
            if (((RadioButton)eventSender).Checked)
            {
                int Index = Array.IndexOf(Option1, eventSender);
                switch (Index)
                {
                    // Starting-date mode clears and disables the range boxes and unchecks
                    // Check1[4], so the setting to include already reported checks cannot carry
                    // over.
                    case 1:
                        Text1[7].Text = "";
                        Text1[7].BackColor = Text1[7].FindForm().BackColor;
                        Text1[7].Enabled = false;
                        Text1[8].Text = "";
                        Text1[8].BackColor = Text1[8].FindForm().BackColor;
                        Text1[8].Enabled = false;
                        EnableWndButton(7, false);
                        EnableWndButton(8, false);
                        Text1[6].Enabled = true;
                        Text1[6].BackColor = System.Drawing.SystemColors.Window;
                        EnableWndButton(6, true);
                        Check1[4].Checked = false;
                        Check1[4].Enabled = false;
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
                        break;
                    // Date-range mode enables both range boxes and Check1[4], and disables the
                    // start-date box without clearing it.
                    case 2:
                        Text1[7].Enabled = true;
                        Text1[7].BackColor = System.Drawing.SystemColors.Window;
                        Text1[8].Enabled = true;
                        Text1[8].BackColor = System.Drawing.SystemColors.Window;
                        EnableWndButton(7, true);
                        EnableWndButton(8, true);
                        EnableWndButton(6, false);
                        Text1[6].BackColor = Text1[6].FindForm().BackColor;
                        Text1[6].Enabled = false;
                        Check1[4].Enabled = true;
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[7]);
                        break;
                }
            }
        }

        private void Option1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Frm_Cmb_Prs may clear KeyAscii to 0, which marks the key press as handled.
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
                eventArgs.Handled = true;

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void btnClose_Click(object sender, EventArgs eventArgs)
        {
            // Closes the form through the same path as the Exit menu item.
            this.Mnu_Exit_Click(this.Mnu_File, eventArgs);
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The lookup for slot 1, the account box, shows only acttyp 1 accounts. Every other
            // lookup clears the shared WndSql, so an earlier filter does not carry over.
            if (Array.IndexOf(this.Btn_Wnd, eventSender) == 1)
            {
                GlobalConstants.WndSql = "lgract.acttyp = 1";
            }
            else
            {
                GlobalConstants.WndSql = "";
            }
            // A button's slot in Btn_Wnd is the slot of the Text1 box it fills.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)],ref this.Changes);
        }
        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Hovering a button marks the next Leave of a text box to be skipped, since clicking
            // the button takes focus away from that box.
            this.LstFcs = -1;
        }
        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = 0;
        }
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A button's slot in Btn_Sht is the slot of the Text1 box it works on.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref this.Changes);
        }
        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = -1;
        }
        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = 0;
        }

        /// <summary>
        /// Runs the same validation, data and duplicate checks as cmd_Create_Click, then fills a
        /// new Excel workbook with one row per check number instead of writing a file. It does not
        /// check save permission, flag records or write a log entry.
        /// </summary>
        private void cmd_GoToExcel_Click(object sender, EventArgs e)
        {
            if (!this.IsValidEntry())
            {
                return;
            }

            List<decimal> voidedRecordsReported;
            List<decimal> issuedRecordsReported;
            SortedDictionary<int, string> fileHeaderRow;
            List<FieldOrderValue> fieldValues = this.GetData(out voidedRecordsReported, out issuedRecordsReported, out fileHeaderRow);

            if (fieldValues.Count == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records match the positive pay file criteria.", 64, "");
                return;
            }

            if (this.HasDuplicateCheckNumbers(fieldValues))
            {
                return;
            }

            Microsoft.Office.Interop.Excel.Application excelApplication = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The sheet is filled through COM interop, and Excel stays open for the user after
                // the method returns.
                excelApplication = new Microsoft.Office.Interop.Excel.Application();
                object missingValueObject = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Excel.Workbook workbook = excelApplication.Workbooks.Add(missingValueObject);
                Microsoft.Office.Interop.Excel.Worksheet sheet1 = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets.get_Item(1);

                foreach (var hdr in fileHeaderRow)
                {
                    // Headers go in row 1, in column slot + 1.
                    sheet1.Cells[1, hdr.Key + 1] = hdr.Value;
                    var item = fieldValues.Find(x => x.IsAmount || (x.IsCheckNumber && x.Order == hdr.Key));
                    if (item != null)
                    {
                        Microsoft.Office.Interop.Excel.Range formatRange = (Microsoft.Office.Interop.Excel.Range)sheet1.Cells[1, hdr.Key + 1];
                        formatRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                    }
                }

                //might not be a good idea if the positive pay file is large.
                List<FieldOrderValue> sortedFieldOrderValues = fieldValues.OrderBy(x => x.NumericCheckNumber).ThenBy(x => x.Order).ToList();
                // After sorting by check number and then slot, each group becomes one sheet row,
                // starting at row 2 below the headers.
                var groupedValues = sortedFieldOrderValues.GroupBy(r => r.NumericCheckNumber);
                int rowNum = 0;
                foreach (var row in groupedValues)
                {
                    rowNum++;
                    foreach (var field in row)
                    {
                        // The cell is placed by row and slot. The values of the third check number
                        // go in row 4, and a value in slot 0 lands in column 1.
                        Microsoft.Office.Interop.Excel.Range formatRange = (Microsoft.Office.Interop.Excel.Range)sheet1.Cells[rowNum + 1, field.Order + 1];
                        if (field.IsAmount)
                        {
                            formatRange.NumberFormat = "########.00";
                            sheet1.Cells[rowNum + 1, field.Order + 1] = string.Format("{0:########.00}", field.FieldValue);
                        }
                        else if (field.IsCheckNumber)
                        {
                            formatRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                            sheet1.Cells[rowNum + 1, field.Order + 1] = field.FieldValue;
                        }
                        else
                        {
                            // Other values get a text number format so that account and routing
                            // numbers are shown as typed.
                            formatRange.NumberFormat = "_(@_)";
                            sheet1.Cells[rowNum + 1, field.Order + 1] = field.FieldValue;
                        }
                    }
                }

                sheet1.Columns.AutoFit();
                Microsoft.Office.Interop.Excel.Worksheet worksheet1 = (Microsoft.Office.Interop.Excel.Worksheet)excelApplication.Sheets["Sheet1"];
                worksheet1.Select(Type.Missing);
                // The workbook is shown and Excel's window is brought to the front.
                excelApplication.Visible = true;

                ZalriRix.MasterBuilder.Reporting.ExcelOutput.SetForegroundWindow((IntPtr)excelApplication.Hwnd);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);

                string message = "This positive pay output could not export to Excel due to the following error: " + ex.Message;
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // The COM reference to Excel is released whether or not the export succeeded;
                // Excel itself stays open.
                if (excelApplication != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApplication);
                }

                excelApplication = null;
                // Two collections around WaitForPendingFinalizers let the runtime finalize the COM
                // wrappers still held for the workbook, sheet and ranges.
                GC.GetTotalMemory(false);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.GetTotalMemory(true);
            }
        }

        /// <summary>
        /// Reads the account's pospay row and returns it as a PositivePay object. If no row comes
        /// back, the object is returned as newly constructed.
        /// </summary>
        private SMB.BusinessObjects.GL.PositivePay GetPositivePayRecord()
        {
            ZalriRix.BusinessObjects.GL.PositivePay positivePayInfo = new ZalriRix.BusinessObjects.GL.PositivePay();

            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The values are parsed in exactly this order below, so adding or moving a column
                // needs matching changes in both places.
                string selectFields = "_idref,actnum,rtnmbr,actcan,rtncan,apchck,pyrchk,othchk,filopt,strdte,incvod,vodind,issind,inchdr,cmbpay,blnpay,dtefmt,filfmt,";
                selectFields += "field1,field2,field3,field4,field5,field6,field7,field8,field9,fld1ln,fld2ln,fld3ln,fld4ln,fld5ln,fld6ln,fld7ln,fld8ln,fld9ln,no_dec";

                string data = ZalriRix.DataAccess.MiddleMan.GetField(conn, "pospay", selectFields, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString(), "recnum");
                
                if (!string.IsNullOrEmpty(data))
                {
                    // Str_Nxt_Stx takes the next tab-separated value from data by reference; the
                    // flags compare the numeric value with 1.
                    positivePayInfo.IDReference = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.BankAccountNumber = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.RoutingNumber = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.CanadaBankAccountNumber = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.CanadaRoutingNumber = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.IncludeAPChecks = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.IncludePayrollChecks = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.IncludeOtherChecks = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.FileOption = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t"));
                    positivePayInfo.StartingDate = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.IncludeVoidedChecks = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.VoidIndicator = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.IssueIndicator = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.IncludeHeader = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.CombinePayee = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.AllowBlankPayee = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                    positivePayInfo.DateFormat = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t");
                    positivePayInfo.FileFormat = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t"));

                    for (int i = 0; i < 9; i++)
                    {
                        // Nine field kinds for the output slots, followed below by nine field
                        // lengths, in the slot order GetData uses.
                        positivePayInfo.FieldOrders[i] = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t"));
                    }

                    for (int i = 0; i < 9; i++)
                    {
                        positivePayInfo.FieldLengths[i] = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t"));
                    }

                    positivePayInfo.FormatAmountWithoutDecimal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref data, "\t")) == 1;
                }
            }

            return positivePayInfo;
        }

        #endregion
        #region VB6 Emulation

        private void InitializeText1()
        {
            // Only the boxes used by this form are placed, each at its own number; slots 2 to 5
            // stay null.
            this.Text1[0] = _Text1_0;
            this.Text1[1] = _Text1_1;
            this.Text1[6] = _Text1_6;
            this.Text1[7] = _Text1_7;
            this.Text1[8] = _Text1_8;
        }
        private void InitializeCheck1()
        {
            // Slot 3 stays null, and slot 4 holds the include-previously-reported box.
            this.Check1[0] = _Check1_0;
            this.Check1[1] = _Check1_1;
            this.Check1[2] = _Check1_2;
            this.Check1[4] = _Check1_4;
        }
        private void InitializeOption1()
        {
            // Slot 0 stays null, so the two option buttons keep the numbers 1 and 2 that the
            // handlers test.
            this.Option1[1] = _Option1_1;
            this.Option1[2] = _Option1_2;
        }
        private void InitializeBtn_Wnd()
        {
            // Only slot 0 comes from the designer; EnableWndButton notes how more slots get
            // filled.
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }
        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        #endregion
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Topics;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private System.Windows.Forms.Panel panel3;
        private CodePort.Controls.VbxTextBox _Text1_1;
        private CodePort.Controls.VbxCheckBox _Check1_0;
        private CodePort.Controls.VbxCheckBox _Check1_1;
        private CodePort.Controls.VbxCheckBox _Check1_2;
        public System.Windows.Forms.Button cmd_Create;
        public System.Windows.Forms.Button cmd_GoToSettings;
        public System.Windows.Forms.Button cmd_Close;
        public System.Windows.Forms.Button cmd_GoToExcel;
        private CodePort.Controls.VbxTextBox _Text1_6;
        private System.Windows.Forms.RadioButton _Option1_2;
        private System.Windows.Forms.RadioButton _Option1_1;
        private CodePort.Controls.VbxTextBox _Text1_7;
        private CodePort.Controls.VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private CodePort.Controls.VbxCheckBox _Check1_4;
        private CodePort.Controls.VbxTextBox _Text1_0;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The components container holds the tooltip and is disposed together with the form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer layout. Each data box carries a DataField naming a table and column, such as
        /// pospay.recnum on the account box and mscfld.pprdte on both range boxes, and the controls
        /// are wired to the shared array handlers.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Topics = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmd_GoToSettings = new System.Windows.Forms.Button();
            this.cmd_Close = new System.Windows.Forms.Button();
            this.cmd_GoToExcel = new System.Windows.Forms.Button();
            this.cmd_Create = new System.Windows.Forms.Button();
            this._Text1_1 = new CodePort.Controls.VbxTextBox();
            this._Check1_0 = new CodePort.Controls.VbxCheckBox();
            this._Check1_1 = new CodePort.Controls.VbxCheckBox();
            this._Check1_2 = new CodePort.Controls.VbxCheckBox();
            this._Text1_6 = new CodePort.Controls.VbxTextBox();
            this._Option1_2 = new System.Windows.Forms.RadioButton();
            this._Option1_1 = new System.Windows.Forms.RadioButton();
            this._Text1_7 = new CodePort.Controls.VbxTextBox();
            this._Text1_8 = new CodePort.Controls.VbxTextBox();
            this._Check1_4 = new CodePort.Controls.VbxCheckBox();
            this._Text1_0 = new CodePort.Controls.VbxTextBox();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 27);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 63;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(26, 27);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 106;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
            this.StatusBar1.Location = new System.Drawing.Point(0, 339);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(516, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(501, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_File, this.Mnu_Help });
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(516, 24);
            this.MainMenu1.TabIndex = 11;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Exit });
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(93, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Topics });
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Topics
            // 
            this.Mnu_Topics.Name = "Mnu_Topics";
            this.Mnu_Topics.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Topics.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Topics.Text = "&About this Window";
            this.Mnu_Topics.Click += new System.EventHandler(this.Mnu_Topics_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmd_GoToSettings);
            this.panel3.Controls.Add(this.cmd_Close);
            this.panel3.Controls.Add(this.cmd_GoToExcel);
            this.panel3.Controls.Add(this.cmd_Create);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 297);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(516, 42);
            this.panel3.TabIndex = 65;
            // 
            // cmd_GoToSettings
            // 
            this.cmd_GoToSettings.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_GoToSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_GoToSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_GoToSettings.Location = new System.Drawing.Point(23, 4);
            this.cmd_GoToSettings.Name = "cmd_GoToSettings";
            this.cmd_GoToSettings.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_GoToSettings.Size = new System.Drawing.Size(100, 25);
            this.cmd_GoToSettings.TabIndex = 14;
            this.cmd_GoToSettings.Text = "Settings";
            this.cmd_GoToSettings.UseVisualStyleBackColor = true;
            this.cmd_GoToSettings.Click += new System.EventHandler(this.cmd_GoToSettings_Click);
            // 
            // cmd_Close
            // 
            this.cmd_Close.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Close.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Close.Location = new System.Drawing.Point(394, 4);
            this.cmd_Close.Name = "cmd_Close";
            this.cmd_Close.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Close.Size = new System.Drawing.Size(100, 25);
            this.cmd_Close.TabIndex = 13;
            this.cmd_Close.Text = "Close";
            this.cmd_Close.UseVisualStyleBackColor = true;
            this.cmd_Close.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cmd_GoToExcel
            // 
            this.cmd_GoToExcel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_GoToExcel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_GoToExcel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_GoToExcel.Location = new System.Drawing.Point(291, 4);
            this.cmd_GoToExcel.Name = "cmd_GoToExcel";
            this.cmd_GoToExcel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_GoToExcel.Size = new System.Drawing.Size(100, 25);
            this.cmd_GoToExcel.TabIndex = 12;
            this.cmd_GoToExcel.Text = "Open in Excel";
            this.cmd_GoToExcel.UseVisualStyleBackColor = true;
            this.cmd_GoToExcel.Click += new System.EventHandler(this.cmd_GoToExcel_Click);
            // 
            // cmd_Create
            // 
            this.cmd_Create.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Create.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Create.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Create.Location = new System.Drawing.Point(188, 4);
            this.cmd_Create.Name = "cmd_Create";
            this.cmd_Create.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Create.Size = new System.Drawing.Size(100, 25);
            this.cmd_Create.TabIndex = 11;
            this.cmd_Create.Text = "Create File";
            this.cmd_Create.UseVisualStyleBackColor = true;
            this.cmd_Create.Click += new System.EventHandler(this.cmd_Create_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "pospay.recnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(137, 46);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(305, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = "";
            this._Text1_1.Text = "Account";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_0
            // 
            this._Check1_0.AutoSize = true;
            this._Check1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_0.DataChanged = false;
            this._Check1_0.DataField = "pospay.apchck";
            this._Check1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_0.HasChangeHistory = false;
            this._Check1_0.HasSecurity = false;
            this._Check1_0.Location = new System.Drawing.Point(137, 82);
            this._Check1_0.Name = "_Check1_0";
            this._Check1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_0.Size = new System.Drawing.Size(122, 19);
            this._Check1_0.TabIndex = 2;
            this._Check1_0.Tag = "";
            this._Check1_0.Text = "Include AP checks";
            this._Check1_0.UseVisualStyleBackColor = false;
            this._Check1_0.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_0.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_0.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "pospay.pyrchk";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(137, 105);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(143, 19);
            this._Check1_1.TabIndex = 3;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Include payroll checks";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "pospay.othchk";
            this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new System.Drawing.Point(137, 128);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(150, 19);
            this._Check1_2.TabIndex = 4;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Include all other checks";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "pospay.strdte";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(352, 178);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(90, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 6;
            this._Text1_6.Tag = "ND";
            this._Text1_6.Text = "Starting Check Date";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Option1_2
            // 
            this._Option1_2.AutoSize = true;
            this._Option1_2.Location = new System.Drawing.Point(23, 213);
            this._Option1_2.Name = "_Option1_2";
            this._Option1_2.Size = new System.Drawing.Size(136, 19);
            this._Option1_2.TabIndex = 7;
            this._Option1_2.Text = "Include checks dated";
            this._Option1_2.UseVisualStyleBackColor = true;
            this._Option1_2.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            this._Option1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Option1_KeyPress);
            // 
            // _Option1_1
            // 
            this._Option1_1.AutoSize = true;
            this._Option1_1.Checked = true;
            this._Option1_1.Location = new System.Drawing.Point(23, 179);
            this._Option1_1.Name = "_Option1_1";
            this._Option1_1.Size = new System.Drawing.Size(323, 19);
            this._Option1_1.TabIndex = 5;
            this._Option1_1.TabStop = true;
            this._Option1_1.Text = "Include only unreported checks starting from check date";
            this._Option1_1.UseVisualStyleBackColor = true;
            this._Option1_1.CheckedChanged += new System.EventHandler(this.Option1_CheckedChanged);
            this._Option1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Option1_KeyPress);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "mscfld.pprdte";
            this._Text1_7.Enabled = false;
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(165, 212);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(90, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 8;
            this._Text1_7.Tag = "ND";
            this._Text1_7.Text = "Check Date";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "mscfld.pprdte";
            this._Text1_8.Enabled = false;
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(285, 212);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(90, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 9;
            this._Text1_8.Tag = "ND";
            this._Text1_8.Text = "Check Date";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_4
            // 
            this._Check1_4.AutoSize = true;
            this._Check1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_4.DataChanged = false;
            this._Check1_4.DataField = "mscfld.pprinc";
            this._Check1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_4.HasChangeHistory = false;
            this._Check1_4.HasSecurity = false;
            this._Check1_4.Location = new System.Drawing.Point(165, 246);
            this._Check1_4.Name = "_Check1_4";
            this._Check1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_4.Size = new System.Drawing.Size(209, 19);
            this._Check1_4.TabIndex = 10;
            this._Check1_4.Tag = "ND";
            this._Check1_4.Text = "Include previously reported checks";
            this._Check1_4.UseVisualStyleBackColor = false;
            this._Check1_4.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_4.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_4.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "pospay.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(395, 84);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(92, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 134;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Dummy for Display Rec";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Visible = false;
            // 
            // Frm1_11
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(516, 361);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Check1_4);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Option1_2);
            this.Controls.Add(this._Option1_1);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Check1_2);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this._Check1_0);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 4596;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(183, 206);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm1_11";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "frm1_11";
            this.Text = "1-11 Positive Pay File";
            this.Closed += new System.EventHandler(this.Frm1_11_Closed);
            this.Load += new System.EventHandler(this.Frm1_11_Load);
            this.Shown += new System.EventHandler(this.Frm1_11_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
