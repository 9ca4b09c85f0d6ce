/*
 * Builds the dialog around a FieldPicker and an OK/Cancel panel. Calculated fields are loaded in
 * the constructor, while the table list is loaded on the first showing only, through a connection
 * that is closed straight afterwards. Both the picker's FieldSelected event and the OK button go
 * through Choose, which writes DlgRtn and sets DialogResult from whether anything was chosen.
 * Cancel and the close box bypass Choose and leave the empty DlgRtn set when the dialog was shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    /// <summary>
    /// The Insert Field dialog of the form and report designers: a field picker over the primary
    /// table and the tables related to it, plus the calculated fields. The chosen field comes
    /// back, as its table.field name, in GlobalConstants.DlgRtn; an empty DlgRtn means none was
    /// chosen. The dialog is kept by its caller and shown again, with the calculated fields
    /// refreshed through UpdateCalcFieldList.
    /// </summary>
    public class ImportField : Form
    {
        private readonly FieldPicker fieldPicker;
        private readonly Button btnOK;
        private readonly Button btnCancel;
        private readonly string primaryTable;
        private readonly List<string> messageTables;
        private bool tablesLoaded;

        /// <summary>
        /// Without a primary table, the picker is filled using an empty primary table name and no
        /// message tables.
        /// </summary>
        public ImportField(List<CalcField> calcFields)
            : this(string.Empty, calcFields, null)
        {
        }

        public ImportField(string primaryTable, List<CalcField> calcFields)
            : this(primaryTable, calcFields, null)
        {
        }

        public ImportField(string primaryTable, List<CalcField> calcFields, List<string> messageTables)
        {
            // A null primary table becomes an empty string, so PopulateTableList never receives
            // null here.
            this.primaryTable = primaryTable ?? string.Empty;
            // May be null; it is passed on to PopulateTableList as it is.
            this.messageTables = messageTables;

            fieldPicker = new FieldPicker();
            btnOK = new Button();
            btnCancel = new Button();
            Panel pnlButtons = new Panel();
            SuspendLayout();

            fieldPicker.Dock = DockStyle.Fill;
            fieldPicker.IsUsedForInsert = true;
            fieldPicker.FieldSelected += FieldPicker_FieldSelected;

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = (int)(36 * GlobalConstants.dpiFactor);
            btnOK.Text = "OK";
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Click += BtnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Cancel closes the dialog with DialogResult.Cancel without calling Choose.
            btnCancel.DialogResult = DialogResult.Cancel;
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            // The buttons are placed right to left from the panel's current width: Cancel 8 px
            // from the right edge, OK 6 px to its left. The Top|Right anchors keep these gaps when
            // the form is resized.
            btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 6);
            btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 6);

            Controls.Add(fieldPicker);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Insert Field";
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 420);
            ResumeLayout(false);

            // Calculated fields are set now; the tables wait until the dialog is first shown.
            UpdateCalcFieldList(calcFields);
        }

        /// <summary>Replaces the calculated fields the picker offers.</summary>
        public void UpdateCalcFieldList(List<CalcField> calcFields)
        {
            fieldPicker.SetCalcFields(calcFields ?? new List<CalcField>());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // DlgRtn is cleared on every showing, so an earlier choice cannot survive a Cancel.
            GlobalConstants.DlgRtn = string.Empty;
            // The flag keeps the table list across later showings, so the database is read once
            // per dialog instance.
            if (!tablesLoaded)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    fieldPicker.PopulateTableList(connection, primaryTable, false, messageTables);
                }
                tablesLoaded = true;
            }
        }

        private void FieldPicker_FieldSelected(object sender, FieldSelectedEventArgs e)
        {
            Choose(e.TableDotField);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string tableDotField = string.Empty;
            try
            {
                tableDotField = fieldPicker.SelectedTableDotField;
            }
            catch (ArgumentOutOfRangeException)
            {
                // No field is selected in the list.
            }
            Choose(tableDotField);
        }

        private void Choose(string tableDotField)
        {
            GlobalConstants.DlgRtn = tableDotField ?? string.Empty;
            // An empty choice closes as Cancel even when OK was clicked: OK with nothing selected
            // returns Cancel with DlgRtn empty.
            DialogResult = GlobalConstants.DlgRtn.Length > 0 ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }
    }
}
