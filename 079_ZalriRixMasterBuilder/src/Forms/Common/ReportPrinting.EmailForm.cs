/*
 * Handles the emailing side of the report printing form and its menu F7 key handling. The default
 * instance is created on first use and again after disposal, and the constructor decides whether a
 * new form is the default instance. SendFormByEmail resets the distribution values and shows
 * EmailForm as a modal dialog. Unless the user cancels, it switches to the PDF export printer and
 * runs the print handler. It then builds an Outlook mail item or passes the file to
 * EmailDistributionProgress, and finally closes the dialogs and deletes the file.
 * SelectionCriteriaMatchesOneFormRecord decides which record the email is tied to, and the menu
 * helpers attach or detach an F7 handler across the menu tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.ExtensionMethods;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using MB = ZalriRix.MasterBuilder;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    #pragma warning disable IDE1006 // Naming Styles
    internal partial class ReportPrinting : VbxForm
    #pragma warning restore IDE1006 // Naming Styles
    {
        #region Default Instance

        /// <summary>
        /// The window's name for FormManager.Frm_Shw_Frm (the class it makes when no instance is
        /// given).
        /// </summary>
        public const string reportNameKey = "ReportPrinting";

        /// <summary>
        /// Builds the form on first access, or again after the previous one was disposed, so
        /// callers always get a usable instance.
        /// </summary>
        public static ReportPrinting DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // With the flag set, the constructor registers the new object as the default
                    // before InitializeComponent runs. Code reached from the constructor that
                    // reads DefInstance then finds it non-null and does not build a second form.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new ReportPrinting();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;

                }
                return m_vb6FormDefInstance;
            }

            // Assigning null makes the next get create a fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion Default Instance

        #region Base Constructor

        /// <summary>
        /// Only the first form built while no default exists can become the default. That happens
        /// when DefInstance is building it, or when this form's type declares the program's entry
        /// point.
        /// </summary>
        public ReportPrinting()
        {
            if (m_vb6FormDefInstance is null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Assembly.EntryPoint is null when the executing assembly has no entry point,
                    // so the DeclaringType read can throw; the empty catch treats that as not
                    // being the start-up form.
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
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
            isInitializingComponent = true;
            // The flag is true only while the designer code runs.
            InitializeComponent();
            isInitializingComponent = false;

            // Double-buffered user painting keeps the form from flickering when it repaints.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The starting tab index is read only after InitializeComponent, because SSTab1 is
            // created there.
            SSTab1PreviousTab = SSTab1.SelectedIndex;
            // These calls come after InitializeComponent, so the designer-created controls they
            // work with already exist.
            InitializeFrame1();
            InitializeCheck2();
            InitializeOption1();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components stays null when the designer added no components, so it is disposed only
            // when present.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #endregion Base Constructor

        #region Report Printing

        private Dictionary<string, bool> enablements = new Dictionary<string, bool>();
        private Dictionary<string, string> customNotes = new Dictionary<string, string>();
        private Dictionary<string, string> fullSystemReportList = new Dictionary<string, string>(); //This holds all reports on file, before the custom ones are appended
        private int lastRow = -1;
        private string LstExt = string.Empty;
        private string LStRpt = string.Empty;
        private string TblLst = string.Empty;
        private string SchDir = string.Empty;
        private string TblTre = string.Empty;
        private string FrmNme = string.Empty;
        private string ClientLookUp = string.Empty;
        private string JobLookUp = string.Empty;
        private string AccountLookUp = string.Empty;
        /// <summary>
        /// Holds a "table.field" name that SelectionCriteriaMatchesOneFormRecord compares with the
        /// criteria text boxes. While it is empty, that method always returns false.
        /// </summary>
        private string FldName = string.Empty;
        private string[] FldValue = new string[] {  };
        private int Valunt = 0;
        /// <summary>
        /// The values "13-1-1" and "13-2-1" make SendFormByEmail also call SetUpReportPrinter
        /// before selecting the PDF printer.
        /// </summary>
        private string _subCaption = string.Empty;
        private string _graphCaption = string.Empty;
        public string _menu001 = string.Empty;
        public string _menu002 = string.Empty;
        public string _menu003 = string.Empty;
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Path of the file that SendFormByEmail attaches or passes on, and then deletes as its
        /// last step.
        /// </summary>
        private string mstrKillFile = string.Empty;
        private string _reportTitle = string.Empty;
        private string reportNote = string.Empty;
        public List<Label> Label1 = new List<Label>();
        public List<string> Combo4 = new List<string>();
        /// <summary>
        /// Combo5, FirstCriteria and SecondCriteria are read with the same index i, so the row at
        /// index i of each belongs to the same criterion. Combo5 must have at least as many entries
        /// as FirstCriteria.
        /// </summary>
        public List<VbxComboBox> Combo5 = new List<VbxComboBox>();
        public List<string> Combo6 = new List<string>();
        public List<string> Combo7 = new List<string>();
        public List<Control> FirstCriteria = new List<Control>();
        public List<Control> SecondCriteria = new List<Control>();
        private SortedList<int, int> mSelectionTextTabOrder = new SortedList<int, int>();
        private string _defaultPrinterName = string.Empty;
        private string _reportSelectionCriteria = string.Empty;
        private string _sentToWordOrPDFButton = string.Empty;
        public ReportDefaultManager repDefMan = new ReportDefaultManager();
        private string SampleFile = string.Empty;
        /// <summary>
        /// Passed to EmailForm as its default report title.
        /// </summary>
        private string EmailReportTitle = string.Empty;

        /// <summary>
        /// Method used to email report.
        /// </summary>
        private void SendFormByEmail(Connection connection, bool isOutlook, string emailFormParentTableName, decimal emailFormParentRecordNumber)
        {
            string printerID = string.Empty;

            // Reset before the dialog so recipients or attachments from an earlier send do not
            // carry into this one.
            DistributionListManager.ClearAllReportDistributionValues();
            DistributionListManager.SetDistributionListType("E");
            DistributionListManager.SetIsEmailingFormWithOutlook(isOutlook);

            // When no single record matches, SelectionCriteriaMatchesOneFormRecord yields an empty
            // table name and 0.
            EmailForm.DefInstance.OwnerTableName = emailFormParentTableName;
            EmailForm.DefInstance.OwnerRecordNumber = emailFormParentRecordNumber;
            EmailForm.DefInstance.DefaultReportTitle = EmailReportTitle;
            // The dialog blocks until it closes; the cancel state is read afterwards from
            // DistributionListManager.
            EmailForm.DefInstance.ShowDialog();

            // On cancel, control goes straight to the closing steps, which still close the dialogs
            // and delete mstrKillFile.
            if (!DistributionListManager.IsDistributionCancel())
            {
                // Set only for the length of this send and cleared near the end of the method.
                mblnPublishReport = true;

                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    // Only these two sub captions get the extra SetUpReportPrinter call; every
                    // other report only has the printer switched.
                    if (_subCaption == "13-1-1" || _subCaption == "13-2-1")
                    {
                        SetUpReportPrinter("SAGE 100 CONTRACTOR PDF EXPORT");
                    }
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    _isEmailOrFax = true;
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " program and try again.");
                    // This return leaves before the closing steps at the end of the method.
                    return;
                }
                
                // Calls the print handler directly, with Mnu_Print as the sender, while
                // _isEmailOrFax is true. The flag is cleared straight after.
                Mnu_Print_Click(Mnu_Print, new EventArgs());

                _isEmailOrFax = false;

                // When the print left PrintingStopLight red, nothing is sent, but the printer is
                // still restored and the closing steps still run.
                if (PrintingStopLight.IsRed == false)
                {
                    if (isOutlook)
                    {
                        // With no file name there is nothing to attach, so no mail item is built.
                        if (mstrKillFile != "")
                        {
                            try
                            {
                                // The wait cursor covers the Outlook work. Both failure paths call
                                // UseDefaultCursor before showing their message.
                                this.WithWaitCursor(() =>
                                {
                                    Microsoft.Office.Interop.Outlook.MailItem mailItem = null;
                                    // On failure, the out error text is shown to the user and no
                                    // mail is built.
                                    if (Outlook.TryCreateApplicationObject(out string invalidApplicationObjectError, out Microsoft.Office.Interop.Outlook.Application outlookApplicationObject))
                                    {
                                        try
                                        {
                                            mailItem = (Microsoft.Office.Interop.Outlook.MailItem)outlookApplicationObject.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

                                            foreach (var emailRecipient in DistributionListManager.GetEmailRecipients())
                                            {
                                                mailItem.Recipients.Add(emailRecipient);
                                            }

                                            mailItem.Subject = DistributionListManager.GetSubject();
                                            // Arguments are source path, attachment type 1 (by
                                            // value), position 1 and display name, so the report
                                            // is always the first attachment.
                                            mailItem.Attachments.Add(mstrKillFile, 1, 1, Path.GetFileName(mstrKillFile));

                                            List<AttachmentFile> attachmentList = DistributionListManager.GetAttachmentList();

                                            if (attachmentList != null)
                                            {
                                                // The report takes position 1. The counter rises
                                                // before each selected attachment, so selected files
                                                // get positions 2, 3 and so on. Example: three
                                                // attachments with the second unselected get
                                                // positions 2 and 3.
                                                int attachmentListCount = 1;

                                                foreach (AttachmentFile att in attachmentList)
                                                {
                                                    if (att.IsSelectedForEmailForm)
                                                    {
                                                        attachmentListCount++;

                                                        string attachmentFilePath = string.Empty;

                                                        // A target starting with "Attachments" is joined to
                                                        // CompanyDataFolderUNC by plain string
                                                        // concatenation; any other target is used as a full
                                                        // path.
                                                        if (att.Target.StartsWith("Attachments"))
                                                        {
                                                            attachmentFilePath = PathHelper.CompanyDataFolderUNC + att.Target;
                                                        }
                                                        else
                                                        {
                                                            attachmentFilePath = att.Target;
                                                        }

                                                        mailItem.Attachments.Add(attachmentFilePath, 1, attachmentListCount, FileIO.GetFileName(attachmentFilePath));
                                                    }
                                                }
                                            }

                                            string body = DistributionListManager.GetBody();

                                            // An empty body leaves the item's HTML as Outlook
                                            // created it.
                                            if (body.Length > 0)
                                            {
                                                //Close email to clear out default html content.
                                                mailItem.GetInspector.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olSave);

                                                //Get default email contents and add email notes input by user in DistributionList.cs
                                                string htmlTemplate = mailItem.HTMLBody;
                                                // Each CRLF becomes "<br />" plus CRLF so the user's
                                                // line breaks show in HTML, e.g. "Hi\r\nSee" becomes
                                                // "Hi<br />\r\nSee". The notes are placed before the
                                                // HTML the item already held.
                                                mailItem.HTMLBody = body.Replace("\r\n", "<br />\r\n") + htmlTemplate;
                                            }

                                            // Shows the mail non-modally and does not send it; the
                                            // user sends it from Outlook.
                                            mailItem.Display(false);
                                            Outlook.BringUntitledEmailToFront();
                                        }
                                        finally
                                        {
                                            // Drops the local references whether or not building
                                            // the mail threw.
                                            mailItem = null;
                                            outlookApplicationObject = null;
                                        }
                                    }
                                    else
                                    {
                                        this.UseDefaultCursor();
                                        MBMessageBox.mbMsgBox(invalidApplicationObjectError);
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                // Any exception that reaches here is logged, the cursor is reset,
                                // and the user sees a general Outlook connection message.
                                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                                this.UseDefaultCursor();
                                MBMessageBox.mbMsgBox("Unable to continue. " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " was unable to connect to Outlook");
                            }
                        }

                        // Clears the send flags and returns to the printer chosen in PrinterList.
                        _isEmailOrFax = false;
                        _isSendToOutlook = false;
                        PrinterSetup.SetPrinter(PrinterList.Text);
                    }
                    else
                    {
                        // The non-Outlook path passes the file path and the attachment list to the
                        // progress form, which is then shown through FormManager.
                        EmailDistributionProgress.DefInstance.BackgroundLoad(mstrKillFile, DistributionListManager.GetAttachmentList());
                        FormManager.Frm_Shw_Frm(EmailDistributionProgress.DefInstance, 1);
                    }

                    GlobalConstants.StpPrt = 0;
                }

                // Restores the user's printer on both delivery paths, and also after a stopped
                // print.
                PrinterSetup.SetPrinter(PrinterList.Text);
            }

            // The closing steps run after a cancel or a completed send: flags are reset, both
            // dialogs are closed and disposed, and the distribution values are cleared.
            mblnPublishReport = false;
            GlobalConstants.DlgCnl = 0;
            DistributionList.DefInstance.Close();
            DistributionListManager.ClearAllReportDistributionValues();
            DistributionList.DefInstance.Dispose();
            EmailForm.DefInstance.Close();
            EmailForm.DefInstance.Dispose();

            // Deleted last, after the mail item or the progress form has been given the path.
            FileIO.Fil_Kil_Fle(mstrKillFile);
        }

        /// <summary>
        /// Used to determine if email form is tied to record in parent table
        /// </summary>
        private bool SelectionCriteriaMatchesOneFormRecord(out string emailFormParentTableName, out decimal emailFormParentRecordNumber)
        {
            // The out values are set first, so a false result always comes with an empty table
            // name and 0.
            bool criteriaMatchesOneFormRecord = false;
            emailFormParentTableName = string.Empty;
            emailFormParentRecordNumber = 0;

            //code in form's Activated event that populates FldName
            if (FldName.Length > 0)
            {
                // Scans the criteria rows in order and stops at the first row that ties the email
                // to one record.
                for (int i = 0; i < FirstCriteria.Count; i++)
                {
                    // A text box matches when its DataField occurs anywhere in FldName. Because
                    // IndexOf("") returns 0, an empty DataField matches any name.
                    if (FirstCriteria[i] is MB.CodePort.Controls.VbxTextBox && FldName.IndexOf(((MB.CodePort.Controls.VbxTextBox)FirstCriteria[i]).DataField) >= 0)
                    {
                        // Takes the text before the first dot, e.g. "tbl.recnum" gives "tbl".
                        // FldName must contain a dot, because Substring(0, -1) throws.
                        string fieldMatchingCriteria = FldName.Substring(0, FldName.IndexOf(@"."));

                        string tableName = string.Empty;

                        //Determines if email form is tied to parent table and if field contains "RecNum" (record number), 
                        //tableName is set to parent table name, and if criteria and field match, criteriaMatchesOneFormRecord
                        //is set to true
                        if (IsEmailFormAllowedForTable(fieldMatchingCriteria, out tableName))
                        {
                            // Only a FldName ending in "recnum" (any case) can pick a single
                            // record; other fields never match.
                            if (FldName.ToLower().EndsWith("recnum"))
                            {
                                // A first value that is zero, negative or non-numeric by
                                // Str_Num_Val skips the row.
                                if (MBString.Str_Num_Val(FirstCriteria[i].Text) > 0)
                                {
                                    //Between criteria where first number = second number
                                    if (Combo5[i].Text.ToLower() == "between")
                                    {
                                        if (MBString.Str_Num_Val(FirstCriteria[i].Text) == MBString.Str_Num_Val(SecondCriteria[i].Text))
                                        {
                                            criteriaMatchesOneFormRecord = true;
                                            emailFormParentTableName = tableName;
                                            emailFormParentRecordNumber = MBString.Str_Num_Val(FirstCriteria[i].Text);

                                            break;
                                        }
                                    }

                                    //Equal criteria
                                    else if (Combo5[i].Text.ToLower() == "equal")
                                    {
                                        criteriaMatchesOneFormRecord = true;
                                        emailFormParentTableName = tableName;
                                        emailFormParentRecordNumber = MBString.Str_Num_Val(FirstCriteria[i].Text);

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return criteriaMatchesOneFormRecord;
        }

        /// <summary>
        /// Adds a KeyDown event to each menu item
        /// so that the OptionSecurityPrompt can be accessed
        /// using the F7 key.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // This walks the menu tree recursively. A drop-down that holds tagged leaves gets the
            // handler attached once, and the removal below walks the same items.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                // Separators fail the ToolStripMenuItem test and are skipped, as are leaves with a
                // null Tag.
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    // Menu Items with DropDownMenus need to check their drop down items.
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        // Recurses so leaves at any depth are reached; the handler goes on the
                        // drop-down that holds the leaf, not on the leaf itself.
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    // ToolStripMenuItems without DropDownMenus are sent to DropDown_KeyDown event.
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // Removing a handler that is not attached does nothing. The
                        // remove-then-add pair therefore leaves one subscription, however many
                        // tagged siblings share this drop-down and however often the walk repeats.
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the KeyDown event of each menu item.
        /// This method is used in the Activated and Deactivate events
        /// of the form so that the F7 OptionSecurityPrompt can only
        /// be accessed when a menu item has focus.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the same tree with the same tests as AddMenuItemHandlers, so it reaches the
            // same drop-downs.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    // Menu Items with DropDownMenus need to check their drop down items.
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        // Recurses into sub-menus just as the add walk does.
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    // ToolStripMenuItems without DropDownMenus are sent to DropDown_KeyDown event.
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // This mirrors the add above: one removal for each tagged leaf. If the two
                        // walks see different menus, handlers would be left behind.
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// When a menu item is selected, bringing up its drop down menu,
        /// this method is accessed using the F7 key, bringing up the OptionSecurityPrompt window
        /// (if security is available for that menu item).
        /// </summary>
        private void DropDownItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keys other than F7 are ignored.
            if (e.KeyCode == Keys.F7)
            {
                // The cast holds for drop-downs of type ToolStripDropDownMenu; a drop-down of any
                // other type would throw InvalidCastException here.
                var dropDown = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(dropDown);
            }
        }

        #endregion Report Printing

        #region Controls and Their Events

        #region Checkboxes

        /// <summary>
        /// Five slots, all null when the object is built.
        /// </summary>
        public MB.CodePort.Controls.VbxCheckBox[] Check2 = new MB.CodePort.Controls.VbxCheckBox[] { null, null, null, null, null };
        #endregion Checkboxes

        #region Frames
        /// <summary>
        /// Two slots, null when the object is built.
        /// </summary>
        public MB.CodePort.Controls.VbxPanel[] Frame1 = new MB.CodePort.Controls.VbxPanel[] { null, null };
        #endregion Frames

        #region Labels
        /// <summary>
        /// Two slots, null when the object is built.
        /// </summary>
        public Label[] lbl_copy = new Label[] { null, null };
        #endregion Labels

        #region Option Controls

        /// <summary>
        /// Five slots, null when the object is built.
        /// </summary>
        public RadioButton[] Option1 = new RadioButton[] { null, null, null, null, null };
        #endregion Option Controls
        #endregion Controls and Their Events
    }
}
