/*
 * A dialog that asks whether to switch the default numbering for RFP Request# or RFI# entries to
 * 'Next by Job'. The caller sets the two public flags before showing it, and the Shown handler
 * builds every caption from them. Yes and No both run AnweredYesNo, which writes to the company
 * table and, for Yes only, to the field library, then closes. Ask Me Later closes without any
 * database write, and the Help button and F1 open the same help topic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    public class RfpRfiNumbering : VbxForm
    {
        /// <summary>
        /// True selects the RFP wording and the rfpnum/reqprp.reqnum fields, false selects RFI. It
        /// is read in Shown and AnweredYesNo, so it must be set before the form is shown.
        /// </summary>
        public bool mblnIsRFPType;
        /// <summary>
        /// True means no default exists yet: the wording says "set" instead of "change", and the
        /// intro shrinks to one line.
        /// </summary>
        public bool mblnIsBlankDefault;

        private IContainer components;
        public Label lblDescriptionContainer;
        public Button btnYes;
        public Button btnNo;
        public Button btnAskLatter;
        public Button btnHelp;
        public Label lblDefaultQuestion;
        public Label lblIntro;
        public Label lblNewOption;
        public Label lblResponseResult;
        public Label lblSupervisor;

        public RfpRfiNumbering()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after Load, so the designer's RFP placeholder texts are always replaced here before
        /// the user answers.
        /// </summary>
        private void RfpRfiNumbering_Shown(object sender, EventArgs e)
        {
            string requestType = string.Empty;
            string keyword = string.Empty;

            if (mblnIsBlankDefault)
            {
                keyword = "set";
            }
            else
            {
                keyword = "change";
            }
            if (mblnIsRFPType)
            {
                this.Text = "Defaulting for RFP Request#";
                lblDefaultQuestion.Text = "Do you want to " + keyword + " the default to number RFPs by Job?";
                requestType = "Request#";
            }
            else
            {
                this.Text = "Defaulting for RFI#";
                lblDefaultQuestion.Text = "Do you want to " + keyword + " the default to number RFIs by Job?";
                requestType = "RFI#";
            }
            if (mblnIsBlankDefault)
            {
                lblIntro.Text = "The '" + requestType + "' currently has no default set.";
                lblResponseResult.Text = "Answering 'Yes' sets the default to 'Next by Job'.";
                // Halves the intro label's height and lifts the three labels below by the same
                // amount, closing the gap left by the one-line intro. For example, a height of 30
                // gives n = 15, so the intro becomes 15 high and each label moves up 15.
                int n = lblIntro.Height / 2;
                lblIntro.Height -= n;
                lblNewOption.Top -= n;
                lblSupervisor.Top -= n;
                lblResponseResult.Top -= n;
            }
            else
            {
                lblIntro.Text = "The '" + requestType + "' is currently set to default 'Next', which increments the\r\nhighest '" + requestType + "' by one with no relationship to the 'Job' or 'Phase'.";
            }
            lblNewOption.Text = "A new option sets the default to 'Next by Job' by incrementing the\r\nhighest '" + requestType + "' for the entered 'Job' and 'Phase' by one.";
            lblSupervisor.Text = "After you have made your selection, the Supervisor can change\r\nthis setting by pressing the 'F7' key in the " + requestType + " entry box.";
        }

        /// <summary>
        /// Leaves both settings untouched, so nothing is recorded.
        /// </summary>
        private void btnAskLatter_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            bool tempValue = true;
            AnweredYesNo(tempValue);
        }

        /// <summary>
        /// Both answers first store "1" in the company record's rfpnum or rfinum field. Only Yes
        /// also writes 'NEXT by Job' as the field-library default for reqprp.reqnum or
        /// reqinf.rfinum. No keeps the existing default.
        /// </summary>
        private void AnweredYesNo(bool answeredYes)
        {
            string Rfp_Default = string.Empty;

            if (mblnIsRFPType)
            {
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "rfpnum", "1", "", "cmpnme");
            }
            else
            {
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "rfinum", "1", "", "cmpnme");
            }
            if (answeredYes)
            {
                Rfp_Default = "NEXT by Job";
                if (mblnIsRFPType)
                {
                    DBFunctions.Dbs_Upd_FldLib(GlobalConstants.DtaPth, "FldLib", "defalt", Rfp_Default, "reqprp.reqnum", "TblFld");
                }
                else
                {
                    DBFunctions.Dbs_Upd_FldLib(GlobalConstants.DtaPth, "FldLib", "defalt", Rfp_Default, "reqinf.rfinum", "TblFld");
                }
            }
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            bool tempValue = false;
            AnweredYesNo(tempValue);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
                    helpManager.ShowHelp(this.HelpContextID);
        }

        private void RfpRfiNumbering_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // Builds a bold font from the form's own family and size, so the question keeps
            // matching the form font set in the designer.
            lblDefaultQuestion.Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);
        }


        /// <summary>
        /// Opens the same help topic as btnHelp, chosen by the HelpContextID set in the designer.
        /// </summary>
        private void RfpRfiNumbering_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
                    helpManager.ShowHelp(this.HelpContextID);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label texts here are RFP placeholders, and RfpRfiNumbering_Shown overwrites them at
        /// runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescriptionContainer = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.btnAskLatter = new Button();
            this.btnHelp = new Button();
            this.lblDefaultQuestion = new Label();
            this.lblIntro = new Label();
            this.lblNewOption = new Label();
            this.lblResponseResult = new Label();
            this.lblSupervisor = new Label();
            this.SuspendLayout();
            // 
            // lblDescriptionContainer
            // 
            this.lblDescriptionContainer.BackColor = Color.FromArgb(255, 255, 192);
            this.lblDescriptionContainer.BorderStyle = BorderStyle.Fixed3D;
            this.lblDescriptionContainer.Cursor = Cursors.Default;
            this.lblDescriptionContainer.ForeColor = SystemColors.ControlText;
            this.lblDescriptionContainer.Location = new Point(23, 25);
            this.lblDescriptionContainer.Name = "lblDescriptionContainer";
            this.lblDescriptionContainer.RightToLeft = RightToLeft.No;
            this.lblDescriptionContainer.Size = new Size(406, 201);
            this.lblDescriptionContainer.TabIndex = 6;
            // 
            // btnYes
            // 
            this.btnYes.BackColor = SystemColors.Control;
            this.btnYes.Cursor = Cursors.Default;
            this.btnYes.ForeColor = SystemColors.ControlText;
            this.btnYes.Location = new Point(162, 248);
            this.btnYes.Name = "btnYes";
            this.btnYes.RightToLeft = RightToLeft.No;
            this.btnYes.Size = new Size(80, 25);
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.BackColor = SystemColors.Control;
            this.btnNo.Cursor = Cursors.Default;
            this.btnNo.ForeColor = SystemColors.ControlText;
            this.btnNo.Location = new Point(246, 248);
            this.btnNo.Name = "btnNo";
            this.btnNo.RightToLeft = RightToLeft.No;
            this.btnNo.Size = new Size(80, 25);
            this.btnNo.TabIndex = 1;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // 
            // btnAskLatter
            // 
            this.btnAskLatter.BackColor = SystemColors.Control;
            this.btnAskLatter.Cursor = Cursors.Default;
            this.btnAskLatter.ForeColor = SystemColors.ControlText;
            this.btnAskLatter.Location = new Point(330, 248);
            this.btnAskLatter.Name = "btnAskLatter";
            this.btnAskLatter.RightToLeft = RightToLeft.No;
            this.btnAskLatter.Size = new Size(100, 25);
            this.btnAskLatter.TabIndex = 2;
            this.btnAskLatter.Text = "Ask Me Later";
            this.btnAskLatter.UseVisualStyleBackColor = true;
            this.btnAskLatter.Click += new EventHandler(this.btnAskLatter_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = SystemColors.Control;
            this.btnHelp.Cursor = Cursors.Default;
            this.btnHelp.ForeColor = SystemColors.ControlText;
            this.btnHelp.Location = new Point(22, 248);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RightToLeft = RightToLeft.No;
            this.btnHelp.Size = new Size(80, 25);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // lblDefaultQuestion
            // 
            this.lblDefaultQuestion.AutoSize = true;
            this.lblDefaultQuestion.BackColor = Color.FromArgb(255, 255, 192);
            this.lblDefaultQuestion.Cursor = Cursors.Default;
            this.lblDefaultQuestion.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDefaultQuestion.ForeColor = SystemColors.WindowText;
            this.lblDefaultQuestion.Location = new Point(34, 200);
            this.lblDefaultQuestion.Name = "lblDefaultQuestion";
            this.lblDefaultQuestion.RightToLeft = RightToLeft.No;
            this.lblDefaultQuestion.Size = new Size(334, 15);
            this.lblDefaultQuestion.TabIndex = 7;
            this.lblDefaultQuestion.Text = "Do you want to change the default to number RFPs by Job?";
            // 
            // lblIntro
            // 
            this.lblIntro.AutoSize = true;
            this.lblIntro.BackColor = Color.FromArgb(255, 255, 192);
            this.lblIntro.Cursor = Cursors.Default;
            this.lblIntro.ForeColor = SystemColors.WindowText;
            this.lblIntro.Location = new Point(34, 35);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.RightToLeft = RightToLeft.No;
            this.lblIntro.Size = new Size(372, 30);
            this.lblIntro.TabIndex = 8;
            this.lblIntro.Text = "The 'Request#' is currently set to default 'Next', which increments the\r\nhighest 'Request#' by one with no relationship to the 'Job' or 'Phase'. ";
            // 
            // lblNewOption
            // 
            this.lblNewOption.AutoSize = true;
            this.lblNewOption.BackColor = Color.FromArgb(255, 255, 192);
            this.lblNewOption.Cursor = Cursors.Default;
            this.lblNewOption.ForeColor = SystemColors.WindowText;
            this.lblNewOption.Location = new Point(34, 76);
            this.lblNewOption.Name = "lblNewOption";
            this.lblNewOption.RightToLeft = RightToLeft.No;
            this.lblNewOption.Size = new Size(355, 30);
            this.lblNewOption.TabIndex = 9;
            this.lblNewOption.Text = "A new option sets the default to 'Next by Job' by incrementing the\r\nhighest 'Request#' for the entered 'Job' and 'Phase' by one. ";
            // 
            // lblResponseResult
            // 
            this.lblResponseResult.AutoSize = true;
            this.lblResponseResult.BackColor = Color.FromArgb(255, 255, 192);
            this.lblResponseResult.Cursor = Cursors.Default;
            this.lblResponseResult.ForeColor = SystemColors.WindowText;
            this.lblResponseResult.Location = new Point(34, 117);
            this.lblResponseResult.Name = "lblResponseResult";
            this.lblResponseResult.RightToLeft = RightToLeft.No;
            this.lblResponseResult.Size = new Size(284, 30);
            this.lblResponseResult.TabIndex = 10;
            this.lblResponseResult.Text = "Answering 'Yes' changes the default to 'Next by Job'.\r\nAnswering 'No' retains the current default of 'Next'.";
            // 
            // lblSupervisor
            // 
            this.lblSupervisor.AutoSize = true;
            this.lblSupervisor.BackColor = Color.FromArgb(255, 255, 192);
            this.lblSupervisor.Cursor = Cursors.Default;
            this.lblSupervisor.ForeColor = SystemColors.WindowText;
            this.lblSupervisor.Location = new Point(34, 158);
            this.lblSupervisor.Name = "lblSupervisor";
            this.lblSupervisor.RightToLeft = RightToLeft.No;
            this.lblSupervisor.Size = new Size(364, 30);
            this.lblSupervisor.TabIndex = 11;
            this.lblSupervisor.Text = "After you have made your selection, the Supervisor user can change\r\nthis setting by pressing the \"F7\" key in the 'Request#' entry box.";
            // 
            // RfpRfiNumbering
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(454, 292);
            this.Controls.Add(this.lblSupervisor);
            this.Controls.Add(this.lblResponseResult);
            this.Controls.Add(this.lblNewOption);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.lblDefaultQuestion);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnAskLatter);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lblDescriptionContainer);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpContextID = 6154;
            this.Icon = Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RfpRfiNumbering";
            this.Text = "RFP/RFI Numbering";
            this.Load += new EventHandler(this.RfpRfiNumbering_Load);
            this.Shown += new EventHandler(this.RfpRfiNumbering_Shown);
            this.KeyDown += new KeyEventHandler(this.RfpRfiNumbering_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
