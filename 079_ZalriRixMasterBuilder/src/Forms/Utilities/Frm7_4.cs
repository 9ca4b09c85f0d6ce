/*
 * Manages a grid of job, vendor and client contacts for the checked companies, saving edited rows
 * to each company's contact table and pushing contacts into a custom Outlook contacts folder.
 * Toolbar buttons go through Btn_Cmd_Click to save, print, sync or format phone numbers, and
 * closing the form can run the same save handler. Changes is the shared unsaved-edit marker:
 * SyncWithOutlook treats -1 as pending grid edits, and successful saves reset it to 0. Save
 * returns nothing, so it reports failure through _saveFailed, which SyncWithOutlook,
 * Mnu_Save_Click and the close handler check after each call.
 */
#define TRACE

using Microsoft.Office.Interop.Outlook;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Middle_man;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.UserAuthorization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : CodePort.Controls.VbxForm
    {

        private const string OLDCUSTOMFOLDER = "Contoso Master Builder";
        /// <summary>
        /// Name of the Outlook folder that SyncWithOutlook checks for, creates when absent, and
        /// uses as the target for every contact it adds or updates.
        /// </summary>
        private const string CUSTOMFOLDER = "Contoso 100 Contractor";
        /// <summary>
        /// Unsaved-edit marker, passed by ref to GridManager.Grd_Wnd and read by
        /// FormManager.Frm_Ext_Msg on close; SyncWithOutlook reads -1 as pending edits, and
        /// Mnu_Save_Click resets it to 0.
        /// </summary>
        private int Changes;
        private bool TextPop;
        private int FrmSave;
        /// <summary>
        /// Polled in the sync loop only while the Cancel button is visible; the loop clears it
        /// before asking for confirmation, so answering No resumes the loop and a later request
        /// asks again.
        /// </summary>
        private bool _cancelSync;
        private int _companyColumnWidth;
        private int _syncColumnWidth;
        private int _originalContainerTop;
        private int _originalShowCompaniesLeft;
        /// <summary>
        /// Count of checked companies, captured just before the conflict form is shown during a
        /// sync.
        /// </summary>
        public int _CompaniesChecked;
        /// <summary>
        /// When zero, Mnu_Save_Click asks for confirmation and reports success; when nonzero, both
        /// messages are skipped; when positive, the form also closes after a save that does not
        /// fail.
        /// </summary>
        public decimal _SingleClient;
        private int defaultCompanyListMinWidth;
        private bool isInitializingComponent;
        private bool isFormShown;
        /// <summary>
        /// Outcome of the last Save call: reset to false on entry and set to true only when a SQL
        /// update throws.
        /// </summary>
        private bool _saveFailed;

        #region Frm7_4 Default Instance

        private static Frm7_4 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        #endregion

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.ToolTip ToolTip1;
        
        #region Converted ToolStripMenuItems

        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        
        #endregion

        public System.Windows.Forms.MenuStrip MainMenu1;
        public CodePort.Controls.VbxTextBox Text2;
        public UIManagement.MBGrid Grid1;
        public CodePort.Controls.VbxPanel Frame_Total;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.CheckedListBox List1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_GridBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkShowCompanies;
        public System.Windows.Forms.Label lblOutlookInstruction;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public CodePort.Controls.MBToolBar mbToolBar1;

        /// <summary>
        /// Drills from the selected contact row into its job, vendor or client record form. It acts
        /// only when EnableDrill allows it and a single row is selected (Row equals RowSel). A zero
        /// record number does nothing. The record number is passed to the opened form through
        /// GlobalConstants.DlgDrl, which is set before the form is shown.
        /// </summary>
        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            if (EnableDrill())
            {
                if (Grid1.Row != Grid1.RowSel)
                {
                    return;
                }

                Decimal Record;
                Record = default(Decimal);
                Record = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, _contactRecordCol));

                if (Record != 0)
                {
                    //Launch appropriate form and locate appropriate window
                    GlobalConstants.DlgDrl = Record.ToString();

                    string ContactType;
                    ContactType = Grid1.get_TextMatrix(Grid1.Row, _contactTypeCol);

                    string FormName;
                    FormName = string.Empty;

                    // The match is case-insensitive, so "Job" and "JOB" both open actrec; any
                    // other type leaves FormName empty.
                    switch (ContactType.ToUpper())
                    {
                        case "JOB":
                            FormName = "actrec";
                            break;
                        case "VENDOR":
                            FormName = "actpay";
                            break;
                        case "CLIENT":
                            FormName = "reccln";
                            break;
                    }

                    FormManager.Frm_Shw_Tbl(FormName);
                }

                Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
                Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;

            }
            else
            {
                MBMessageBox.mbMsgBox("Drill Down is only available for contacts in the company that you are currently logged into.");
            }
        }

        /// <summary>
        /// Runs the sync as steps that each stop on failure: save pending edits, ensure the custom
        /// folder, repair stored Outlook IDs, snapshot Outlook contacts, and build the add, change
        /// and removal lists. It then confirms with the user and resolves conflicts before writing
        /// each contact and deleting stale ones. After the wizard is obtained, every return calls
        /// SyncWizard.Cancel to release its state, including the successful end.
        /// </summary>
        private void SyncWithOutlook()
        {

            // Unsaved grid edits must be saved before syncing. Answering No abandons the sync, and
            // a failed save stops it with the cursor restored.
            if (Changes == -1)
            {
                string strMsg = "Reminder: Saving the contact data in this menu option will update the " + GateKeeper.FullProdName +
                    " contact data records for jobs, vendors and clients.";

                // More than one checked company adds a warning, because the save can then touch
                // contact records in each of those companies.
                int SelectedItemCount =  List1.CheckedItems.Count;
                if (SelectedItemCount > 1)
                {
                    strMsg += " This update can affect contact records for multiple companies.";
                }
                
                if (MBMessageBox.mbMsgBox("You need to save changes made to the grid before synchronizing with Outlook."
                                        + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + strMsg
                                        + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf
                                        + "Do you want to save now?",
                                         MsgBoxStyle.YesNo + MsgBoxStyle.Information) == MsgBoxResult.No)
                {
                    return;
                }


                Cursor.Current = Cursors.WaitCursor;

                Save();
                if (_saveFailed)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // Reached only after Save succeeded, so Changes is cleared only when the edits are
                // actually stored.
                Changes = 0;
            }

            
            Cursor.Current = Cursors.WaitCursor;

            // Verify the existence of the custom Outlook folder.
            bool fail = false;
            // CustomFolderExists reports connection trouble through fail, not through its return
            // value. The folder is created only when it is absent and the lookup did not fail, and
            // either call may set fail.
            if (!CustomFolderExists(CUSTOMFOLDER, ref fail) && !fail)
            {
                CreateCustomFolder(CUSTOMFOLDER, ref fail);
            }

            if (fail)
            {
                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                Cursor.Current = Cursors.Default;
                return;
            }

            // Controls stay disabled from here until the sync ends; each return below re-enables
            // them first.
            SetControlEnablementForSync(false);

            Cursor.Current = Cursors.Default;

            // Verify and fix Item GUID numbers for clients, vendors and jobs
            bool bVerifySMBOutlookIDs = true;
            // Repairs stored Outlook item IDs for clients, vendors and jobs; a false result ends
            // the sync without any further message from this method.
            if (!UpdateVELNENIXOutlookID(bVerifySMBOutlookIDs))
            {
                SetControlEnablementForSync(true);
                return;
            }

            // Build contact lists
            int ContactCount = 0;        
            int AddToOutlook = 0;        
            int SyncIssues = 0;          
            int SyncToOutlook = 0;        
            
            // Get a copy of current Outlook contacts
            bool bValidateGUIDForEachOutlookContact = true;
            // Takes a snapshot of the current Outlook contacts with each contact's GUID validated;
            // a false result ends the sync.
            if (!GetContactsFromOutlook(bValidateGUIDForEachOutlookContact))
            {
                SetControlEnablementForSync(true);
                return;
            }

            // Default wizard instance whose per-contact arrays are filled by the Build calls and
            // read by the write loop below.
            ContactManager SyncWizard = ContactManager.DefInstance;

            // Populate new SMB contact information
            BuildAddToOutlook(ref ContactCount, ref SyncIssues, ref AddToOutlook, SyncWizard); 

            // Retrieve Removal List produced by BuildAddToOutlook
            List<string> arrRemoveFromOutlook = GetRemoveList();

            // Get sync diffs
            bool CancelSyncWithOutlook = false;

            // Populate SMB contact information that has changed
            BuildSyncToOutlook(ref ContactCount, ref SyncToOutlook, SyncWizard, ref CancelSyncWithOutlook, ref fail, arrRemoveFromOutlook);

            if (CancelSyncWithOutlook)
            {
                SyncWizard.Cancel();
                MBMessageBox.mbMsgBox("Unable to Sync with Outlook because the user declined access.");
                SetControlEnablementForSync(true);
                return;
            }

            if (fail)
            {
                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                SyncWizard.Cancel();
                SetControlEnablementForSync(true);
                return;
            }

            // Each nonzero count adds one line to the summary, worded by count: AddToOutlook 1
            // gives "1 contact will be added to Outlook." and 3 gives "3 contacts will be added to
            // Outlook.". When all four counts are zero, nothing is pending and the sync ends with
            // a message.
            if (arrRemoveFromOutlook.Count > 0 || AddToOutlook > 0 || SyncIssues > 0 || SyncToOutlook > 0 )
            {
                string pluralType = string.Empty;
                string strText = string.Empty;
                
                if (AddToOutlook > 0)
                {
                    if (AddToOutlook > 1)
                    {
                        pluralType = " contacts ";
                    }
                    else
                    {
                        pluralType = " contact ";
                    }
                    strText = AddToOutlook.ToString() + pluralType + "will be added to Outlook." + GlobalConstants.CrtLnf;
                }

                string strRemove = string.Empty;
                if (arrRemoveFromOutlook.Count > 0)
                {
                    if (arrRemoveFromOutlook.Count > 1)
                    {
                        pluralType = " contacts ";
                    }
                    else
                    {
                        pluralType = " contact ";
                    }
                    strRemove = arrRemoveFromOutlook.Count.ToString() + pluralType + "will be removed from Outlook." + GlobalConstants.CrtLnf;
                }

                string strIssues = string.Empty;
                if (SyncIssues > 0)
                {
                    if (SyncIssues > 1)
                    {
                        pluralType = " contacts have ";
                    }
                    else
                    {
                        pluralType = " contact has ";
                    }
                    strIssues = SyncIssues.ToString() + pluralType + "conflicts within the " + GateKeeper.FullProdName + " data that can be resolved in the next screen." + GlobalConstants.CrtLnf;
                }

                string strToOutlook = string.Empty;
                if (SyncToOutlook > 0)
                {
                    if (SyncToOutlook > 1)
                    {
                        pluralType = " contacts have ";
                    }
                    else
                    {
                        pluralType = " contact has ";
                    }
                    strToOutlook = SyncToOutlook.ToString() + pluralType + "conflicts between the " + GateKeeper.FullProdName + " data and Outlook data that can be resolved in the next screen." + GlobalConstants.CrtLnf;
                }

                string strMessage = "Outlook contact changes:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                if (strText.Length > 0)
                {
                    strMessage += strText;
                }
                if (strRemove.Length > 0)
                {
                    strMessage += strRemove;
                }
                if (strIssues.Length > 0)
                {
                    strMessage += strIssues;
                }
                if (strToOutlook.Length > 0)
                {
                    strMessage += strToOutlook;
                }
                
                strMessage += GlobalConstants.CrtLnf + "Do you want to continue?";
                
                // Declining here stops the sync before Outlook is changed.
                if (MBMessageBox.mbMsgBox(strMessage, MsgBoxStyle.YesNo + MsgBoxStyle.Information) == MsgBoxResult.No)
                {
                    SyncWizard.Cancel();
                    SetControlEnablementForSync(true);
                    return;
                }
                // Conflicts go to the OutlookContactProperties form for resolution. If the
                // wizard's CancelSync is set when that form returns, the sync ends before Outlook
                // is touched.
                if (SyncIssues > 0 || SyncToOutlook > 0)
                {
                    _CompaniesChecked = List1.CheckedItems.Count;
                    FormManager.Frm_Shw_Frm(OutlookContactProperties.DefInstance, 1);
                    if (SyncWizard.CancelSync)
                    {
                        SyncWizard.Cancel();
                        SetControlEnablementForSync(true);
                        return;
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("There are no contacts that need sychronization with Outlook.");
                SyncWizard.Cancel();
                SetControlEnablementForSync(true);
                return;
            }

            // Retrieve MAPIFolder reference to CustomFolder
            Microsoft.Office.Interop.Outlook.MAPIFolder oCustomFolder;
            // Fetched only after all confirmations; a failure here still ends the sync before any
            // contact is written.
            oCustomFolder = GetCustomFolder(CUSTOMFOLDER, ref fail);

            if (fail)
            {
                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                SyncWizard.Cancel();
                SetControlEnablementForSync(true);
                return;
            }

            string strDefault = "Missing entry";
            // The progress total counts every contact slot plus every removal ID. For example, 40
            // slots and 15 removals give 55, which is above 50, so the bar and Cancel button
            // appear. With 50 or fewer, only the wait cursor shows and the loop cannot be
            // cancelled.
            int intSMBEntryCount = ContactCount + arrRemoveFromOutlook.Count;
            int intSMBEntryStepper = 0;
            int progressPercent = 0;
            string strLabel = "Updating Outlook...";
            // The text drawn over the bar is offset from the bar's centre so that it sits near the
            // middle.
            PointF labelPoint = new PointF(progressBar1.Width / 2 - 45, progressBar1.Height / 2 - 5);
            if (intSMBEntryCount > 50)
            {
                progressBar1.Value = 0;
                progressBar1.Visible = true;
                // Places the Cancel button just left of the bar with a 2-pixel gap, and gives it
                // focus so a keypress can trigger it.
                btnCancel.Left = progressBar1.Left - btnCancel.Width - 2;
                btnCancel.Visible = true;

                btnCancel.Select();
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
            }


            //Cycle through contact list, and add or update contacts in Outlook 
            for (int Cntr = 1; Cntr <= ContactCount; Cntr++)
            {
                if (SyncWizard.SkipSync[Cntr] == false)  // This only goes to the parent key or linref
                {
                    // Check to see if they want to cancel.
                    if (btnCancel.Visible == true && _cancelSync == true)
                    {
                        // Cancelling here stops partway through, and contacts already written stay
                        // in Outlook.
                        _cancelSync = false;

                        if (MBMessageBox.mbMsgBox("Do you want to cancel syncing with Outlook?", MsgBoxStyle.YesNo + MsgBoxStyle.Exclamation) == MsgBoxResult.Yes)
                        {
                            progressBar1.Visible = false;
                            progressBar1.Value = 0;
                            btnCancel.Visible = false;
                            SetControlEnablementForSync(true);
                            SyncWizard.Cancel();
                            return;
                        }
                    }

                    // Counts processed contacts for the progress percentage, and at the end
                    // decides whether the success message is shown.
                    intSMBEntryStepper++ ;

                    // Copies one wizard slot into a Contact. Any of the name, title, phone,
                    // extension, email, mobile, fax or other-phone values equal to "Missing entry"
                    // becomes empty, so that placeholder is not passed to Outlook. Company and
                    // address fields are copied unchanged, and the extension is trimmed before the
                    // comparison.
                    var dbContact = new ZalriRix.MasterBuilder.UIManagement.Contact();
                    dbContact.FullName = SyncWizard.FullNameSync[Cntr].ToString();
                    if (dbContact.FullName == strDefault)
                    {
                        dbContact.FullName = "";
                    }
                    dbContact.JobTitle = SyncWizard.JobTitleSync[Cntr].ToString();
                    if (dbContact.JobTitle == strDefault)
                    {
                        dbContact.JobTitle = "";
                    }
                    dbContact.Phone = SyncWizard.PhoneSync[Cntr].ToString();
                    if (dbContact.Phone == strDefault)
                    {
                        dbContact.Phone = "";
                    }
                    dbContact.PhoneExt = SyncWizard.PhoneExtSync[Cntr].ToString().Trim();
                    if (dbContact.PhoneExt == strDefault)
                    {
                        dbContact.PhoneExt = "";
                    }
                    dbContact.EmailAddress = SyncWizard.EmailSync[Cntr].ToString();
                    if (dbContact.EmailAddress == strDefault)
                    {
                        dbContact.EmailAddress = "";
                    }
                    dbContact.MobilePhone = SyncWizard.MobileSync[Cntr].ToString();
                    if (dbContact.MobilePhone == strDefault)
                    {
                        dbContact.MobilePhone = "";
                    }
                    dbContact.FaxNumber = SyncWizard.FaxSync[Cntr].ToString();
                    if (dbContact.FaxNumber == strDefault)
                    {
                        dbContact.FaxNumber = "";
                    }
                    dbContact.OtherPhone = SyncWizard.OtherSync[Cntr].ToString();
                    if (dbContact.OtherPhone == strDefault)
                    {
                        dbContact.OtherPhone = "";
                    }
                    dbContact.CompanyName = SyncWizard.CompanySync[Cntr].ToString();
                    dbContact.BusinessAddress = SyncWizard.Address1Sync[Cntr].ToString();
                    dbContact.BusinessAddress2 = SyncWizard.Address2Sync[Cntr].ToString();
                    dbContact.BusinessCity = SyncWizard.CitySync[Cntr].ToString();
                    dbContact.BusinessState = SyncWizard.StateSync[Cntr].ToString();
                    dbContact.BusinessZip = SyncWizard.ZipSync[Cntr].ToString();

                    dbContact.UpdateFullName = SyncWizard.UpdateFullName[Cntr];
                    dbContact.UpdateJobTitle = SyncWizard.UpdateJobTitle[Cntr];
                    dbContact.UpdatePhone = SyncWizard.UpdatePhone[Cntr];
                    dbContact.UpdatePhoneExt = SyncWizard.UpdatePhoneExt[Cntr];
                    dbContact.UpdateEmail = SyncWizard.UpdateEmail[Cntr];
                    dbContact.UpdateMobile = SyncWizard.UpdateMobile[Cntr];
                    dbContact.UpdateFax = SyncWizard.UpdateFax[Cntr];
                    dbContact.UpdateOther = SyncWizard.UpdateOther[Cntr];

                    // Check for existence of contact in Outlook
                    if (SyncWizard.OutlookIDSync[Cntr].ToString().Length > 0)
                    {
                        Microsoft.Office.Interop.Outlook._ContactItem msOutlookItem = null;

                        msOutlookItem = FindContactItemByID(SyncWizard.OutlookIDSync[Cntr].ToString()); // Find the item in Outlook
                        if (msOutlookItem == null)
                        {
                            if (AddedOutlookContact(dbContact, oCustomFolder, SyncWizard.OutlookIDSync[Cntr].ToString()) == false)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                                SyncWizard.Cancel();
                                SetControlEnablementForSync(true);
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                        }
                        else
                        {
                            if (UpdatedOutlookContact(dbContact, oCustomFolder, msOutlookItem) == false)
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                                SyncWizard.Cancel();
                                SetControlEnablementForSync(true);
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                        }
                        dbContact.SMBOutlookGUID = SyncWizard.OutlookIDSync[Cntr].ToString();
                        UpdateGridDataByOutlookGUID(dbContact);
                    }
                    else
                    {
                        // Check for multiple line ref. that link to the same actrec or vndmst or reccln
                        string strLineRef = SyncWizard.LineRefSync[Cntr].ToString();
                        Dictionary<string, string> dicExistingOutlookIDs = GetVELNENIXOutlookIDFromLineGUID(strLineRef);
                        if (dicExistingOutlookIDs.Count == 0)
                        {
                            // Safer to regenerate than to pull from scrap if there is an access violation with somebody else's Outlook
                            string strSMBGUIDList = System.Guid.NewGuid().ToString();
                            strSMBGUIDList = strSMBGUIDList.Replace("-", "").ToUpper();
                            if (!AddedOutlookContact(dbContact, oCustomFolder, strSMBGUIDList))
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                                SyncWizard.Cancel();
                                SetControlEnablementForSync(true);
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                            // Populate SMB with GUID
                            UpdateGridDataByLineGUID(dbContact, strLineRef, strSMBGUIDList);
                        }
                        else
                        {
                            // Use the first key value in the set
                            string strSMBGUIDList = string.Empty;
                            // Only the first entry's value is taken. The whole dictionary is then
                            // passed on, so the other matching records receive the same ID.
                            foreach (KeyValuePair<string, string> pair in dicExistingOutlookIDs)
                            {
                                strSMBGUIDList = pair.Value;                    // The full list
                                break;
                            }
                            if (!AddedOutlookContact(dbContact, oCustomFolder, strSMBGUIDList))      // Outlook will bit bucket the Dupes
                            {
                                MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                                SyncWizard.Cancel();
                                SetControlEnablementForSync(true);
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                            // Populate SMB with GUID
                            UpdateGridDataByLineGUIDAndExistingOutlookID(dbContact, strLineRef, strSMBGUIDList, dicExistingOutlookIDs);     // Populate the rest of the matching records in SARA
                        }
                    }
                    // Update ProgressBar     
                    if (progressBar1.Visible == true)
                    {
                        // Whole percent, truncated: 27 of 55 gives 49. The bar is touched only
                        // when the value changes. DoEvents lets a pending Cancel click be handled,
                        // and the label is drawn directly on the bar after each change.
                        progressPercent = (int)((intSMBEntryStepper / (double)intSMBEntryCount) * 100);
                        if (progressBar1.Value != progressPercent)
                        {
                            progressBar1.Value = progressPercent;
                            System.Windows.Forms.Application.DoEvents();
                            progressBar1.CreateGraphics().DrawString(strLabel, new System.Drawing.Font(this.Font, FontStyle.Regular), Brushes.Black, labelPoint);
                        }
                    }

                }
            }// End for loop on ContactCount

            //Remove deleted Outlook contacts
            foreach (string strID in arrRemoveFromOutlook)
            {
                try
                {
                    Microsoft.Office.Interop.Outlook._ContactItem msOutlookItem = null;    // Un matched Outlook contract

                    msOutlookItem = FindContactItemByID(strID);
                    if (msOutlookItem != null)
                    {
                        intSMBEntryStepper++ ;
                        msOutlookItem.Delete();
                        UpdateGridDataForOutlookRemoval(strID);
                        // Update ProgressBar     
                        if (progressBar1.Visible == true)
                        {
                            progressPercent = (int)((intSMBEntryStepper / (double)intSMBEntryCount) * 100);
                            if (progressBar1.Value != progressPercent)
                            {
                                progressBar1.Value = progressPercent;
                                System.Windows.Forms.Application.DoEvents();
                                progressBar1.CreateGraphics().DrawString(strLabel, new System.Drawing.Font(this.Font, FontStyle.Regular), Brushes.Black, labelPoint);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Exception(ex, "", "");
                    MBMessageBox.mbMsgBox("Unable to continue. " + GateKeeper.FullProdName + " was not able to connect to Outlook.");
                    SyncWizard.Cancel();
                    SetControlEnablementForSync(true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // Normal end: hide the progress controls, release the wizard and re-enable the
            // controls.
            progressBar1.Visible = false;
            progressBar1.Value = 0;
            btnCancel.Visible = false;
            Cursor.Current = Cursors.Default;

            SyncWizard.Cancel();        // Release resources to conclude the process
            SetControlEnablementForSync(true);

            // If Changes is -1 again at this point, the edits are saved without a prompt, and the
            // marker is reset only when that save succeeds.
            if (Changes == -1)
            {
                Cursor.Current = Cursors.WaitCursor;
                Save();
                Cursor.Current = Cursors.Default;
                if (!_saveFailed)
                {
                    Changes = 0;
                }
            }

            // The success message appears only when at least one contact was written or deleted.
            if (intSMBEntryStepper > 0)
            {
                MBMessageBox.mbMsgBox("Your selected contacts have been synced with Outlook.");
            }

            // Empties the Outlook contact collection after a completed sync.
            _OutlookContacts.Clear();
        }

        /// <summary>
        /// Saves only when at least one company is checked; with none checked, it just clears
        /// Changes, and closes the form in single-client mode. An expired subscription shows
        /// standard message 35 and returns before anything else, leaving Changes as it was. A
        /// failed save also returns early, so Changes stays set and the form does not close.
        /// </summary>
        private void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // [ 8310.488 ] - Added Subscription Expiration check
            if (GlobalConstants.IsExpiredSubscription)
            {
                int Status = 0;
                MessageStrings.Std_Msg(35, ref Status);
                return;
            }

            string strMsg = "Reminder: Saving the contact data in this menu option will update the " + GateKeeper.FullProdName +
                " contact data records for jobs, vendors and clients.";

            int SelectedItemCount = List1.CheckedItems.Count;
            if (SelectedItemCount > 1)
            {
                strMsg += " This update can affect contact records for multiple companies.";
            }

            if (SelectedItemCount > 0)
            {
                // The && short-circuits, so the confirmation box is shown only when _SingleClient
                // is zero.
                if (_SingleClient == 0 && MBMessageBox.mbMsgBox(strMsg 
                                                                + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                                                "Do you want to continue?",
                                                                MsgBoxStyle.YesNo + MsgBoxStyle.Information) ==
                    MsgBoxResult.No)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                Save();
                Cursor.Current = Cursors.Default;

                if (_saveFailed)
                {
                    return;
                }

                if (_SingleClient == 0)
                {
                    MBMessageBox.mbMsgBox("Contact changes have been saved.");
                }
            }

            Changes = 0;

            if (_SingleClient > 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Walks grid rows 1 through the last row reported by GridManager.Fnd_Lst. A row is written
        /// back only when it has a positive record number, a snapshot in _DisplayedLines, and at
        /// least one compared column that differs from that snapshot. Each changed row gets its own
        /// connection and transaction against its company's database. The first SQL failure logs
        /// and shows the error, sets _saveFailed and returns, so rows already committed stay saved
        /// and the three follow-up steps are not run.
        /// </summary>
        private void Save()
        {
            _saveFailed = false;
            decimal intCnt = 0;
            int Index = 0;
            int iLoopTo = 0;

            iLoopTo = GridManager.Fnd_Lst(Grid1);
            for (Index = 1; Index <= iLoopTo; Index++)
            {
                intCnt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Index, _contactRecordCol));
                if (intCnt > 0)
                {
                    string Company = Grid1.get_TextMatrix(Index, _companyCol);
                    string Type = Grid1.get_TextMatrix(Index, _contactTypeCol);
                    string LineRef = Grid1.get_TextMatrix(Index, _lineRefCol);

                    // Snapshot key is company, the _Yen separator, then line reference; rows with
                    // no snapshot under this key are skipped.
                    string strKey = Company + _Yen + LineRef;

                    string strDisplayedLine = string.Empty;
                    _DisplayedLines.TryGetValue(strKey, out strDisplayedLine);
                    if (strDisplayedLine != null && strDisplayedLine.Length > 0) 
                    {
                        // The snapshot is tab-separated; fields 1 and 3 through 12 are compared
                        // with the grid cells, while fields 0 and 2 are not compared.
                        string[] strGridData = strDisplayedLine.Split(char.Parse("\t"));

                        // Uneditable data in Grid strGridData = none
                        // Editable data in Grid strGridData[1] to strGridData[11] &  strGridData[12] OutlookID
                        string strUniqueContact = Grid1.get_TextMatrix(Index, _uniqueContactCol);                               
                        string strContactName = Grid1.get_TextMatrix(Index, _contactNameCol);                                         
                        string strJobTitle = Grid1.get_TextMatrix(Index, _jobTitleCol);                                                
                        string strPhone = Grid1.get_TextMatrix(Index, _phoneCol);                                                          
                        string strPhoneExt = Grid1.get_TextMatrix(Index, _phoneExtCol);                                                
                        string strEmail = Grid1.get_TextMatrix(Index, _emailCol);                                                
                        string strCellPhone = Grid1.get_TextMatrix(Index, _cellPhoneCol);                                              
                        string strFax = Grid1.get_TextMatrix(Index, _faxCol);                                                             
                        string strOtherPhone = Grid1.get_TextMatrix(Index, _otherPhoneCol);                                              
                        string strOtherDesc = Grid1.get_TextMatrix(Index, _otherDescCol);                                              
                        string strOutlookID = Grid1.get_TextMatrix(Index, _outlookIDCol);                                              

                        // Any single difference, including the Outlook ID, rewrites all eleven
                        // editable fields for the row.
                        if ( strUniqueContact != strGridData[1] || strContactName != strGridData[3]   || 
                                    strJobTitle != strGridData[4] || strPhone != strGridData[5]        || 
                                              strPhoneExt != strGridData[6]   || strEmail != strGridData[7] || 
                                                strCellPhone != strGridData[8]|| strFax  != strGridData[9]  || 
                                                strOtherPhone != strGridData[10]|| strOtherDesc != strGridData[11] ||
                                                    strOutlookID != strGridData[12])
                        {
                            // Data changed. Do the Save update
                            string TableName = string.Empty;
                            string upperType = Type.ToUpper();
                            // Contact type chooses the table, case-insensitively; any other type
                            // leaves TableName empty.
                            switch (upperType)
                            {
                                case "JOB":
                                    TableName = "jobcnt";
                                    break;
                                case "VENDOR":
                                    TableName = "vndcnt";
                                    break;
                                case "CLIENT":
                                    TableName = "clncnt";
                                    break;
                            }

                            // A blank Outlook ID cell is first filled from the row's stored msolid
                            // value and copied back into the grid. A blank cell therefore rewrites
                            // the stored ID rather than clearing it.
                            if (strOutlookID.Length == 0)
                            {
                                using (Database oDatabase = DatabaseConnection.Server.GetDatabase(Company))
                                using (Connection oCon = oDatabase.CreateConnection())
                                {
                                    strOutlookID = MiddleMan.GetField(oCon, TableName, "msolid", LineRef, "linref");
                                }

                                Grid1.set_TextMatrix(Index, _outlookIDCol, strOutlookID);
                            }

                            using (Database oDatabase = DatabaseConnection.Server.GetDatabase(Company))
                            using (Connection oCon = oDatabase.CreateConnection())
                            {
                                try
                                {
                                    using (Transaction oTran = oCon.BeginTransaction())
                                    {
                                        // The field list and the data string must list columns in
                                        // the same order, and both end with a trailing tab. A
                                        // column added to one must be added to the other at the
                                        // same position.
                                        string strFields = "unqcnt\tcntnme\tjobttl\tphnnum\tphnext\te_mail\tcllphn\tfaxnum\tothphn\tothdsc\tmsolid\t";
                                        // The comparison is case-insensitive: "Yes" is stored as
                                        // "Y", and any other text, such as "No", is stored as an
                                        // empty string.
                                        if (strUniqueContact.ToLower() == "yes")
                                        {
                                            strUniqueContact = "Y";
                                        }
                                        else
                                        {
                                            strUniqueContact = "";
                                        }
                                        string strData = strUniqueContact + "\t" + strContactName + "\t" + strJobTitle + "\t" +
                                                strPhone + "\t" + strPhoneExt + "\t" + strEmail + "\t" +
                                                strCellPhone + "\t" + strFax + "\t" + strOtherPhone + "\t" +
                                                strOtherDesc + "\t" + strOutlookID + "\t";
                                        // Updates the record whose linref equals LineRef inside
                                        // the transaction; the commit runs only if no SQLException
                                        // was thrown first.
                                        MiddleMan.IsUpdatedField(oTran, TableName, strFields, strData,
                                                                                LineRef, "linref", false);

                                        oTran.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    _saveFailed = true;
                                    return;
                                }
                            }                                
                        }
                    }                       
                }
            }
            // After all rows are written, deleted contacts are removed, then UpdateSARA runs, and
            // last the snapshot dictionaries are rebuilt. Rebuilding last makes the just-saved
            // values the baseline for the next comparison.
            RemoveDeletedContacts();
            UpdateSARA();
            BuildDisplayedLineDictionaries();
        }

        private void CloseSelectedCompanyContactTables()
        {
            for (int Idx = 0; Idx <= List1.Items.Count - 1; Idx++)
            {
                if (List1.GetItemChecked(Idx) == true)
                {
                    string strCoNo = List1.Items[Idx].ToString();
                }
            }
        }

        /// <summary>
        /// Turns on or off every control that could start another action while a sync runs.
        /// SyncWithOutlook calls it with false once the folder check passes, and with true on each
        /// exit after that.
        /// </summary>
        private void SetControlEnablementForSync(bool enablement)
        {
            chkShowCompanies.Enabled = enablement;
            lblOutlookInstruction.Enabled = enablement;
            mbToolBar1.SetCommandButtonEnablement("btnFormatPhoneNumbers", enablement);
            mbToolBar1.SetCommandButtonEnablement("btnSyncWithOutlook", enablement);
            mbToolBar1.SetCommandButtonEnablement("btnSave", enablement);
            mbToolBar1.SetCommandButtonEnablement("btnPrint", enablement);
            Frame_GridBtn.Enabled = enablement;
            splitContainer1.Enabled = enablement;
            _Btn_View_1.Enabled = enablement;
        }

        /// <summary>
        /// Keeps only Save, its separator and Print, then inserts Sync before Save and Format Phone
        /// Numbers before Sync. The result is the order Format, Sync, Save, Print. Every
        /// ToolStripButton on the strip, including the kept ones, is then wired to Btn_Cmd_Click.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnSaveSeparator", "btnPrint" });

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SyncWithOutlook, "btnSave", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.FormatPhoneNumbers, "btnSyncWithOutlook", MBToolBar.InsertRelation.InsertBefore, true);

            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += new EventHandler(Btn_Cmd_Click);
                }
            }
        }

        /// <summary>
        /// Dispatches on the clicked button's Name after calling FormManager.Frm_Nxt_Tab. Save and
        /// Print reuse their menu handlers, and unknown names do nothing.
        /// </summary>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            string key = ((ToolStripButton)eventSender).Name;
            
            switch (key)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
                case "btnSyncWithOutlook":
                    SyncWithOutlook();
                    break;
                case "btnFormatPhoneNumbers":
                    FormatPhoneNumbers();
                    break;                
                default:
                    break;
            }
        }

        /// <summary>
        /// Only user, Windows shutdown and Task Manager closes ask about unsaved changes; other
        /// close reasons close without asking. Cancel keeps the form open, Yes saves first, and any
        /// other answer closes without saving.
        /// </summary>
        private void Frm7_4_FormClosing(Object sender, FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing ||
                UnloadMode == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case MessageBoxResult.Cancel:
                        eventArgs.Cancel = true;
                        break;
                    case MessageBoxResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        // Mnu_Save_Click leaves Changes unchanged only when the subscription has
                        // expired, the user answers No or the save fails, and in those cases
                        // closing is cancelled.
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// When the current column is the email column, the address is first opened in Outlook
        /// through GridManager. The cell editor then opens in every case and receives Changes by
        /// ref, so it can mark edits.
        /// </summary>
        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
            if (Grid1.Col == this._emailCol)
            {
                GridManager.Grd_LaunchOutlook(Grid1, this._emailCol);
            }
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }
    }
}
