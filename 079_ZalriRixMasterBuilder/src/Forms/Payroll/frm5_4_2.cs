/*
 * Sets up the state tax forms selector on the shared selector base, with the same lazily built
 * default instance as the other selector forms. On load it sizes the window down to the history
 * button and stretches the form list to meet the group box. It then moves the group box to match
 * and aligns the labels. It also shows the payroll mapping menu item and its separator and hides
 * the fringe offset item, while the state selector and history button stay in use.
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
    public class Frm5_4_2 : BratalinSelector
    {
        private System.ComponentModel.IContainer components;

        #region "Upgrade Support "
        private static Frm5_4_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        public static Frm5_4_2 DefInstance
        {
            get
            {
                // A disposed default can't be shown again, so it is rebuilt here.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_4_2();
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
        public Frm5_4_2()
        {
            // Only the first form constructed without an existing default can register itself.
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
                        // Throws when the assembly has no entry point; the exception is logged and
                        // construction continues.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_4_2));
            this.pnlPeriodPanel.SuspendLayout();
            this.pnlDateRangePanel.SuspendLayout();
            this.pnlStateSelectorPanel.SuspendLayout();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 294);
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Name = "Frm5_4_2";
            this.Text = "5-4-2 State Tax Forms and eFiling by Bratalin®";
            this.Load += new System.EventHandler(this.Frm5_4_2_Load);
            this.pnlPeriodPanel.ResumeLayout(false);
            this.pnlDateRangePanel.ResumeLayout(false);
            this.pnlDateRangePanel.PerformLayout();
            this.pnlStateSelectorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Frm5_4_2_Load(object sender, EventArgs e)
        {
            HelpContextID = 5655;
            formBasicCaption = this.Text;

            FormManager.Frm_Frm_Lod_Lite(this);
            // Window height ends below the history button, with a margin equal to the button's
            // left inset.
            this.Height = this.Height - this.ClientRectangle.Height + btnHistory.Top + btnHistory.Height + btnHistory.Left;
            
            // Account for the fact that the filings box no longer displays several text boxes' worth of info to the right of the list.
            this.Width = lblDesc.Left + lblDesc.Width + btnHistory.Left + (this.Width - this.ClientSize.Width);

            // The list reaches one item height past the group box's bottom: group box bottom 250,
            // list Top 40 and ItemHeight 13 give a height of 223, so the list's bottom is 263.
            lstBratalinForms.Height = groupBox1.Bottom - lstBratalinForms.Top + lstBratalinForms.ItemHeight;
            // Uses the list's new bottom, so it must follow the resize; a group box 60 high then
            // gets a top of 203.
            groupBox1.Top = lstBratalinForms.Bottom - groupBox1.Height;

            // Runs only after the list and group box have their final positions.
            AlignLabels();

            // Unlike the hidden items, these are turned on through Visible and Enabled.
            mnu_PayrollCalcMapper.Visible = true;
            mnu_PayrollCalcMapper.Enabled = true;
            toolStripSeparator1.Visible = true;
            Mnu_ReduceFringeByOffset.Available = false;

            historyFilter = eHistoryFilter.AH_FedFilter;

            FormManager.Frm_Frm_Dft(this);
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }
        #endregion
    }
}
