/*
 * Switches the form in and out of a security-indicator view and holds its default-instance
 * handling, scaled layout widths, per-form state, control arrays, construction and disposal.
 * Entering the security view first settles unsaved edits through a Yes/No/Cancel prompt. It then
 * turns on indicators through FormManager, _udfMan and, when shown, the custom fields panel.
 * Leaving clears them and shows either a new record or the current one again. The constructor may
 * register itself as the default instance, builds the designer components, then fills each control
 * array.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_11_2 : VbxForm
    {
        private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The branch follows the menu item's Checked state at click time: true enters the
            // security view, false leaves it.
            if (Mnu_ViewSecurity.Checked)
            {
                // Field history is switched off through its own menu handler so that both views
                // are not active at once.
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                if (IsRecordChanged() != 0)
                {
                    // The record number is read from Text1[0] before any save or discard, so the
                    // same record can be shown again afterwards.
                    decimal rcdNum = MBString.Str_Num_Val(Text1[0].Text);
                    string msg = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n" + "\n" + "   " + '\u2022' + " Click Yes to save your changes." + "\n" + "   " + '\u2022' + " Click No to discard your changes." + "\n" + "   " + '\u2022' + " Click Cancel to return to the record without viewing security.";

                    // The result is cast to DialogResult and compared with Yes and No; any other
                    // result is handled as Cancel.
                    System.Windows.Forms.DialogResult saveResult = (System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox(msg, 3);

                    if (saveResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // IsRecordChanged is checked again after the save. A nonzero result means
                        // changes are still pending, so the check mark is removed and the security
                        // view is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            //Still has changes after comparison; return to the screen and finish saving.
                            return;
                        }
                        else
                        {
                            // After a successful save the record is loaded again from its captured
                            // number.
                            Dsp_Rcd(rcdNum);
                        }
                    }
                    else if (saveResult == System.Windows.Forms.DialogResult.No)
                    {
                        // When edits are discarded, the record is loaded again only if a row with
                        // that recnum exists in ThsFle. Otherwise Changes is reset to 0 and a new
                        // record is started.
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MiddleMan.RecordExists(conn, ThsFle, rcdNum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(rcdNum);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                        //fall through to finish building the form
                    }
                    else
                    {
                        // Cancel removes the check mark and leaves the form and its edits
                        // untouched.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = true;
                // The custom fields panel is updated only on a bolted entry screen whose panel
                // exists and is visible.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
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

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible == true)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                // When the view is left, an enabled Text1[0] leads to a new blank record;
                // otherwise the record numbered in Text1[0] is loaded again.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    Dsp_Rcd(MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        #region Default Instance

        public static Frm6_11_2 DefInstance
        {
            get
            {
                // A form is created when none is held or the held one was disposed.
                // m_InitializingDefInstance is raised around the construction so that the
                // constructor stores the new form as the default instance.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_11_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // The setter stores any value without checks; after null is assigned, the next get
                // creates a fresh form.
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        #region "Fixed variables"

        /// <summary>
        /// Design widths are scaled by GlobalConstants.dpiFactor and truncated to int. For example,
        /// with a factor of 1.5, formDesignWidth is 1470 and zipTextBoxDesignWidth is 135.
        /// </summary>
        int formDesignWidth = (int)(980 * GlobalConstants.dpiFactor);
        int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        int mediumTextBoxDesignWidth = (int)(170 * GlobalConstants.dpiFactor);
        int zipTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnTwo = (int)(110 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnThree = (int)(120 * GlobalConstants.dpiFactor);

        /// <summary>
        /// ThsFle is the table name passed to RecordExists when edits are discarded in the security
        /// handler.
        /// </summary>
        string ThsFle = string.Empty;
        string LstRcd = string.Empty;
        string QryFil = string.Empty;
        string CpyTxt = string.Empty;
        string RouGrd = string.Empty;

        ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
        string formBasicCaption = string.Empty;

        List<UIManagement.FieldChange> headerHistories = new List<UIManagement.FieldChange>();
        /// <summary>
        /// _udfMan's IsShowingSecurity flag is switched together with the form's own flag.
        /// </summary>
        private ZalriRix.MasterBuilder.UIManagement.UDFManager _udfMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
        private ZalriRix.MasterBuilder.UIManagement.UDFManager _copyUDMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();

        #endregion

        /// <summary>
        /// Array sizes are fixed here, and the elements are assigned by the Initialize methods the
        /// constructor calls. Text1[0] holds the record number that the security handler reads.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[3];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[7];
        public System.Windows.Forms.Button[] Cmb_Lst = new System.Windows.Forms.Button[6];
        public System.Windows.Forms.Label[] Label2 = new System.Windows.Forms.Label[2];
        public VbxTextBox[] Text1 = new VbxTextBox[34];
        public WpfTextBox[] TextNote = new WpfTextBox[3];

        public Frm6_11_2()
        {
            // Registration happens only when no default instance exists: during a DefInstance get,
            // or when this form's type declares the assembly's entry point.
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
                        //The startup form becomes the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the entry-point lookup throws, the exception is logged and
                        // construction continues without registration.
                        Log.Exception(ex, "", "");
                    }
                }
            }
            // isInitializingComponent is true only while the designer code runs. The control
            // arrays are filled afterwards, once the designer has created their controls.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            InitializeCmb_Lst();
            InitializeLabel2();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeTextNote();
            InitializeText1();
        }

        #region "Upgrade Support "
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Designer components are disposed only on an explicit Dispose; the base class is
            // called in both cases.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        #endregion
    }
}
