/*
 * Shows the program's user-facing prompts, warnings and refusals, and hands the chosen button back
 * to the calling form. Most callers go through Std_Msg, which picks one fixed text from the
 * Operation number, fills in the optional name and sends it to MBMessageBox.mbMsgBox with style
 * flags built by OR-ing the private constants. The helpers for unsaved changes, posting dates,
 * save and delete rights and SQL failures each end in the same message box call. The licence check
 * in Sec_Msg and Displayed_No_Delete_Right_Message shows the expired-licence message through
 * Std_Msg before it checks any user rights.
 */
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;

using NorveTor.SQL;

using System;
using System.Windows.Forms;

using xMessageStrings = ZalriRix.MasterBuilder.UserMessages.MessageStrings;

namespace ZalriRix.MasterBuilder.UserMessages
{
    /// <summary>
    /// This module contains verify messages and sub procedures used throughout the program.
    /// </summary>
    internal class MessageStrings
    {
        // Message box style flags
        private const int MbOkOnly = 0;
        /// <summary>
        /// Button sets use the low values and icons use the multiples of 16, so one of each can be
        /// combined with a bitwise OR; for example MbYesNoCancel | MbQuestion is 3 | 32 = 35.
        /// </summary>
        private const int MbOkCancel = 1;
        private const int MbYesNoCancel = 3;
        private const int MbYesNo = 4;
        private const int MbRetryCancel = 5;
        private const int MbCritical = 16;
        private const int MbQuestion = 32;
        private const int MbExclamation = 48;
        private const int MbInformation = 64;

        // Bank feed messages.
        public const string MSG_BF_LinkedAccount = "The bank account is now linked to its bank feed.";
        /// <summary>
        /// This constant and the others in this group are shown by callers outside this class; none
        /// of the methods here use them.
        /// </summary>
        public const string MSG_BF_GoToDisplayItemsToDownload = "To download its transactions, open the account's bank feed window and display the items to download.";
        public const string MSG_BF_ContactBeforeDisconnect = "This account gets its feed directly from the bank. Contact the bank to stop the feed as well as disconnecting it here.";
        /// <summary>Format: {0} is put before the notice.</summary>
        public const string MSG_BF_AdvancedConfidentialMessage = "{0}The access key is confidential. Enter it only if your bank feeds administrator gave it to you.";

        /// <summary>
        /// The standard messages of Std_Msg, numbered from 1 in the order of its cases; callers
        /// pass these numbers (3 is the internal error in a module, 35 the expired licence notice).
        /// </summary>
        internal enum Operation
        {
            /// <summary>
            /// Each value is the case label Std_Msg switches on, so renumbering a member changes
            /// which text every caller with a hard-coded number gets.
            /// </summary>
            mbMsgFileChanges = 1,
            mbMsgTranNotfound = 2,
            mbMsgInternalErrMod = 3,
            mbMsgNoLedgers = 4,
            mbMsgVoidRec = 5,
            mbMsgPrintRec = 6,
            mbMsgAlreadyVoided = 7,
            MbMsgOtherWinLoaded = 8,
            mbMsgNoEdit = 9,
            mbMsgDelRec = 10,
            mbMsgCannotDel = 11,
            mbMsgNoCriteria = 12,
            mbMsgNoMatch = 13,
            mbMsgRecordNotValid = 14,
            mbMsgInvalidDskDrv = 15,
            mbMsgDsktveFill = 16,
            mbMsgCrtNew = 17,
            mbMsgDelGlAcct = 18,
            mbMsgDelInUse = 19,
            mbMsgdelPartPaid = 20,
            mbMsgNoEntFiled = 21,
            mbMsgNotValidClpb = 22,
            mbMsgNoLicense = 23,
            mbMsgCreateRec = 24,
            mbMsgNoChgPk = 25,
            mbMsgInternalErr = 26,
            mbMsgNoVoidChgFile = 27,
            mbMsgFileFrmtErr = 28,
            mbMsgVoid = 29,
            mbMsgNoLink = 30,
            mbMsgNoExcLock = 31,
            mbMsgCannotSaveLocked = 32,
            mbMsgConfirmUnlocking = 33,
            mbMsgConfirmTaxUnlocking = 34,
            /// <summary>
            /// MbMsg (35) is the expired-licence notice that both rights checks raise when the
            /// subscription has lapsed.
            /// </summary>
            MbMsg = 35
        }

