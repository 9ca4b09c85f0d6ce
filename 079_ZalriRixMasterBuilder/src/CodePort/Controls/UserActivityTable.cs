/*
 * Builds a panel with a bold header over three activity grids, framed by margin panels. The
 * constructor sets the titles and scales the margins by the DPI factor. It gives each grid the
 * same column layout from one shared format string, ending in a hidden ID column, and tags each
 * grid with the data and drill table names. The control's height follows the grids: on load and on
 * every grid resize it is recomputed from the header, the three grids and the bottom margin.
 * Collapse shrinks it to the header alone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class UserActivityTable : UserControl
    {
        #region Variables and Controls

        private IContainer? components;
        private Panel panel1;
        private Panel pnlBottomMargin;
        private Panel pnlHeader;
        private Panel pnlLeftMargin;
        private Panel pnlRightMargin;
        internal Label lblHeader;
        internal UserActivityGrid VoidsDeletes;
        internal UserActivityGrid Edits;
        internal UserActivityGrid Inserts;
        /// <summary>
        /// Kept alongside the copy that is joined into each grid's Tag.
        /// </summary>
        internal string DataTable = string.Empty;
        internal string DrillTable = string.Empty;

        #endregion

        #region Constructors

        public UserActivityTable(string dataTable, string drillTable, string headerText,
            string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes,
            string gridFormatStringBase, Form parentForm)
        {
            InitializeComponent();
            DoubleBuffered = true;
            ResizeRedraw = true;

            DataTable = dataTable;
            DrillTable = drillTable;
            lblHeader.Text = headerText;
            lblHeader.Font = new Font(Font.FontFamily, 9.75F, FontStyle.Bold);
            Inserts.lblActivityType.Text = sectionTitleForInserts;
            Edits.lblActivityType.Text = sectionTitleForMods;
            VoidsDeletes.lblActivityType.Text = sectionTitleForVoidsDeletes;
            Parent = parentForm;
            // Margins are scaled and truncated to whole pixels; for example, a 36-pixel header
            // with a factor of 1.25 becomes 45.
            pnlHeader.Height = (int)(pnlHeader.Height * GlobalConstants.dpiFactor);
            pnlBottomMargin.Height = (int)(pnlBottomMargin.Height * GlobalConstants.dpiFactor);
            pnlLeftMargin.Width = (int)(pnlLeftMargin.Width * GlobalConstants.dpiFactor);
            pnlRightMargin.Width = (int)(pnlRightMargin.Width * GlobalConstants.dpiFactor);

            // A base with n pipes yields a format string with n + 3 pipes, so n + 4 columns;
            // counting from zero, index n + 3 is the trailing ID column. For example, base
            // "<Name|<Date" has one pipe, which gives "<Row|<Name|<Date|<Title|<ID" and index 4,
            // the ID column, which set_ColWidth then hides with width 0.
            var intNbrDividers = MBString.Str_Ins_Cnt(gridFormatStringBase, "|") + 3;  //ommits the three 'extra' pipes needed at front of format string
            Inserts.mbGrid1.FormatString = "<Row|" + gridFormatStringBase + "|<" + sectionTitleForInserts + "|<ID" ;
            Inserts.mbGrid1.set_ColWidth(intNbrDividers, 0);
            // Each grid's Tag holds both table names separated by a tab, so code reading the tag
            // can split them apart again.
            Inserts.mbGrid1.Tag = dataTable + "\t" + drillTable;

            Edits.mbGrid1.FormatString = "<Row|" + gridFormatStringBase + "|<" + sectionTitleForMods + "|<ID";
            Edits.mbGrid1.set_ColWidth(intNbrDividers, 0);
            Edits.mbGrid1.Tag = dataTable + "\t" + drillTable;

            VoidsDeletes.mbGrid1.FormatString = "<Row|" + gridFormatStringBase + "|<" + sectionTitleForVoidsDeletes + "|<ID";
            VoidsDeletes.mbGrid1.set_ColWidth(intNbrDividers, 0);
            VoidsDeletes.mbGrid1.Tag = dataTable + "\t" + drillTable;


        }

        #endregion

        #region Methods

        /// <summary>
        /// Hides the grid area and the bottom margin and shrinks the control to the header height;
        /// nothing here makes them visible again, and a later SetStandardHeight call sets the
        /// height from the grid sizes without touching visibility.
        /// </summary>
        internal void Collapse()
        {
            pnlBottomMargin.Visible = false;
            panel1.Visible = false;
            Height = pnlHeader.Height;
        }

        /// <summary>
        /// unchecks all grid rows highlighted
        /// </summary>
        internal void ClearHighlightInGrids()
        {
            // Each grid is checked on its own, so a missing grid does not stop the others from
            // being cleared.
            if (Inserts is not null)
            {
                Inserts.mbGrid1.ClearMultiSelect();
            }

            if (Edits is not null)
            {
                Edits.mbGrid1.ClearMultiSelect();
            }

            if (VoidsDeletes is not null)
            {
                VoidsDeletes.mbGrid1.ClearMultiSelect();
            }
        }


        #endregion

        #region Event Handlers

        private void UserActivityTable_Load(object sender, EventArgs e)
        {
            SetStandardHeight();
        }

        /// <summary>
        /// Only heights that stack vertically are summed; the side margins affect width alone. It
        /// runs on load and from each grid's Resize handler, so the control grows and shrinks with
        /// its grids.
        /// </summary>
        private void SetStandardHeight()
        {
            Height = pnlHeader.Height + Inserts.Height + Edits.Height + VoidsDeletes.Height + pnlBottomMargin.Height;
        }

        private void userActivityGrid_Inserts_Resize(object sender, EventArgs e)
        {
            SetStandardHeight();
        }

        private void userActivityGrid_Edits_Resize(object sender, EventArgs e)
        {
            SetStandardHeight();
        }

        private void userActivityGrid_VoidOrDelete_Resize(object sender, EventArgs e)
        {
            SetStandardHeight();
        }


        #endregion

        #region Designer Generated Code

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls added later to a Controls collection are laid out first. So the bottom
        /// margin, header and side margins claim their edges before panel1 fills the rest. Inside
        /// panel1, Inserts (added last) sits on top, then Edits, then VoidsDeletes.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            panel1 = new Panel();
            VoidsDeletes = new UserActivityGrid();
            Edits = new UserActivityGrid();
            pnlBottomMargin = new Panel();
            pnlHeader = new Panel();
            lblHeader = new Label();
            pnlLeftMargin = new Panel();
            pnlRightMargin = new Panel();
            Inserts = new UserActivityGrid();
            panel1.SuspendLayout();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.AutoScrollMinSize = new Size(12, 0);
            panel1.Controls.Add(VoidsDeletes);
            panel1.Controls.Add(Edits);
            panel1.Controls.Add(Inserts);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(24, 36);
            panel1.Name = "panel1";
            panel1.Size = new Size(862, 511);
            panel1.TabIndex = 0;
            // 
            // VoidsDeletes
            // 
            VoidsDeletes.Dock = DockStyle.Top;
            VoidsDeletes.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            VoidsDeletes.Location = new Point(0, 342);
            VoidsDeletes.Name = "VoidsDeletes";
            VoidsDeletes.Size = new Size(845, 173);
            VoidsDeletes.TabIndex = 2;
            VoidsDeletes.TabStop = false;
            VoidsDeletes.Resize += userActivityGrid_VoidOrDelete_Resize;
            // 
            // Edits
            // 
            Edits.Dock = DockStyle.Top;
            Edits.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Edits.Location = new Point(0, 173);
            Edits.Name = "Edits";
            Edits.Size = new Size(845, 169);
            Edits.TabIndex = 1;
            Edits.TabStop = false;
            Edits.Resize += userActivityGrid_Edits_Resize;
            // 
            // pnlBottomMargin
            // 
            pnlBottomMargin.Dock = DockStyle.Bottom;
            pnlBottomMargin.Location = new Point(0, 547);
            pnlBottomMargin.Name = "pnlBottomMargin";
            pnlBottomMargin.Size = new Size(894, 14);
            pnlBottomMargin.TabIndex = 1;
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(lblHeader);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(894, 36);
            pnlHeader.TabIndex = 2;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblHeader.Location = new Point(11, 11);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(92, 17);
            lblHeader.TabIndex = 0;
            lblHeader.Text = "Activity Table";
            // 
            // pnlLeftMargin
            // 
            pnlLeftMargin.Dock = DockStyle.Left;
            pnlLeftMargin.Location = new Point(0, 36);
            pnlLeftMargin.Name = "pnlLeftMargin";
            pnlLeftMargin.Size = new Size(24, 511);
            pnlLeftMargin.TabIndex = 3;
            // 
            // pnlRightMargin
            // 
            pnlRightMargin.Dock = DockStyle.Right;
            pnlRightMargin.Location = new Point(886, 36);
            pnlRightMargin.Name = "pnlRightMargin";
            pnlRightMargin.Size = new Size(8, 511);
            pnlRightMargin.TabIndex = 4;
            // 
            // Inserts
            // 
            Inserts.Dock = DockStyle.Top;
            Inserts.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Inserts.Location = new Point(0, 0);
            Inserts.Name = "Inserts";
            Inserts.Size = new Size(845, 173);
            Inserts.TabIndex = 0;
            Inserts.TabStop = false;
            Inserts.Resize += userActivityGrid_Inserts_Resize;
            // 
            // UserActivityTable
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(pnlRightMargin);
            Controls.Add(pnlLeftMargin);
            Controls.Add(pnlHeader);
            Controls.Add(pnlBottomMargin);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "UserActivityTable";
            Size = new Size(894, 561);
            Load += UserActivityTable_Load;
            panel1.ResumeLayout(false);
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
