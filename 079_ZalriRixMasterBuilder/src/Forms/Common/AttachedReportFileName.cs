/*
 * Asks for the file name under which an emailed report is attached. On load it pre-fills the box
 * with DefaultReportTitle when GlobalConstants.RptFnm is non-empty. On OK, a non-blank name is
 * passed to DistributionListManager.SetReportAttachmentFileName before closing. The designer
 * controls are mapped into the Command1 and Text1 arrays, whose indexes tell the buttons apart,
 * and DefInstance lazily supplies a shared instance.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class AttachedReportFileName : VbxForm
    {
        private int Changes = 0;
        private static AttachedReportFileName m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private string formBasicCaption = string.Empty;
        public string DefaultReportTitle = string.Empty;
        /// <summary>
        /// Slots match the designer name suffixes, so Command1 uses only indexes 1 and 2 and Text1
        /// only index 1.
        /// </summary>
        public Button[] Command1 = new Button[3];
        public Button[] Btn_Wnd = new Button[1];
        public VbxTextBox[] Text1 = new VbxTextBox[2];

        public AttachedReportFileName()
        {
            // A new form becomes the default instance only if none exists and either DefInstance
            // is building it or this type declares the entry point; reflection exceptions, such as
            // a null EntryPoint, are swallowed.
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
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            InitializeComponent();
            InitializeCommand1();
            InitializeText1();
        }

        public static AttachedReportFileName DefInstance
        {
            get
            {
                // A disposed default instance is replaced; the flag makes the constructor store
                // the new form as the default.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new AttachedReportFileName();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        private void InitializeCommand1()
        {
            Command1[2] = _Command1_2;
            Command1[1] = _Command1_1;
        }

        private void InitializeText1()
        {
            Text1[1] = _Text1_1;
        }

        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] tParam_Texts = Command1;
            // Cancel gives index 1 and goes straight to Close; only OK (index 2) validates and
            // stores.
            int index = Array.IndexOf(tParam_Texts, eventSender);
            if (index == 2)
            {
                // A whitespace-only name shows a message, refocuses the box and returns without
                // storing or calling Close; a non-blank name is stored as typed, untrimmed.
                if (Text1[1].Text.Trim().Length == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to email report. Missing required Attachment Name.");
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    return;
                }
                DistributionListManager.SetReportAttachmentFileName(Text1[1].Text);
            }

            Close();
        }

        private void AttachedReportFileName_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            string tabCntl = string.Empty;
            tabCntl = "mscfld";
            // The caption is kept before load processing so Shown can rebuild the title from it.
            formBasicCaption = Text;
            FormManager.Frm_Frm_Lod(ref Changes, tabCntl, this, false);
            DisplayDefault();
        }

        private void DisplayDefault()
        {
            // The default title is shown only when a report file name is already set.
            if (GlobalConstants.RptFnm.Length > 0)
            {
                Text1[1].Text = DefaultReportTitle;
            }
        }

        private void AttachedReportFileName_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape (27) runs the Cancel path.
            if (KeyAscii == 27)
            {
                KeyAscii = 0;
                Command1_Click(Command1[1], eventArgs);
            }
        }

        private void AttachedReportFileName_Shown(object sender, EventArgs e)
        {
            // The title is recomputed once the form width is final.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }
    }
}
