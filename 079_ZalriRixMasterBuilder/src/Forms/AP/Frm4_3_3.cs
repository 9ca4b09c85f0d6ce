/*
 * Lets a user retract a posted vendor ACH batch (EFT in the Canadian edition), check a chosen
 * payment file's header against company settings before printing its report, and reprint or email
 * the batch's receipts. Load fills the batch box with the last batch number stored in msctbl and
 * attaches F7 security handling to tagged menu drop-downs. The Retract button runs Retract_Batch,
 * which groups the batch's payments by vendor, asks for confirmation and voids every ledger
 * reference in one transaction; SetControls then refreshes the box. The report menu items pass
 * their choice to the shared report form through GlobalConstants values and DirDepFileFullPath.
 * The Initializers must run after InitializeComponent, because the control arrays stay empty until
 * then.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.Netbase;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
   partial class Frm4_3_3 : VbxForm
    {
        #region Declarations 

        #region Event Handlers 

        /// <summary>
        /// Both buttons share this handler, and their slot in Command1 picks the action: 0 is
        /// Retract and 1 is Cancel. A sender that is not in the array gives -1, which matches no
        /// case.
        /// </summary>
        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (RENBEREN.SQL.Connection sqlConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Index = System.Array.IndexOf(Command1, eventSender);
                switch (Index)
                {
                    case 0:
                        Retract_Batch();
                        // Rereads the stored last batch number after a retract attempt, whether or
                        // not the user went ahead.
                        SetControls(sqlConnection);
                        break;
                case 1:
                        Close();
                        break;
              
            }
            }
        }

     

        private void Frm4_3_3_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                int k = 0;
                // In the Canadian edition each caption swaps " ACH " for " EFT ", and the spaces
                // limit the match to the whole word. The batch box is also bound to the EFT batch
                // field instead of mscfld.achbch.
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    Text = this.Text.Replace(" ACH ", " EFT ");
                    Label1[4].Text = Label1[4].Text.Replace(" ACH ", " EFT ");
                    reprintDirectDepositReportToolStripMenuItem.Text = reprintDirectDepositReportToolStripMenuItem.Text.Replace(" ACH ", " EFT ");
                    reprintDirectDepositReceiptsToolStripMenuItem.Text = reprintDirectDepositReceiptsToolStripMenuItem.Text.Replace(" ACH ", " EFT ");
                    this.Text1[2].DataField = "mscfld.eftbch";
                }

                // Captured after the EFT swap, so Shown builds the dynamic title from the caption
                // for this edition.
                formBasicCaption = this.Text;
                FormManager.Frm_Frm_Lod(ref k, "mscfld", this);
                SetControls(connection);
				
                // Non-supervisors lose the View menu, so they can never turn on the security
                // indicators.
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr) == false)
                {
                    MainMenu1.Items.RemoveByKey("Mnu_View");
                }

                // Every top-level item here is a ToolStripMenuItem. The cast in this foreach would
                // throw if another kind of item were added to MainMenu1.
                foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
                    AddMenuItemHandlers(menuItem);
            }
        }

        /// <summary>
        /// Looks up the stored line for the edition's last batch, keyed by its name in dtanme, and
        /// shows the batch number in the box.
        /// </summary>
        private void SetControls(RENBEREN.SQL.Connection connection)
        {
            string strEFTBatchNumber = string.Empty;

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                strEFTBatchNumber = MiddleMan.GetField(connection, "msctbl", "dtalin", "VENDOR EFT LAST BATCH", "dtanme");
            }
            else
            {
                strEFTBatchNumber = MiddleMan.GetField(connection, "msctbl", "dtalin", "VND DIRECT DEPOSIT LAST BATCH", "dtanme");
            }
            // Only the first tab-separated piece of the stored line is used. When it is empty the
            // box keeps whatever it already held; otherwise the piece goes through a numeric
            // conversion before it is shown.
            string strEFTBatchString = MBString.Str_Nxt_Str(1, ref strEFTBatchNumber, "\t").Trim();
            if (strEFTBatchString.Length > 0)
                Text1[2].Text = (MBString.Str_Num_Val(strEFTBatchString)).ToString();

            Cursor.Current = Cursors.Default;
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            int k = 0;
            // The shared got-focus handling runs first, and the required-entry hint is then
            // appended to whatever status text it left.
            FormManager.Frm_Txt_Gfc(ref k, Text1[System.Array.IndexOf(Text1, eventSender)]);
            StatusBar1.Items[0].Text += "  |  * Entry is required";
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // KeyData keeps the modifier flags above the low 16 bits, so dividing by 0x10000 gives
            // them as 1 for Shift, 2 for Control and 4 for Alt. For example, Ctrl+F7 is 0x20076,
            // which gives KeyCode 0x76 and k 2.
            int KeyCode = (int)eventArgs.KeyCode;
            int k = ((int)eventArgs.KeyData) / 0x10000;
            int rv = 0;

            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, k, ref rv);
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            int k = 0;
            // The shared key-press filter can replace or cancel the character through KeyAscii. A
            // value of 0 means the key was rejected, so it is marked handled; the value is always
            // written back, so a replaced character reaches the box.
            FormManager.Frm_Txt_Lng(ref k, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = (char)KeyAscii;

          
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int k = 0;
           k=  FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
        }

        #endregion Event Handlers 

    #endregion Declarations 

    #region Routines 

    /// <summary>
    /// Retracts every vendor payment recorded under the batch number in the box. It checks the
    /// subscription, void rights and the number, reads the batch's payments and totals them by
    /// vendor for a confirmation list. It then voids each distinct ledger reference inside one
    /// transaction, so a failure leaves none of them voided.
    /// </summary>
    private void Retract_Batch()
    {
        using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            string accessCode = string.Empty;
            string question = string.Empty;
            string strSQL = string.Empty;
            string strFields = string.Empty;

            // An expired subscription stops the retract before anything is read, and standard
            // message 35 is shown.
            if (GlobalConstants.IsExpiredSubscription)
            {
                int rv = 0;
                UserMessages.MessageStrings.Std_Msg(35, ref rv, string.Empty);
                return;
            }
            
            // Supervisors skip this check; anyone else needs PmVoid to be nonzero.
            if (Security.IsCurrentUserSupervisor == false)
            {
                if (GlobalConstants.PmVoid == 0)
                {
                    MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company which is required for retracting a batch.");
                    return;
                }
            }

            // Refuses any batch number whose numeric value is below 1.
            if (MBString.Str_Num_Val(Text1[2].Text) < 1.0M)
            {
                MBMessageBox.mbMsgBox("The Batch# you entered is not valid.", 48, "");
                return;
            }

            //Get selected transactions
            strFields = "acpinv.vndnum,acppmt.lgrrec,acppmt.amount,acppmt.actper,acppmt.chkdte,acppmt.postyr";

            // The ORDER BY on vendor number matters. The grouping loop below treats each run of
            // equal vendor numbers as one vendor, and dicVnd.Add would throw if a vendor came back
            // in two separate runs.
            strSQL = "Select " + strFields + " from acppmt,acpinv,acppmt Inner Join acpinv on acppmt.recnum = acpinv.recnum where acppmt.achbch = " + (MBString.Str_Num_Val(Text1[2].Text)).ToString() + " Order By acpinv.vndnum";
            string[] strResults = new string[7];
            bool fetchNonDisplayed = true;
            RowData achPayments = MiddleMan_Extensions.ReadData(connection, strSQL, fetchNonDisplayed);

            List<string> achPaymentData = achPayments.GetFieldData();
            int intPostPer = 0;
            int intPostYr = 0;
            string strPostDate = string.Empty;
            List<decimal> lstLgrRec = new List<decimal>();
            Dictionary<decimal, decimal> dicVnd = new Dictionary<decimal, decimal>();

            // k only advances inside the inner loop, so each outer pass consumes one vendor's run
            // of rows. For example, rows (vendor 12, ledger 500, 100.00), (12, 500, 50.00) and
            // (15, 501, 20.00) give lstLgrRec [500, 501] and dicVnd {12: 150.00, 15: 20.00}.
            for (int k = 0; k < achPaymentData.Count;)
            {
                // Elements 1 to 6 of the converted row line up with the six columns in strFields.
                // So lngLedgerRef and lngPrevVnd hold element 1, the vendor number, and element 2
                // is the ledger reference.
                strResults = MBString.ConvertToStringArray(achPaymentData[k]);
                // Period, year and date are taken from the first row of each vendor's run. After
                // the loop they therefore describe the last vendor's first payment, and that is
                // what the confirmation text shows.
                intPostPer = (int)MBString.Str_Num_Val(strResults[4]);
                intPostYr = (int)MBString.Str_Num_Val(strResults[6]);
                strPostDate = strResults[5];
                decimal lngLedgerRef = MBString.Str_Num_Val(strResults[1]);
                decimal lngPrevVnd = lngLedgerRef;
                decimal dblVndTot = 0.0M;

                //accumulate ledger references and sub totals for each vendor
                while ((lngPrevVnd == lngLedgerRef))
                {
                    // A ledger reference shared by several payments is listed once, so it is
                    // voided only once.
                    if (lstLgrRec.Contains(MBString.Str_Num_Val(strResults[2])) == false)
                        lstLgrRec.Add(MBString.Str_Num_Val(strResults[2]));
                    dblVndTot = dblVndTot + MBString.Str_Num_Val(strResults[3]);
                    k = k + 1;
                    if (k < achPaymentData.Count)
                    {
                        strResults = MBString.ConvertToStringArray(achPaymentData[k]);
                        lngLedgerRef = MBString.Str_Num_Val(strResults[1]);
                    }
                    else
                    {
                        // -1 ends the inner loop after the last row, provided no vendor number is
                        // -1.
                        lngLedgerRef =  - 1;
                    }

                }

                dicVnd.Add(lngPrevVnd, dblVndTot);
            }

            // A batch number with no matching payments only shows a message and returns.
            if (lstLgrRec.Count == 0)
            {
                question = "No vendor ACH payment records found for batch " + Text1[2].Text.Trim() + ".";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    question = question.Replace(" ACH ", " EFT ");
                MBMessageBox.mbMsgBox(question, 64, "");
                return;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The summary lists each vendor number, the vendor's name looked up in actpay by
            // recnum, and the vendor's total in currency format. Its Yes/No answer decides whether
            // anything is voided.
            sb.Append("The following vendor ACH payments for batch# " + Text1[2].Text.Trim() + " posted on " + strPostDate + " in posting period " + intPostPer + " will be retracted:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                sb = sb.Replace(" ACH ", " EFT ");
            foreach (var kvpVnd in dicVnd)
            {
                string vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", kvpVnd.Key.ToString(), "recnum");
                sb.Append(kvpVnd.Key.ToString() + " - " + vendorName + "  (" + MBString.Str_Fmt_Cur(kvpVnd.Value) + ")" + GlobalConstants.CrtLnf);
            }

            sb.Append(GlobalConstants.CrtLnf + "Do you want to retract these payments now?");
            DialogResult answer;
            using (var sBox = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
            {
                answer = sBox.Show(sb.ToString(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.First, true);
            }

            if (answer == System.Windows.Forms.DialogResult.Yes)
            {
                // Every reference is checked before the transaction opens, so a duplicate ledger
                // reference stops the retract with nothing changed.
                foreach (decimal lngLedgerNum in lstLgrRec)
                {
                    if (LedgerProcessor.HasDuplicateLedgerRef(connection, lngLedgerNum, false))
                    {
                        return;
                    }
                }

                // Holds the reference being voided, so the SQL error message below can name it.
                decimal lngLgrToVoid = 0.0M;
                try
                {
                    // All voids share one transaction. A zero from Lgr_Vod_Rcd rolls back the
                    // voids already done in this batch and stops, and Commit runs only after every
                    // reference has been voided.
                    using (var context = connection.BeginTransaction())
                    {
                        foreach (decimal lngLedgerNum in lstLgrRec)
                        {
                            lngLgrToVoid = lngLedgerNum;
                            StatusBar1.Items[0].Text = "Voiding ledger refernce#" + lngLedgerNum.ToString();
                            // DoEvents lets the status bar repaint between voids while this loop
                            // keeps the UI thread busy.
                            Application.DoEvents();
                            if (BusinessLogic.GL.Lgr_Vod_Rcd(context, LedgerProps.LgrDed, 0.0M, lngLedgerNum, intPostPer, intPostYr, GateKeeper.GetProductEdition()) == 0)
                            {
                                Cursor.Current = Cursors.Default;
                                context.Rollback();
                                MBMessageBox.mbMsgBox("Warning: Unable to void transaction for ledger refernce# " + lngLedgerNum.ToString() + ".");
                                return;
                            }
                        }

                        Cursor.Current = Cursors.Default;
                        context.Commit();
                    }
                }
                catch (SQLException exc)
                {
                    // Only SQLException is caught here, and its message names the reference that
                    // was being voided when it was thrown. Other exceptions leave the method.
                    Sage.Diagnostics.Log.Exception(exc, "", "");

                    Cursor.Current = Cursors.Default;
                    MessageStrings.ShowSQLErrorMessage(exc.Message, " Unable to void transaction for ledger refernce# " + lngLgrToVoid.ToString() + ". ");
                    return;
                }

                // This message begins with "ACH", so the replace pattern drops the leading space
                // that the other swaps use.
                string strComplete = "ACH payment batch retract process complete.";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    strComplete = strComplete.Replace("ACH ", "EFT ");
                MBMessageBox.mbMsgBox(strComplete, 64, "");
                StatusBar1.Items[0].Text = "";
                Application.DoEvents();
            }
        }
    }

    /// <summary>
    /// Stops if FormActionRestrictedSecurity reports the item's tag as restricted. Otherwise the
    /// user picks a payment file; if its header matches, the path is kept in DirDepFileFullPath and
    /// RptMn1 to RptMn3 are set to 4, 3 and 6 before the shared report form is shown.
    /// </summary>
    private void reprintDirectDepositReportToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
        {
            if (FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }
        }

        using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            string strFile = string.Empty;
            if (Is_Valid_File(connection, ref strFile))
            {
                DirDepFileFullPath = strFile;
                GlobalConstants.RptMn1 = 4;
                GlobalConstants.RptMn2 = 3;
                GlobalConstants.RptMn3 = 6;
                
                FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance);
            }
        }
    }

    /// <summary>
    /// Returns true only for a chosen file whose header matches. A cancelled dialog gives an empty
    /// path and returns false with no message. A file that could not be opened already had its
    /// error shown by Is_Valid_File_Format, so only a file that opened but did not match gets the
    /// message here.
    /// </summary>
    private bool Is_Valid_File(RENBEREN.SQL.Connection connection, ref string strFileLocation)
    {
        bool retval = false;
        bool canOpen = false;
        string strTitle = "Select the ACH Payment File";
        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            strTitle = strTitle.Replace(" ACH ", " EFT ");
        string startPath = UserFileSystemDefaults.GetUsersDefaultFolderForDirectDeposit(connection, GlobalConstants.CurUsr, "Vendors");
        strFileLocation = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Txt", " Text Files (*.Txt)|*.Txt", startPath, strTitle, "");
        if (strFileLocation != "")
        {
            if (Is_Valid_File_Format(connection, strFileLocation, ref canOpen))
            {
                retval = true;
            }
            else if (canOpen)
            {
                strTitle = "The selected file is not an ACH Payment file or is not for this company. Please verify your selection and try again.";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    strTitle = strTitle.Replace(" ACH ", " EFT ");
                MBMessageBox.mbMsgBox(strTitle);
            }
        }
        return retval;
    }

    /// <summary>
    /// Builds the header the company settings expect (strRec0) and the number of leading characters
    /// to compare (intLength), then reads the record to test. It returns true when that record's
    /// first intLength characters equal strRec0, and sets blnCanOpenFile once the file is open for
    /// that read.
    /// </summary>
    private bool Is_Valid_File_Format(RENBEREN.SQL.Connection connection, string strFileLocation, ref bool blnCanOpenFile)
    {
        bool retval = false;
        string strBankNum = string.Empty;
        string strCompNum = string.Empty;
        string strRec0 = string.Empty;
        int intBankNum = 0;
        string strRec1 = string.Empty;
        string strErr = "There was a problem accessing your file. ";
        bool useSmallBlock = false;
        int intLength = 0;
        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
        {
            // EFT
            intLength = 20;
            // Canadian edition: the expected header is "A000000001" followed by the first company
            // field. A non-empty second field turns on a leading block that is skipped, and the
            // third field gives intBankNum.
            string strCmp = MiddleMan.GetField(connection, "cmpany", "vndoid,vndrbc,vndhrd", "", "");
            strRec0 = "A000000001" + MBString.Str_Nxt_Str(1, ref strCmp, "\t");
            useSmallBlock = MBString.Str_Nxt_Str(1, ref strCmp, "\t").Length > 0;
            intBankNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCmp, "\t"));
        }
        else
        {
            // DirDep
            intLength = 13;
            // Other editions expect "101 " plus a nine-character bank number, which is 4 + 9 = 13
            // characters. The fourth field replaces the first when the third field is 1, and the
            // second field gives intBankNum.
            strCompNum = MiddleMan.GetField(connection, "cmpany", "rtnvnd,hrdvnd,dsrtvn,optvnd", "", "");

            strBankNum = MBString.Str_Nxt_Str(1, ref strCompNum, "\t").Trim();
            strBankNum = MBString.Str_Pad_Wrd(strBankNum, 9);
            intBankNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCompNum, "\t"));
            int lng = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strCompNum, "\t"));
            string Str = MBString.Str_Nxt_Str(1, ref strCompNum, "\t").Trim();
            Str = MBString.Str_Pad_Wrd(Str, 9);
            if (lng == 1)
            {
                strBankNum = Str;
            }
            strRec0 = "101 " + strBankNum;
        }

        try
        {
            bool canDoCRLF = false;
            // Only the Canadian leading-block case with intBankNum 0 needs to know whether the
            // file uses CRLF line ends. A separate pass reads up to 1464 characters to find out.
            if (useSmallBlock && intBankNum == 0)
            {
                using (var genReader = new GenReader(strFileLocation))
                {
                    char[] buffer = null;
                    buffer = new char[1464];
                    strRec1 = genReader.Read(buffer, 0, buffer.Length);
                    // Check for CRLF in file
                    if (strRec1 != null)
                    {
                        if (strRec1.Contains("\r\n"))
                        {
                            canDoCRLF = true;
                        }
                    }
                }
            }

            // Opened again so that reading starts from the beginning after the CRLF check.
            using (var genReader = new GenReader(strFileLocation))
            {
                blnCanOpenFile = true;
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    char[] buffer = null;
                    // EFT
                    if (useSmallBlock)
                    {
                        // The leading block is skipped as a line when intBankNum is 1 or the file
                        // has CRLFs, and otherwise as a fixed 1464-character block. The next 1464
                        // characters are the record that gets compared.
                        if (intBankNum == 1 | canDoCRLF)
                        {
                            // Advance the first record with a CRLF at the end
                            genReader.ReadLine();
                        }
                        else
                        {
                            buffer = new char[1464];
                            strRec1 = genReader.Read(buffer, 0, buffer.Length);
                        }
                    }
                    buffer = new char[1464];
                    strRec1 = genReader.Read(buffer, 0, buffer.Length);
                }
                else if (intBankNum == 1)
                {
                    // For other editions, a line-delimited file gives its first line; otherwise
                    // the first 94 characters are taken as the record.
                    strRec1 = genReader.ReadLine();
                }
                else
                {
                    char[] buffer = null;
                    buffer = new char[94];
                    strRec1 = genReader.Read(buffer, 0, buffer.Length);
                }
            }
            ;

            if (strRec1 != null)
            {
                // Math.Min keeps Substring in range, so a read shorter than intLength yields a
                // shorter piece instead of an exception.
                if (strRec1.Substring(0, Math.Min(strRec1.Length, intLength)) == strRec0)
                {
                    retval = true;
                }
            }
            return retval;
        }
        catch (System.IO.DriveNotFoundException exc)
        {
            // DriveNotFoundException derives from IOException, so this clause must stay ahead of
            // the IOException clause to keep its own message. Every clause logs the error, shows a
            // message and returns false.
            Sage.Diagnostics.Log.Exception(exc, "", "");
            
            strErr = strErr + "Please check your computer's operating system and hardware components.";
            MBMessageBox.mbMsgBox(strErr, 0);
            return false;
        }
        catch (System.IO.IOException exc)
        {
            Sage.Diagnostics.Log.Exception(exc, "", "");
            
            strErr = strErr + "Please verify the name and location of your ACH Payment file.";
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                strErr = strErr.Replace(" ACH ", " EFT ");
            MBMessageBox.mbMsgBox(strErr, 0);
            return false;
        }
        catch (Exception exc)
        {
            Sage.Diagnostics.Log.Exception(exc, "", "");
            
            strErr = strErr + "Please check your computer's operating system and hardware components.";
            MBMessageBox.mbMsgBox(strErr, 0);
            return false;
        }
    }

    private void Mnu_Topics_Click(System.Object sender, System.EventArgs e)
    {
        // Opens help at HelpContextID, which the designer sets to 19020; the menu's F1 shortcut
        // also reaches this handler.
        using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
        {
            helpManager.ShowHelp(this.HelpContextID);
        }
    }

    private void Frm4_3_3_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
        // Undoes the drop-down key subscriptions made in Load before the form is handed to
        // Frm_Unl_Glb.
        foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            RemoveMenuItemHandlers(menuItem);

        FormManager.Frm_Unl_Glb(this);
    }

    private void reprintDirectDepositReceiptsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Same tag check as the report item. The batch field name and whatever number the box
        // holds go into PrtRecNum, and RptMn1 to RptMn3 are set to 4, 3 and 8 for the shared
        // report form.
        if (((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
        {
            if (FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }
        }

        GlobalConstants.PrtRecNum = "acppmt.achbch," + Text1[2].Text;
        GlobalConstants.RptMn1 = 4;
        GlobalConstants.RptMn2 = 3;
        GlobalConstants.RptMn3 = 8;

        FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance);
    }

    #endregion Routines 

    private void Frm4_3_3_Shown(System.Object sender, System.EventArgs e)
    {
        // The title is recomputed once the form has its final width, starting from the caption
        // saved in Load.
        this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }

    #region Security 

    /// <summary>
    /// Recurses into sub-menus and puts the handler on the parent drop-down of each tagged leaf.
    /// With the designer's menus, Options is the only menu with tagged leaves, so only its
    /// drop-down gets the handler.
    /// </summary>
    private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
    {
        for (int i = 0; i < menuItem.DropDownItems.Count; i++)
        {
            if (menuItem.DropDownItems[i] is ToolStripSeparator)
                continue;
            if (menuItem.DropDownItems[i] is ToolStripMenuItem)
            {
                if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                {
                    AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                }
                else
                {
                    if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // A drop-down with several tagged items gets one subscription in all.
                        // RemoveMenuItemHandlers walks the tree the same way to remove it.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }
    }

    private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
    {
        for (int i = 0; i < menuItem.DropDownItems.Count; i++)
        {
            if (menuItem.DropDownItems[i] is ToolStripSeparator)
                continue;
            if (menuItem.DropDownItems[i] is ToolStripMenuItem)
            {
                if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                {
                    RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                }
                else
                {
                    if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }
    }

    private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
    {
        // Only F7 matters. The sender is the drop-down the handler was attached to, and its
        // indicator is refreshed only while security display is on.
        if (e.KeyCode != Keys.F7)
            return;

        ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;

        FormManager.SetOptionSecurity(dropDown);

        if (IsShowingSecurity)
            FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
    }

    private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        // CheckOnClick has already toggled Checked by the time Click fires, so the check mark
        // gives the new state.
        if (Mnu_ViewSecurity.Checked == true)
        {
            // DropDownItem_KeyDown also reads this flag, so F7 changes refresh the indicators
            // while display is on.
            IsShowingSecurity = true;
            FormManager.SetSecurityIndicators(this, MainMenu1);
        }
        else
        {
            IsShowingSecurity = false;
            FormManager.ClearSecurityIndicators(this, MainMenu1);
        }
    }

    #endregion Security 

    #region Initializers 

    private void InitializeLabel1()
    {
        // Only slots 2 and 4 get controls and the other Label1 slots stay null; Load reads slot 4.
        this.Label1[4] = _Label1_4;
        this.Label1[2] = _Label1_2;
    }

    private void InitializeCommand1()
    {
        // Slot 2 of Command1 stays null, because the designer places only two buttons.
        this.Command1[1] = _Command1_1;
        this.Command1[0] = _Command1_0;
    }

    private void InitializeText1()
    {
        // Only slot 2 of Text1 is filled. So every IndexOf over Text1 in the box's handlers gives
        // 2, and Load, SetControls and Retract_Batch all read Text1[2].
        this.Text1[2] = _Text1_2;
    }

    #endregion Initializers 
    }
}
