using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// One section of a UserActivityTable (records added, changed, or voided and deleted): a
    /// title over a grid of the activity rows. After the rows are put in the grid,
    /// ConfigureUIAfterLoadingGrid shows the number of records in the title and folds the section
    /// down to its title when there are none, which resizes the table around it.
    /// </summary>
    public class UserActivityGrid : UserControl
    {
        internal Label lblActivityType;
        internal MBGrid mbGrid1;
        private string sectionTitle;

        public UserActivityGrid()
        {
            lblActivityType = new Label();
            mbGrid1 = new MBGrid();
            SuspendLayout();
            lblActivityType.AutoSize = false;
            lblActivityType.Dock = DockStyle.Top;
            lblActivityType.Height = (int)(22 * GlobalConstants.dpiFactor);
            lblActivityType.TextAlign = ContentAlignment.MiddleLeft;
            lblActivityType.Font = new Font(Font.FontFamily, 9F, FontStyle.Bold);
            lblActivityType.Name = "lblActivityType";
            mbGrid1.Dock = DockStyle.Fill;
            mbGrid1.Name = "mbGrid1";
            Controls.Add(mbGrid1);
            Controls.Add(lblActivityType);
            Name = "UserActivityGrid";
            Size = new Size(846, 173);
            ResumeLayout(false);
        }

        /// <summary>All records found for the section, including any past the grid's row cap.</summary>
        public int TotalNumberOfRecords { get; set; }

        public void ConfigureUIAfterLoadingGrid()
        {
            if (sectionTitle == null)
            {
                sectionTitle = lblActivityType.Text;
            }
            lblActivityType.Text = sectionTitle + " (" + TotalNumberOfRecords + ")";
            mbGrid1.Visible = TotalNumberOfRecords > 0;
            if (TotalNumberOfRecords == 0)
            {
                Height = lblActivityType.Height;
            }
        }
    }
}
