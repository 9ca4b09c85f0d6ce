/*
 * Implements the default-instance mechanics, the construction and the hand-written event handlers
 * of the Frm4_4 entry form, which works on vendor records whose number is kept in Text1[0].
 * DefInstance creates the form on demand, and a flag tells the constructor to register itself as
 * that instance. WndProc turns clicks that land while another form holds focus into clicks on this
 * form's toolbar or menu. The menu handlers query document history into a grid dialog, switch the
 * security-indicator view on or off after settling unsaved edits, and redisplay the record through
 * Dsp_Rcd on a short-lived connection.
 */
using System; 
using System.Diagnostics; 
using System.Collections.Generic; 
using System.Linq;
using System.Text;
using System.Drawing; 
using System.Windows.Forms; 
using System.Security.Permissions;
using ZalriRix.CodePortFx; 
using ZalriRix.StringUtilities; 
using ZalriRix.Metadata; 
using ZalriRix.DataAccess; 
using ZalriRix.DataAccess.Utilities; 
using ZalriRix.MasterBuilder.UIManagement; 
using ZalriRix.MasterBuilder.AppInit; 
using ZalriRix.MasterBuilder.Forms.Common; 
using ZalriRix.MasterBuilder.Forms.GL; 
using ZalriRix.MasterBuilder.Forms.AP; 
using ZalriRix.MasterBuilder.Forms.AR; 
using ZalriRix.MasterBuilder.CodePort.Controls; 
using ZalriRix.MasterBuilder.Forms.Payroll; 
using NorveTor.SQL; 
using NorveTor.Utility; 
using ZalriRix.Messaging; 
using ZalriRix.BusinessObjects; 
using ZalriRix.BusinessLogic;
using NorveTor.Database;


namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_4
		: VbxForm
	{

		#region Default Instance

		/// <summary>
		/// Returns the shared instance, building a new one whenever none exists or the previous one
		/// has been disposed, so closing the form never leaves callers holding a dead reference.
		/// </summary>
		public static Frm4_4 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The constructor checks this flag and stores itself as the default instance,
					// so the assignment on the next line stores the same object.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_4();
					m_InitializingDefInstance = false;
					// Marks the new object as the default instance, as opposed to forms made with
					// a plain new.
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// Replaces the default instance. Setting null makes the next get build a fresh
				// form.
				m_vb6FormDefInstance = value;
			}
		}

		#endregion

        #region Private Variables and Properties

        /// <summary>
        /// These four strings hold working state for the record logic and start empty. ThsFle is
        /// later passed to MiddleMan.RecordExists as the table to search.
        /// </summary>
        private string LstRcd = string.Empty;
        private string ThsFle = string.Empty;
        private string CpyTxt = string.Empty;
        private string QryFil = string.Empty;
        /// <summary>
        /// Each form instance gets its own drop manager, popup menu and dictionaries of the email
        /// and fax entries on display.
        /// </summary>
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private Dictionary<string, string> _DisplayedEmailList = new Dictionary<string, string>();
        private Dictionary<string, string> _DisplayedFaxList = new Dictionary<string, string>();
        /// <summary>
        /// Reserves values of actpay.recnum on the shared database connection; lastReservation
        /// remembers the most recent one.
        /// </summary>
        private ReservationHost<string> vendorRecordReservation = new ReservationHost<string>(DatabaseConnection.singleton.Database, "actpay.recnum");
        private string lastReservation = string.Empty;
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Field-change records are kept apart for the header fields and for the grid rows.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// Two UDF managers: _udfMan drives the form's user-defined fields, and _copyUDMan is a
        /// second instance kept for copy work. customFields is the panel whose visibility and
        /// security state are checked alongside _udfMan.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private UserDefinedFields customFields = new UserDefinedFields();

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// Only acts on a left-button WM_PARENTNOTIFY while the user-defined fields panel is bolted
        /// on and visible and this form is not the active form. In every other case, and whenever
        /// no button or menu item sits under the cursor, the message goes to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen & customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        if (ActiveForm != this)
                        {
                            //A control on the UDFManager forms was clicked, but this form wasn't in focus.
                            //Because we can't change that behavior, simulate a mouse click
                            //on the clicked control of this form instead.

                            Point globalPoint = Cursor.Position;
                            // The cursor is read in screen coordinates and then made relative to
                            // this form so the top-level child under it can be found.
                            Point relativePoint = this.PointToClient(globalPoint);

                            Control child = this.GetChildAtPoint(relativePoint);
                            if (child is MBToolBar)
                            {
                                //determine button clicked and simulate a click on it

                                MBToolBar mbToolBar = child as MBToolBar;
                                // The point is converted again, this time relative to the toolbar,
                                // because button bounds are measured inside the toolbar.
                                relativePoint = mbToolBar.PointToClient(globalPoint);

                                // Command buttons come first. Their bounds are shifted by the
                                // strip's Left offset; for example, a button at X=10 on a strip at
                                // Left=200 is tested at X=210.
                                foreach (object item in mbToolBar.toolStrip_CommandButtons.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton toolStripButton = item as ToolStripButton;
                                        //The command buttons are offset by the position of their toolstrip within the toolbar
                                        Rectangle boundariesOfToolStripButton = new Rectangle(toolStripButton.Bounds.X + mbToolBar.toolStrip_CommandButtons.Left, toolStripButton.Bounds.Y, toolStripButton.Bounds.Width, toolStripButton.Bounds.Height);
                                        if (toolStripButton != null && boundariesOfToolStripButton.Contains(relativePoint))
                                        {
                                            // Sends a combined left down-and-up mouse event (flags
                                            // 0x2|0x4) and returns at once, so this message never
                                            // reaches base.WndProc.
                                            mouse_event(0x00000006 /*MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP*/, (uint)relativePoint.X, (uint)relativePoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }                                

                                // Buttons on the data-control strip are tested against their own
                                // bounds with no offset added.
                                foreach (object item in mbToolBar.toolStrip_DataControl.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton toolStripButton = item as ToolStripButton;
                                        if (toolStripButton.Bounds.Contains(relativePoint))
                                        {
                                            mouse_event(0x00000006 /*MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP*/, (uint)relativePoint.X, (uint)relativePoint.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                                
                                
                            }
                            else if (child is MenuStrip)
                            {
                                // For the menu bar the point is made relative to the menu strip
                                // before hit-testing its top-level items.
                                MenuStrip menuStrip = child as MenuStrip;
                                relativePoint = menuStrip.PointToClient(globalPoint);

                                foreach (object item in menuStrip.Items)
                                {
                                    if (item is ToolStripMenuItem)
                                    {
                                        ToolStripMenuItem subMenu = item as ToolStripMenuItem;

                                        if (subMenu.Bounds.Contains(relativePoint))
                                        {
                                            // An item with children opens its drop-down. An item
                                            // without children runs its Click handler directly.
                                            if (subMenu.HasDropDownItems)
                                            {
                                                subMenu.ShowDropDown();
                                                return;
                                            }
                                            else
                                            {
                                                subMenu.PerformClick();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
            // Each message that is not swallowed above is handled by the base form, and skipBtnCmd
            // is cleared after every such message.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        #endregion

		#region Event Handlers

		#region Generated Event Handlers

        private void Mnu_CreditCardPayments_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Acts like a click on the eleventh view button, the last slot in Btn_View.
            Btn_View_Click(Btn_View[10], eventArgs);
        }
        private void Mnu_ViewDocumentHistory_Click(System.Object eventSender, System.EventArgs e)
        {
            // Stops quietly when the menu item's Tag names an action that
            // FormManager.FormActionRestrictedSecurity reports as restricted. A null Tag skips the
            // check.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                StringBuilder clipText = new StringBuilder();
                clipText.Append(string.Empty);

                // The vendor number from Text1[0] goes through Str_Num_Val, so a number, not the
                // raw box text, is joined into the query. Rows come back newest first by lstdte.
                string cmd = "Select vnddoc.doctyp,vnddoc.jobnum,vnddoc.rec_id,vnddoc.lstdte,vnddoc.method,vnddoc.sntfrm,vnddoc.sentto,vnddoc.sentcc,vnddoc.sntbcc,actrec.jobnme From vnddoc,actrec,jobdoc inner join actrec on vnddoc.jobnum = actrec.recnum Where vnddoc.Recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " Order By vnddoc.lstdte DESC";
                string[] pCln = new string[12];
                RowData rdRcds = connection.ReadData(cmd);
				List<string> retVal = rdRcds.GetFieldData();
                foreach (string item in retVal)
                {
                    // Each returned row is split into a string array before the fields below are
                    // read by index.
                    pCln = MBString.ConvertToStringArray(item);
                    string docType = string.Empty;
                    // Codes 1, 2 and 3 in pCln[1] map to the three document-type labels. Any other
                    // value leaves the label empty.
                    switch (MBString.Str_Num_Val(pCln[1]))
                    {
                        case 1:
                            docType = "Purchase Order";
                            break;
                        case 2:
                            docType = "Subcontract";
                            break;
                        case 3:
                            docType = "Lien Waiver";
                            break;
                    }

                    string meth = string.Empty;
                    // Method code 1 shows Email and 2 shows Print. Other codes show nothing.
                    if (MBString.Str_Num_Val(pCln[5]) == 1)
                    {
                        meth = "Email";
                    }
                    else if (MBString.Str_Num_Val(pCln[5]) == 2)
                    {
                        meth = "Print";
                    }

                    string iName = string.Empty;
                    // The job column is filled only when pCln[2] is positive, as "number - name",
                    // for example "42 - Main St".
                    if (MBString.Str_Num_Val(pCln[2]) > 0)
                    {
                        iName = pCln[2] + " - " + pCln[10];
                    }                    

                    // Fields are separated by tabs and rows end with a carriage return, which is
                    // the layout the grid dialog reads from DlgDta.
                    clipText.Append(docType + "\t" + iName + "\t" + pCln[3] + "\t" + pCln[4] + "\t" + meth + "\t" + pCln[6] + "\t" + pCln[7] + "\t" + pCln[8] + "\t" + pCln[9] + "\r");
                }

                //Open Grid value
                GlobalConstants.DlgTtl = "Document Distribution History for Vendor# " + MBString.Str_Num_Val(Text1[0].Text);
                // The grid dialog takes its setup from these shared GlobalConstants values, so
                // every one of them must be set before Frm_Shw_Frm opens GridForm. The zero flags
                // keep the grid read-only and unsaved, with no drill-down.
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgDta = clipText.ToString();
                GlobalConstants.DlgTag = "vnddoc.doctyp,vnddoc.jobnum,vnddoc.rec_id,vnddoc.lstdte,vnddoc.method,vnddoc.sntfrm,vnddoc.sentto,vnddoc.sentcc,vnddoc.sntbcc"; // hidden field
                // Each pipe-separated column in the format string starts with Row and is followed
                // by one heading per tab field built above.
                GlobalConstants.DlgFmt = "Row   |<Document Type|<Job        |<PO#/Subcontract#|<Processed Date|<Distribution Method|<Email From|<Email To|<Email CC|<Email BCC";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgSav = 0;
                GlobalConstants.QGrdDrill = 0;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }
        private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
        {            

            // Checked is read after the click has toggled it, so true means security view is being
            // turned on.
            if (Mnu_ViewSecurity.Checked)
            { 
                if (IsShowingFieldHistory)
                {
                    // Field-history view is turned off first so the two indicator modes are never
                    // shown together.
                    Mnu_ViewFieldHistory.PerformClick();
                }

                // Perform Save
                if (this.IsRecordChanged() != 0)
                {
                    decimal oldRecordNum = MBString.Str_Num_Val(Text1[0].Text);
                    // Character 8226 is the bullet symbol used to lay out the three choices in the
                    // prompt.
                    char newLine = Convert.ToChar(8226);
                    string saveMsg = "This record contains unsaved changes. Do you want to save these changes before viewing security?" +
                        "\n\n   " + newLine + " Click Yes to save your changes." +
                        "\n   " + newLine + " Click No to discard your changes." +
                        "\n   " + newLine + " Click Cancel to return to the record without viewing security.";
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(saveMsg, 3);
                    
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // When the save leaves changes pending, for example because validation
                        // failed, the menu is unchecked and security view is abandoned.
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, oldRecordNum);
                            }
                        }

                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Choosing No discards edits. A saved record is reloaded from the
                            // database, and an unsaved one is dropped by zeroing Changes so that
                            // New does not prompt again.
                            if (MiddleMan.RecordExists(connection, ThsFle, oldRecordNum.ToString(), "recnum"))
                            {
                                // Record is in database and can be re-displayed next to security.
                                Dsp_Rcd(connection, oldRecordNum);
                            }
                            else
                            {
                                // Record has not been saved to database yet and cannot
                                // be displayed next to security. Instead, provide entry
                                // screen for next new record next to security.
                                this.Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Cancel leaves the record as it is and undoes the menu check.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }                       
                }                    

                // Display Security Indicators next to fields that are Blocked by Security
                this.IsShowingSecurity = true; 
                
                // Indicators are set on the form and its menu, then on the UDF manager, and on the
                // custom-fields panel only when it is bolted on and visible.
                FormManager.SetSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = true;

                if (_udfMan.IsBoltedEntryScreen & customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
                
            }
            else
            {
                // Turn off ShowingSecurity flag.
                this.IsShowingSecurity = false;

                // Remove Display Security Indicators next to fields
                FormManager.ClearSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = false;

                if (_udfMan.IsBoltedEntryScreen & customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }                

                // Refresh record display.
                if (Text1[0].Enabled == true)
                {
                    // With the record-number box editable the screen is reset to a new entry.
                    // Otherwise the current record is reloaded so values hidden during security
                    // view come back.
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
                
            }            
        }
        /// <summary>
        /// Returns true after showing a message when the ACH email box holds text that fails
        /// validation. An empty box is accepted.
        /// </summary>
        private bool IsInvalidACHEmailAddress()
        {
            string achEmailAddress = Text1[47].Text;

            if (GateKeeper.GetProductEdition() == ProductEdition.PM)
            {
                // The PM edition reads the ACH email from Text1[52] instead of Text1[47].
                achEmailAddress = Text1[52].Text;
            }

            if (achEmailAddress.Length > 0 && !MBString.Str_Valid_Email(achEmailAddress))
            {
                string errorMessage = "The email address you entered is not valid.";

                if (achEmailAddress.Contains(";"))
                {
                    errorMessage = errorMessage + " Semicolon characters are not allowed.";
                }
                MBMessageBox.mbMsgBox(errorMessage);
                return true;
            }

            return false;
        }
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus moves on to the next tab stop only when the notes panel hides while
            // focusOnImportantNotes is set.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        private void DisplayImportantNote(string existingNotes = "")
        {
            // An empty Text1[35] hides the notes panel without looking at existingNotes.
            if (string.IsNullOrEmpty(Text1[35].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // MBString.GetImportantNotes merges the field text with any notes passed in, and an
            // empty result hides the panel.
            string combinedNotes = MBString.GetImportantNotes(Text1[35].Text, existingNotes);

            if (!string.IsNullOrEmpty(combinedNotes))
            {
                ImportantNotes.SetText(combinedNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }
        #endregion

        #endregion      

        #region Windows Form Designer generated code
        /// <summary>
        /// These control arrays are sized here and filled by the Initialize methods the constructor
        /// calls. Text1 holds 67 boxes, so indices 0, 35, 47 and 52 used above lie in range.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[11];
        public VbxCheckBox[] Check1 = new VbxCheckBox[7];
        public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[6];
        public VbxComboBox[] Combo1 = new VbxComboBox[11];

        public Label[] Label1 = new Label[48];

        public Label[] Shape1 = new Label[2];
        public Label[] Shape2 = new Label[2];
        public VbxTextBox[] Text1 = new VbxTextBox[67];

        public VbxPanel[] Frame1 = new VbxPanel[2];
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];

        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

        /// <summary>
        /// Registers this object as the default instance when DefInstance is building it, or when
        /// no default exists yet and this form type declares the assembly's entry point.
        /// </summary>
        public Frm4_4()
        {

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
                    catch (Exception ex)
                    {
                        // Any failure reading the entry point is logged and construction continues
                        // without registering a default instance.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Records the tab that is selected at start-up as the previous tab.
            SSTab1PreviousTab = SSTab1.SelectedIndex;

            // The control arrays can only be filled after InitializeComponent has created their
            // controls, so these calls must follow it.
            this.InitializeCombo1();
            this.InitializeText1();
            this.InitializeCmb_Lst();
            this.InitializeBtn_Find();
            this.InitializeBtn_View();
            this.InitializeBtn_Gtx();
            this.InitializeBtn_Sht();
            this.InitializeCheck1();
            this.InitializeBtn_Wnd();
            this.InitializeFrame1();
            this.InitializeMnu_Pop();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (Disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(Disposing);
        }
        #endregion
    }
}
