/*
 * Shows one missing record value with a field label and an action combo, and writes the chosen
 * resolution into the InvalidData it holds. Initialize picks the table, the name field and the
 * DataField from the name passed in, and adds 'Create new' as a fourth item only for the supported
 * names. Each action change updates the resolution. For 'Create new', the row raises
 * OnCreateNewRecord so the owning form can open an editor and then call back SetNewRecord or
 * NoRecordCreated. Leaving the replacement box validates the text and, when valid, records it as a
 * Replace resolution. The owning form reads the result through GetData on OK.
 */
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public partial class TemplateDataRow : UserControl
    {
        /// <summary>
        /// When true, leaving txtNew skips all validation.
        /// </summary>
        public bool killLostFocus;
        public string Key { get; set; }

        int changes = 0;
        string table = string.Empty;
        string field = string.Empty;
        /// <summary>
        /// Set while the mouse is over a button or the combo, so that clicking there does not run
        /// the leave validation on txtNew.
        /// </summary>
        bool lostFocus = false;
        public delegate void CreateNewRecordEventHandler(TemplateDataRow datarow);
        public event CreateNewRecordEventHandler OnCreateNewRecord;
        InvalidData invalidData;

        /// <summary>
        /// The first six key characters name the table and the rest is the record value. For
        /// "actpay1042" the table is "actpay" and txtOld shows "1042". Index 1 is Ignore.
        /// </summary>
        public TemplateDataRow(System.Collections.Generic.KeyValuePair<string, InvalidData> kvp)
        {
            Initialize(kvp.Key.Substring(0, 6));
            invalidData = kvp.Value;
            Key = kvp.Key;
            table = kvp.Key.Substring(0, 6);
            txtOld.Text = kvp.Key.Substring(6);
            cmbAction.SelectedIndex = 1;
        }

        /// <summary>
        /// Builds a row from a field-level entry whose key is the field name plus the value. The
        /// entry's Table comes from whatever Initialize chose, and it stays empty for names that
        /// UserCanCreateRecord does not list.
        /// </summary>
        public TemplateDataRow(InvalidData invData)
        {
            Initialize(invData.FieldName);
            invalidData = invData;
            txtOld.Text = invData.FieldVal + invData.ErrorMsg;
            lblType.Text = invData.FieldDesc;
            invalidData.Table = table;
            Key = invData.FieldName + invData.FieldVal;
        }

        internal InvalidData GetBadData()
        {
            return invalidData;
        }

        private void Initialize(string name)
        {
            InitializeComponent();
            FormManager.Frm_Frm_Lod_Lite(this);
            lblType.Top = txtOld.Top + 3;
            // 'Create new' becomes index 3, after Replace with, Ignore and Remove. The checks for
            // index 3 elsewhere rely on this order.
            if (UserCanCreateRecord(name))
                cmbAction.Items.Add("Create new");
            lblType.Text = GetTitle(name);
            // Setting index 1 (Ignore) raises SelectedIndexChanged. At this point invalidData is
            // still null, which is why the default branch there checks for null.
            cmbAction.SelectedIndex = 1;
        }

        /// <summary>
        /// Returns true for names whose records can be created from this dialog. As a side effect
        /// it maps field names to their table, e.g. "prtnum" to "tkfprt" and "prmvnd" to "actpay".
        /// </summary>
        private bool UserCanCreateRecord(string name)
        {
            var usercan = false;
            switch (name)
            {
                case "asmnum":
                case "assemb":
                    usercan = true;
                    table = "assemb";
                    break;
                case "prtnum":
                    usercan = true;
                    table = "tkfprt";
                    break;
                case "prmvnd":
                case "actpay":
                    usercan = true;
                    table = "actpay";
                    break;
                case "tsknum":
                case "schtsk":
                    usercan = true;
                    table = "schtsk";
                    break;
                case "taxdst":
                case "cstcde":
                case "invloc":
                    usercan = true;
                    table = name;
                    break;
                default:
                    break;
            }
            return usercan;
        }

        /// <summary>
        /// Called once a record exists, with txtNew showing "old - description". For assemblies the
        /// replacement is the bare old value; for others it is the combined text.
        /// </summary>
        internal void SetNewRecord(string description)
        {
            txtNew.Text = txtOld.Text + " - " + description;

            if (txtNew.DataField == "mscfld.asmnum")
            {
                SetReplacementData(txtOld.Text);
                return;
            }

            SetReplacementData(txtNew.Text);
        }

        /// <summary>
        /// Sets the name field and the DataField used by lookups, then returns the user-facing
        /// description. Assemblies take their description from tkflin.asmnum while their DataField
        /// is mscfld.asmnum. Unlisted names fall back to "tkflin." plus the name.
        /// </summary>
        private string GetTitle(string name)
        {
            switch (name)
            {
                case "assemb":
                case "asmnum":
                    field = "asmnme";
                    txtNew.DataField = "mscfld.asmnum";
                    return GetFieldDescription("tkflin.asmnum");
                case "taxdst":
                    field = "dstnme";
                    txtNew.DataField = "tkflin.taxdst";
                    break;
                case "actpay":
                    field = "vndnme";
                    txtNew.DataField = "tkflin.prmvnd";
                    break;
                case "cstcde":
                    field = "cdenme";
                    txtNew.DataField = "tkflin.cstcde";
                    break;
                case "csttyp":
                    field = "typnme";
                    txtNew.DataField = "tkflin.csttyp";
                    break;
                case "schtsk":
                    field = "tsknme";
                    txtNew.DataField = "tkflin.tsknum";
                    break;
                case "invloc":
                    field = "locnme";
                    txtNew.DataField = "tkflin.invloc";
                    break;
                default:
                    txtNew.DataField = "tkflin." + name;
                    break;
            }
            return GetFieldDescription(txtNew.DataField);
        }

        /// <summary>
        /// Prefers user-defined or localized text over the base field description when either
        /// exists.
        /// </summary>
        private string GetFieldDescription(string tableDotField)
        {
            MiddleMan.FldPrp fldprp1 = new MiddleMan.FldPrp();
            MiddleMan.Dbs_Get_Prp_New(ref tableDotField, ref fldprp1);
            return DBFunctions.GetUserDefOrLocalizedDataIfExists(fldprp1.FldDsc, fldprp1.UsrDsc, fldprp1.CanDsc);
        }

        /// <summary>
        /// Index 1 raises SelectedIndexChanged, whose default branch resets the resolution to
        /// Ignore.
        /// </summary>
        internal void NoRecordCreated()
        {
            cmbAction.SelectedIndex = 1;
        }

        private void btnLookup_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(txtNew, ref changes);
        }

        private void SetReplacementData(string replacementText)
        {
            invalidData.Replacement = replacementText;
            invalidData.Resolution = InvDataResoltuion.Replace;
        }

        /// <summary>
        /// Branches on the item text, so 'Ignore' falls to the default branch. 'Create new' fills
        /// txtNew read-only with the old value and raises the event synchronously under a wait
        /// cursor, so the owning form's editor finishes before focus returns here.
        /// </summary>
        private void cmbAction_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (cmbAction.Text)
            {
                case "Replace with":
                    txtNew.Visible = true;
                    btnLookup.Visible = true;
                    btnShortcut.Visible = true;
                    txtNew.Text = string.Empty;
                    txtNew.ReadOnly = false;
                    txtNew.Focus();
                    break;
                case "Create new":
                    txtNew.Visible = true;
                    btnLookup.Visible = true;
                    btnShortcut.Visible = true;
                    txtNew.Text = txtOld.Text;
                    txtNew.ReadOnly = true;
                    using (new WaitCursor(null))
                    {
                        OnCreateNewRecord?.Invoke(this);
                        FormManager.Frm_Set_Fcs(txtNew);
                    }
                    txtNew.Focus();
                    break;
                case "Remove":
                    txtNew.Visible = false;
                    btnLookup.Visible = false;
                    btnShortcut.Visible = false;

                    invalidData.Resolution = InvDataResoltuion.Remove;
                    break;
                default:
                    txtNew.Visible = false;
                    btnLookup.Visible = false;
                    btnShortcut.Visible = false;
                    if (invalidData != null)
                        invalidData.Resolution = InvDataResoltuion.Ignore;
                    break;
            }
        }

        internal InvalidData GetData()
        {
            // A Replace with no replacement text is downgraded to Ignore.
            if (invalidData.Resolution == InvDataResoltuion.Replace && string.IsNullOrEmpty(txtNew.Text))
            {
                invalidData.Resolution = InvDataResoltuion.Ignore;
            }
            return invalidData;
        }

        private void btnShortcut_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(txtNew, ref changes);
        }

        private void txtNew_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // With 'Create new' selected and an empty box, the old value is filled back in.
            lostFocus = false;
            FormManager.Frm_Txt_Gfc(ref changes, txtNew);
            if (txtNew.Text.Length == 0)
                if (cmbAction.SelectedIndex == 3)
                    txtNew.Text = txtOld.Text;
        }

        private void txtNew_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData keeps modifier flags above the low 16 bits, so dividing by 0x10000 yields
            // Shift as 1, Control as 2 and Alt as 4, summed.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            lostFocus = false;
            if (KeyCode == Convert.ToInt32(Keys.F7))
                return;
            FormManager.Frm_Key_Dwn(txtNew, KeyCode, Shift, ref changes);
        }

        private void txtNew_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Txt_Lng(ref changes, ref KeyAscii, txtNew);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void txtNew_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (killLostFocus)
                return;
            if (lostFocus)
            {
                lostFocus = false;
                return;
            }
            // A result of 0 ends validation. If 'Create new' is selected, the text is cleared and
            // the row reverts to Ignore.
            if (FormManager.Frm_Txt_Lfc(txtNew, true) == 0)
            {
                // user navigated away from the control without selecting a 
                // a shortcut selection and no text exists in the replace text box
                // default the setting to Ignore
                if (cmbAction.SelectedIndex == 3)
                {
                    txtNew.Text = string.Empty;
                    cmbAction.SelectedIndex = 1;
                }
                return;
            }
            // With 'Create new' selected, a value whose numeric value differs from the old one
            // names an existing record. Answering No restores the old value; Yes switches the row
            // to 'Replace with'.
            if (cmbAction.SelectedIndex == 3)
                if (txtNew.Text.Length > 0)
                    if (MBString.Str_Num_Val(txtOld.Text) != MBString.Str_Num_Val(txtNew.Text))
                    {
                        if (MBMessageBox.mbMsgBox("You have selected an existing " + lblType.Text + " for the 'create new' option.\n\nDo you want to 'replace with' the selected " + lblType.Text + " rather than create a new one?", 4) == MBMessageBox.mbNo)
                        {
                            txtNew.Text = txtOld.Text;
                            FormManager.Frm_Set_Fcs(txtNew);
                            return;
                        }
                        else
                        {
                            // Setting index 0 runs SelectedIndexChanged, which empties txtNew, so
                            // the text is saved first and restored afterwards.
                            string replacement = txtNew.Text;
                            cmbAction.SelectedIndex = 0;
                            txtNew.Text = replacement;
                            FormManager.Frm_Set_Fcs(txtNew);
                            txtNew.SelectAll();
                        }

                    }
            // Only a positive numeric value is stored as a replacement. For assemblies the parsed
            // number's string form is stored instead of the typed text.
            if (MBString.Str_Num_Val(txtNew.Text) > 0)
            {
                if (txtNew.DataField == "mscfld.asmnum")
                {
                    SetReplacementData(MBString.Str_Num_Val(txtNew.Text).ToString());
                    return;
                }

                SetReplacementData(txtNew.Text);
            }
        }

        /// <summary>
        /// Hovering a button sets the flag that txtNew_Leave checks, so the click is not preceded
        /// by validation.
        /// </summary>
        private void button_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            lostFocus = true;
        }

        private void button_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            lostFocus = false;
        }

        private void cmbAction_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            lostFocus = true;
        }

        private void cmbAction_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            lostFocus = false;
        }

        private void txtOld_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Txt_Lng(ref changes, ref KeyAscii, txtNew);
        }

        private void cmbAction_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
        }
    }
}
