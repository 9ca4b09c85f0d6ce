/*
 * Shows a dialog for emailing a report about one owner record. On load it looks up the record's
 * client, vendor, job and related employee numbers, fills a three-level contact tree with the
 * addresses that pass the email check, and arranges its panels. The user toggles leaf contacts by
 * click, Space or Enter, may type extra semicolon-separated addresses and picks options, and every
 * toggle re-evaluates whether OK is enabled. OK validates the input, hands the recipients,
 * options, subject, body and attachment name to DistributionListManager, then hides the form,
 * while any close flags the distribution as cancelled. In Outlook-form mode the extra-address,
 * option and settings panels are hidden and only the checked addresses are passed on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.HelpViewer;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class EmailForm : VbxForm
    {

        #region Private Members

        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Set by a mouse press or by Space/Enter in the tree, and cleared by the first handler
        /// that uses it. A leaf's check state toggles only while it is true, so moving the
        /// selection with the arrow keys never ticks a contact.
        /// </summary>
        private bool mblnSelectNode;
        /// <summary>
        /// Record numbers resolved in EmailForm_Load from the owner record, where zero means none
        /// was found. LoadContacts skips any contact group whose number is zero.
        /// </summary>
        private decimal clientNumber;
        private decimal vendorNumber;
        private decimal jobNumber;
        /// <summary>
        /// Read from the job's actrec row in one tab-separated fetch. They are only filled when
        /// jobNumber is positive and stay zero otherwise.
        /// </summary>
        private decimal jobClientNumber;
        private decimal jobEstimator;
        private decimal jobSupervisor;
        private decimal jobSalesPerson;
        private decimal jobArchitect;
        private decimal jobLender;
        /// <summary>
        /// Backing store for DefInstance. The constructor also fills it when the first instance is
        /// created under DefInstance, or when this form type declares the program's entry point.
        /// </summary>
        private static EmailForm m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is constructing a form, so that the constructor
        /// registers that new instance as the default one.
        /// </summary>
        private static bool m_InitializingDefInstance;

        #endregion


        #region Public Members

        /// <summary>
        /// Chosen email transport for the current user. Get_Connection_Info loads it, the Email
        /// Settings button may change it, and OK saves it again before sending.
        /// </summary>
        public EmailHandler.EmailMethod EmailMethod;
        /// <summary>
        /// The record being emailed and its table are read during Load, Configure_The_Form and
        /// attachment selection, so they need to be assigned before the form is first shown.
        /// </summary>
        public decimal OwnerRecordNumber;
        public string OwnerTableName = string.Empty;
        /// <summary>
        /// Copied into the report attachment name box by DisplayDefaults during Load. OK refuses to
        /// continue while that box is blank.
        /// </summary>
        public string DefaultReportTitle = string.Empty;
        /// <summary>
        /// Indexed 1 to 3 to match the radio-button names, and slot 0 stays null. OK maps 1 to
        /// High, 2 to Normal and 3 to Low importance, which agrees with the button captions.
        /// </summary>
        public RadioButton[] optPriority = new RadioButton[4];

        #endregion

        /// <summary>
        /// Each value picks a top-level tree category and a one-letter key prefix (see
        /// GetNodeKeyFromContactType). It also decides which column Add_To_Tree reads the address
        /// from.
        /// </summary>
        public enum ContactType
        {
            Job,
            Client,
            Vendor,
            JobClient,
            JobSupervisor,
            JobEstimator,
            JobSalesPerson,
            JobArchitect,
            JobLender,
            OtherEmployees
        }

        /// <summary>
        /// Registers this instance as the shared default only when none exists yet. After that it
        /// builds the designer controls and fills the optPriority array, which OK depends on.
        /// </summary>
        public EmailForm()
            : base()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // GetExecutingAssembly().EntryPoint is null when the assembly has no entry
                    // point, so the dereference can throw. The empty catch then just leaves the
                    // default instance unset.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //InitializeRadioButtons
            InitializeoptPriority();

        }

        /// <summary>
        /// Must run after InitializeComponent, because the radio-button fields are null before it.
        /// </summary>
        private void InitializeoptPriority()
        {
            optPriority[3] = _optPriority_3;
            optPriority[2] = _optPriority_2;
            optPriority[1] = _optPriority_1;
        }

        #region Public Members

        /// <summary>
        /// Runs SqlQry and adds one tree entry per row whose address passes Str_Valid_Email. Rows
        /// that fail the check are dropped silently. Contact rows hang under an entity node that is
        /// shared by all contacts of the same record. Employee rows get their own entity node,
        /// titled with the name, above a single address leaf. Returns true when at least one leaf
        /// was added, which LoadContacts uses to prune empty categories. FldStr is not read here.
        /// </summary>
        public bool Add_To_Tree(string SqlQry, string FldStr, ContactType contactType)
        {
            TreeNode NewNode = null;
            string NewNodeKey = string.Empty;
            string KeyStr = string.Empty;
            bool ValidEmail = false;
            string Fld = string.Empty;
            bool nodeAdded = false;
            string[] StrArray = new string[6];

            // Uses the shared database connection rather than a connection owned by the caller. An
            // empty result simply returns false.
            RowData arry = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, SqlQry);

            System.Collections.Generic.List<string> SQLData = arry.GetFieldData();
            if (SQLData.Count > 0)
            {
                foreach (string Arry_Rec in SQLData)
                {
                    // The code reads the record number from index 1 and the address from index 4
                    // for contact rows, or from index 2 for employee rows. Those positions match
                    // e_mail in the field lists built by LoadContacts when counted from 1.
                    StrArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Arry_Rec);
                    ValidEmail = false;
                    // Contact-table queries carry e_mail as their fourth field. Employee queries
                    // ("recnum,e_mail,fullst") carry it second, so the two groups of types
                    // validate different slots.
                    switch (contactType)
                    {
                        case ContactType.Job:
                        case ContactType.Client:
                        case ContactType.Vendor:
                        case ContactType.JobClient:
                        case ContactType.JobArchitect:
                        case ContactType.JobLender:
                            if (ZalriRix.StringUtilities.MBString.Str_Valid_Email(StrArray[4]))
                            {
                                ValidEmail = true;
                            }
                            else
                            {
                                // Clearing the failed address only affects this row's local array.
                                // The row adds nothing because ValidEmail stays false.
                                StrArray[4] = "";
                            } break;

                        case ContactType.JobSupervisor:
                        case ContactType.JobEstimator:
                        case ContactType.JobSalesPerson:
                        case ContactType.OtherEmployees:
                            if (ZalriRix.StringUtilities.MBString.Str_Valid_Email(StrArray[2]))
                            {
                                ValidEmail = true;
                            }
                            else
                            {
                                StrArray[2] = "";
                            } break;
                    }
                    if (ValidEmail)
                    {
                        nodeAdded = true;
                        // The letter prefix keeps entity keys unique across categories. For
                        // example, client record 42 becomes "C42", while the same record shown as
                        // a job client becomes "T42", so the tree-wide Find below never finds
                        // another category's node.
                        NewNodeKey = GetNodeKeyFromContactType(contactType);

                        // StrArray[1] is the record number of the contact's owner. All contact
                        // rows of that owner therefore share this key and land under one entity
                        // node.
                        KeyStr = NewNodeKey + StrArray[1];
                        switch (contactType)
                        {
                            case ContactType.Job:
                                // The entity node is created only for the first valid row of a
                                // record. Later rows skip this and are found again by the Find
                                // call that follows.
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("JobParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string Title = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    Title = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + Title, "blank", "blank");
                                // The Tag holds the bare address without the bracketed name. OK
                                // reads Tag for the recipient lists, so display text changes do
                                // not affect sending.
                                NewNode.Tag = StrArray[4]; break;

                            case ContactType.Client:
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("ClientParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string sTitle = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    sTitle = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + sTitle, "blank", "blank");
                                NewNode.Tag = StrArray[4]; break;

                            case ContactType.Vendor:
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("VendParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string tTitle = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    tTitle = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + tTitle, "blank", "blank");
                                NewNode.Tag = StrArray[4]; break;

                            case ContactType.JobClient:
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("JobClientParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string aTitle = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    aTitle = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + aTitle, "blank", "blank");
                                NewNode.Tag = StrArray[4]; break;

                            // Employee rows are added without a prior Find. Each row creates a
                            // fresh entity node titled with fullst (StrArray[3]) and one leaf
                            // showing the address.
                            case ContactType.JobSupervisor:
                                // Add Employee
                                NewNode = treContacts.Nodes.Find("JobSupervisorParent", true)[0].Nodes.Add(KeyStr, StrArray[3], "Closed", "Opened");
                                // The leaf key is the entity key plus the separator with nothing
                                // after it, because an employee has exactly one address here
                                // instead of numbered contact lines.
                                NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Convert.ToString('¥'), StrArray[2], "blank", "blank");
                                NewNode.Tag = StrArray[2];
                                break;

                            case ContactType.JobEstimator:
                                // Add Employee
                                NewNode = treContacts.Nodes.Find("JobEstimatorParent", true)[0].Nodes.Add(KeyStr, StrArray[3], "Closed", "Opened");
                                NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Convert.ToString('¥'), StrArray[2], "blank", "blank");
                                NewNode.Tag = StrArray[2];
                                break;

                            case ContactType.JobSalesPerson:
                                // Add Employee
                                NewNode = treContacts.Nodes.Find("JobSalesPersonParent", true)[0].Nodes.Add(KeyStr, StrArray[3], "Closed", "Opened");
                                NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Convert.ToString('¥'), StrArray[2], "blank", "blank");
                                NewNode.Tag = StrArray[2];
                                break;

                            case ContactType.JobArchitect:
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("JobArchitectParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string cTitle = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    cTitle = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + cTitle, "blank", "blank");
                                NewNode.Tag = StrArray[4]; break;

                            case ContactType.JobLender:
                                if (treContacts.Nodes.Find(KeyStr, true).GetLength(0) == 0)
                                {
                                    NewNode = treContacts.Nodes.Find("JobLenderParent", true)[0].Nodes.Add(KeyStr, StrArray[2], "Closed", "Opened");
                                } Fld = Convert.ToString('¥') + StrArray[5];
                                string dTitle = string.Empty;
                                if (StrArray[3].Length > 0)
                                {
                                    dTitle = " (" + StrArray[3] + ")";
                                } NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Fld, StrArray[4] + dTitle, "blank", "blank");
                                NewNode.Tag = StrArray[4]; break;

                            // The query in LoadContacts can return several employees. Each one
                            // becomes its own entity node keyed "E" plus its record number.
                            case ContactType.OtherEmployees:
                                // Add Employee
                                NewNode = treContacts.Nodes.Find("EmployeesParent", true)[0].Nodes.Add(KeyStr, StrArray[3], "Closed", "Opened");
                                NewNode = treContacts.Nodes.Find(KeyStr, true)[0].Nodes.Add(KeyStr + Convert.ToString('¥'), StrArray[2], "blank", "blank");
                                NewNode.Tag = StrArray[2];
                                break;
                        }
                    }
                }
            }
            // False also results when the query returns rows but none of them has a valid address.
            return nodeAdded;
        }
        #endregion

        #region Local Members

        /// <summary>
        /// Reads the user's email method from the History source first, because the sender address
        /// shown depends on that method.
        /// </summary>
        void Get_Connection_Info(Connection connection)
        {
            string strType = string.Empty;
            string strTemp = string.Empty;

            // get the email type
            EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.History);
            txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);


        }

        /// <summary>
        /// GlobalConstants.DlgTxt carries the current method name into the Email Settings dialog
        /// and the chosen name back out. The code reads it right after Frm_Shw_Frm returns. An
        /// empty or unchanged result leaves the stored method alone.
        /// </summary>
        private void cmd_ChangeEmail_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The field is preloaded with the current method so the dialog can show it.
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);
                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);

                // check here to see if the option has changed. If it has
                // update the users file
                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
                {
                    EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.History,
                            EmailMethod);
                }

                // Cleared so that no later dialog sees a stale value.
                GlobalConstants.DlgTxt = string.Empty;
                // Reloads the method and sender address, because the dialog may have changed
                // either of them. It then re-applies whether the options panel is enabled for the
                // possibly new method.
                Get_Connection_Info(connection);
                ConfigureEmailOptionsPanel();
            }
        }

        /// <summary>
        /// Close raises FormClosed, which flags the distribution as cancelled.
        /// </summary>
        private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Checks the required fields, collects the checked tree contacts, and then passes either a
        /// full tab-separated distribution list with options or a plain recipient list to
        /// DistributionListManager. On success the form is hidden rather than closed. Every failure
        /// path shows a message and returns with the form still open.
        /// </summary>
        private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The attachment name is required in both modes. Only whitespace counts as missing.
            if (txtReportAttachmentName.Text.Trim().Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to email report. Missing required Report Attachment Name.");
                FormManager.Frm_Set_Fcs(txtReportAttachmentName);
                return;
            }

            // In Outlook-form mode the subject box holds a default subject, so it may stay empty
            // there.
            if (!DistributionListManager.IsEmailingFormWithOutlook() && txtSubject.Text.Trim().Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to email report. Missing required email Subject.");
                FormManager.Frm_Set_Fcs(txtSubject);
                return;
            }

            int[] lngArray01 = new int[3];
            string[] strArray01 = new string[3];
            string txtSource = string.Empty;
            string strTxt01 = string.Empty;
            string strTxt02 = string.Empty;
            var aList = new System.Text.StringBuilder("");
            var recipients = new System.Collections.Generic.List<String>();

            // Only the third tree level holds address leaves (category, then entity, then
            // address). Only checked leaves are collected, and the category and entity nodes are
            // never checked.
            foreach (TreeNode tnode in treContacts.Nodes)
            {
                foreach (TreeNode cnode in tnode.Nodes)
                {
                    foreach (TreeNode anode in cnode.Nodes)
                    {
                        if (anode.Checked)
                        {
                            // recipients keeps each address once even if it appears under several
                            // categories. aList below still gets one entry per checked leaf.
                            if (!recipients.Contains("" + anode.Tag))
                            {
                                recipients.Add("" + anode.Tag);
                            }
                            aList.Append("" + anode.Name + "\t" + anode.Tag + "\t");

                        }
                    }
                }
            }

            // Check to see if the selected email client is ready for sending emails.
            // If its not ready, show the message and exit the sub routine. No email will be
            // sent in this case.
            string message;
            // Checked before anything is saved or handed on, so a failed readiness check leaves
            // DistributionListManager untouched.
            if (ReportManager.EmailHandler.EmailMethod.Outlook == EmailMethod && !Outlook.IsReadyForEmails(out message))
            {
                MBMessageBox.mbMsgBox(message);
                return;
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The extra addresses, copy-to-inbox, receipt and importance settings are only
                // gathered outside Outlook-form mode, where their panels are visible.
                if (!DistributionListManager.IsEmailingFormWithOutlook())
                {
                    // The method is saved before it is validated, so an invalid choice is still
                    // stored for the user.
                    EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.History, EmailMethod);

                    string strResult = string.Empty;
                    if (ReportManager.EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, EmailMethod) == EmailHandler.IsValidResult.Invalid)
                        strResult = "Your email settings are either missing or are not valid.";

                    if (strResult.Length > 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to send email. " + strResult);
                        // Opens the Email Settings dialog at once so the user can repair the
                        // settings. Sending still stops, and OK must be pressed again.
                        cmd_ChangeEmail.PerformClick();
                        return;
                    }

                    txtSource = txtExtraAddresses.Text;
                    // Str_Nxt_Stx returns the text up to the next ";" and shortens txtSource by
                    // ref, which is what ends the loop. A single bad entry aborts the whole send.
                    while (txtSource.Length > 0)
                    {
                        strTxt01 = MBString.Str_Nxt_Stx(ref txtSource, ";").Trim();
                        if (!MBString.Str_Valid_Email(strTxt01))
                        {
                            strTxt02 = "Unable to continue. " + strTxt01 + " is not a valid email address.";
                            // A comma or space in a rejected entry suggests several addresses were
                            // typed with the wrong separator, so the message adds a hint about
                            // semicolons.
                            if (strTxt01.IndexOf(',') >= 0 || strTxt01.IndexOf(' ') >= 0)
                                strTxt02 = strTxt02 + "\n\nTo send to more than one additional contact use a semicolon to separate the addresses.";
                            MBMessageBox.mbMsgBox(strTxt02);
                            FormManager.Frm_Set_Fcs(txtExtraAddresses);
                            return;
                        }
                        // Typed addresses use the fixed key "X0" in place of a tree leaf key,
                        // keeping the same key-tab-address-tab layout.
                        aList.Append("X0\t" + strTxt01 + "\t");
                    }

                    if (chk_SendCopy.CheckState == CheckState.Checked)
                    {
                        DistributionListManager.SetSendCopyToInbox(true);
                        // The sender's own address is added under key "Y0" when a copy to the
                        // inbox is requested.
                        aList.Append("Y0\t" + txtEmailAddress.Text + "\t");
                    }
                    else
                        DistributionListManager.SetSendCopyToInbox(false);

                    if (chk_Receipt.CheckState == CheckState.Checked)
                        DistributionListManager.SetRequestReceipt(true);
                    else
                        DistributionListManager.SetRequestReceipt(false);

                    // Index 0 of optPriority is never touched. If several buttons were checked the
                    // last one would win, but the buttons share one container, so only one is
                    // checked.
                    for (int idx1 = 1; idx1 <= 3; idx1++)
                    {
                        if (optPriority[idx1].Checked)
                        {
                            switch (idx1)
                            {
                                case 1:
                                    DistributionListManager.SetImportance(MailPriority.High);
                                    break;
                                case 2:
                                    DistributionListManager.SetImportance(MailPriority.Normal);
                                    break;
                                default:
                                    DistributionListManager.SetImportance(MailPriority.Low);
                                    break;
                            }
                        }
                    }

                    // The whole accumulated list is handed over at once: tree entries first, then
                    // "X0" entries, then the optional "Y0" entry.
                    DistributionListManager.SetEmailList(aList.ToString());
                }
                else
                {
                    // Outlook-form mode passes only the de-duplicated checked addresses, without
                    // the key-prefixed list format.
                    DistributionListManager.SetEmailRecipients(recipients);
                }

                // These settings are applied in both modes, after the mode-specific recipient data
                // has been stored.
                DistributionListManager.SetReportAttachmentFileName(txtReportAttachmentName.Text);
                DistributionListManager.SetIsEmailingForm(true);
                DistributionListManager.SetEmailUpdated(true);
                DistributionListManager.SetSubject(this.txtSubject.Text);
                DistributionListManager.SetBody(this.txtMessage.Text);
            }
            // The form is hidden rather than closed, which leaves its field values in place.
            this.Visible = false;
        }
        /// <summary>
        /// Order matters here. Configure_The_Form lays out the panels and sets the caption, the
        /// record numbers are then resolved, and LoadContacts uses them to fill the tree. The form
        /// height is then adjusted to whether any contacts were found.
        /// </summary>
        private void EmailForm_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strVal = string.Empty;
            string strLtr = string.Empty;
            base.KeyPreview = true;
            // Saved as a fallback. Configure_The_Form overwrites it with the table-specific
            // caption, which Shown and Resize later shorten to fit.
            this.formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // setup the email form
            Configure_The_Form();
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Get_Connection_Info(connection);

                // Each lookup runs only if the owner table actually has that column. Otherwise the
                // number stays zero and the matching contact group is skipped.
                if (MiddleMan.FieldExists(OwnerTableName, "clnnum"))
                    clientNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, OwnerTableName, "clnnum", OwnerRecordNumber.ToString(), "recnum"));

                if (MiddleMan.FieldExists(OwnerTableName, "vndnum"))
                    vendorNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, OwnerTableName, "vndnum", OwnerRecordNumber.ToString(), "recnum"));

                // Proposal tables are matched in lower case and use the owner record number itself
                // as the job number, instead of reading a jobnum column.
                bool proposal = OwnerTableName.ToLower() == "propsl" || OwnerTableName.ToLower() == "untprp";
                if (MiddleMan.FieldExists(OwnerTableName, "jobnum") || proposal)
                {
                    if (proposal)
                    {
                        jobNumber = OwnerRecordNumber;
                    }
                    else
                        jobNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, OwnerTableName, "jobnum", OwnerRecordNumber.ToString(), "recnum"));

                    // A job number of zero, including one parsed from an empty field, leaves all
                    // six job-related numbers at zero.
                    if (jobNumber > 0)
                    {
                        // The six values come back tab-separated in the order of the field list.
                        // The reads below must follow that same order, because each Str_Nxt_Stx
                        // call consumes one field from cns.
                        string cns = MiddleMan.GetField(connection, "actrec", "clnnum,sprvsr,estemp,slsemp,achtct,lender", jobNumber.ToString(), "recnum");
                        jobClientNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        jobSupervisor = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        jobEstimator = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        jobSalesPerson = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        jobArchitect = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        jobLender = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                    }
                }
            }
            // load the contacts
            treContacts.ImageList = this.imgTreePics;
            int expandedNodeCounter = 0;
            // The counter reports how many categories were left after pruning, which drives the
            // height growth below.
            LoadContacts(out expandedNodeCounter);
            ConfigureEmailOptionsPanel();
            DisplayDefaults();
            FormManager.Frm_Frm_Dft(this);
            // No category had a valid address. The form shrinks, the list is hidden and a tip
            // names the record types that could hold contacts.
            if (treContacts.Nodes.Count == 0)
            {
                this.lblExtras.Text = "Enter email recipients:";
                this.MinimumSize = new Size(this.MinimumSize.Width, 100);
                // The form loses the list height minus the label height, minus an 8-pixel margin
                // scaled by dpiFactor. For example, a 70-pixel list and a 26-pixel label at factor
                // 1 shrink the form by 70 - 26 - 8 = 36.
                this.Height -= (this.pnlSendToList.Height - this.pnlSendToLabel.Height) - (int)(8 * GlobalConstants.dpiFactor);
                this.MinimumSize = new Size(this.MinimumSize.Width, this.Height);
                this.pnlSendToList.Visible = false;
                string s = string.Empty, splitter = string.Empty;

                // The tip lists the record types that exist, joined by commas and "or". With job,
                // client and vendor the result is " job, client or vendor". With only job and
                // vendor it is " job or vendor", because the " or" set for the job carries over
                // when the client is absent.
                if (jobNumber > 0)
                {
                    s = " job";
                    if (clientNumber > 0)
                    {
                        splitter = ",";
                    }
                    else
                    {
                        splitter = " or";
                    }
                }
                if (clientNumber > 0)
                {
                    s = s + splitter + " client";
                    if (vendorNumber > 0)
                    {
                        splitter = " or";
                    }
                }

                if (vendorNumber > 0)
                {
                    s = s + splitter + " vendor";
                }

                // The label area roughly doubles to fit the longer tip. For example, a 26-pixel
                // panel at factor 1 becomes 26 + 26 + 8 = 60.
                pnlSendToLabel.Height += (this.pnlSendToLabel.Height + (int)(8 * GlobalConstants.dpiFactor));
                lblListLabel.Height += (this.lblListLabel.Height + (int)(8 * GlobalConstants.dpiFactor));
                this.lblListLabel.Text = "Tip: To select from email recipients, add a contact email address for the" + s + ".";
            }
            else
            {
                // The form aims at 50 scaled pixels per expanded category. For example, three
                // categories at factor 1 want 150 pixels, and growth happens only while the tree
                // is shorter than that.
                int expHeight = (int)(50 * GlobalConstants.dpiFactor);
                int desiredHeight = expHeight * expandedNodeCounter;
                int loopCount = 0;
                if (treContacts.Height < desiredHeight)
                {
                    while (loopCount < expandedNodeCounter)
                    {
                        ++loopCount;
                        // Each step is skipped if it would push the bottom edge past the primary
                        // screen's working area. The loop still counts it, so it runs at most
                        // expandedNodeCounter times.
                        if (this.Height + expHeight <= Screen.PrimaryScreen.WorkingArea.Height - this.Top)
                        {
                            this.Height += expHeight;
                        }
                    }
                }
            }
            FormManager.Frm_Set_MinimumFormSize(this);
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Both Closed and FormClosed are wired. This one releases the form through FormManager,
        /// and EmailForm_FormClosed flags the cancel.
        /// </summary>
        private void EmailForm_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Shows the help topic for this form's HelpContextID, which the designer sets to 660.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager hlpForm = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                hlpForm.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Checks the subject, message and attachment name in turn. The modal checker opens only
        /// when errors are found. Afterwards inline checking stays on for a box only if it still
        /// has spelling errors.
        /// </summary>
        public void mnu_SpellCheck_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            txtSubject.InlineChecking = true;
            using (var sc = new ModalSpellCheck(txtSubject))
            {
                ReadOnlyCollection<SpellingOccurrence> errors = txtSubject.FindSpellingErrors();
                if (errors.Count > 0)
                    sc.ShowDialog(this);
            }
            txtSubject.InlineChecking = txtSubject.HasSpellingError();

            txtMessage.InlineChecking = true;
            using (var sc = new ModalSpellCheck(txtMessage))
            {
                ReadOnlyCollection<SpellingOccurrence> errors = txtMessage.FindSpellingErrors();
                if (errors.Count > 0)
                    sc.ShowDialog(this);
            }
            txtMessage.InlineChecking = txtMessage.HasSpellingError();

            txtReportAttachmentName.InlineChecking = true;
            using (var sc = new ModalSpellCheck(txtReportAttachmentName))
            {
                ReadOnlyCollection<SpellingOccurrence> errors = txtReportAttachmentName.FindSpellingErrors();
                if (errors.Count > 0)
                    sc.ShowDialog(this);
            }
            txtReportAttachmentName.InlineChecking = txtReportAttachmentName.HasSpellingError();
        }

        /// <summary>
        /// Swaps the folder image to match the node state. Leaf nodes never expand, so they keep
        /// their "blank" or "checkmark" image.
        /// </summary>
        private void treContacts_AfterCollapse(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            TreeNode tNode = eventArgs.Node;
            tNode.ImageKey = "Closed";
        }
        private void treContacts_AfterExpand(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            TreeNode tNode = eventArgs.Node;
            tNode.ImageKey = "Opened";
        }
        /// <summary>
        /// Space (32) and Enter (13) act like a click. They toggle the selected node's expansion
        /// and run the click handler with the flag set, which ticks or unticks an address leaf.
        /// </summary>
        private void treContacts_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            this.mblnSelectNode = KeyAscii == 32 | KeyAscii == 13;
            if (this.mblnSelectNode)
                if (this.treContacts.SelectedNode != null)
                {
                    if (this.treContacts.SelectedNode.IsExpanded)
                        this.treContacts.SelectedNode.Collapse();
                    else
                        this.treContacts.SelectedNode.Expand();
                    // The handler resets mblnSelectNode itself, so the assignment after this call
                    // only matters for other keys.
                    treContacts_NodeMouseClick(this.treContacts, new TreeNodeMouseClickEventArgs(this.treContacts.SelectedNode, System.Windows.Forms.MouseButtons.Left, 1, 0, 0));
                }
            this.mblnSelectNode = false;
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Marks that the next selection or click comes from the mouse. Whichever of AfterSelect or
        /// NodeMouseClick runs first consumes the mark, so one press toggles a leaf at most once.
        /// </summary>
        private void treContacts_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            this.mblnSelectNode = true;
        }
        /// <summary>
        /// Selection changes from the keyboard arrows leave the flag false and do nothing here.
        /// Only a pending mouse press turns the selection into a toggle.
        /// </summary>
        private void treContacts_AfterSelect(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            if (this.mblnSelectNode)
            {
                TreeNodeMouseClickEventArgs emc = new TreeNodeMouseClickEventArgs(this.treContacts.SelectedNode, System.Windows.Forms.MouseButtons.Left, 1, 0, 0);
                treContacts_NodeMouseClick(this.treContacts, emc);
            }
        }
        /// <summary>
        /// Rebuilds the tree from scratch. It adds all ten category nodes, queries each contact
        /// source whose record number is known, notes the categories that stayed empty, removes
        /// them and expands the rest. expandedNodeCounter returns the number of categories kept.
        /// </summary>
        private void LoadContacts(out int expandedNodeCounter)
        {
            expandedNodeCounter = 0;
            // Load all contacts
            string StrFld = string.Empty;
            string strFlds = string.Empty;
            string[] StrArray = new string[4];
            int[] lngArray01 = new int[11];
            string[] strArray01 = new string[11];
            string StrQry = string.Empty;
            string strLine1 = string.Empty;

            // The category keys added here must match the keys Add_To_Tree looks up with Find,
            // because it indexes the first match without checking.
            this.treContacts.Nodes.Clear();
            var ParentTreeNode = this.treContacts.Nodes.Add("ClientParent", "Client", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("VendParent", "Vendor", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobParent", "Job", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobClientParent", "Job Client", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobSupervisorParent", "Job Supervisor", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobEstimatorParent", "Job Estimator", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobSalesPersonParent", "Job Salesperson", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobArchitectParent", "Job Architect", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("JobLenderParent", "Job Lender", "Closed", "Opened");
            ParentTreeNode = this.treContacts.Nodes.Add("EmployeesParent", "Employees", "Closed", "Opened");

            // Collects the keys of categories that ended up empty, either because their record
            // number was zero or because Add_To_Tree found no valid address.
            System.Collections.Generic.List<string> parents = new List<string>();

            // get the Client
            if (clientNumber > 0)
            {
                StrFld = "clncnt.recnum,reccln.clnnme,clncnt.cntnme,clncnt.e_mail,clncnt.linnum";
                StrQry = "SELECT " + StrFld + " FROM clncnt,actpay,clncnt inner join reccln On clncnt.recnum = reccln.recnum " + "Where reccln.recnum = " + clientNumber
                         + " And LEN(clncnt.e_mail) > 0 Order By clncnt.cntnme";
                // The contact queries return the owner record number, the owner name, the contact
                // name, the address and the contact line number, in that order. Add_To_Tree relies
                // on those positions.
                if (!this.Add_To_Tree(StrQry, StrFld, ContactType.Client))
                    parents.Add("ClientParent");
            }
            else
                parents.Add("ClientParent");

            // get the Vendor
            if (vendorNumber > 0)
            {
                StrFld = "vndcnt.recnum,actpay.vndnme,vndcnt.cntnme,vndcnt.e_mail,vndcnt.linnum";
                StrQry = "SELECT " + StrFld + " FROM vndcnt,actpay,vndcnt inner join actpay On vndcnt.recnum = actpay.recnum " + "Where actpay.recnum = " + vendorNumber
                         + " And LEN(vndcnt.e_mail) > 0 Order By vndcnt.cntnme";
                if (!this.Add_To_Tree(StrQry, StrFld, ContactType.Vendor))
                    parents.Add("VendParent");
            }
            else
                parents.Add("VendParent");

            // The contacts below are fetched through the job number of the record.
            if (jobNumber > 0)
            {
                // get the job
                StrFld = "jobcnt.recnum,actrec.jobnme,jobcnt.cntnme,jobcnt.e_mail,jobcnt.linnum";
                StrQry = "SELECT " + StrFld + " FROM jobcnt,actrec,jobcnt inner join actrec On jobcnt.recnum = actrec.recnum " + "Where actrec.recnum = " + jobNumber
                         + " And LEN(jobcnt.e_mail) > 0 Order By jobcnt.cntnme";
                if (!this.Add_To_Tree(StrQry, StrFld, ContactType.Job))
                    parents.Add("JobParent");

                // get the job client info
                if (jobClientNumber > 0 && jobClientNumber != clientNumber)
                {
                    // The job's client is listed only when it differs from the record's own
                    // client, so the same client's contacts do not appear twice.
                    StrFld = "clncnt.recnum,reccln.clnnme,clncnt.cntnme,clncnt.e_mail,clncnt.linnum";
                    StrQry = "SELECT " + StrFld + " FROM clncnt,actpay,clncnt inner join reccln On clncnt.recnum = reccln.recnum " + "Where reccln.recnum = " + jobClientNumber
                             + " And LEN(clncnt.e_mail) > 0 Order By clncnt.cntnme";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobClient))
                        parents.Add("JobClientParent");
                }
                else
                    parents.Add("JobClientParent");

                // get the job supervisor
                StrFld = "recnum,e_mail,fullst";
                // The supervisor, estimator and salesperson queries share this field list. Each
                // returns at most the one employee with that record number and a non-empty
                // address.
                if (jobSupervisor > 0)
                {
                    StrQry = "SELECT " + StrFld + " FROM employ Where recnum = " + jobSupervisor + " And LEN(employ.e_mail) > 0";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobSupervisor))
                        parents.Add("JobSupervisorParent");
                }
                else
                    parents.Add("JobSupervisorParent");

                // get the job estimator
                if (jobEstimator > 0)
                {
                    StrQry = "SELECT " + StrFld + " FROM employ Where recnum = " + jobEstimator + " And LEN(employ.e_mail) > 0";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobEstimator))
                        parents.Add("JobEstimatorParent");
                }
                else
                    parents.Add("JobEstimatorParent");

                // get the job sales person
                if (jobSalesPerson > 0)
                {
                    StrQry = "SELECT " + StrFld + " FROM employ Where recnum = " + jobSalesPerson + " And LEN(employ.e_mail) > 0";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobSalesPerson))
                        parents.Add("JobSalesPersonParent");
                }
                else
                    parents.Add("JobSalesPersonParent");

                // get the job architect
                StrFld = "vndcnt.recnum,actpay.vndnme,vndcnt.cntnme,vndcnt.e_mail,vndcnt.linnum";
                // The architect and lender are looked up as vendor contacts, so they reuse the
                // vendor field list and join.
                if (jobArchitect > 0)
                {
                    StrQry = "SELECT " + StrFld + " FROM vndcnt,actpay,vndcnt inner join actpay On vndcnt.recnum = actpay.recnum " + "Where actpay.recnum = " + jobArchitect
                             + " And LEN(vndcnt.e_mail) > 0 Order By vndcnt.cntnme";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobArchitect))
                        parents.Add("JobArchitectParent");
                }
                else
                    parents.Add("JobArchitectParent");

                // get the job lender
                if (jobLender > 0)
                {
                    StrQry = "SELECT " + StrFld + " FROM vndcnt,actpay,vndcnt inner join actpay On vndcnt.recnum = actpay.recnum " + "Where actpay.recnum = " + jobLender
                             + " And LEN(vndcnt.e_mail) > 0 Order By vndcnt.cntnme";
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.JobLender))
                        parents.Add("JobLenderParent");
                }
                else
                    parents.Add("JobLenderParent");
            }
            else
            {
                // Without a job, all seven job-based categories are marked empty.
                parents.Add("JobParent");
                parents.Add("JobClientParent");
                parents.Add("JobSupervisorParent");
                parents.Add("JobEstimatorParent");
                parents.Add("JobSalesPersonParent");
                parents.Add("JobArchitectParent");
                parents.Add("JobLenderParent");
            }
            // get other employees on the record
            var employees = from tableFields in MiddleMan.fieldProps where tableFields.Value.RelFld == "employ.recnum" && tableFields.Value.TblNme == OwnerTableName.ToLower() select new { Fld = tableFields.Value.FldNme };
            // build the query string
            string comma = "";
            // Built from MiddleMan.fieldProps: every column of the owner table whose RelFld is
            // "employ.recnum", joined with commas for a single-row fetch.
            string employeeFlds = "";
            foreach (var emp in employees)
            {
                employeeFlds = employeeFlds + comma + emp.Fld;
                comma = ",";
            }
            // With no such columns, the Employees category is marked empty.
            if (employeeFlds.Length > 0)
            {
                var employeeList = new System.Collections.Generic.List<decimal>();
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The values come back tab-separated in column order. Each loop pass consumes
                    // one of them.
                    string cns = MiddleMan.GetField(connection, OwnerTableName, employeeFlds, OwnerRecordNumber.ToString(), "recnum");
                    while (cns.Length > 0)
                    {
                        decimal val = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cns, "\t"));
                        // Zero values and the job's supervisor, estimator and salesperson are
                        // skipped because those already have their own categories. Repeats are
                        // kept once.
                        if (val > 0 && (val != jobSupervisor) && (val != jobEstimator) && (val != jobSalesPerson))
                        {
                            if (!employeeList.Contains(val))
                            {
                                employeeList.Add(val);
                            }
                        }
                    }
                }

                if (employeeList.Count > 0)
                {
                    // For example, employees 7 and 9 produce " And (  recnum = 7 OR  recnum = 9)",
                    // which is appended after the address filter.
                    string whereClause = " And ( ";
                    comma = "";
                    foreach (decimal val in employeeList)
                    {
                        whereClause = whereClause + comma + " recnum = " + val;
                        comma = " OR ";
                    }
                    whereClause += ")";
                    StrFld = "recnum,e_mail,fullst";
                    StrQry = "SELECT " + StrFld + " FROM employ Where LEN(employ.e_mail) > 0" + whereClause + " ORDER BY employ.fullst";
                    // Results are sorted by fullst. Each employee becomes its own entity node
                    // under Employees.
                    if (!this.Add_To_Tree(StrQry, StrFld, ContactType.OtherEmployees))
                        parents.Add("EmployeesParent");
                }
                else
                    parents.Add("EmployeesParent");
            }
            else
                parents.Add("EmployeesParent");

            //remove any P nodes which didn't have anything added

            if (parents.Count == this.treContacts.Nodes.Count)
            {
                // Every category was empty, so the tree is left with no nodes. EmailForm_Load
                // tests exactly that.
                this.treContacts.Nodes.Clear();
            }
            else
            {
                // Only top-level nodes are searched, which is where the category keys live.
                foreach (string s in parents)
                {
                    TreeNode[] removeItem = treContacts.Nodes.Find(s, false);
                    if (removeItem.Length > 0)
                        treContacts.Nodes.Remove(removeItem[0]);
                }
            }
            // Expand all the nodes
            for (int i = 1; i <= this.treContacts.Nodes.Count; i++)
            {
                // Every node left at this point is one of the ten categories listed below. Each
                // one is therefore expanded and counted, and the case-insensitive comparison
                // matches the keys as added.
                string NodeKey = this.treContacts.Nodes[i - 1].Name;
                bool Fnd = false;
                if (string.Compare(NodeKey, "ClientParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "VendParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "EmployeesParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobClientParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobSupervisorParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobEstimatorParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobSalesPersonParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobArchitectParent", true) == 0)
                {
                    Fnd = true;
                }
                else if (string.Compare(NodeKey, "JobLenderParent", true) == 0)
                {
                    Fnd = true;
                }
                // One expansion is counted per kept category. EmailForm_Load turns this count into
                // extra form height.
                if (Fnd)
                {
                    this.treContacts.Nodes[i - 1].Expand();
                    expandedNodeCounter = expandedNodeCounter + 1;
                }
            }
        }
        #endregion
        #region Local Events

        /// <summary>
        /// Stacks the panels upward from the command buttons: settings, then attachments, then
        /// options, then other contacts. The address frame fills the gap below the message frame.
        /// With the designer sizes unscaled that gives tops of 546, 452, 336 and 265, and an
        /// address frame of 265 - 171 = 94.
        /// </summary>
        private void Configure_The_Form()
        {
            this.pnl_EmailOptions.Visible = true;
            this.fram_Attachments.Visible = true;

            this.pnlEmailSettings.Visible = true;

            // The address frame has to start right under the message frame before its height can
            // be derived from the panels stacked below it.
            this.fram_Addresses.Top = this.fram_Message.Top + this.fram_Message.Height;
            this.pnlEmailSettings.Top = this.fram_CommandButtons.Top - this.pnlEmailSettings.Height;
            this.fram_Attachments.Top = this.pnlEmailSettings.Top - this.fram_Attachments.Height;
            this.pnl_EmailOptions.Top = this.fram_Attachments.Top - this.pnl_EmailOptions.Height;
            this.pnlOtherContacts.Top = this.pnl_EmailOptions.Top - this.pnlOtherContacts.Height;
            // The list panel takes whatever the address frame has left after its label.
            this.fram_Addresses.Height = this.pnlOtherContacts.Top - this.fram_Addresses.Top;
            this.pnlSendToList.Height = this.fram_Addresses.Height - this.pnlSendToLabel.Height;

            // Outlook-form mode hides the extra-address, option and settings panels and moves the
            // attachments panel down to the buttons. The freed space goes to the address frame,
            // the form shrinks, and OK becomes a "Send To Outlook" button that is enabled from the
            // start.
            if (DistributionListManager.IsEmailingFormWithOutlook())
            {
                this.lblMessage.Text = "Default Email Message:";
                this.lblSubject.Text = "Default Subject:";

                this.pnlOtherContacts.Visible = false;
                this.pnl_EmailOptions.Visible = false;
                this.pnlEmailSettings.Visible = false;
                this.fram_Attachments.Top = this.fram_CommandButtons.Top - this.fram_Attachments.Height;
                this.fram_Addresses.Height = this.fram_Attachments.Top - this.fram_Addresses.Top;
                // The form shrinks by the other-contacts and options panels. The settings panel's
                // height is not included, and the minimum size drops by the options panel height
                // only.
                this.Height -= this.pnlOtherContacts.Height + this.pnl_EmailOptions.Height;
                this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - this.pnl_EmailOptions.Height);

                cmdOK.Text = "Send To Outlook";
                cmdOK.Width += (int)(50 * GlobalConstants.dpiFactor);
                cmdOK.Left = cmdCancel.Left - cmdOK.Width - (int)(4 * GlobalConstants.dpiFactor);
                // In this mode a send does not need a checked contact, which matches
                // SetOkButtonEnablement always enabling OK here.
                cmdOK.Enabled = true;
            }
            else
            {
                // resize the OK button and move the OK and Cancel
                cmdOK.Left = cmdCancel.Left - this.cmdOK.Width - (int)(4 * GlobalConstants.dpiFactor);
                // The sender address box is made to end 6 scaled pixels left of the Email Settings
                // button.
                int i = cmd_ChangeEmail.Left - (int)(6 * GlobalConstants.dpiFactor);
                txtEmailAddress.Width = i - txtEmailAddress.Left;
                this.cmdOK.Text = "Send Now";
                this.lblMessage.Text = "Email Message:";
                // OK stays disabled until a contact is checked or an extra address is typed.
                this.cmdOK.Enabled = false;
            }

            // The caption names the record type in singular form. It is kept as the base that
            // Shown and Resize fit to the window width.
            this.Text = "Email " + ZalriRix.StringUtilities.MBString.GetSingularTableDescription(DBFunctions.GetTableDescription(OwnerTableName));
            this.formBasicCaption = this.Text;

            this.fram_Message.Visible = true;
            this.mnu_Options.Visible = true;
            this.lblListLabel.Text = "Select contacts for immediate email distribution.";
        }

        /// <summary>
        /// Selects the whole address on entry, in the same way as the other text boxes.
        /// </summary>
        private void txt_email_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LocalTextFocus(this.txtEmailAddress);
        }

        private void txt_email_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            LocalTextKeyPress(KeyAscii);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Typing extra addresses enables OK even with no contact checked. Clearing the box re-runs
        /// the full check, because a tree selection may still justify sending.
        /// </summary>
        private void txt_ExtraAddresses_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.txtExtraAddresses.Text.Length == 0)
                SetOkButtonEnablement();
            else if (!this.cmdOK.Enabled) // no checked entity in hierarchy because additional addresses specified...
                this.cmdOK.Enabled = true; // ...so we still want to sent the email
        }

        private void txt_ExtraAddresses_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LocalTextFocus(this.txtExtraAddresses);
        }

        private void txt_ExtraAddresses_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            LocalTextKeyPress(KeyAscii);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void txtSubject_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LocalTextFocus(this.txtSubject);
        }

        private void txtSubject_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            LocalTextKeyPress(KeyAscii);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        /// <summary>
        /// Selects the whole text so that typing replaces it.
        /// </summary>
        private void LocalTextFocus(VbxTextBox TextX)
        {
            TextX.SelectionStart = 0;
            TextX.SelectionLength = TextX.Text.Length;
        }
        /// <summary>
        /// Enter is turned into a Tab keystroke, so Enter moves to the next field instead of
        /// inserting a line.
        /// </summary>
        private void LocalTextKeyPress(int KeyAscii)
        {
            if (KeyAscii == 13)
            {
                KeyAscii = 0;
                System.Windows.Forms.SendKeys.Send("{TAB}");
            }
        }
        /// <summary>
        /// Walks all three tree levels and enables OK as soon as any address leaf is checked. If
        /// none is, OK depends on the extra-address box, except in Outlook-form mode where it is
        /// always enabled.
        /// </summary>
        private void SetOkButtonEnablement()
        {
            // Enable the Send Button only if one or more recipients is selected in the hierarchy or additional addresses are specified
            for (int j = 1; j <= this.treContacts.Nodes.Count; j++)
            {
                // Only nodes that have children are descended into. The checked test applies only
                // at the third level, where the address leaves sit.
                if (this.treContacts.Nodes[j - 1].Nodes.Count > 0)
                {
                    for (int i = 1; i <= treContacts.Nodes[j - 1].Nodes.Count; i++)
                    {
                        if (this.treContacts.Nodes[j - 1].Nodes[i - 1].Nodes.Count > 0)
                        {
                            for (int k = 1; k <= treContacts.Nodes[j - 1].Nodes[i - 1].Nodes.Count; k++)
                            {
                                if (this.treContacts.Nodes[j - 1].Nodes[i - 1].Nodes[k - 1].Checked)
                                {
                                    this.cmdOK.Enabled = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // force the refresh because these controls are being hidden or shown
            this.treContacts.Show();
            this.ResizeRedraw = true;
            this.Refresh();
            // The refresh above happens only when no leaf is checked, because the early return
            // skips it.
            if (!DistributionListManager.IsEmailingFormWithOutlook())
            {
                if (this.txtExtraAddresses.Text.Length == 0)
                    this.cmdOK.Enabled = false;
                else
                    this.cmdOK.Enabled = true;
            }
            else
                this.cmdOK.Enabled = true;
        }

        /// <summary>
        /// Runs on every close, whether from Cancel, Exit or the window frame. It tells
        /// DistributionListManager that the distribution was cancelled.
        /// </summary>
        private void EmailForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            DistributionListManager.SetDistributionCancel(true);
        }

        /// <summary>
        /// Toggles a leaf between the "blank" and "checkmark" images and its Checked state.
        /// Category and entity nodes use the "Closed" and "Opened" images, so they never toggle. OK
        /// enablement is re-evaluated on every call.
        /// </summary>
        private void treContacts_NodeMouseClick(System.Object eventSender, System.Windows.Forms.TreeNodeMouseClickEventArgs eventArgs)
        {
            TreeNode X = eventArgs.Node;
            // Without a pending mouse press or Space/Enter, the click only re-evaluates OK.
            if (this.mblnSelectNode)
            {
                this.mblnSelectNode = false;
                // The image key doubles as the check state, and Checked is kept in step with it
                // because OK collects recipients by Checked.
                if (Convert.ToString(X.ImageKey) == "blank")
                {
                    X.ImageKey = "checkmark";
                    X.SelectedImageKey = "checkmark";
                    X.Checked = true;
                }
                else if (Convert.ToString(X.ImageKey) == "checkmark")
                {
                    X.ImageKey = "blank";
                    X.SelectedImageKey = "blank";
                    X.Checked = false;
                }
            }
            this.SetOkButtonEnablement();
        }
        #endregion

        /// <summary>
        /// Returns the shared instance and builds a new one when none exists or the old one was
        /// disposed. The initializing flag makes the constructor store the new form itself before
        /// the assignment below repeats it.
        /// </summary>
        public static EmailForm DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    //work around WindowsDesigner thread coupling.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EmailForm();
                    m_InitializingDefInstance = false;
                    // Sets the base class's mHasDefInstance flag on the instance created here.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Lets callers replace or clear the shared instance. A null or disposed value makes
            // the next get build a fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// The title is computed from formBasicCaption and the current width, and is recomputed on
        /// every resize by EmailForm_Resize.
        /// </summary>
        private void EmailForm_Shown(object sender, EventArgs eventArgs)
        {
            // We have to set the caption after the form has loaded or else the
            // caption is being overridden by the caption setup on the form designer
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }
        /// <summary>
        /// Runs after the tree is loaded, so the attachment name always starts as the caller's
        /// default title.
        /// </summary>
        private void DisplayDefaults()
        {
            txtReportAttachmentName.Text = DefaultReportTitle;
        }

        /// <summary>
        /// In normal mode the options panel is disabled when no email method is chosen. In
        /// Outlook-form mode it is left alone because Configure_The_Form already hid it.
        /// </summary>
        private void ConfigureEmailOptionsPanel()
        {
            if (!DistributionListManager.IsEmailingFormWithOutlook())
            {
                pnl_EmailOptions.Enabled = !(EmailHandler.EmailMethod.None == EmailMethod);
            }
        }

        /// <summary>
        /// The title is recomputed so that it fits the new width.
        /// </summary>
        private void EmailForm_Resize(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }


        /// <summary>
        /// The link turns bold while the pointer is over it, and MouseLeave restores regular
        /// weight.
        /// </summary>
        private void lblSelectAttachments_MouseEnter(object sender, EventArgs e)
        {
            lblSelectAttachments.Font = new System.Drawing.Font(lblSelectAttachments.Font.FontFamily, lblSelectAttachments.Font.Size, System.Drawing.FontStyle.Bold);
        }

        private void lblSelectAttachments_MouseLeave(object sender, EventArgs e)
        {
            lblSelectAttachments.Font = new System.Drawing.Font(lblSelectAttachments.Font.FontFamily, lblSelectAttachments.Font.Size, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Opens the Attachments form for this record, tied to its job or client, and then counts
        /// the records marked for email. It updates the count label and hands the attachment list
        /// to DistributionListManager. Each click rebuilds the selection from a new DropManager.
        /// </summary>
        private void lblSelectAttachments_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DropManager toDrop = new DropManager();
            toDrop.OwnerTable = OwnerTableName;
            toDrop.OwnerRecord = OwnerRecordNumber;

            // Service invoices hang off the client record and everything else off the job, so the
            // parent record comes from clientNumber or jobNumber.
            if (OwnerTableName == "srvinv")
            {
                toDrop.ParentTable = "reccln";
                toDrop.ParentRecord = clientNumber;
            }
            else
            {
                toDrop.ParentTable = "actrec";
                toDrop.ParentRecord = jobNumber;
            }

            string ctableDesc = string.Empty;

            // These three tables get fixed descriptions. Any other table takes the first matching
            // table description found in MiddleMan.fieldProps.
            if (OwnerTableName == "acrinv")
            {
                ctableDesc = "AR Invoice";
            }
            else if (OwnerTableName == "reqprp")
            {
                ctableDesc = "Request for Proposal";
            }
            else if (OwnerTableName == "reqinf")
            {
                ctableDesc = "Request for Information";
            }

            if (ctableDesc.Length == 0)
            {
                var tableDesc = from tableFields in MiddleMan.fieldProps where tableFields.Value.TblNme == OwnerTableName select new { tblDesc = tableFields.Value.TblDsc};
                ctableDesc = tableDesc.FirstOrDefault().tblDesc;
            }

            toDrop.CommonNameOfOwnerTable = ctableDesc;
            toDrop.OwnerRecordTransNumber = string.Empty;
            toDrop.IsEmailFormAttachmentSelection = true;

            Attachments.DefInstance.SetDropManager(toDrop);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

            // The label uses singular or plural wording. For example, 1 gives "(1 attachment
            // included)" and 3 gives "(3 attachments included)".
            int cnt = toDrop.AttachedRecords.Count(x => x.IsSelectedForEmailForm == true);
            if (cnt > 1)
            {
                lblAttachmentCount.Text = "(" + cnt + " attachments included)";
            }
            else if (cnt == 1)
            {
                lblAttachmentCount.Text = "(" + cnt + " attachment included)";
            }
            else
            {
                lblAttachmentCount.Text = "(no attachments included)";
            }

            // The full AttachedRecords list is passed on, including records not selected for
            // email.
            DistributionListManager.SetAttachmentList(toDrop.AttachedRecords);
            toDrop.Dispose();
        }

        /// <summary>
        /// Maps each contact type to a distinct one-letter key prefix. Any type outside the switch
        /// yields an empty prefix.
        /// </summary>
        private string GetNodeKeyFromContactType(ContactType contactType)
        {
            string toReturn = string.Empty;
            switch (contactType)
            {
                case ContactType.Job:
                    toReturn = "J";
                    break;
                case ContactType.Client:
                    toReturn = "C";
                    break;
                case ContactType.Vendor:
                    toReturn = "V";
                    break;
                case ContactType.JobClient:
                    toReturn = "T";
                    break;
                case ContactType.JobSupervisor:
                    toReturn = "S";
                    break;
                case ContactType.JobEstimator:
                    toReturn = "M";
                    break;
                case ContactType.JobSalesPerson:
                    toReturn = "P";
                    break;
                case ContactType.JobArchitect:
                    toReturn = "A";
                    break;
                case ContactType.JobLender:
                    toReturn = "L";
                    break;
                case ContactType.OtherEmployees:
                    toReturn = "E";
                    break;
            }
            return toReturn;
        }

    }
}
