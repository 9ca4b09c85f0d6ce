/*
 * Dialog for one step of a query, report or alert wizard held by the shared WizardManager: in step
 * 1 it takes a name or title, and in step 2 it takes a report form file. On load it copies the
 * wizard's current name and form into ReportTitle and FormTitle. Config_Form then sets the
 * captions and instructions for the current step, picks which of the two text boxes is shown and
 * sets which buttons are active. Leaving a box or pressing Enter copies its text into ReportTitle
 * or FormTitle, and Enter also acts as a press of Next. Next, Back and Cancel write the values and
 * a StepResult back into the wizard and close the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.CustomTabs;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.CompanyMaintenance;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Project2;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    internal class WizardReportWriter : VbxForm
    {
        /// <summary>
        /// Width of the instruction label scaled by the DPI factor. It is captured on load before
        /// AutoSize is turned on, so Config_Form can restore a fixed width after AutoSize has
        /// measured the wrapped text height.
        /// </summary>
        private int instructionLabelWidth;
        /// <summary>
        /// Positions within Text1: 0 is the name or title box and 1 is the report form box.
        /// </summary>
        private const int NameID = 0;
        private const int FormID = 1;
        /// <summary>
        /// Positions within Command1, matching the indexes that Command1_Click switches on.
        /// </summary>
        private const int btnNext = 0;
        private const int btnBack = 1;
        private const int btnCancel = 2;
        private const int btnBrowse = 3;

        /// <summary>
        /// Shared default instance handed out by DefInstance. m_InitializingDefInstance is true
        /// only while DefInstance is constructing a form, which tells the constructor to register
        /// itself.
        /// </summary>
        private static WizardReportWriter m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public VbxTextBox _Text1_1;
        private System.Windows.Forms.Button _Command1_3;
        private System.Windows.Forms.Button _Command1_0;
        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_2;
        public VbxTextBox _Text1_0;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.Label Label1;

        private string ReportTitle = string.Empty;
        private string FormTitle = string.Empty;
        private WizardManager wizard = WizardManager.DefInstance;
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[4];
        public VbxTextBox[] Text1 = new VbxTextBox[2];

        public WizardReportWriter()
        {
            // Only a form built while the slot is empty can claim it, and only when DefInstance is
            // building it or this form type declares the program entry point. Other instances stay
            // independent.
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
                        // The form becomes the default instance when it is the startup object.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failed entry point lookup is logged and swallowed, leaving the default
                        // slot empty.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            // The designer controls must exist before InitializeCommand1 and InitializeText1 copy
            // them into the indexed arrays.
            InitializeComponent();
            InitializeCommand1();
            InitializeText1();
        }

        public static WizardReportWriter DefInstance
        {
            get
            {
                // A disposed form cannot be shown again, so a closed default instance is replaced
                // with a new one.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new WizardReportWriter();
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

        /// <summary>
        /// Reports whether a default instance exists with its HasDefInstance flag set, without
        /// creating one as DefInstance would.
        /// </summary>
        public static bool HasInstance()
        {
            if (m_vb6FormDefInstance == null)
            {
                return false;
            }
            return m_vb6FormDefInstance.HasDefInstance;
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

        /// <summary>
        /// Both text boxes share the same KeyPress and Leave handlers, and all four buttons share
        /// Command1_Click; each handler tells its sender apart by its position in Text1 or
        /// Command1. Browse starts hidden and Back starts disabled until Config_Form sets them for
        /// the step.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Text1_1 = new VbxTextBox();
            this._Command1_3 = new System.Windows.Forms.Button();
            this._Command1_0 = new System.Windows.Forms.Button();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_2 = new System.Windows.Forms.Button();
            this._Text1_0 = new VbxTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // _Text1_1
            //
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(90, 147);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(174, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 5;
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Command1_3
            //
            this._Command1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_3.Location = new System.Drawing.Point(269, 146);
            this._Command1_3.Name = "_Command1_3";
            this._Command1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_3.Size = new System.Drawing.Size(80, 25);
            this._Command1_3.TabIndex = 3;
            this._Command1_3.Text = "Browse...";
            this._Command1_3.UseVisualStyleBackColor = true;
            this._Command1_3.Visible = false;
            this._Command1_3.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_0
            //
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(185, 191);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(80, 25);
            this._Command1_0.TabIndex = 0;
            this._Command1_0.Text = "Next";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_1
            //
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.Enabled = false;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(101, 191);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 1;
            this._Command1_1.Text = "Back";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Command1_2
            //
            this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_2.Location = new System.Drawing.Point(269, 191);
            this._Command1_2.Name = "_Command1_2";
            this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_2.Size = new System.Drawing.Size(80, 25);
            this._Command1_2.TabIndex = 2;
            this._Command1_2.Text = "Cancel";
            this._Command1_2.UseVisualStyleBackColor = true;
            this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
            //
            // _Text1_0
            //
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = false;
            this._Text1_0.DataField = "";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(85, 147);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(264, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 6;
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // Label2
            //
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label2.Location = new System.Drawing.Point(8, 150);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(75, 18);
            this.Label2.TabIndex = 7;
            this.Label2.Text = "Report Title";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // Label1
            //
            this.Label1.BackColor = System.Drawing.Color.LemonChiffon;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label1.ForeColor = System.Drawing.Color.Black;
            this.Label1.Location = new System.Drawing.Point(17, 17);
            this.Label1.MaximumSize = new System.Drawing.Size(332, 600);
            this.Label1.Name = "Label1";
            this.Label1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(332, 112);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Instructions are displayed here...";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // WizardReportWriter
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(366, 228);
            this.ControlBox = false;
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Command1_3);
            this.Controls.Add(this._Command1_0);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this._Command1_2);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(4, 23);
            this.Name = "WizardReportWriter";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Title";
            this.Activated += new System.EventHandler(this.WizardReportWriter_Activated);
            this.Load += new System.EventHandler(this.WizardReportWriter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fills Command1 so the indexes are Next=0, Back=1, Cancel=2, Browse=3.
        /// </summary>
        private void InitializeCommand1()
        {
            Command1[3] = _Command1_3;
            Command1[0] = _Command1_0;
            Command1[1] = _Command1_1;
            Command1[2] = _Command1_2;
        }

        /// <summary>
        /// The two boxes sit at almost the same spot, and Config_Form shows only one at a time.
        /// </summary>
        private void InitializeText1()
        {
            Text1[1] = _Text1_1;
            Text1[0] = _Text1_0;
        }

        private void WizardReportWriter_Activated(object eventSender, EventArgs eventArgs)
        {
            // Each time the form is activated, focus goes to the name box through FormManager.
            FormManager.Frm_Set_Fcs(Text1[0]);
        }


        private void WizardReportWriter_Load(object eventSender, EventArgs eventArgs)
        {
            // Starts from whatever the wizard already holds, so returning to this step with Back
            // shows the earlier entry.
            ReportTitle = wizard.ReportName;
            FormTitle = wizard.DefaultForm;
            // Read while Label1 still has its designer width; for example, 332 with a dpiFactor of
            // 1.25 gives 415. AutoSize is then turned on so the label grows to fit the instruction
            // text set in Config_Form.
            instructionLabelWidth = (int)(Label1.Width * GlobalConstants.dpiFactor);
            Label1.AutoSize = true;
            FormManager.Frm_Frm_Lod_Lite(this, false);
            Label1.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75f);
            // Browse takes Cancel's horizontal position; they do not overlap because Browse sits
            // on the text box row above.
            Command1[3].Left = Command1[2].Left;
            Config_Form();
        }

        /// <summary>
        /// Sets up the current step, then freezes the height of the auto-sized instruction label
        /// and pushes the entry row down if the text would overlap it. Steps other than the two in
        /// the switch leave the controls unchanged and run only the layout part.
        /// </summary>
        private void Config_Form()
        {
            int msgBoxResult;
            int labelBottom;

            WizardManager.WizardStep step = this.wizard.CurrentStep;

            switch (step)
            {
                case WizardManager.WizardStep.Step1_Name:
                    // The Query and Alert branches cap the name length; the Report branch leaves
                    // the designer MaxLength of 0 in place.
                    if (this.wizard.Type == WizardManager.WizardType.Query)
                    {
                        this.Text = "Query Wizard Step 1 of 3: Enter the Query Name";
                        Label1.Text = "Enter a name to identify the query, for example 'Employee List' or 'Current Status Employees'.\n\n" +
                                          "You can include a subtitle by adding it after a '~', for example 'Employee List~by Hire Date', that tells you how the query's report is grouped or sorted.";
                        Label2.Text = "Query Title";
                        // Caps the entry at the FldLen that the data layer reports for the
                        // qrylst.qrynme column.
                        ZalriRix.DataAccess.MiddleMan.FldPrp qryFieldProps = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New("qrylst.qrynme");
                        Text1[0].MaxLength = qryFieldProps.FldLen;
                    }
                    else if (this.wizard.Type == WizardManager.WizardType.Report)
                    {
                        this.Text = "Report Wizard Step 1 of 5: Enter the Report Title";
                        Label1.Text = "Enter a title to be displayed at the top of the report, for example 'Employee List'.\n\n" +
                                          "You can include a subtitle by adding it after a '~', for example 'Employee List~by Hire Date', that tells you how the report's information is grouped or sorted.";
                        Label2.Text = "Report Title";
                    }
                    else if (this.wizard.Type == WizardManager.WizardType.Alert)
                    {
                        this.Text = "Alert Wizard Step 1 of 5: Enter the Alert Name";
                        Label1.Text = "Enter a name to identify the alert, for example 'Vendor certificates expiring next month', or 'Checking account balance below $25k'. \n\n" +
                                          "The name will appear as the alert's description for notifications sent to your dashboard.";
                        Label2.Text = "Alert Name";
                        ZalriRix.DataAccess.MiddleMan.FldPrp alertFieldProps = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New("altqry.qrynme");
                        Text1[0].MaxLength = alertFieldProps.FldLen;
                    }
                    // Puts the caption 3 pixels left of the name box; for example, left 85 minus
                    // width 75 minus 3 gives 7.
                    Label2.Left = Text1[0].Left - Label2.Width - 3;
                    Text1[0].Text = ReportTitle;
                    // A title typed on the report writer form is offered only when the wizard
                    // holds none, so the wizard's value wins.
                    if (ReportWriter.DefInstance.txtReportTitle.Text.Length > 0 && ReportTitle.Length == 0)
                    {
                        Text1[0].Text = ReportWriter.DefInstance.txtReportTitle.Text;
                    }
                    // Next stays disabled while the box is empty; a keystroke or Enter re-enables
                    // it.
                    Command1[0].Enabled = (Text1[0].Text.Length != 0);
                    Text1[0].Visible = true;
                    Text1[1].Visible = false;
                    // Selecting the whole text lets the user replace the suggestion by typing over
                    // it.
                    Text1[0].SelectionStart = 0;
                    Text1[0].SelectionLength = Text1[0].Text.Length;
                    Command1[3].Visible = false;
                    Command1[1].Enabled = false;
                    FormManager.Frm_Set_Fcs(Text1[0]);
                    break;
                case WizardManager.WizardStep.Step2_FormDesign:
                    this.Text = "Report Wizard Step 2 of 5: Choose the Report Form";
                    Label1.Text = "Choose the report form on which to print the report. Click 'Browse' to view a list of available files.\n\n" +
                                      "You can use an asterisk and a file extension, such as '*.Report', to allow selection of any '.Report' file when printing.";
                    Label2.Text = "Report Form";
                    // Same alignment as step 1 against the form box: 90 - 75 - 3 gives 12.
                    Label2.Left = Text1[1].Left - Label2.Width - 3;
                    Text1[1].Text = FormTitle;
                    // Fallback order is the wizard value, then the report writer's form box, then
                    // '*.Report'. The box is therefore never empty here, and Next starts enabled.
                    if (FormTitle.Length == 0)
                    {
                        if (ReportWriter.DefInstance.txtForm.Text.Length > 0)
                        {
                            Text1[1].Text = ReportWriter.DefInstance.txtForm.Text;
                        }
                        else
                        {
                            Text1[1].Text = "*.Report";
                        }
                    }
                    // Stores the shown value so Next passes it to the wizard even if the user
                    // never edits the box.
                    FormTitle = Text1[1].Text;
                    Text1[0].Visible = false;
                    Text1[1].Visible = true;
                    Command1[0].Enabled = (Text1[1].Text.Length != 0);
                    Command1[3].Visible = true;
                    Command1[1].Enabled = true;
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    break;
            }

            // Saves the height that AutoSize produced for the new text, turns AutoSize off and
            // restores the saved width, so the label keeps that height at its fixed width.
            msgBoxResult = Label1.Height;
            Label1.AutoSize = false;
            Label1.Height = msgBoxResult;
            Label1.Width = instructionLabelWidth;
            // Keeps a gap of 6 pixels, scaled by DPI, below the instruction label.
            labelBottom = Label1.Bottom + (int)(6 * GlobalConstants.dpiFactor);

            // Adjust Title positions if the instructions are longer than the boxes.
            if (Text1[0].Top < labelBottom)
            {
                // Example: a label ending at 160 plus the 6 pixel gap gives 166; with the name box
                // top at 147, the caption, both boxes and Browse move down 19.
                int offset = labelBottom - Text1[0].Top;
                Label2.Top += offset;
                Text1[0].Top += offset;
                Text1[1].Top += offset;
                Command1[3].Top += offset;
            }
        }
        private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A connection is opened for each click and disposed when the using block ends,
            // including on the early returns; only the query name check uses it.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string filePath;
                filePath = string.Empty;

                var currentStep = wizard.CurrentStep;

                // The clicked button is found by its position in Command1; Text1_KeyPress passes
                // Command1[0] to get the Next branch.
                int Index = System.Array.IndexOf(Command1, eventSender);
                switch (Index)
                {
                    case 0:         // 'Next' button
                        // Duplicate checks run only on step 1, and the Report type has no name
                        // check.
                        if (currentStep == WizardManager.WizardStep.Step1_Name)
                        {
                            if (wizard.Type == WizardManager.WizardType.Alert)
                            {
                                // Uses ReportTitle, which Leave or Enter has already copied from
                                // the box, and trims it before the check.
                                if (! IsValidAlertName(ReportTitle.Trim()))
                                {
                                    MBMessageBox.mbMsgBox("Unable to continue. You already have an alert with this name.");
                                    return;
                                }
                            }
                            else if (wizard.Type == WizardManager.WizardType.Query)
                            {
                                 if (! IsValidQueryName(connection, ReportTitle.Trim()))
                                {
                                    MBMessageBox.mbMsgBox("Unable to continue. You already have a query with this name.");
                                    return;
                                }
                            }
                        }

                        // Both values are written back on every Next, so each step also passes on
                        // the value it did not edit.
                        this.wizard.ReportName = ReportTitle;
                        this.wizard.DefaultForm = FormTitle;

                        // The result is set before Close so it is already in place when the form
                        // closes.
                        this.wizard.StepResult = WizardManager.WizardStepResult.ShowNextStep;

                        this.Close();
                        break;

                    case 1:         // 'Back' button
                        this.wizard.StepResult = WizardManager.WizardStepResult.ShowPreviousStep;
                        this.Close();
                        break;

                    case 2:         // 'Cancel' button
                        // Only an answer equal to DialogResult.Yes cancels; any other answer keeps
                        // the form open on the same step.
                        if (MBMessageBox.mbMsgBox("Do you want to cancel out of the wizard?", 4) == (int)DialogResult.Yes)
                        {
                            this.wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
                            this.Close();
                        }
                        break;

                    case 3:         // 'Browse' button

                        filePath = FileIO.GetFormDesignFileName();
                        // An empty result from the file picker leaves the box and the wizard
                        // untouched.
                        if (filePath.Length > 0)
                        {
                            // The wizard keeps the full path, while the box and FormTitle keep
                            // only the part after the last backslash; for example,
                            // Forms\Pay.Report shows as Pay.Report.
                            this.wizard.FormDesignPath = filePath;
                            Text1[1].Text = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                            FormTitle = Text1[1].Text;
                            Command1[0].Enabled = true;
                            FormManager.Frm_Set_Fcs(Command1[0]);
                        }
                        break;
                }
            }
        }

        //         *************************************************************************
        //         ** This procedure will get called when a Key_Press event is triggered.
        private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Enter (13) commits the box's text and acts as Next, while any other key re-enables
            // Next.
            int KeyAscii = eventArgs.KeyChar;

            if (KeyAscii == 13)
            {
                // Zeroing the key marks it as handled below, so the text box does not process the
                // Enter itself.
                KeyAscii = 0;
                // On an empty box Enter does nothing, and Next is not triggered.
                if ((Text1[System.Array.IndexOf(Text1, eventSender)]).Text.Length > 0)
                {
                    switch (System.Array.IndexOf(Text1, eventSender))
                    {
                        case 0:
                            this.ReportTitle = Text1[System.Array.IndexOf(Text1, eventSender)].Text;
                            break;
                        case 1:
                            this.FormTitle = Text1[System.Array.IndexOf(Text1, eventSender)].Text;
                            break;
                    }
                    // Passing the Next button as the sender makes Command1_Click's index lookup
                    // choose the Next branch.
                    this.Command1_Click(Command1[0], eventArgs);
                }
            }
            else
            {
                Command1[0].Enabled = true;
            }

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            // Writes back the possibly zeroed key; together with Handled, this suppresses the
            // Enter.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        //         ***************************************************************************
        //         ** This procedure will get called when a Leave event is triggered.
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Leaving an empty box disables Next, and the previous ReportTitle or FormTitle is
            // kept.
            if ((Text1[System.Array.IndexOf(Text1, eventSender)]).Text.Length == 0)
            {
                Command1[0].Enabled = false;
                return;
            }

            switch (System.Array.IndexOf(Text1, eventSender))
            {
                case 0:
                    this.ReportTitle = Text1[System.Array.IndexOf(Text1, eventSender)].Text;
                    break;
                case 1:
                    this.FormTitle = Text1[System.Array.IndexOf(Text1, eventSender)].Text;
                    break;
            }
        }
        /// <summary>
        /// Returns false when the current user already has an alert whose name matches alertName,
        /// ignoring case. The user name is upper-cased, passed through Str_Pad_Wrd with 128, and
        /// has its quotes doubled before it goes into the query text. Each returned row is split
        /// into a string array, and its second element is compared.
        /// </summary>
        private bool IsValidAlertName(string alertName)
        {
            bool ret = true;
            string[] altq_arr = new string[2];
            var qryL_Fields = "qrynme";  //field names
            string sqlStmt = "Select " + qryL_Fields + " From altqry Where Ucase$(usrnme) = '" + MBString.Str_Pad_Wrd(GlobalConstants.CurUsr.ToUpper(), 128).Replace("'", "''") + " '";

            RowData fetchResult = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlStmt);
            List<string> recSet = fetchResult.GetFieldData();

            foreach (string reportQry in recSet)
            {
                altq_arr = MBString.ConvertToStringArray(reportQry);
                if (alertName.ToUpper() == altq_arr[1].ToUpper())
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns false when GetField finds anything other than an empty string in QryLst for the
        /// key of the wizard's primary table plus this name. The same name under another table
        /// passes.
        /// </summary>
        private bool IsValidQueryName(NorveTor.SQL.Connection connection, string queryName)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>();
            keys.Add("tblnme", wizard.PrimaryTable);
            keys.Add("qrynme", queryName);

            if (MiddleMan.GetField(connection, "QryLst", "qrytbl", keys) != "")
            {
                return false;
            }
            return true;
        }

    }
}