        /// <summary>The standard messages under the names some forms call them by.</summary>
        internal enum eStandardMessage
        {
            /// <summary>
            /// MsgSub resolves to 35 (expired licence) and MsgSav to 27 (cannot void with changes),
            /// so a cast of either gives a number Std_Msg accepts.
            /// </summary>
            MsgSub = Operation.MbMsg,
            MsgSav = Operation.mbMsgNoVoidChgFile
        }

        /// <summary>
        /// StdMsgDefs.Unlock carries the value 33, which Std_Msg handles as the confirmation for
        /// unlocking a posted transaction.
        /// </summary>
        internal enum StdMsgDefs
        {
            Unlock = Operation.mbMsgConfirmUnlocking
        }

        internal static class MessageType
        {
            /// <summary>
            /// Holds 32 as an int, so callers can pass it to Std_Msg without a cast to get the
            /// cannot-save-locked-records message.
            /// </summary>
            public const int PHAS_CHANGES_NOT_AVAILABLE_SINCE_LOCKED = (int)Operation.mbMsgCannotSaveLocked;
        }

        /// <summary>
        /// This method displays a message if the current tran/field has changes and hasnt been filed. If changes are made, the user
        /// will be prompted to save the changes.
        /// </summary>
        /// <param name="Changes"></param>
        /// <returns></returns>
        public static int Msg_Chg_Fil(int Changes)
        {
            // Any nonzero Changes counts as unsaved, whether it is a flag or a count.
            if (Changes != 0)
            {
                // Returns whichever Yes, No or Cancel code the message box gives back, so the
                // caller can tell "save", "discard" and "stay" apart.
                return MBMessageBox.mbMsgBox("Your changes have not been saved." +
                    GlobalConstants.CrtLnf +
                    GlobalConstants.CrtLnf +
                    "Do you want to save your changes?", MbYesNoCancel | MbQuestion, "");
            }


            // Zero means no prompt was shown and so no button was chosen.
            return 0;
        }

        /// <summary>
        /// Checks the date typed in TextX against the posting period and year, returning -1 if
        /// posting must not go ahead and 0 otherwise.
        /// </summary>
        public static int Pst_Msg(int PstPrd, int postingYear, ref Control TextX)
        {
            int Pst_Msgs = 0;
            string Today = System.String.Empty;

            // The control's text is passed on unparsed as the date to check, so an empty or
            // malformed entry is left to Dte_Vfy_Pst to judge.
            Today = System.Convert.ToString(TextX.Text);
            // The cast needs the control to sit on a VbxForm; any other containing form throws
            // InvalidCastException, and a control on no form gives null and then a
            // NullReferenceException on the next line.
            VbxForm TextName = (VbxForm)TextX.FindForm();
            int orgHlpContextId = TextName.HelpContextID;
            // The form's help context is switched while the date check may show its own prompts,
            // and the earlier value is kept so the next lines can put it back.
            TextName.HelpContextID = 1011;

            // The connection is opened only for this one check and disposed by the using block.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if ((DateFunctions.Dte_Vfy_Pst(conn, PstPrd, postingYear, Today) == VerifyPost.DoNotPost))
                {
                    // Focus goes back to the date control so the user can correct the date before
                    // going on.
                    FormManager.Frm_Set_Fcs(TextX);
                    Pst_Msgs = -1;
                }
            }
            // Puts back the help context saved before the check, whether or not posting was
            // refused.
            TextName.HelpContextID = orgHlpContextId;


