/*
 * Sets up a form, built on the shared selector base, that offers HR forms. A static default
 * instance is handed out through DefInstance and rebuilt when missing or disposed. The constructor
 * also registers the new form as the default instance while DefInstance is building it, or when
 * its type declares the running assembly's entry point. On load it relabels and realigns the run
 * button, hides the history button and menu items, picks the HR history filter, then reads the HR
 * forms and shows them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.IxteDex;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Utilities;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    public class Frm5_3_9 : BratalinSelector
    {
        private System.ComponentModel.IContainer components;

        #region "Upgrade Support "
        /// <summary>
        /// Default instance shared by every caller of DefInstance; it is built on first read and
        /// rebuilt after disposal.
        /// </summary>
        private static Frm5_3_9 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter runs the constructor, so the constructor knows to
        /// register itself.
        /// </summary>
        private static bool m_InitializingDefInstance;
        public static Frm5_3_9 DefInstance
        {
            get
            {
                // A disposed form can't be shown again, so a disposed default is replaced rather
                // than returned.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_3_9();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }

        #region Disposal
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // ReSharper disable once InconsistentNaming
            if( disposing && this.components != null )
            {
                // ReSharper disable once InconsistentNaming
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #endregion

        #region Constructors
        public Frm5_3_9()
        {
            // Registration happens only while no default exists; a later direct construction
            // leaves the current default in place.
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
                        // EntryPoint is null in an assembly without one, so reading DeclaringType
                        // then throws; the catch logs it and the form is still initialised.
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
            InitializeComponent();
        }
        #endregion

        #region "Windows Form Designer generated code "
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_3_9));
            this.pnlPeriodPanel.SuspendLayout();
            this.pnlDateRangePanel.SuspendLayout();
            this.pnlStateSelectorPanel.SuspendLayout();
            this.pnlDOLPanel.SuspendLayout();
            this.SuspendLayout();
            this.toolTip1.SetToolTip(this.btnHistory, "View or edit previously saved reports");
            this.toolTip1.SetToolTip(this.btnRunReport, "Generate the selected government form");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 294);
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Name = "Frm5_3_9";
            this.Text = "5-3-9 HR Forms by Bratalin®";
            this.Load += new System.EventHandler(this.Frm5_3_9_Load);
            this.pnlPeriodPanel.ResumeLayout(false);
            this.pnlDateRangePanel.ResumeLayout(false);
            this.pnlDateRangePanel.PerformLayout();
            this.pnlStateSelectorPanel.ResumeLayout(false);
            this.pnlDOLPanel.ResumeLayout(false);
            this.pnlDOLPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Frm5_3_9_Load(object sender, EventArgs e)
        {
            HelpContextID = 5663;
            HideStateSelector();
            formBasicCaption = this.Text;
            
            FormManager.Frm_Frm_Lod_Lite(this);
            // Frame overhead plus the list's bottom edge plus a margin equal to its left inset:
            // Height 333 with client height 294 gives 39, and a list at Top 20, Height 200, Left
            // 12 gives 39 + 232 = 271.
            this.Height = this.Height - this.ClientRectangle.Height + lstBratalinForms.Top + lstBratalinForms.Height + lstBratalinForms.Left;

            // Account for the fact that the filings box no longer displays several text boxes' worth of info to the right of the list.
            this.Width = lblDesc.Left + lblDesc.Width + btnHistory.Left + (this.Width - this.ClientSize.Width);

            // No Bratalin forms have history and we can make the form smaller by moving/removing the corresponding buttons
            btnRunReport.Text = "Go to Forms";
            // Replaces the designer's tooltip so it matches the new button caption.
            toolTip1.SetToolTip(this.btnRunReport, "Open the HR Forms application");

            // Aligns the button's bottom edge with the list's bottom edge.
            btnRunReport.Top = lstBratalinForms.Top + lstBratalinForms.Height - btnRunReport.Height;

            btnHistory.Visible = false;
            btnHistory.Enabled = false;
            // Available false also takes these items out of the menu layout, so no gaps are left.
            mnu_ViewHistory.Available = false;
            toolStripSeparator1.Available = false;
            mnu_PayrollCalcMapper.Available = false;
            Mnu_ReduceFringeByOffset.Available = false;

            historyFilter = eHistoryFilter.AH_HRFilter;

            // selectedForms must hold the HR list before DisplaySelectedForms runs, which is told
            // not to show the Calvitro button.
            selectedForms = formReader.GetHRForms();
            bool showCalvitroButton = false;
            DisplaySelectedForms(showCalvitroButton);

            btnRunReport.Enabled = true;
            // Runs after all the size and layout changes above, followed by the default window
            // state.
            FormManager.Frm_Frm_Dft(this);
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }
        #endregion
    }
}
