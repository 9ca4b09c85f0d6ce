/*
 * Keeps contacts in a named subfolder of Outlook's default Contacts folder in step with the
 * application, and also provides a static menu-security check and this form's shared-instance
 * plumbing. Each Outlook helper first starts an Outlook application object through
 * Outlook.TryCreateApplicationObject, then works among the direct subfolders of the default
 * Contacts folder, matching them by exact name. GetContactsFromOutlook loads the custom folder's
 * items into _OutlookContacts, keyed by the text user property "SMBOutlookGUID".
 * AddedOutlookContact writes that property on each new item, and FindContactItemByID reads the
 * cache back, so the cache must be loaded before lookups. For folders with more than 500 items the
 * load shows a progress bar and can show a cancel button, whose click handler sets _cancelSync for
 * the load loop to poll between items.
 */
using Microsoft.Office.Interop.Outlook;
using Sage.ExtensionMethods;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.BODLogic;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UCApp;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : VbxForm
    {
        #region Initialize / Dispose 

        /// <summary>
        /// Hands out one shared form, building a new one when none is stored or the stored one has
        /// been disposed. m_InitializingDefInstance is raised around the constructor call so the
        /// constructor stores itself as the default, and mHasDefInstance then marks the form as one
        /// created through this property. The setter stores any value, including null, without
        /// checks.
        /// </summary>
        public static Frm7_4 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm7_4();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }

                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }
        /// <summary>
        /// Creates a new instance of the Frm7_4 class.
        /// </summary>
        public Frm7_4()
        {
            // A form only claims the shared slot while the slot is empty. It does so either
            // because DefInstance is building it, or because this form type declares the
            // assembly's entry point. If reading the entry point throws, for example when
            // EntryPoint is null, the error is logged and the form stays unregistered.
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
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc);
                    }
                }
            }

            // isInitializingComponent is true only while InitializeComponent runs. The Initialize
            // calls after it run with the flag already cleared.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            this.InitializeLabel1();
            this.InitializeMnu_Pop();
            this.InitializeBtn_Gtx();
            this.InitializeBtn_View();
            this.InitializeBtn_Grd();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="Disposing"></param>
        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Only the designer's components container is disposed here; the base class handles
            // the rest.
            if (Disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(Disposing);
        }

        #endregion

        #region Variables

        /// <summary>
        /// These control arrays have fixed lengths (2, 2, 15, 14 and 1) and are indexed from 0.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];

        public Button[] Btn_View = new Button[2];

        public Button[] Btn_Grd = new Button[15];

        public Label[] Label1 = new Label[14];

        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];

        private string TblNme = string.Empty;
        private string FldStr = string.Empty;
        private string EntDta = string.Empty;
        private string formBasicCaption = string.Empty;
        private ContextMenuStrip popup = new ContextMenuStrip();

        private Dictionary<string, string> _DisplayedLines = new Dictionary<string, string>();
        private Dictionary<string, string> _DisplayedEmailLines = new Dictionary<string, string>();
        private Dictionary<string, string> _DisplayedFaxLines = new Dictionary<string, string>();
        /// <summary>
        /// Cache of Outlook contact items keyed by the value of their "SMBOutlookGUID" user
        /// property. GetContactsFromOutlook clears and refills it, and when the same key appears
        /// twice the first item wins.
        /// </summary>
        private Dictionary<string, _ContactItem> _OutlookContacts = new Dictionary<string, _ContactItem>();

        private List<Control> otherGridControls = new List<Control>();

        /// <summary>
        /// Fixed grid column indexes used by the grid code; index 4 has no named field in this
        /// list.
        /// </summary>
        private int _companyCol = 1;
        private int _contactTypeCol = 2;
        private int _contactRecordCol = 3;
        private int _outlookLinkCol = 5;
        private int _uniqueContactCol = 6;
        
        private int _contactNameCol = 7;
        private int _jobTitleCol = 8;
        private int _phoneCol = 9;
        private int _phoneExtCol = 10;
        private int _emailCol = 11;
        private int _cellPhoneCol = 12;
        private int _faxCol = 13;
        private int _otherPhoneCol = 14;
        private int _otherDescCol = 15;

        private int _lineRefCol = 16;
        private int _outlookIDCol = 17;

        /// <summary>
        /// Default widths scale with the display DPI and are truncated to whole pixels; with a
        /// dpiFactor of 1.25 they become 175 and 125.
        /// </summary>
        private int defaultCompanyNameColWidth = (int) (140 * GlobalConstants.dpiFactor);
        private int defaultPhoneNumberColWidth = (int) (100 * GlobalConstants.dpiFactor);		

        #endregion

        #region --- VB Code Ported ---

        /// <summary>
        /// Checks the current user's access to a menu at up to three levels (Mnu1, then Mnu1/Mnu2,
        /// then Mnu1/Mnu2/Mnu3; a zero skips a level) and returns -1 for allowed, 0 for denied. A
        /// level with no security groups, or a supervisor user, passes that level. Otherwise at
        /// least one of the user's groups must match; a miss at level 1 or 2 returns 0 at once with
        /// hasSaveRights untouched, while a miss at level 3 still goes on to fill hasSaveRights.
        /// </summary>
        private static int Verify_Group(int Mnu1, int Mnu2, int Mnu3, Connection companyConnection, string[] groups, ref bool hasSaveRights)
        {
            int Verify_GroupRet = 0;
            int I = 0;
            System.Text.StringBuilder sTemp = new System.Text.StringBuilder();
            sTemp.Append(string.Empty);
            string sGroup = string.Empty;
            string Dup1 = string.Empty;
            string savechar = string.Empty;
            int found = 0;
            string SaveGrps = string.Empty;
            string sGroups = string.Empty;

            // For each group that protects the menu, scan the user's five group entries. An entry
            // matches when the number read from its first "|" field equals the group. The field
            // returned by the second Str_Nxt_Str call on the same ref string is collected into
            // sTemp for the save-rights test.
            List<int> lstSecGrps = ZalriRix.BusinessLogic.Security.GetSecurityGroupsForMenu(companyConnection, Mnu1, 0, 0);
            found = 0;
            if (lstSecGrps.Count > 0 && !ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
            {
                foreach (int i in lstSecGrps)
                {
                    // Only groups[1] through groups[5] are read, so the array needs at least six
                    // elements; index 0 is ignored.
                    for (I = 1; I <= 5; I++)
                    {
                        Dup1 = groups[I];
                        int grpNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|"));
                        if (grpNum == i)
                        {
                            found = -1;
                            sTemp.Append(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|") + "|");
                        }
                    }
                }
                // Denied at the first level: return 0 straight away without touching
                // hasSaveRights.
                if (found == 0)
                {
                    return 0;
                }
                else
                {
                    Verify_GroupRet = -1;
                }
            }
            else
            {
                Verify_GroupRet = -1;
            }

            //Verify 2

            if (Mnu2 != 0)
            {
                // sTemp is restarted here, so the save-rights fields come from the deepest
                // restricted level that was checked. Level 2 still passes the parent Mnu1 to the
                // lookup.
                List<int> lstSecGrps2 = ZalriRix.BusinessLogic.Security.GetSecurityGroupsForMenu(companyConnection, Mnu1, Mnu2, 0);
                found = 0;
                if (lstSecGrps2.Count > 0 && !ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    sTemp = new System.Text.StringBuilder("");
                    foreach (int i in lstSecGrps2)
                    {
                        for (I = 1; I <= 5; I++)
                        {
                            Dup1 = groups[I];
                            int grpNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|"));
                            if (grpNum == i)
                            {
                                found = -1;
                                sTemp.Append(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|") + "|");
                            }
                        }
                    }
                    if (found == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        Verify_GroupRet = -1;
                    }
                }
                else
                {
                    Verify_GroupRet = -1;
                }
            }

            //Verify3
            if (Mnu3 != 0)
            {
                // Unlike levels 1 and 2, a miss here only sets the result to 0 and does not
                // return. The hasSaveRights step below therefore still runs for a denied level 3.
                List<int> lstSecGrps3 = ZalriRix.BusinessLogic.Security.GetSecurityGroupsForMenu(companyConnection, Mnu1, Mnu2, Mnu3);
                found = 0;
                if (lstSecGrps3.Count > 0 && !ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    sTemp = new System.Text.StringBuilder("");
                    foreach (int i in lstSecGrps3)
                    {
                        for (I = 1; I <= 5; I++)
                        {
                            Dup1 = groups[I];
                            int grpNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|"));
                            if (grpNum == i)
                            {
                                found = -1;
                                sTemp.Append(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|") + "|");
                            }
                        }
                    }
                    if (found == 0)
                    {
                        Verify_GroupRet = 0;
                    }
                    else
                    {
                        Verify_GroupRet = -1;
                    }

                }
                else
                {
                    Verify_GroupRet = -1;
                }
            }



            //Fill save rights if 3 not specified
            if (sTemp.ToString().Length == 0)
            {
                // Nothing was collected, for example for a supervisor or a menu with no groups at
                // any checked level. In that case, the second field of every entry whose first
                // field is non-empty is gathered instead.
                for (I = 1; I <= 5; I++)
                {
                    Dup1 = groups[I];
                    sGroup = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|");
                    if (sGroup.Length != 0)
                    {
                        sTemp.Append(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Dup1, "|") + "|");
                    }
                }
            }

            // Save rights hold when any collected field contains a 'Y'; with fields "N|" and "Y|"
            // collected, the result is true.
            hasSaveRights = sTemp.ToString().IndexOf('Y') >= 0;


            // The VB-style -1 stands for true here.
            return Verify_GroupRet;

        }

        /// <summary>
        /// Returns true only when a direct subfolder of the default Contacts folder has exactly
        /// this name; the comparison is case-sensitive. If Outlook cannot be started, the status
        /// message is shown and false is returned without setting cantConnectToOutlook. That flag
        /// is set only when an exception escapes the lambda.
        /// </summary>
        private bool CustomFolderExists(string folderName, ref bool cantConnectToOutlook)
        {
            _NameSpace n = null;
            MAPIFolder calenderFolder = null;

            try
            {
                return this.WithWaitCursor(() =>
                {
                        string statusMessage;
                        Microsoft.Office.Interop.Outlook.Application outlookApp;
                        var created  = Outlook.TryCreateApplicationObject(out statusMessage, out outlookApp);
                        if (!created)
                        {
                            // The cursor is reset before the message box appears, since the lambda
                            // is running under a wait cursor.
                            this.UseDefaultCursor();
                            MBMessageBox.mbMsgBox(statusMessage);
                            return false;
                        }

                        n = outlookApp.Session;

                        calenderFolder = n.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                        // Only the immediate subfolders are searched, not nested ones.
                        foreach (MAPIFolder folder in calenderFolder.Folders)
                        {
                            if (folder.Name == folderName)
                            {
                                return true;
                            }
                        }

                        calenderFolder = null;

                        return false;
                });
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
                cantConnectToOutlook = true;
            }
            return false;
        }

        /// <summary>
        /// Adds a contacts-type subfolder with this name under the default Contacts folder. If
        /// Outlook cannot be started, only the status message is shown; any exception is logged and
        /// sets cantConnectToOutlook.
        /// </summary>
        private void CreateCustomFolder(string customFolder, ref bool cantConnectToOutlook)
        {
            try
            {
                this.WithWaitCursor(() =>
                {
                         string statusMessage;
                         Microsoft.Office.Interop.Outlook.Application outlookApp;
                         var created = Outlook.TryCreateApplicationObject(out statusMessage, out outlookApp);
                         if (created)
                         {
                             var mapiFolder = outlookApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                             var folder = mapiFolder.Folders.Add(customFolder, OlDefaultFolders.olFolderContacts);
                             // Lists the new folder as an Outlook address book so its contacts can
                             // be picked when addressing mail.
                             folder.ShowAsOutlookAB = true;
                            }
                        else
                        {
                            this.UseDefaultCursor();
                            MBMessageBox.mbMsgBox(statusMessage);
                        }
                });
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
                cantConnectToOutlook = true;
            }
        }

        /// <summary>
        /// Returns the matching direct subfolder of the default Contacts folder, or null. Null also
        /// comes back when Outlook could not be started (after its message is shown) or when no
        /// folder has the name; in both cases cantConnectToOutlook is left unchanged.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.MAPIFolder GetCustomFolder(string customFolder,
                                                                            ref bool cantConnectToOutlook)
        {
            try
            {
                return this.WithWaitCursor<MAPIFolder>(() =>
                {
                    MAPIFolder calenderFolder = null;
                    _NameSpace n = null;
                    string statusMessage;
                    Microsoft.Office.Interop.Outlook.Application outlookApp;
                    var created = Outlook.TryCreateApplicationObject(out statusMessage, out outlookApp);
                    if (!created)
                    {
                        this.UseDefaultCursor();
                        MBMessageBox.mbMsgBox(statusMessage);
                        return null;
                    }

                    n = outlookApp.Session;
                    
                    calenderFolder = n.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                    foreach (MAPIFolder folder in calenderFolder.Folders)
                    {
                        if (folder.Name == customFolder)
                        {
                            return folder;
                        }
                    }
                    return null;
                });
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
            }
            // Reached only after an exception, because the try block always returns.
            cantConnectToOutlook = true;
            return null;
            }

        /// <summary>
        /// Any failure to get the folder counts as zero contacts.
        /// </summary>
        private int GetNumberOfContactsInOutlook()
        {
            var cantConnectToOutlook = false;
            MAPIFolder calenderFolder = GetCustomFolder(CUSTOMFOLDER, ref cantConnectToOutlook);
            if (calenderFolder != null)
                return calenderFolder.Items.Count;
            else
                return 0;
        }

        /// <summary>
        /// Rebuilds the _OutlookContacts cache from the custom folder and returns true when every
        /// item was read. It returns false when an exception occurred while fetching the folder, or
        /// when the user confirms a cancel; in both cases the cache is left empty.
        /// </summary>
        private bool GetContactsFromOutlook(bool showCancelButton)
        {
            var cantConnectToOutlook = false;
            object myMissing = Type.Missing;
            _OutlookContacts.Clear();
            MAPIFolder customContactFolder = GetCustomFolder(CUSTOMFOLDER, ref cantConnectToOutlook);
            
            // Only the exception flag from GetCustomFolder is checked here; a null folder returned
            // without an exception reaches the Items access below.
            if (cantConnectToOutlook) return false;

            var numOfOutlookContacts = customContactFolder.Items.Count;
           
            int count = 0;
            int progress = 0;
            var textToDisplay = "Retrieving contact information from Outlook...";

            // Fixed offset for the status text drawn over the bar; a 400x20 bar puts the text at
            // (85, 5).
            var textLocation = new PointF((progressBar1.Width / 2 ) - 115, (progressBar1.Height / 2 ) - 5);
            // Folders with 500 or fewer items load without a progress bar or cancel button, under
            // a wait cursor only.
            if (numOfOutlookContacts > 500)
            {
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                if (showCancelButton)
                {
                    // Places the cancel button 2 pixels to the left of the progress bar and gives
                    // it focus.
                    btnCancel.Left = progressBar1.Left - btnCancel.Width - 2;
                    btnCancel.Visible = true;
                    btnCancel.Select();
                }
            }
            
            foreach (_ContactItem contactItem in customContactFolder.Items)
            {
                // _cancelSync is set by btnCancel_Click, which can only run during the DoEvents
                // call below. The flag is cleared before asking, so answering No carries on and
                // lets a later click ask again.
                if (btnCancel.Visible && _cancelSync)
                {
                    _cancelSync = false;
                    if (MBMessageBox.mbMsgBox("Do you want to cancel syncing with Outlook?",
                              MBMessageboxButtonsEnum.YesNo) == MBMessageboxResultEnum.Yes)
                    {
                        _OutlookContacts.Clear();
                        progressBar1.Visible = false;
                        progressBar1.Value = 0;
                        btnCancel.Visible = false;
                        return false;
                    }
                }

                // Without a visible cancel button the loop keeps the wait cursor.
                if (!btnCancel.Visible)
                {
                    Cursor.Current = Cursors.WaitCursor;
                }
                
                count = count + 1;
                // Items with no "SMBOutlookGUID" property are skipped.
                var userProp = contactItem.UserProperties.Find("SMBOutlookGUID", myMissing);
                // Keys are the property value as text. A later item with an already-seen key is
                // ignored, so FindContactItemByID returns the first one found.
                if (userProp !=null && !_OutlookContacts.ContainsKey(userProp.Value.ToString()))
                {
                    _OutlookContacts.Add(userProp.Value.ToString(), contactItem);
                }


                //Update the progress bar
                if (progressBar1.Visible)
                {
                    //Find the current progress
                    progress = (Int32)((count / (double)numOfOutlookContacts) * 100);

                    // Progress is the integer percentage of items read, so 250 of 1000 items gives
                    // 25. The bar, DoEvents and text are updated only when that percentage
                    // changes, which means at most about 100 times per load.
                    if (progressBar1.Value != progress)
                    {
                        progressBar1.Value = progress;
                        // Pumps the message queue so the bar repaints and a cancel click can be
                        // handled.
                        System.Windows.Forms.Application.DoEvents();

                        using (var font1 = new Font(Font, FontStyle.Regular))
                        {
                            // The text is drawn onto the bar after each update because the bar's
                            // own repaint clears it.
                            progressBar1.CreateGraphics().DrawString(textToDisplay, font1, Brushes.Black, textLocation);
                        }
                    }

                }
            }
            
            // Normal completion restores the bar, button and cursor to their idle state.
            progressBar1.Visible = false;
            progressBar1.Value = 0;
            btnCancel.Visible = false;
            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Looks up the cache filled by GetContactsFromOutlook and returns null when the id is
        /// absent or the cache has not been loaded.
        /// </summary>
        private _ContactItem FindContactItemByID(string smbOutlookId)
        {
            _ContactItem contactItem = null;
            _OutlookContacts.TryGetValue(smbOutlookId, out contactItem);

            return contactItem;
        }

        /// <summary>
        /// Creates a new contact in the given folder, copies the contact's fields and saves it. It
        /// returns false after logging when any step throws; in that case the item may or may not
        /// have been saved.
        /// </summary>
        private bool AddedOutlookContact(Contact contact, MAPIFolder customFolder, string smbOutlookID)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.ContactItem outlook_contact =
                    (Microsoft.Office.Interop.Outlook.ContactItem)
                    customFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);
                outlook_contact.FullName = contact.FullName;
                outlook_contact.JobTitle = contact.JobTitle;
                outlook_contact.Email1Address = contact.EmailAddress;
                outlook_contact.MobileTelephoneNumber = contact.MobilePhone;
                var outlookContactPhone = string.Empty;
                // The extension is reduced by FormatPhoneWithOnlyNumbers and appended only if
                // something remains. If that gives "12", a phone of "555-1234" is stored as
                // "555-1234 Ext. 12".
                if (contact.PhoneExt != null)
                {
                    outlookContactPhone = MBString.FormatPhoneWithOnlyNumbers(contact.PhoneExt);
                    if (outlookContactPhone.Length > 0)
                    {
                        outlookContactPhone = " Ext. " + outlookContactPhone;
                    }
                }
                outlook_contact.BusinessTelephoneNumber = contact.Phone + outlookContactPhone;
                outlook_contact.BusinessFaxNumber = contact.FaxNumber;
                outlook_contact.Business2TelephoneNumber = contact.OtherPhone;
                outlook_contact.CompanyName = contact.CompanyName;
                outlook_contact.BusinessAddressStreet = contact.BusinessAddress;
                outlook_contact.BusinessAddressCity = contact.BusinessCity;
                outlook_contact.BusinessAddressState = contact.BusinessState;
                outlook_contact.BusinessAddressPostalCode = contact.BusinessZip;

                UserProperty myUserProperty;
                // Adds the "SMBOutlookGUID" text property, also added to the folder's fields, and
                // stores the id in it. This is the key GetContactsFromOutlook reads back to match
                // Outlook items to application contacts.
                myUserProperty = outlook_contact.UserProperties.Add("SMBOutlookGUID", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, true, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                outlook_contact.UserProperties["SMBOutlookGUID"].Value = smbOutlookID;

                // Nothing is written to Outlook until Save is called.
                outlook_contact.Save();

                return true;
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Overwrites an existing Outlook contact's name, title, email and phone fields, then saves
        /// it. Company, address and the "SMBOutlookGUID" property are left as they were, and the
        /// customFolder argument is not read. It returns false after logging when any step throws.
        /// </summary>
        private bool UpdatedOutlookContact(Contact contact, MAPIFolder customFolder,
                                           Microsoft.Office.Interop.Outlook._ContactItem updateContact)
        {
            try
            {
                updateContact.FullName = contact.FullName;
                updateContact.JobTitle = contact.JobTitle;
                updateContact.Email1Address = contact.EmailAddress;
                updateContact.MobileTelephoneNumber = contact.MobilePhone;
                var outlookContactPhone = string.Empty;
                // An empty extension is skipped before formatting, so the business phone is then
                // just contact.Phone.
                if (contact.PhoneExt != null && contact.PhoneExt.Length > 0)
                {
                    outlookContactPhone = MBString.FormatPhoneWithOnlyNumbers(contact.PhoneExt);
                    if (outlookContactPhone.Length > 0)
                    {
                        outlookContactPhone = " Ext. " + outlookContactPhone;
                    }
                }
                updateContact.BusinessTelephoneNumber = contact.Phone + outlookContactPhone;
                updateContact.BusinessFaxNumber = contact.FaxNumber;
                updateContact.Business2TelephoneNumber = contact.OtherPhone;
                updateContact.Save();
                return true;
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Renames the subfolder called OLDCUSTOMFOLDER under the default Contacts folder to
        /// CUSTOMFOLDER. It returns false when an exception is logged. If Outlook cannot be
        /// started, the message is shown and the method still returns true.
        /// </summary>
        private bool RenameOutlookFolder()
        {
            bool success = true;
            try
            {
                this.WithWaitCursor(() =>
                {
                    MAPIFolder calenderFolder = null;
                    MAPIFolder sageMBFolder = null;
                    _NameSpace n = null;

                    string statusMessage;
                    Microsoft.Office.Interop.Outlook.Application outlookApp;
                    var created = Outlook.TryCreateApplicationObject(out statusMessage, out outlookApp);
                    if (!created)
                    {
                        this.UseDefaultCursor();
                        MBMessageBox.mbMsgBox(statusMessage);
                        return;
                    }
                    n = outlookApp.Session;
                    
                    calenderFolder = n.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                    // Stops at the first direct subfolder with the old name.
                    foreach (MAPIFolder folder in calenderFolder.Folders)
                    {
                        if (folder.Name == OLDCUSTOMFOLDER)
                        {
                            folder.Name = CUSTOMFOLDER;
                            sageMBFolder = folder;
                            break;
                        }
                    }

                    object myMissing = Type.Missing;
                    // Reads only the first item's Email1Address and then stops. If no folder had
                    // the old name, sageMBFolder is still null here, the access throws, and the
                    // catch below returns false.
                    foreach (_ContactItem contactItem in sageMBFolder.Items)
                    {
                        var cStr = contactItem.Email1Address;
                        break;
                    }
                });
            }
            catch (System.Runtime.InteropServices.COMException comExc)
            {
                // COM errors and all other exceptions are both logged and both make the method
                // return false.
                Sage.Diagnostics.Log.Exception(comExc);
                int errCode = comExc.ErrorCode;
                success = false;
            }
            catch (System.Exception exc)
            {
                Sage.Diagnostics.Log.Exception(exc);
                success = false;
            }
            return success;
        }


        #endregion

        #region --- UI Events ---

        /// <summary>
        /// Only raises the flag; GetContactsFromOutlook checks it on its next item after DoEvents
        /// lets this click through.
        /// </summary>
        private  void btnCancel_Click(object sender, EventArgs e)
        {
            _cancelSync = true;
        }

        #endregion
    }
}