            return Pst_Msgs;
        }
        /// <summary>
        /// This method will evaluate the security of a given form (following the method used by the original application)
        /// </summary>
        /// <param name="UsrNme"></param>
        /// <param name="FrmSave"></param>
        /// <returns></returns>
        public static bool Sec_Msg(string UsrNme, int FrmSave)
        {
            bool Sec_Msgs = false;

            // An expired subscription blocks saving for every user, supervisors included, before
            // any rights are checked.
            if (GlobalConstants.IsExpiredSubscription == true)
            {
                int result = 0;
                // The button result is never read; only the notice matters here.
                Std_Msg((int)Operation.MbMsg, ref result, "");
                return true;
            }
            else
            {
                // A supervisor may always save, and anyone else needs a nonzero FrmSave; a true
                // return tells the caller to stop the save.
                if ((ZalriRix.BusinessLogic.Security.IsUserSupervisor(UsrNme) == false) && (FrmSave == 0))
                {
                    MBMessageBox.mbMsgBox("You have not been granted rights to save records in this company!");
                    Sec_Msgs = true;
                }
            }

            // False means the save may go ahead and no message was shown.
            return Sec_Msgs;
        }
        /// <summary>
        /// This method will evaluate the security of a given form (following the method used by the original application)
        /// </summary>
        /// <param name="strUsrNme"></param>
        /// <returns></returns>
        public static bool Displayed_No_Delete_Right_Message(string strUsrNme, bool blnHasFormDeleteRights)
        {
            bool Sec_Msgs = false;

            // As in Sec_Msg, a lapsed subscription refuses deletes for everyone and shows the
            // licence notice rather than the rights message.
            if (GlobalConstants.IsExpiredSubscription == true)
            {
                int result = 0;
                Std_Msg((int)Operation.MbMsg, ref result, "");
                return true;
            }
            else
            {
                // Delete is refused only if the user is not a supervisor and the form grants no
                // delete rights.
                if ((ZalriRix.BusinessLogic.Security.IsUserSupervisor(strUsrNme) == false) && (blnHasFormDeleteRights == false))
                {
                    MBMessageBox.mbMsgBox("You have not been granted rights to delete records in this company.");
                    Sec_Msgs = true;
                }
            }

            // True means the refusal has already been shown, so the caller should cancel the
            // delete.
            return Sec_Msgs;
        }
        // Standard message function (Std_Msg)
        /// The procedure is used to display standard error and warning messages
        /// If a valid record with changes has not been filed, message 1-3, 10 and 18 may
        /// display, also if the user has not been granted rights to delete records,
        /// messages 19-20 may display.
        /// <param name="Opr">-no suffix Operation code</param>
        /// <param name="result">-one suffix Send back argument variable</param>
        /// <param name="Nme">-suffix Input argument name</param>
        public static void Std_Msg(int Opr, ref int result)
        {
            // Passes an empty name, so messages that embed Nme get nothing put in at that point.
            Std_Msg(Opr, ref result, string.Empty);
        }

