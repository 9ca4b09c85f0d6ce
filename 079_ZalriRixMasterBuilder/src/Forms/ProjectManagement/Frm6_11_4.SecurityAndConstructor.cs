/*
 * Switches the form between showing security indicators and its normal record view, and also holds
 * the form's shared default instance, fields, control arrays and constructor. Turning security on
 * first leaves field history mode, then settles any unsaved changes through a Yes/No/Cancel
 * prompt, and only then sets the security flag on the form, the UDF manager and any visible
 * bolted-on custom fields. Turning it off clears those flags and then either starts a new record
 * or redisplays the current one. The constructor registers itself as the default instance only
 * while DefInstance is building it or when this type declares the assembly's entry point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_11_4 : VbxForm
    {
        /// <summary>
        /// Branches on the menu item's current Checked state: true turns security view on, false
        /// turns it off.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    // Field history and security are not left showing together, so the history
                    // item is clicked to leave that mode first.
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    // The record number is read before any save or discard, so the same record can
                    // be reloaded afterwards.
                    decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
                    char bullet = Convert.ToChar(8226);
                    string message = string.Concat(new string[]
                    {
                        "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   ",
                        bullet.ToString(), " Click Yes to save your changes.\n   ",
                        bullet.ToString(), " Click No to discard your changes.\n   ",
                        bullet.ToString(), " Click Cancel to return to the record without viewing security."
                    });
                    // The result is cast to DialogResult; Yes and No are handled below and any
                    // other answer counts as Cancel.
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, 3);

                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // If changes are still pending after the save, the menu check is undone
                        // and security is not shown.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Reloading makes the displayed values match what was just saved.
                            Dsp_Rcd(connection, recordNumber);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // When discarding, a record number already stored in ThsFle under
                            // recnum is reloaded; otherwise there is no stored copy, so a new
                            // blank record is started instead.
                            if (MiddleMan.RecordExists(connection, ThsFle, recordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, recordNumber);
                            }
                            else
                            {
                                // Changes is cleared before New is clicked, so the discarded edits
                                // no longer count as pending.
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // The same flag is set on the form, the UDF manager and, below, the custom fields
                // control, so all three show indicators together.
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = true;
                // Custom fields are only touched on a bolted entry screen where the control exists
                // and is visible.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                // With the first text box enabled, the form starts a new record; otherwise the
                // record whose number is in that box is redisplayed.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                    return;
                }

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        public static Frm6_11_4 DefInstance
        {
            get
            {
                // A null or disposed instance is replaced; the initializing flag tells the
                // constructor to register itself as the default instance.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_11_4();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Assigning null makes the next get build a fresh form.
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Design widths are scaled by dpiFactor and truncated; at a factor of 1.5, 975 becomes
        /// 1462.5 and then 1462.
        /// </summary>
        private int formDesignWidth = (int)(975d * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(170d * GlobalConstants.dpiFactor);
        private int zipTextBoxDesignWidth = (int)(90d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(116d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(112d * GlobalConstants.dpiFactor);

        /// <summary>
        /// ThsFle is the table name passed to RecordExists when checking whether a record is
        /// stored.
        /// </summary>
        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private string RouGrd = string.Empty;
        private string formBasicCaption = string.Empty;

        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private UserDefinedFields customFields = new UserDefinedFields();

        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[2];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public Button[] Cmb_Lst = new Button[2];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        /// <summary>
        /// Text1 holds 34 boxes; index 0 carries the record number used by the security handler.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        public Frm6_11_4()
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
                        // If EntryPoint is null the resulting exception is caught and logged, and
                        // the form is not registered.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }

            // Designer controls are created before the control-array initializers run.
            InitializeComponent();
            InitializeCmb_Lst();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
    }
}
