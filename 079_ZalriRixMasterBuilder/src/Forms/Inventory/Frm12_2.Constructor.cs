using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Foundation;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	internal partial class Frm12_2 : VbxForm
	{
        // Screen scaling (100% resolution, see Frm12_1 for more info)
        private int formDesignWidth = (int)(948 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
        private int zipTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(135 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(123 * GlobalConstants.dpiFactor);

        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private JobCosts InvCst = new JobCosts();
        private EquipmentCosts InvEqp = new EquipmentCosts();
        private string Stock = string.Empty;
        private string Part = string.Empty;
        private string PartLoc = string.Empty;
        private string EntDta = string.Empty;
        private string Serial = string.Empty;
        private string JobSte = string.Empty;
        private string JobAdd2 = string.Empty;
        private string JobAdd1 = string.Empty;
        private string JobCty = string.Empty;
        private string JobZip = string.Empty;
        private string[] DocSts = new string[6];
        private string mstrOldIgd = string.Empty;

        /// <summary>
        /// The basic title of the data entry screen (i.e. “Part & Stock Data Entry”, or “Part Locations Data Entry”).
        /// </summary>
        private string formBasicCaption = string.Empty;

        // Drop-down menu behavior logic
        private DropManager _dropMan = new DropManager();

        // View>History popup menu, and a list of audit instances where each instance is a list of changes.
        // Note that there are two lists of instances, one for header changes, another for detail grid changes.
        private ContextMenuStrip popup = new ContextMenuStrip();

        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();

        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager(); // user defined fields manager for one record copying paste

        //Dialog: Form that uses "other" external entry form for bolted editing
        private UserDefinedFields customFields = new UserDefinedFields();

        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[4];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public VbxComboBox[] InvStatus = new VbxComboBox[1];
        public Label[] Label1 = new Label[14];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];
        #region Default Instance

        public static Frm12_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm12_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }
        #endregion


        public Frm12_2()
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
                    catch
                    {
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //The IDE won't let me instance control arrays so.
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeInvStatus();
            InitializeText1();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (this.Mnu_ViewSecurity.Checked)
            {
                if (this.IsShowingFieldHistory)
                {
                    // if history is currently being shown, the same mnu option is used for hiding
                    // so hide it before showing security
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                // The prompt runs only when IsRecordChanged reports unsaved changes; with none,
                // security is shown at once without asking.
                if (IsRecordChanged() != 0)
                {
                    // The key is read before any save or reload so the same record can be
                    // redisplayed afterwards, since Mnu_New or Dsp_Rcd may replace what Text1[0]
                    // holds.
                    decimal primaryKey = MBString.Str_Num_Val(this.Text1[0].Text);
                    // Character code 8226 is the bullet glyph used to mark each choice in the
                    // prompt.
                    char c = Convert.ToChar(8226);

                    string prompt = "This record contains unsaved changes. Do you want to save these changes " + "before viewing security?\n\n";
                    prompt += ("   " + c.ToString() + " Click Yes to save your changes.\n");
                    prompt += ("   " + c.ToString() + " Click No to discard your changes.\n" + "   " + c.ToString());
                    prompt += " Click Cancel to return to the record without viewing security.";
                    // Style 3 gives a Yes/No/Cancel prompt; the result is cast straight to
                    // DialogResult, so anything other than Yes or No is handled as Cancel.
                    System.Windows.Forms.DialogResult answer = (System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox(prompt, 3);
                    if (answer == System.Windows.Forms.DialogResult.Yes)
                    {
                        // save the unsaved changes first
                        this.Mnu_Save.PerformClick();
                        // did the changes save correctly? (if number is still there, it didn't save correctly.)
                        if (IsRecordChanged() != 0)
                        {
                            // changes didn't save, return the security to not showing status
                            this.Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            // saved successfully, refresh the record, so new security settings will take effect
                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Redisplaying after a successful save makes the new security
                                // settings take effect on the controls.
                                Dsp_Rcd(connection, primaryKey);
                            }
                        }
                    }
                    else if (answer == System.Windows.Forms.DialogResult.No)
                    {
                        // user does not want to save their changes, reload last saved data first
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // A record that was never saved has no row under recnum, so reloading
                            // it would find nothing; in that case the screen is reset to a new
                            // entry instead.
                            if (MiddleMan.RecordExists(connection, ThsFle, primaryKey.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, primaryKey);
                            }
                            else
                            {
                                // the record was unsaved, so it won't exist in the table, so reset to a new entry
                                Changes = 0;
                                this.Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Cancel leaves the record and its edits untouched; the check set by the
                        // click is undone so the menu matches the screen state.
                        this.Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                // set Showing Security to true at form level and UDFManager, and then set the controls that can
                // allow security.
                this.IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
                _udfMan.IsShowingSecurity = true;
                // Security indicators are pushed to the bolted custom field screen only while it
                // is open and visible; a hidden one is not updated here.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                // else branch of "if Mnu_ViewSecurity.checked"
                // set Showing Security to false at form level and UDFManager, and then clear the changes made
                // to the controls that can allow security.
                this.IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }
                // if new record, we need to reset back to default values (to clear out updates made while
                // showing security) - if existing record we just want to redisplay the existing data
                if (this.Text1[0].Enabled)
                {
                    this.Mnu_New.PerformClick();
                }
                else
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The record is reread from the database rather than kept on screen, so
                        // any edits made while viewing security are discarded.
                        Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                    }
                }
            }
        }

        /// <summary>
        /// Sets period/year when setting to/updating from record date field in Frm12_2.
        /// </summary>
        /// <param name="connection">Connection instance.</param>
        private void SetPeriodFromDate(Connection connection)
        {
            // The period is taken from the record date in Text1[11]; the period info fields are
            // refreshed only when the toolbar period was actually set, so an unusable date leaves
            // them as they were.
            bool isPeriodSet = FormManager.SetPostingPeriodFromDate(connection, this.mbToolBar1, this.Text1[11].Text);
            if (isPeriodSet)
            {
                // Text1[29], Text1[27] and Text1[25] are the period info fields refreshed from the
                // toolbar's posting period.
                FormManager.UpdatePeriodInfoFields(connection, this.mbToolBar1, this.Text1[29], this.Text1[27], this.Text1[25]);
            }
        }

        /// <summary>
        /// Sets period/year to company default value when the Paste event is opened in Frm12_2.
        /// </summary>
        /// <param name="connection">Connection instance.</param>
        /// <param name="clearedPostingFields">Whether Post Period and Post Year are cleared at paste event.</param>
        private void SetPeriodToCompanyDefault(Connection connection, bool clearedPostingFields)
        {
            // The default period is applied only when the period is set from the date; otherwise
            // the toolbar keeps its current period.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                // The toolbar gets the company default period paired with the current fiscal year,
                // not the year of the record date.
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                // When the paste already cleared Post Period and Post Year the fields are left
                // blank; otherwise they are overwritten with the defaults just put on the toolbar.
                if (!clearedPostingFields)
                {
                    // if Post Period and Post Year aren't cleared due to unlocked (C)entury setting at paste event,
                    // need to push default period & year to Post Period and Post Year fields then clear "Posted" and "Seq. #" fields
                    FormManager.UpdatePeriodInfoFields(connection, this.mbToolBar1, this.Text1[29], this.Text1[27], this.Text1[25]);
                }
            }
        }
    }
}
