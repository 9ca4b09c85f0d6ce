/*
 * Implements a modal dialog that swaps one cost code, vendor, task or inventory location for
 * another on a job's tkflin lines. Choosing a type fills the original-value list from that job's
 * distinct values and sets the replacement box's DataField. Replace stays disabled until all three
 * inputs hold text. Closing sets Original and Replacement for the caller to read, or empties both
 * on Close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public class Replace : VbxForm
    {
        public string Original { get; set; }
        public string Replacement { get; set; }
        public ReplacementType RepType { get; set; }
        private int Changes = 0;
        private string jobNum { get; set; }
        private string nameTable = string.Empty;
        private string nameField = string.Empty;
        private bool mouseOnClose;

        private List<string> items = new List<string>();

        private System.ComponentModel.IContainer components;
        private Label label1;
        protected ComboBox cmbOriginal;
        private Label label2;
        private Button btnLookup;
        private Button btnCancel;
        private Button btnOk;
        private VbxTextBox txtReplacement;
        private Label label3;
        private ComboBox cmbType;

        public Replace(string jobNumber)
        {
            InitializeComponent();
            this.jobNum = jobNumber;
        }

        #region Events

        private void Replace_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this);

            // The cast in cmbType_SelectedIndexChanged treats each list position as an enum value,
            // so items must be added in enum order and only the display text may differ.
            Array values = Enum.GetValues(typeof(ReplacementType));

            for (int i = 0; i < values.Length; i++)
            {
                if (values.GetValue(i).ToString() == "CostCode")
                {
                    this.cmbType.Items.Add("Cost Code");
                    continue;
                }
                else if (values.GetValue(i).ToString() == "Location")
                {
                    this.cmbType.Items.Add("Inventory Location");
                    continue;
                }

                this.cmbType.Items.Add(values.GetValue(i));
            }

            // With no type chosen, the disabled fields stay off until the user picks one.
            this.cmbType.SelectedIndex = -1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Original is the combo's display text, such as "0100 - Labor", not only the code.
            Original = cmbOriginal.Text;
            Replacement = txtReplacement.Text;
            this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Empty strings tell the caller the dialog was dismissed without a replacement.
            Original = string.Empty;
            Replacement = string.Empty;
            this.Close();
        }
        private void btnLookup_Click(object sender, EventArgs e)
        {
            // DataField is never shorter than seven characters here, because the lookup button is
            // enabled only after PopulateOriginalCombo has set DataField to "tkflin." plus a
            // column name.
            string t = txtReplacement.DataField.ToString().Substring(0, 6);
            string m = txtReplacement.DataField.ToString().Substring(7);

            // Sends the lookup through the same key handler as typing in the field, using the
            // column named by DataField.
            FormManager.Frm_Key_Dwn(txtReplacement, 116, 0, ref Changes, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbType.SelectedIndex > -1)
            {
                RepType = (ReplacementType)this.cmbType.SelectedIndex;

                // Switching type clears both values, because a code of the old type means nothing
                // to the new one.
                this.cmbOriginal.Text = string.Empty;
                this.cmbOriginal.Enabled = true;
                this.txtReplacement.Enabled = true;
                this.btnLookup.Enabled = true;
                this.txtReplacement.Text = string.Empty;
                this.cmbOriginal.Items.Clear();
                PopulateOriginalCombo();
            }
            this.btnOk.Enabled = RequiredDataExists();
        }
        private void cmbOriginal_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = RequiredDataExists();
        }
        private void txtReplacement_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = RequiredDataExists();
        }

        #endregion

        #region Methods
        private void PopulateOriginalCombo()
        {
            // Maps the type to the tkflin column, the table holding display names and that table's
            // name column. Any other enum value leaves the list empty and DataField unchanged.
            switch (RepType)
            {
                case ReplacementType.CostCode:
                    PopulateOriginalData("cstcde", "cstcde", "cdenme");
                    txtReplacement.DataField = "tkflin.cstcde";
                    break;

                case ReplacementType.Vendor:
                    PopulateOriginalData("prmvnd", "actpay", "vndnme");
                    txtReplacement.DataField = "tkflin.prmvnd";
                    break;

                case ReplacementType.Task:
                    PopulateOriginalData("tsknum", "schtsk", "tsknme");
                    txtReplacement.DataField = "tkflin.tsknum";
                    break;

                case ReplacementType.Location:
                    PopulateOriginalData("invloc", "invloc", "locnme");
                    txtReplacement.DataField = "tkflin.invloc";
                    break;
            }
        }
        protected virtual void PopulateOriginalData(string field, string nameTable, string nameField)
        {
            cmbOriginal.Items.Clear();
            List<string> uniqueItems = new List<string>();
            // Doubling single quotes keeps the job number inside the SQL string literal.
            string safeJobNum = (jobNum ?? string.Empty).Replace("'", "''");
            string sql = string.Format("Select {0} from tkflin where tkflin.recnum = '{1}' order by {0}", field, safeJobNum);

            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                MiddleMan_Extensions.ReadData(conn, sql);
                var data = MiddleMan_Extensions.ReadData(conn, sql);
                var dataList = data.GetFieldData();

                // The results come sorted by value, so the list is sorted too. For example, values
                // "A", "", "A", "B" give the items "A - name" and "B - name". Empty values and
                // repeats are skipped, and the name is looked up once per distinct value by
                // matching recnum in the name table.
                foreach (var d in dataList)
                {
                    if (!string.IsNullOrEmpty(d) && !uniqueItems.Contains(d))
                    {
                        uniqueItems.Add(d);
                        var name = MiddleMan.GetField(conn, nameTable, nameField, d, "recnum");
                        cmbOriginal.Items.Add(d + " - " + name);
                    }
                }
            }
        }
        private bool RequiredDataExists()
        {
            if (string.IsNullOrEmpty(cmbType.Text)) { return false; }
            if (string.IsNullOrEmpty(cmbOriginal.Text)) { return false; }
            if (string.IsNullOrEmpty(txtReplacement.Text)) { return false; }

            return true;
        }
        private void txtReplacement_Leave(object sender, EventArgs e)
        {
            // Skips leave validation while the pointer is over Close, so the user can cancel
            // without a replacement value being checked first.
            if (mouseOnClose)
            {
                return;
            }
            FormManager.Frm_Txt_Lfc(txtReplacement, true);
        }
        private void txtReplacement_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys keeps its modifier flags in the high 16 bits, so dividing by 65536 gives Shift
            // as 1, Control as 2 and Alt as 4.
            FormManager.Frm_Key_Dwn(txtReplacement, e.KeyValue, (int)e.KeyData / 65536, ref Changes);
        }
        private void txtReplacement_KeyPress(object sender, KeyPressEventArgs e)
        {
            int keyAscii = e.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, txtReplacement);

            // The helper sets keyAscii to zero to reject a character, and marking the event
            // handled stops it from reaching the box.
            if (0 == keyAscii)
            {
                e.Handled = true;
            }
            e.KeyChar = Convert.ToChar(keyAscii);
        }
        #endregion

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            mouseOnClose = true;
        }
        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            mouseOnClose = false;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbOriginal = new ComboBox();
            this.label2 = new Label();
            this.btnLookup = new Button();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.label3 = new Label();
            this.cmbType = new ComboBox();
            this.txtReplacement = new VbxTextBox();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.WindowText;
            this.label1.Location = new Point(88, 69);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Original Value";

            // cmbOriginal
            this.cmbOriginal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbOriginal.Enabled = false;
            this.cmbOriginal.FormattingEnabled = true;
            this.cmbOriginal.Location = new Point(172, 66);
            this.cmbOriginal.Name = "cmbOriginal";
            this.cmbOriginal.Size = new Size(358, 23);
            this.cmbOriginal.TabIndex = 1;
            this.cmbOriginal.SelectedIndexChanged += new EventHandler(this.cmbOriginal_SelectedIndexChanged);

            // label2
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.WindowText;
            this.label2.Location = new Point(94, 99);
            this.label2.Name = "label2";
            this.label2.Size = new Size(74, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Replace with";

            // btnLookup
            this.btnLookup.BackColor = SystemColors.Control;
            this.btnLookup.Cursor = Cursors.Default;
            this.btnLookup.Enabled = false;
            this.btnLookup.FlatAppearance.BorderColor = SystemColors.Control;
            this.btnLookup.FlatAppearance.BorderSize = 0;
            this.btnLookup.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this.btnLookup.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this.btnLookup.FlatStyle = FlatStyle.Flat;
            this.btnLookup.ForeColor = SystemColors.ControlText;
            this.btnLookup.Image = Resources.Lookup;
            this.btnLookup.Location = new Point(531, 93);
            this.btnLookup.Name = "btnLookup";
            this.btnLookup.RightToLeft = RightToLeft.No;
            this.btnLookup.Size = new Size(23, 27);
            this.btnLookup.TabIndex = 3;
            this.btnLookup.TabStop = false;
            this.btnLookup.UseVisualStyleBackColor = false;
            this.btnLookup.Click += new EventHandler(this.btnLookup_Click);

            // btnCancel
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ForeColor = SystemColors.ControlText;
            this.btnCancel.Location = new Point(451, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = RightToLeft.No;
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new EventHandler(this.btnCancel_MouseEnter);
            this.btnCancel.MouseLeave += new EventHandler(this.btnCancel_MouseLeave);

            // btnOk
            this.btnOk.BackColor = SystemColors.Control;
            this.btnOk.Cursor = Cursors.Default;
            this.btnOk.Enabled = false;
            this.btnOk.ForeColor = SystemColors.ControlText;
            this.btnOk.Location = new Point(368, 147);
            this.btnOk.Name = "btnOk";
            this.btnOk.RightToLeft = RightToLeft.No;
            this.btnOk.Size = new Size(80, 25);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Replace";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            // label3
            this.label3.AutoSize = true;
            this.label3.ForeColor = SystemColors.WindowText;
            this.label3.Location = new Point(37, 39);
            this.label3.Name = "label3";
            this.label3.Size = new Size(131, 15);
            this.label3.TabIndex = 58;
            this.label3.Text = "Type of Item to Replace";

            // cmbType
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new Point(172, 36);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(358, 23);
            this.cmbType.TabIndex = 0;
            this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);

            // txtReplacement
            this.txtReplacement.BackColor = SystemColors.Window;
            this.txtReplacement.DataChanged = true;
            this.txtReplacement.DataField = "";
            this.txtReplacement.Enabled = false;
            this.txtReplacement.ForeColor = SystemColors.WindowText;
            this.txtReplacement.HasChangeHistory = false;
            this.txtReplacement.HideCaret = false;
            this.txtReplacement.IsGridTextBox = false;
            this.txtReplacement.KillF7Default = false;
            this.txtReplacement.Location = new Point(172, 95);
            this.txtReplacement.Name = "txtReplacement";
            this.txtReplacement.SelectTextOnEnter = true;
            this.txtReplacement.Size = new Size(358, 23);
            this.txtReplacement.SuppressMessages = false;
            this.txtReplacement.SuppressSelectOnFocus = false;
            this.txtReplacement.TabIndex = 2;
            this.txtReplacement.UnderlineColor = Color.Red;
            this.txtReplacement.TextChanged += new EventHandler(this.txtReplacement_TextChanged);
            this.txtReplacement.KeyDown += new KeyEventHandler(this.txtReplacement_KeyDown);
            this.txtReplacement.KeyPress += new KeyPressEventHandler(this.txtReplacement_KeyPress);
            this.txtReplacement.Leave += new EventHandler(this.txtReplacement_Leave);

            // Replace
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(577, 191);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtReplacement);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnLookup);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbOriginal);
            this.Controls.Add(this.label1);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Replace";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Replace Cost Codes, Vendors, Tasks, or Inventory Locations";
            this.Load += new EventHandler(this.Replace_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