        /// <summary>
        /// Shows the message chosen by Opr; result is set only by the cases that ask a question or
        /// offer Retry, and is left as the caller passed it in the other cases or when Opr matches
        /// no case, which shows nothing.
        /// </summary>
        public static void Std_Msg(int Opr, ref int result, string Nme)
        {
            string M0 = System.String.Empty;
            string M1 = System.String.Empty;

            // Each case builds its text in M0 or strMessage, with the name put in where needed,
            // and then picks the button and icon flags.
            switch (Opr)
            {
                case (int)Operation.mbMsgFileChanges:
                    result = MBMessageBox.mbMsgBox("Reminder: Your changes have not been saved!" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save your changes?", MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgTranNotfound:
                    // Turns a plural record name into the singular; for example "Invoices" becomes
                    // "Invoice" by dropping the last letter.
                    if (Nme.EndsWith("s"))
                    {
                        M1 = Nme.Substring(0, Nme.Length - 1);
                        if (M1.EndsWith("sse"))
                        {
                            // A name ending in "sses" loses two letters instead, so "Addresses"
                            // gives "Address" rather than "Addresse".
                            M1 = Nme.Substring(0, Nme.Length - 2);
                        }
                        // Correct the special case where "ies" has been trimmed to "ie":
                        if (M1 == "Assemblie")
                        {
                            M1 = "Assembly";
                        }
                    }
                    else
                    {
                        M1 = Nme;
                    }
                    // With Nme "Customers" the prompt reads "No Customer found." followed by a
                    // blank line and "Do you want to open a new Customer?".
                    M0 = "No " + M1 + " found." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to open a new " + M1 + "?";
                    result = MBMessageBox.mbMsgBox(M0, MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgInternalErrMod:
                    // The cursor is set back to the normal arrow so a wait cursor left by the
                    // failed work does not stay over the dialog.
                    Cursor.Current = Cursors.Default;
                    M0 = "Internal error in module " + Nme + ".";
                    result = MBMessageBox.mbMsgBox(M0, MbRetryCancel | MbCritical, "");
                    break;
                case (int)Operation.mbMsgNoLedgers:
                    M0 = "The ledger setup has not been entered for this company. Use the ledger setup option to enter the account structure.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgVoidRec:
                    M0 = "Reminder: You are about to void this record.\n\nDo you want to continue?";
                    // No icon flag is added here, so only the Yes and No buttons are set.
                    result = MBMessageBox.mbMsgBox(M0, MbYesNo, "");
                    break;
                case (int)Operation.mbMsgPrintRec:
                    M0 = "Reminder: Entries will be printed when filed.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgAlreadyVoided:
                    M0 = "This entry is already void or paid!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.MbMsgOtherWinLoaded:
                    M0 = "Unable to load two copies of this window!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNoEdit:
                    M0 = "This row/column cannot be edited!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgDelRec:
                    // Nme is the record's name as the caller wants it shown, and the OK or Cancel
                    // code goes back in result.
                    M0 = "Warning! " + Nme + " will be deleted from your database." +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Press OK to delete this record, or press Cancel to save it.";
                    result = MBMessageBox.mbMsgBox(M0, MbOkCancel | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgCannotDel:
                    M0 = "Unable to delete record " + Nme + ". Possible causes: No record exists, record in use, or permission denied.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNoCriteria:
                    M0 = "No search criteria found!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNoMatch:
                    M0 = "No match found to search criteria!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgRecordNotValid:
                    M0 = "Record is not valid";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgInvalidDskDrv:
                    // Retry or Cancel is returned so the caller can try reading the drive again.
                    M0 = "Cannot read drive " + Nme + "." + GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Please verify that the disk is present, formatted, and free of errors!";
                    result = MBMessageBox.mbMsgBox(M0, MbRetryCancel | MbExclamation, "");
                    break;
                case (int)Operation.mbMsgDsktveFill:
                    M0 = "Unable to create " + Nme + " directory!" +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Be sure you are entering a valid directory name, this directory does not already exist, and that your hard disk has enough room (800K+).";
                    MBMessageBox.mbMsgBox(M0, MbRetryCancel | MbCritical, "");
                    break;
                case (int)Operation.mbMsgCrtNew:
                    M0 = "New " + Nme + " directory is complete!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgDelGlAcct:
                    M0 = "You have chosen to void/delete this entry!" + GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Do you want to continue?";
                    result = MBMessageBox.mbMsgBox(M0, MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgDelInUse:
                    // A system beep goes with this refusal and with the next two, so the user
                    // notices the blocked action.
                    System.Media.SystemSounds.Beep.Play();
                    M0 = "This record cannot be deleted because it has open balances or transactions in the current year.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgdelPartPaid:
                    System.Media.SystemSounds.Beep.Play();
                    M0 = "This record cannot be deleted because it is partially paid!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNoEntFiled:
                    System.Media.SystemSounds.Beep.Play();
                    M0 = "No entry filed! No changes found.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNotValidClpb:
                    M0 = "Clipboard data is not compatible with this grid!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgNoLicense:
                    M0 = "This program module is not installed." +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "For information on this module please give us a call @ (800) 555-0100.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgCreateRec:
                    M0 = "Reminder: You have chosen to create " + Nme +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Do you want to continue?";
                    result = MBMessageBox.mbMsgBox(M0, MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgNoChgPk:
                    M0 = "Record# cannot be changed!";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgInternalErr:
                    M0 = "Internal error";
                    // Unlike the module error in case 3, this message names no module, and it uses
                    // the exclamation icon instead of the critical one.
                    result = MBMessageBox.mbMsgBox(M0, MbRetryCancel | MbExclamation, "");
                    break;
                case (int)Operation.mbMsgNoVoidChgFile:
                    M0 = "Unable to void record with changes made.\n\nSolution: Recall record and void.";
                    MBMessageBox.mbMsgBox(M0, MbOkOnly | MbInformation, "");
                    break;
                case (int)Operation.mbMsgFileFrmtErr:
                    Cursor.Current = Cursors.Default;
                    M0 = "Invald file format or file is corrupt!";
                    result = MBMessageBox.mbMsgBox(M0, MbRetryCancel | MbCritical, "");
                    break;
                case (int)Operation.mbMsgVoid:
                    MBMessageBox.mbMsgBox("Unable to void. Changes have been made to this record." +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf +
                        "Save the changes (optional), recall the record, then void.");
                    break;
                case (int)Operation.mbMsgNoLink:
                    MBMessageBox.mbMsgBox("Unable to view cost information. This record has no Link#.");
                    break;
                case (int)Operation.mbMsgNoExcLock:
                    MBMessageBox.mbMsgBox("Exclusive access is required to " + Nme + ". On the main window, click the Change Company/Access link in the lower right corner.");
                    break;
                case (int)Operation.mbMsgCannotSaveLocked:
                    MBMessageBox.mbMsgBox("Unable to save changes on locked records.", MbOkOnly);
                    break;
                case (int)Operation.mbMsgConfirmUnlocking:
                    // strMessage is declared in this case but its scope is the whole switch block,
                    // which is why the next case can assign it without declaring it again.
                    string strMessage = "You are attempting to edit a posted transaction.\n\nDo you want to unlock the transaction fields for editing?";

                    strMessage = strMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    strMessage += "To maintain the audit trail, saving an unlocked transaction voids the current entry and creates a new transaction.";
                    strMessage += " Unless you change the posting period, the new transaction will be posted to the original period.";
                    strMessage += " Sales taxes and inventory valuations are recalculated at current rates if applicable.";

                    result = MBMessageBox.mbMsgBox(strMessage, MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.mbMsgConfirmTaxUnlocking:
                    // The question comes first, followed by the explanation of what overriding tax
                    // amounts means.
                    strMessage = "This will unlock grid tax amounts and allow tax entry for this record.\n\nDo you want to continue?";

                    strMessage = strMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    strMessage += "Reminder: Overriding tax amounts can be helpful when you need to match tax amounts which were determined outside the program.";
                    strMessage += " By selecting 'Yes', you are responsible for determining the tax. The program will not calculate or otherwise change the tax amounts in the grid.";

                    result = MBMessageBox.mbMsgBox(strMessage, MbYesNo | MbQuestion, "");
                    break;
                case (int)Operation.MbMsg:
                    string mbMsg = "Your license has expired. You can print checks and save, delete, or void records only with a valid license.";
                    // In the Canadian edition every "checks" in the text becomes "cheques"; other
                    // editions keep the text as written.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada) //Canada License requirement is to use 'cheques' instead of 'checks'
                        mbMsg = mbMsg.Replace("checks", "cheques");
                    MBMessageBox.mbMsgBox(mbMsg, MbOkOnly);
                    break;
            }
        }


        /// <summary>
        /// Shows the error with no context text in front.
        /// </summary>
        public static void ShowSQLErrorMessage(string message)
        {
            ShowSQLErrorMessage(message, string.Empty);
        }


        public static void ShowSQLErrorMessage(string message, string context)
        {
            // Context is joined straight onto the message with no separator, so the caller must
            // supply its own; for example "Posting: " and "timeout" give "Unable to complete
            // operation. Posting: timeout".
            string messageFull = context + message;
            MBMessageBox.mbMsgBox("Unable to complete operation. " + messageFull);
        }
    }
}
