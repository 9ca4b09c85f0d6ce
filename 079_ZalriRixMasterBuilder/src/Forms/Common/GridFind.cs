/*
 * Runs the grid's Find dialog and passes its result back through shared GlobalConstants fields
 * rather than return values. Each time the window becomes visible it takes the text to find out of
 * DlgTxt. Find Next puts the text back and records in DlgEdt whether the column box was ticked.
 * Cancel or Escape leaves DlgTxt empty. Both buttons only hide the window, so DefInstance keeps
 * handing the same form, with its last column choice, to the next search.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// The grid's Find dialog (GridManager.Grd_Fnd). It hands the text to find back in
    /// GlobalConstants.DlgTxt and the kind of search in GlobalConstants.DlgEdt: vbTrue searches down
    /// the current column, vbFalse searches the rows cell by cell. Cancel leaves DlgTxt empty, which
    /// ends the search.
    /// </summary>
    internal class GridFind : VbxForm
    {
        private static GridFind m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance is building a form, so only that form registers itself as
        /// the shared one.
        /// </summary>
        private static bool m_InitializingDefInstance;

        public Label lblFind;
        public TextBox txtFind;
        public CheckBox chkColumn;
        public Button cmdFindNext;
        public Button cmdCancel;

        public static GridFind DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new GridFind();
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

        public static bool HasInstance()
        {
            return m_vb6FormDefInstance != null && !m_vb6FormDefInstance.IsDisposed;
        }

        public GridFind()
        {
            // Registers the form before InitializeComponent, so code reading DefInstance during
            // construction gets this form instead of making a second one; a form made with plain
            // new is never registered.
            if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
            {
                m_vb6FormDefInstance = this;
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFind = new Label();
            this.txtFind = new TextBox();
            this.chkColumn = new CheckBox();
            this.cmdFindNext = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(12, 15);
            this.lblFind.Name = "lblFind";
            this.lblFind.Text = "Fi&nd what:";
            this.txtFind.Location = new Point(80, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(220, 20);
            this.txtFind.TabIndex = 0;
            this.chkColumn.AutoSize = true;
            this.chkColumn.Location = new Point(80, 40);
            this.chkColumn.Name = "chkColumn";
            this.chkColumn.Text = "Search the current &column only";
            this.chkColumn.TabIndex = 1;
            this.cmdFindNext.Location = new Point(312, 10);
            this.cmdFindNext.Name = "cmdFindNext";
            this.cmdFindNext.Size = new Size(80, 24);
            this.cmdFindNext.Text = "&Find Next";
            this.cmdFindNext.TabIndex = 2;
            this.cmdFindNext.Click += new EventHandler(this.cmdFindNext_Click);
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(312, 40);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(80, 24);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.AcceptButton = this.cmdFindNext;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(404, 76);
            this.Controls.AddRange(new Control[] { this.lblFind, this.txtFind, this.chkColumn, this.cmdFindNext, this.cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridFind";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Find";
            this.Load += new EventHandler(this.GridFind_Load);
            this.VisibleChanged += new EventHandler(this.GridFind_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Load runs once per form, while VisibleChanged runs on every show. StartPosition is
        /// Manual, so these values are used as they are: a working area 1920 wide and a window 420
        /// wide give Left 750.
        /// </summary>
        private void GridFind_Load(object sender, EventArgs e)
        {
            // First shown centred across the screen; the grid then moves it off the found row.
            this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            if (this.Top <= 0) this.Top = 100;
        }

        private void GridFind_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding also raises VisibleChanged; without this return, hiding would wipe the DlgTxt
            // that Find Next has just set.
            if (!this.Visible) return;
            // The search text comes in as the current cell's text, or the last text searched for.
            // It is taken out of DlgTxt, so closing the window in any way but Find Next ends the
            // search.
            txtFind.Text = GlobalConstants.DlgTxt;
            GlobalConstants.DlgTxt = string.Empty;
            // Selects the text so that typing replaces it, while Enter searches again through
            // AcceptButton.
            txtFind.SelectAll();
            txtFind.Focus();
        }

        private void cmdFindNext_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgTxt = txtFind.Text;
            GlobalConstants.DlgEdt = chkColumn.Checked ? VBConstants.vbTrue : VBConstants.vbFalse;
            // Hides rather than closes, so the form stays alive for the next Find.
            this.Hide();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgTxt = string.Empty;
            this.Hide();
        }
    }
}
