/*
 * Lets the user decide, for each template record that is missing from the database, whether to
 * ignore, replace, remove or create it. The dictionary passed in is shared with the caller. On
 * load, one TemplateDataRow is built per entry, and each row edits its own InvalidData. Pressing
 * OK clears the dictionary and refills it from the rows, so the caller sees the final choices.
 * When a row picks 'Create new', it raises OnCreateNewRecord and this form opens an editor chosen
 * by the key's first six characters. It then looks up the new record's description to decide
 * whether the row becomes a replacement or reverts to Ignore.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.UIManagement;
using Sage.ExtensionMethods;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public partial class TemplateDataFix : Form
    {
        /// <summary>
        /// Refers to the caller's dictionary instance. Each key is a six-character table code
        /// followed by the record value, e.g. "actpay1042".
        /// </summary>
        Dictionary<string, InvalidData> badData;

        public TemplateDataFix(ref Dictionary<string, InvalidData> badData)
        {
            InitializeComponent();
            this.badData = badData;
        }

        private void TemplateDataFix_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, true);
            // Places OK just left of Cancel with a DPI-scaled gap. At factor 1 this gives 617 - 80
            // - 4 = 533, the designer position.
            btnOK.Left = btnCancel.Left - btnOK.Width - (int)(4 * GlobalConstants.dpiFactor);

            foreach (KeyValuePair<string, InvalidData> kvp in badData)
            {
                TemplateDataRow templateDataRow = new TemplateDataRow(kvp);
                templateDataRow.Dock = DockStyle.Top;
                templateDataRow.OnCreateNewRecord += OnCreateNewRecord;
                pnlRows.Controls.Add(templateDataRow);
            }

            foreach (Control control in pnlRows.Controls)
            {
                if (control is TemplateDataRow)
                {
                    foreach (Control child in Controls)
                    {
                        control.TabIndex = control.TabIndex + control.Top;
                    }
                }
            }
            FormManager.Frm_Set_MinimumFormSize(this);
        }

        /// <summary>
        /// Called by a row when 'Create new' is selected. The editor is chosen by the key's
        /// six-character prefix, and any other prefix goes to the generic table screen.
        /// </summary>
        private void OnCreateNewRecord(TemplateDataRow datarow)
        {
            string key = datarow.Key;
            string table = key.Substring(0, 6);

            switch (table)
            {
                case "assemb":
                    CreateNewAssembly(datarow, key);
                    break;
                case "actpay":
                    CreateNewVendor(datarow, key);
                    break;
                default:
                    CreateNewGridTypeRecord(datarow, key);
                    break;
            }

            // After the editor closes, the description is re-read from the table named by the key
            // prefix. A non-empty description means a record now exists and the row becomes a
            // replacement; otherwise the row is reset to Ignore.
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                badData[key].SetNewDescription(DBFunctions.Dbs_Red_Dsc(connection, key.Substring(0, 6), badData[key].Record));
            }

            if(!string.IsNullOrEmpty(badData[key].Description))
            {
                datarow.SetNewRecord(badData[key].Description);
                return;
            }
            datarow.NoRecordCreated();
        }

        private void CreateNewAssembly(TemplateDataRow datarow, string key)
        {
            using (Frm9_3 frmAssmbl = new Frm9_3())
            {
                // The global is set before the dialog opens, and the dialog's resolution is stored
                // back on the shared InvalidData entry.
                GlobalConstants.DlgDrl = "-9.5";
                frmAssmbl.SetInvalidData(badData[key]);
                frmAssmbl.ShowDialog();
                badData[key].Resolution = frmAssmbl.GetResolution();
            }
        }

        private void CreateNewVendor(TemplateDataRow datarow, string key)
        {
            using (Frm4_4 frmvend = new Frm4_4())
            {
                GlobalConstants.DlgDrl = "-9.5";
                frmvend.SetInvalidData(badData[key]);
                frmvend.ShowDialog();
                badData[key].Resolution = frmvend.GetResolution();
            }
        }

        private void CreateNewGridTypeRecord(TemplateDataRow datarow, string key)
        {
            // Appends the missing record value to the global before opening the screen for the
            // key's table.
            GlobalConstants.DlgDrl = "-9.5{" + badData[key].Record;
            FormManager.Frm_Shw_Tbl(key.Substring(0, 6));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rows are read before closing, so the caller's dictionary holds each row's final
            // resolution.
            RebuildBadData();

            DialogResult = DialogResult.OK;
            Close();
        }

        void RebuildBadData()
        {
            // Clears and refills the same dictionary the caller passed in. Every control in
            // pnlRows is cast to TemplateDataRow, and GetData turns an empty replacement into
            // Ignore.
            badData.Clear();

            foreach (Control control in pnlRows.Controls)
            {
                TemplateDataRow row = (TemplateDataRow)control;
                badData.Add(row.Key, row.GetData());
            }
        }

        /// <summary>
        /// A key with no entry resolves to Ignore.
        /// </summary>
        internal InvDataResoltuion GetResolution(string key)
        {
            if (badData.TryGetValue(key, out InvalidData invalidData))
            {
                return invalidData.Resolution;
            }
            return InvDataResoltuion.Ignore;
        }

        private void TemplateDataFix_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }
    }
}
