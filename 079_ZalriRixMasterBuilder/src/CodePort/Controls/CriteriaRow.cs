/*
 * Builds one row of a report or alert criteria grid: a field label, a comparison list, one or two
 * value inputs and the And/Or and parenthesis pickers. The constructor reads the field's
 * properties and fills the comparison choices. Choosing a comparison makes cmbComparison_Click
 * show, hide or resize the inputs. Leaving a value box validates it and rewrites it as "number -
 * description". Job, client, equipment and account rows also store their chosen value in
 * GlobalConstants, and other rows' key handlers read it to filter their lookups. Delete and move
 * buttons hand the row to its WizardCriteriaFields form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using static ZalriRix.MasterBuilder.Reporting.WizardManager;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess.BusinessLogic;
using ZalriRix.BusinessLogic;
using System.Linq;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class CriteriaRow : UserControl
    {

        /// <summary>
        /// changes is passed by reference into every FormManager key, focus and validation helper,
        /// so one counter is shared by all inputs of the row. The two widths let
        /// cmbComparison_Click switch txtColumnOne between its normal width and a width that spans
        /// both value columns.
        /// </summary>
        Int32 changes, standardWidth, doubleWidth;
        /// <summary>
        /// One-based position, as SetMyButtons and EnableOrLogic read it: row 1 cannot move up and
        /// has no And/Or, and the row equal to the row count cannot move down.
        /// </summary>
        public int rowNumber;  // travels with the control this tells me where in order the criteria is placed
        /// <summary>
        /// ConfigureRow sets these flags from the field's related field or its own name. Any of
        /// them makes this row publish its value through SetParentTableLookupVariables.
        /// </summary>
        public bool isJobRow = false;
        public bool isClientRow = false;
        public bool isAccountRow = false;
        public bool isEquipmentRow = false;
        public bool showAndOrLogic = false;
        /// <summary>
        /// Set only for date fields in the Alert wizard. Those rows use the offset combo and offset
        /// box in place of the value text boxes.
        /// </summary>
        public bool isAlertDateRow = false;
        public bool isPeriodRow = false;
        /// <summary>
        /// Set for numeric fields whose high value is 1. Their comparisons are only "Checked" and
        /// "Not Checked", and they show no value box.
        /// </summary>
        public bool isCheckboxRow = false;

        /// <summary>
        /// Order matters: InitializeComponent creates the controls, the widths are measured before
        /// ConfigureRow resizes or hides anything, and ConfigureRow runs last because it needs
        /// tableDotField and criteriaType to be set.
        /// </summary>
        public CriteriaRow(Connection connection, string fieldDefinition, bool showButtons, WizardType wizardType)
        {
            InitializeComponent();
            this.tableDotField = fieldDefinition;
            this.criteriaType = wizardType;

            // ErrorType is treated as Report from here on, so it gets the Report comparison lists
            // and never the Alert date handling.
            if (criteriaType == WizardType.ErrorType)
                criteriaType = WizardType.Report; // Because of structure, body frequency and snapshot attempt to set it as ErrorType

            FormManager.Frm_Frm_Lod_Lite(this);
            standardWidth = txtColumnOne.Width;
            // The double width runs from the left edge of column one to the right edge of column
            // two. With the designer layout this is 587 − 437 + 145 = 295.
            doubleWidth = txtColumnTwo.Left - txtColumnOne.Left + txtColumnTwo.Width;

            ConfigureRow(connection, showButtons);
        }

        public string tableDotField { get; set; }
        public WizardType criteriaType { get; set; }

        public string AndOrValue { get { return this.cmbAndOr.Text; } set { this.cmbAndOr.Text = value; } }
        public string ComparisonValue { get { return this.cmbComparison.Text; } set { this.cmbComparison.Text = value; } }
        /// <summary>
        /// Period fields keep their value in periodComboColumn1 and other fields in txtColumnOne.
        /// The getter and setter both ask MiddleMan which one applies, so the same property works
        /// for both kinds of row.
        /// </summary>
        public string ColumnOneValue 
        { 
            get
            {
                if (MiddleMan.IsPeriodTableDotField(tableDotField))
                    return periodComboColumn1.Text;
                else
                    return txtColumnOne.Text;
            }
            // Set ComparisonValue before this property, because both setter paths read the current
            // comparison: "In List" skips validation, and any "Zero" comparison clears the period
            // selection. A null value throws here, at value.ToString().
            set
            {
                if (MiddleMan.IsPeriodTableDotField(tableDotField))
                    SetDefaultPeriodYear(periodComboColumn1, value.ToString());
                else
                    SetDefaultValue(txtColumnOne , value.ToString()); 
            }
        }
        /// <summary>
        /// Works the same as ColumnOneValue, against the second text box or the second period
        /// combo.
        /// </summary>
        public string ColumnTwoValue
        { 
            get
            {
                if (MiddleMan.IsPeriodTableDotField(tableDotField))
                    return periodComboColumn2.Text;
                else
                    return txtColumnTwo.Text;
            }
            set
            {
                if (MiddleMan.IsPeriodTableDotField(tableDotField))
                    SetDefaultPeriodYear(periodComboColumn2, value.ToString());
                else
                    SetDefaultValue(txtColumnTwo, value.ToString()); 
            }
        }

        /// <summary>
        /// Loads a saved value into a text box. Outside "In List" it validates the text with
        /// Frm_Txt_Lfc. If validation left the text unchanged, FillInDescription adds the record
        /// description. A list such as "3,7,9" is stored as typed. DataField must be at least six
        /// characters long here, because its first six characters are passed as the table name.
        /// </summary>
        private void SetDefaultValue(VbxTextBox textX, string data)
        {
            textX.Text = data;
            if (ComparisonValue.ToUpper() != "IN LIST")
            {
                FormManager.Frm_Txt_Lfc(textX, true);
                if (textX.Text == data)     // only fill in extra if value is still valid
                    FillInDescription(textX, textX.DataField.Substring(0, 6), data);
            }
        }

        /// <summary>
        /// "= Zero" and "&lt;&gt; Zero" take no value, so the combo is cleared instead of being set
        /// from the saved data.
        /// </summary>
        private void SetDefaultPeriodYear(PeriodCombo comboX, string data)
        {
            if (cmbComparison.Text.IndexOf("Zero") >= 0)
            {
                comboX.SelectedIndex = -1;
                return;
            }

            PeriodCombo.DefaultCombo(comboX, data);
        }

        public string OpenParenValue { get { return this.cmbOpenParens.Text; } set { this.cmbOpenParens.Text = value; } }
        public string CloseParenValue { get { return this.cmbCloseParens.Text; } set { this.cmbCloseParens.Text = value; } }

        /// <summary>
        /// Fills the row from the field's properties: which inputs show, the label text, and the
        /// comparison list in display order. The choice made at the end raises
        /// SelectedIndexChanged, and that runs cmbComparison_Click, which sets the first visibility
        /// state.
        /// </summary>
        private void ConfigureRow(Connection connection, bool showButtons)
        {
            MiddleMan.FldPrp myfldprp = MiddleMan.Dbs_Get_Prp_New(tableDotField);
            isPeriodRow = MiddleMan.IsPeriodTableDotField(tableDotField);

            // Period rows use both period combos, each loaded from the connection. Only the first
            // one shows until "Between" is chosen.
            if (isPeriodRow)
            {
                txtColumnOne.Visible = false;
                txtColumnTwo.Visible = false;
                periodComboColumn1.DataField = tableDotField;
                periodComboColumn2.DataField = tableDotField;
                periodComboColumn1.PopulateCombo(connection, false);
                periodComboColumn2.PopulateCombo(connection, false);
                periodComboColumn1.Visible = true;
                periodComboColumn2.Visible = false;
            }
            else
            {
                txtColumnOne.Visible = true;
                txtColumnTwo.Visible = false;
                // The offset box also gets the field's DataField, so txt_KeyPress recognises it as
                // an Alert date input.
                txtColumnOne.DataField = tableDotField;
                txtColumnTwo.DataField = tableDotField;
                txtDateOffsetForAlerts.DataField = tableDotField;

                // A row counts as a job, client, equipment or account row when it points to that
                // table's recnum or is that recnum itself. Such a row then supplies the parent
                // record number that dependent lookups filter on.
                if (myfldprp.RelFld == "actrec.recnum" || tableDotField == "actrec.recnum")
                    isJobRow = true;
                if (myfldprp.RelFld == "reccln.recnum" || tableDotField == "reccln.recnum")
                    isClientRow = true;
                if (myfldprp.RelFld == "eqpmnt.recnum" || tableDotField == "eqpmnt.recnum")
                    isEquipmentRow = true;
                if (myfldprp.RelFld == "lgract.recnum" || tableDotField == "lgract.recnum")
                    isAccountRow = true;
            }

            // The trailing space is part of the label text, so the "Check# " test further down has
            // to include it.
            lblFieldDescription.Text = DBFunctions.GetUserDefOrLocalizedDataIfExists(myfldprp.FldDsc, myfldprp.UsrDsc, myfldprp.CanDsc) + " ";

            // A numeric field with a high value of 1 is treated as a flag: the only comparisons
            // are checked and not checked, and no value box shows.
            if (myfldprp.FldTyp == "N" && myfldprp.HghVal == 1)
            {
                isCheckboxRow = true;
                cmbComparison.Items.Add("Checked");
                cmbComparison.Items.Add("Not Checked");
                txtColumnOne.Visible = false;
                txtColumnTwo.Visible = false;
            }
            else
            {
                cmbComparison.Items.Add("Equal");
                cmbComparison.Items.Add("Greater");
                cmbComparison.Items.Add("Less");
                cmbComparison.Items.Add("Greater or =");
                cmbComparison.Items.Add("Less or =");
                cmbComparison.Items.Add("Not equal");

                // Each field type adds its own choices after the six common ones, so the list
                // order is the display order. "D" on alert rows and "Y" clear the list and build
                // it again.
                switch (myfldprp.FldTyp)
                {
                    case "C":
                    case "I":
                    case "S":
                        cmbComparison.Items.Add("Contains"); break;
                    case "N":
                        cmbComparison.Items.Add("Between");  // looks better this way (not alphabetical)
                        // Period rows get only "= Zero" after "Between". Numeric text rows also
                        // get "In List" and "<> Zero".
                        if (!isPeriodRow)  // this don't fit in the dropdown for today
                        {
                            cmbComparison.Items.Add("In List");
                            cmbComparison.Items.Add("= Zero");  // not really a comparison but that's how it's listed here
                            cmbComparison.Items.Add("<> Zero");
                        }
                        else
                            cmbComparison.Items.Add("= Zero");
                        break;
                    case "D":
                        // Alert date rows compare against a date relative to today, so they drop
                        // "Between", add "Occurs during", and hide every value input in favour of
                        // the offset combo.
                        if (criteriaType == WizardType.Alert)
                        {
                            isAlertDateRow = true;
                            cmbComparison.Items.Clear();
                            cmbComparison.Items.Add("Equal");
                            cmbComparison.Items.Add("Occurs during");
                            cmbComparison.Items.Add("Greater");
                            cmbComparison.Items.Add("Less");
                            cmbComparison.Items.Add("Greater or =");
                            cmbComparison.Items.Add("Less or =");
                            cmbDateOffsetForAlerts.Visible = true;
                            txtColumnOne.Visible = false;
                            txtColumnTwo.Visible = false;
                            periodComboColumn1.Visible = false;
                            periodComboColumn2.Visible = false;
							// An empty menu replaces the text box's default right-click menu on
							// the offset box.
							txtDateOffsetForAlerts.ContextMenu = new ContextMenu();
						}
						else
                            cmbComparison.Items.Add("Between");
                        break;
                    case "Y":
                        cmbComparison.Items.Clear(); cmbComparison.Items.Add("Equal"); break;
                    default:
                        break;
                }

                // Check# fields also allow a range, whatever their type.
                if (lblFieldDescription.Text == "Check# ")
                    cmbComparison.Items.Add("Between");
            }

            // "Between" is the default whenever the list has it. For example, a numeric field
            // opens showing both value inputs. Any other row starts on its first choice.
            if(cmbComparison.Items.Contains("Between"))
                cmbComparison.SelectedItem = "Between";
            else
                cmbComparison.SelectedIndex = 0;

            // Starts on the first And/Or choice. Whether the box shows depends on EnableOrLogic.
            cmbAndOr.SelectedIndex = 0;

            btnDelete.Visible = showButtons;
            btnMoveDown.Visible = showButtons;
            btnMoveUp.Visible = showButtons;
        }

        /// <summary>
        /// Searches only the form's direct child controls and returns the first StatusStrip it
        /// finds. The row must already be on a form: FindForm returns null before that, and reading
        /// Controls would then throw.
        /// </summary>
        private bool FormHasStatusBar(out StatusStrip statusStripControl)
        {
            statusStripControl = null;
            var formControls = this.FindForm().Controls;
            foreach (var control in formControls)
            {
                if (control is StatusStrip)
                {
                    statusStripControl = (StatusStrip)control;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs on every comparison change. It shows the inputs the comparison needs, clears inputs
        /// that are now hidden, sets the width of column one, and updates the parent lookup value.
        /// The field properties come from the period combo when its DataField is set, which
        /// ConfigureRow does only for period rows; otherwise they come from column one.
        /// </summary>
        private void cmbComparison_Click(object eventSender, System.EventArgs eventArgs)
        {
            DataAccess.MiddleMan.FldPrp fldProp;
            if (periodComboColumn1.DataField.Length > 0)
                fldProp = MiddleMan.Dbs_Get_Prp_New(periodComboColumn1.DataField);
            else
                fldProp = MiddleMan.Dbs_Get_Prp_New(txtColumnOne.DataField);

            switch (fldProp.FldTyp)
            {
                case "D":
				case "N":
				case "P":
				case "R":
				case "X":
					// For alert dates, "Occurs during" takes a relative week or month and every
					// other comparison takes a days offset. The list is rebuilt only when its
					// first item shows it is the wrong list, so choosing the same kind of
					// comparison again keeps the current selection.
					if (fldProp.FldTyp == "D" && criteriaType == WizardType.Alert)
					{
						switch (cmbComparison.Text)
						{
							case "Occurs during":
								if (cmbDateOffsetForAlerts.Items.Count == 0 || cmbDateOffsetForAlerts.Items[0].ToString() != "this Week")
								{
									cmbDateOffsetForAlerts.Items.Clear();
									cmbDateOffsetForAlerts.Items.Add("this Week");
									cmbDateOffsetForAlerts.Items.Add("next Week");
									cmbDateOffsetForAlerts.Items.Add("last Week");
									cmbDateOffsetForAlerts.Items.Add("this Month");
									cmbDateOffsetForAlerts.Items.Add("next Month");
									cmbDateOffsetForAlerts.Items.Add("last Month");
									cmbDateOffsetForAlerts.SelectedIndex = 0;
								}
								break;
							default:
								if (cmbDateOffsetForAlerts.Items.Count == 0 || cmbDateOffsetForAlerts.Items[0].ToString() != "Today")
								{
									cmbDateOffsetForAlerts.Items.Clear();
									cmbDateOffsetForAlerts.Items.Add("Today");
									cmbDateOffsetForAlerts.Items.Add("Days in future");
									cmbDateOffsetForAlerts.Items.Add("Days in past");
									cmbDateOffsetForAlerts.SelectedIndex = 0;
								}
								break;
						}
                        // The days box shows only for "Days in future" and "Days in past". For
                        // "Today" and the week or month choices no number is needed.
                        txtDateOffsetForAlerts.Visible = cmbDateOffsetForAlerts.Text.ToUpper().Contains(" FUTURE") || cmbDateOffsetForAlerts.Text.ToUpper().Contains(" PAST");
					}
                    else if (periodComboColumn1.DataField.Length > 0)
                    {
                        if (cmbComparison.Text == "Between")
                        {
                            periodComboColumn1.Visible = true;
                            periodComboColumn2.Visible = true;
                        }
                        else
                        {
                            // Any "Zero" comparison takes no value, so the combo is hidden.
                            periodComboColumn1.Visible = cmbComparison.Text.IndexOf("Zero") < 0;
                            periodComboColumn2.Visible = false;
                        }
                    }
                    else
                    {
                        if (cmbComparison.Text == "Between")
                        {
                            txtColumnOne.Visible = true; txtColumnTwo.Visible = true;
                        }
                        else
                        {
                            // Checkbox rows also hide column one. They are found by the "Checked"
                            // entry in the list because they are numeric too.
                            txtColumnOne.Visible = cmbComparison.Text.IndexOf("Zero") < 0 && !cmbComparison.Items.Contains("Checked");
                            txtColumnTwo.Visible = false;
                        }
                    }

                    break;
                case "C": case "S":
                    // Text fields normally use one box. Only Check# allows a two-box range.
                    if (fldProp.FldDsc.ToUpper() == "CHECK#" && cmbComparison.Text == "Between")
                    {
                        txtColumnOne.Visible = true;
                        txtColumnTwo.Visible = true;
                    }
                    else
                    {
                        txtColumnOne.Visible = cmbComparison.Text.IndexOf("Zero") < 0;
                        txtColumnTwo.Visible = false;
                    }

                    break;
            }

            // A value left in a hidden second box would still be read through ColumnTwoValue, so
            // it is cleared.
            if (!txtColumnTwo.Visible) txtColumnTwo.Text = string.Empty;
            if (cmbComparison.Text.Contains("Zero") && periodComboColumn1.DataField.Length > 0)
            {
                periodComboColumn1.SelectedIndex = -1;
                periodComboColumn2.SelectedIndex = -1;
            }

            // widen the first column for in list and contains
            if (cmbComparison.Text == "In List" || cmbComparison.Text == "Contains")
                txtColumnOne.Width = doubleWidth;
            else
                txtColumnOne.Width = standardWidth;

            // A job, client, equipment or account row publishes its parent value again, because
            // whether a single value counts depends on the comparison.
            if (isJobRow || isClientRow || isEquipmentRow || isAccountRow)
                SetParentTableLookupVariables();
        }
        /// <summary>
        /// Runs the same layout logic as a click, then puts focus on the first input that is
        /// showing, checked in this order: text, period, date offset.
        /// </summary>
        private void cmbComparison_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            cmbComparison_Click(eventSender, eventArgs);

            if (txtColumnOne.Visible)
                txtColumnOne.Focus();
            else if (periodComboColumn1.Visible)
                periodComboColumn1.Focus();
            else if (cmbDateOffsetForAlerts.Visible)
                cmbDateOffsetForAlerts.Focus();
        }

        /// <summary>
        /// Frm_Cmb_Prs can replace the key code, and 0 means the key is refused. A refused key is
        /// marked handled and turned into a null character, so the combo ignores it.
        /// </summary>
        private void cmb_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref keyAscii);
            //if invalidkeypress was 1, now it's 0
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Shared by both value boxes and the alert offset box. On the offset box, which has an
        /// Alert date field, ENTER is swallowed and turned into a TAB, and only digits and
        /// backspace are kept. Other boxes go through Frm_Txt_Lng unless the comparison is "In
        /// List", where commas and free text have to pass.
        /// </summary>
        private void txt_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            var thisTextbox = ((VbxTextBox)eventSender);
            var myFldPrp = MiddleMan.Dbs_Get_Prp_New(thisTextbox.DataField);

            if (myFldPrp.FldTyp == "D" && criteriaType == WizardType.Alert)
            {
                if (keyAscii == 13) // ENTER
                {
                    keyAscii = 0;
                    SendKeys.Send("{TAB}");
                } 
                else
                {
                    var validChars = "0123456789";
                    if (!validChars.Contains(eventArgs.KeyChar) && eventArgs.KeyChar != 8)
                    {
                        keyAscii = 0; // Only accept numeric input for Date Offset input. Also accept backspace (8); Everything else will get invalidated
                    }
                }
            }
            else if (cmbComparison.Text != "In List")
                FormManager.Frm_Txt_Lng(ref changes, ref keyAscii, (VbxTextBox)eventSender);
            //if invalidkeypress was 1, now it's 0
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Runs the shared focus helper, then cuts off the status text at the first "|", so a range
        /// hint left by an earlier field does not stay on screen.
        /// </summary>
        private void txtColumnOne_Enter(object eventSender, System.EventArgs eventArgs)
        {
            var myFldPrp = DataAccess.MiddleMan.Dbs_Get_Prp_New(txtColumnOne.DataField);

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl)) 
            {
                FormManager.Frm_Txt_Gfc(ref changes, txtColumnOne);
                // If the status bar already has "| {value of txt-Greater than or equal to} and {value of txt-Less than or equal to} |" might as well not set it
                if (statusStripControl.Items[0].Text.Contains(" | "))
                    statusStripControl.Items[0].Text = statusStripControl.Items[0].Text.Substring(0, statusStripControl.Items[0].Text.IndexOf("|"));
            }
            
        }

        /// <summary>
        /// On entering an empty second box of a "Between" range, the first value is copied in when
        /// Frm_Txt_Lfc returns -1 for this box, so a one-value range needs only a TAB.
        /// </summary>
        private void txtColumnTwo_Enter(object eventSender, System.EventArgs eventArgs)
        {
            if (cmbComparison.Text == "Between" && txtColumnTwo.Text == "")
            {
                if (FormManager.Frm_Txt_Lfc(txtColumnTwo) == -1)
                    txtColumnTwo.Text = txtColumnOne.Text;
            }

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                FormManager.Frm_Txt_Gfc(ref changes, txtColumnTwo);
                // If the status bar already has "| {value of txt-Greater than or equal to} and {value of txt-Less than or equal to} |" might as well not set it
                if (statusStripControl.Items[0].Text.Contains(" | "))
                    statusStripControl.Items[0].Text = statusStripControl.Items[0].Text.Substring(0, statusStripControl.Items[0].Text.IndexOf("|"));
            }
        }

        /// <summary>
        /// For the listed key codes, a field that depends on a parent record filters its lookup to
        /// that parent. JobAct, ClnLoc, ClnEqp or CtlAct is written by another row's
        /// SetParentTableLookupVariables. A value of "-1" means no single parent was chosen, so the
        /// key beeps and does nothing more. Otherwise WndSql is set to, for example, "recnum = 125"
        /// with WndSrc 1 before Frm_Key_Dwn runs.
        /// </summary>
        private void txtColumnOne_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode;
            int Shift;
            DataAccess.MiddleMan.FldPrp myfldprp = default(DataAccess.MiddleMan.FldPrp);

            KeyCode = (int)eventArgs.KeyCode;
            // The modifier flags sit above the low 16 bits of KeyData, so dividing by 65536 leaves
            // them as small flags. For example, Shift with a key code below 65536 gives 1.
            Shift = (int)eventArgs.KeyData / 65536;
            if (KeyCode == 4 | KeyCode == 5 | KeyCode == 6 | KeyCode == 115 | KeyCode == 116 | KeyCode == 117 | KeyCode == 120)
            {
                myfldprp = DataAccess.MiddleMan.Dbs_Get_Prp_New(txtColumnOne.DataField);
                switch (myfldprp.RelFld)
                {
                    case "jobphs.phsnum":
                    case "biditm.itmnum":
                        if (GlobalConstants.JobAct == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.JobAct;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "srvloc.locnum":
                        if (GlobalConstants.ClnLoc == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "srveqp.eqpnum":
                        if (GlobalConstants.ClnEqp == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "lgrsub.recnum":
                        if (GlobalConstants.CtlAct == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.CtlAct;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                }
            }
            // These codes are also in the first set, so myfldprp has been loaded when it is read
            // here. RptPck is set to -1 for "In List" entry, or to -2 when the field has a pick
            // list.
            if (KeyCode == 5 | KeyCode == 115 | KeyCode == 116)
            {
                if (this.cmbComparison.Text == "In List")
                {
                    GlobalConstants.RptPck = -1;
                }
                else
                {
                    if (myfldprp.PckLst == 1 && this.cmbComparison.Text != "In List")
                        GlobalConstants.RptPck = -2;
                }
            }
            else if (KeyCode == 118)
            {
                return;
            }

            FormManager.Frm_Key_Dwn(txtColumnOne, KeyCode, Shift, ref changes);
        }

        /// <summary>
        /// Uses the same parent lookup filtering as txtColumnOne_KeyDown, without the RptPck step.
        /// </summary>
        private void txtColumnTwo_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode;
            int Shift;

            KeyCode = (int)eventArgs.KeyCode;
            Shift = (int)eventArgs.KeyData / 65536;
            if (KeyCode == 4 | KeyCode == 5 | KeyCode == 6 | KeyCode == 115 | KeyCode == 116 | KeyCode == 117 | KeyCode == 120)
            {
                DataAccess.MiddleMan.FldPrp myfldprp = DataAccess.MiddleMan.Dbs_Get_Prp_New(txtColumnTwo.DataField);
                switch (myfldprp.RelFld)
                {
                    case "jobphs.phsnum":
                    case "biditm.itmnum":
                        if (GlobalConstants.JobAct == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.JobAct;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "srvloc.locnum":
                        if (GlobalConstants.ClnLoc == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "srveqp.eqpnum":
                        if (GlobalConstants.ClnEqp == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                    case "lgrsub.recnum":
                        if (GlobalConstants.CtlAct == "-1")
                        {
                            System.Media.SystemSounds.Beep.Play();
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.CtlAct;
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                }
            }
            else if (KeyCode == 118)
            {
                return;
            }

            FormManager.Frm_Key_Dwn(txtColumnTwo, KeyCode, Shift, ref changes);
        }

        /// <summary>
        /// Clears the status text and then checks the value. An "In List" value that contains a
        /// comma must pass IsValidInListCriteria or focus goes back to the box. Lists get no
        /// description. For other values the parent lookup is updated first, and then, if
        /// Frm_Txt_Lfc returns -1, the text is rewritten with its description.
        /// </summary>
        private void txtColumnOne_Leave(object eventSender, System.EventArgs eventArgs)
        {
            string wRecStr = string.Empty;
            string wDsc = string.Empty;

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                // The status bar is fetched again through the form's "StatusBar1" field instead of
                // the strip found above. Only its first item is blanked.
                StatusStrip statusStrip = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(txtColumnOne.FindForm(), "StatusBar1");
                if (statusStrip.Items.Count > 0)
                {
                    statusStrip.Items[0].Text = "  ";
                }
            }

            if (this.cmbComparison.Text == "In List")
            {
                if (this.txtColumnOne.Text.IndexOf(',') >= 0)
                {
                    if (FormManager.IsValidInListCriteria(txtColumnOne) == false)
                        FormManager.Frm_Set_Fcs(txtColumnOne);
                }

                return;
            }

            SetParentTableLookupVariables();
            if (FormManager.Frm_Txt_Lfc(txtColumnOne, false, decimal.Compare(MBString.Str_Num_Val(txtColumnOne.Text), 0) > 0) == (-1))
                FillInDescription(txtColumnOne, wDsc, wRecStr);
        }

        /// <summary>
        /// A "Between" range whose second value is smaller than the first is corrected. For
        /// example, with 50 and 20 the second value becomes 50 when Frm_Txt_Lfc returns -1, and is
        /// cleared otherwise. The parent lookup and the description are then updated as for column
        /// one.
        /// </summary>
        private void txtColumnTwo_Leave(object eventSender, System.EventArgs eventArgs)
        {
            string wRecStr = string.Empty;
            string wDsc = string.Empty;

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                StatusStrip statusStrip = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(txtColumnOne.FindForm(), "StatusBar1");
                if (statusStrip.Items.Count > 0)
                {
                    statusStrip.Items[0].Text = "  ";
                }
            }

            if (cmbComparison.Text == "Between")
            {
                if (MBString.Str_Num_Val(txtColumnTwo.Text)
                    < MBString.Str_Num_Val(txtColumnOne.Text))
                {
                    if (FormManager.Frm_Txt_Lfc(txtColumnTwo, false, decimal.Compare(MBString.Str_Num_Val(txtColumnTwo.Text), 0) > 0) == (-1))
                        txtColumnTwo.Text = txtColumnOne.Text;
                    else
                        txtColumnTwo.Text = string.Empty;
                }
            }
            SetParentTableLookupVariables();
            FillInDescription(txtColumnTwo, wDsc, wRecStr);
        }

        /// <summary>
        /// Rewrites a validated box in display form. Open connections are disposed at the end of
        /// the using block. A numeric recnum field becomes "number - description" when that record
        /// exists and is cleared otherwise. Other numeric fields are formatted by their decimal
        /// places or looked up through their related table. A non-empty date is normalised by
        /// Frm_Vld_Dte. TblNme and RcdNum are overwritten on the paths that use them and ignored
        /// elsewhere.
        /// </summary>
        public void FillInDescription(VbxTextBox textX, string TblNme, string RcdNum)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string dataField = TypeResolver.GetControlDataField(textX);
                DataAccess.MiddleMan.FldPrp myfldprp = DataAccess.MiddleMan.Dbs_Get_Prp_New(dataField);

                // A zero or non-numeric value is left as typed.
                if (myfldprp.FldTyp == "N" && MBString.Str_Num_Val(textX.Text) > 0)
                {
                    // testing for recnum and using it in preference to the fldprp rel-fld and tbl-nme
                    if (textX.DataField.EndsWith("recnum"))
                    {
                        // For example, "actrec.recnum" gives table "actrec", and text "125"
                        // becomes "125 - " plus that record's description.
                        TblNme = textX.DataField.Substring(0, Math.Min(textX.DataField.Length, 6));  // takes the first six of the value "actrec", "eqpmnt", etc
                        RcdNum = MBString.Str_Num_Val(textX.Text).ToString();

                        if (DataAccess.MiddleMan.RecordExists(connection, TblNme, RcdNum.ToString(), "RecNum"))
                            textX.Text = RcdNum + " - " + DBFunctions.Dbs_Red_Dsc(connection, TblNme, RcdNum);
                        else
                        {
                            MBMessageBox.mbMsgBox("The record does not exist.");
                            textX.Text = String.Empty;
                        }
                        return;
                    }

                    bool isUDFTable = DataAccess.MiddleMan.IsUDFTableName( myfldprp.TblNme );
                    var textString = textX.Text;

                    // Fields with no related field, and fields of UDF tables, are formatted only.
                    // The mask follows the decimal places: for example, 4 places gives
                    // "###,###,###,###,##0.0000". A zero value is blanked when Dsply0 is 0.
                    if (myfldprp.RelFld.Length == 0 || isUDFTable)
                    {
                        string keyMask = String.Empty;
                        textString = MBString.Str_Num_Val(textString).ToString();
                        switch (myfldprp.FldDec)
                        {
                            case 0:
                                keyMask = "###############";
                                break;
                            case 2:
                                keyMask = "###,###,###,###,##0.00";
                                break;
                            case 3:
                                keyMask = "##############0.000";
                                break;
                            default:
                                keyMask = "###,###,###,###,##0." + new string('0', myfldprp.FldDec);
                                break;
                        }
                        if (textString.Trim() != "0")
                            textString = MBString.Str_Num_Val(textString).ToString(keyMask).Trim();
                        if (myfldprp.Dsply0 == 0 && textString.Trim() == "0")
                            textString = String.Empty;
                        if (textX.Text != textString)
                            textX.Text = textString;
                    }
                    else // for things in the lookup lists (eqpmnt, actrec, etc.)
                    {
                        decimal keyVal = 0;
                        decimal RecNum = 0;
                        string Dsc = string.Empty;
                        string unformattedString = string.Empty;

                        // Only fields with no pick list are resolved here. Pick-list fields keep
                        // their text.
                        if (myfldprp.PckLst == 0) // non-UDF Fields
                        {
                            TblNme = myfldprp.RelFld.Substring(0, Math.Min(myfldprp.RelFld.Length, 6));

                            // special case for sub-contract description (and reason code, cost of goods type, income category, etc)
                            if (TblNme.ToUpper() == "LGRSUB" && GlobalConstants.CtlAct.Length > 0)
                            {
                                decimal lgsdsc = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                                if (lgsdsc == LedgerProps.LgrDed[4] ||
                                    lgsdsc == LedgerProps.LgrDed[5] ||
                                    lgsdsc == LedgerProps.LgrDed[7])
                                    TblNme = "eqpmnt";
                                if (lgsdsc == LedgerProps.LgrDed[1])
                                    TblNme = "actrec";
                                if (lgsdsc == LedgerProps.LgrDed[2])
                                    TblNme = "reccln";
                                if (lgsdsc == LedgerProps.LgrDed[6])
                                    TblNme = "actpay";
                            }

                            // special case for tickets
                            if ((myfldprp.RelFld == "tkfprt.recnum" && textString.IndexOf(" - ") + 1 == 0) && MBString.Str_Not_Ins(0, textString, "1234567890"))
                            {
                                textString = textX.Text;
                                textString = DBFunctions.Dbs_Fnd_Prt(textString);
                                return;
                            }

                            // Text with no space that passes the Str_Not_Ins check against digits
                            // and '.' is looked up by name. Any other text is read as a record
                            // number.
                            if ((textString.IndexOf(' ') + 1 == 0) && MBString.Str_Not_Ins(0, textString, "1234567890."))
                            {
                                keyVal = DBFunctions.Dbs_Fnd_Nme(connection, TblNme, textString, false, true);
                            }
                            else
                            {
                                keyVal = MBString.Str_Num_Val(textString);
                            }

                            // Lookups that find no key, and subcontract text already holding " - "
                            // followed by ";", are left as typed.
                            if ((myfldprp.RelFld.ToLower() == "subcon.recnum" && textString.IndexOf(" - ") + 1 > 1 && textString.IndexOf(";") + 1 > textString.IndexOf(" - ") + 1) || keyVal <= 0)
                            {
                            }
                            else
                            {
                                RecNum = keyVal;
                                // A non-zero result from Dbs_Vfy_Rcd clears the box. On success,
                                // RecNum and Dsc hold the record found.
                                if (DBFunctions.Dbs_Vfy_Rcd(connection, TblNme, ref Dsc, ref RecNum, string.Empty, false) != 0)
                                {
                                    textString = string.Empty;
                                    textX.Text = string.Empty;
                                    return;
                                }

                                var fldDec = myfldprp.FldDec;
                                // Whole-number keys are shown without decimals. With SepDsc 1 only
                                // the number is shown; otherwise it is shown as number and
                                // description. For example, 125 with "Main St" becomes "125 - Main
                                // St".
                                if (fldDec == 0)
                                {
                                    if (myfldprp.SepDsc == 1)
                                    {
                                        unformattedString = Dsc;
                                        textString = Math.Floor(RecNum).ToString();
                                    }
                                    else
                                    {
                                        textString = Math.Floor(RecNum).ToString().Trim() + " - " + Dsc;
                                    }
                                }
                                else
                                {
                                    // Keys with decimal places are formatted with a mask that has
                                    // that many zero places, then joined with the description
                                    // unless SepDsc is 1.
                                    if (myfldprp.SepDsc == 1)
                                    {
                                        unformattedString = Dsc;
                                        string mask = "###############." + new string('0', myfldprp.FldDec);
                                        textString = ReportUtilities.FUsing(RecNum.ToString(), ref mask).Trim();
                                    }
                                    else
                                    {
                                        string mask = "###############." + new string('0', myfldprp.FldDec);
                                        textString = (ReportUtilities.FUsing(RecNum.ToString(), ref mask) + " - " + Dsc).Trim();
                                    }
                                }
                                // The text is written only when it differs, so an unchanged value
                                // does not fire another text change.
                                if (textX.Text != textString)
                                    textX.Text = textString;

                            }  //  end of this if
                        }  //end myfldprp.PckLst = 0
                    }
                }
                else if (myfldprp.FldTyp == "D" && !string.IsNullOrEmpty(textX.Text))
                {
                    var valueStr = textX.Text;
                    FormManager.Frm_Vld_Dte(ref valueStr);
                    textX.Text = valueStr;
                }
            }
        }

        /// <summary>
        /// Stores this row's single parent value in the global that matches its row kind. The value
        /// is -1 unless the comparison picks one record: "Equal", a one-value "In List", or a
        /// "Between" whose two ends are equal. For example, "Greater 10" gives -1, "Between 5 and
        /// 5" gives 5, and "Equal" with empty text gives -1.
        /// </summary>
        public void SetParentTableLookupVariables()
        {
            decimal intVal = 0;
            if (this.cmbComparison.Text != "Between" && this.cmbComparison.Text != "Equal" && this.cmbComparison.Text != "In List")
            {
                intVal = -1;
            }

            if (this.cmbComparison.Text == "In List" && this.txtColumnOne.Text.IndexOf(',') >= 0)
            {
                intVal = -1;
            }

            // A zero reading also counts as no value. -1 is the "-1" that the key handlers test
            // before filtering a lookup.
            if (intVal == 0)
            {
                if (this.txtColumnTwo.Visible && MBString.Str_Num_Val(this.txtColumnOne.Text) != MBString.Str_Num_Val(this.txtColumnTwo.Text))
                {
                    intVal = -1;
                }
                else
                {
                    intVal = MBString.Str_Num_Val(this.txtColumnOne.Text);
                    if (intVal == 0)
                    {
                        intVal = -1;
                    }
                }
            }

            // The flags are checked in order, so a row that matches more than one kind sets only
            // the first matching global.
            if (isJobRow)
            {
                GlobalConstants.JobAct = intVal.ToString();
            }
            else if (isClientRow)
            {
                GlobalConstants.ClnLoc = intVal.ToString();
            }
            else if (isEquipmentRow)
            {
                GlobalConstants.ClnEqp = intVal.ToString();
            }
            else if (isAccountRow)
            {
                GlobalConstants.CtlAct = intVal.ToString();
            }
        }

        #region delete up and down buttons
        /// <summary>
        /// The row must be hosted on a WizardCriteriaFields form; the cast fails otherwise. That
        /// form removes or reorders the rows.
        /// </summary>
        private void DeleteMe()
        {
            // this allows us to call a method on the parent form from the user control
            ((WizardCriteriaFields)this.FindForm()).DeleteCriteria(this);
        }
        private void MoveMeUp()
        {
            ((WizardCriteriaFields)this.FindForm()).MoveRowUp(this);
        }
        private void MoveMeDown()
        {
            ((WizardCriteriaFields)this.FindForm()).MoveRowDown(this);
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteMe();
        }
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveMeUp();
        }
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveMeDown();
        }
        #endregion

        /// <summary>
        /// Called with the total row count. For example, with 3 rows, row 1 has up disabled, row 3
        /// has down disabled, and row 2 has both enabled.
        /// </summary>
        public void SetMyButtons(int numRows)
        {
            this.btnMoveUp.Enabled = this.rowNumber > 1;
            this.btnMoveDown.Enabled = this.rowNumber < numRows;
        }
        /// <summary>
        /// The And/Or and closing parenthesis join a row to the row before it, so they start at row
        /// 2. An opening parenthesis needs a row after it, so the last row has none. Passing false
        /// hides all three.
        /// </summary>
        public void EnableOrLogic(bool value, int numRows)
        {
            this.cmbAndOr.Visible = this.rowNumber > 1 & value;
            this.cmbCloseParens.Visible = this.rowNumber > 1 & value;
            this.cmbOpenParens.Visible = this.rowNumber < numRows & value;
        }

        /// <summary>
        /// When "Today" or a week or month choice is selected the days box is hidden and emptied,
        /// so an old offset cannot be read with a choice that takes none.
        /// </summary>
        private void cmbDateOffsetForAlerts_Click(object sender, EventArgs eventArgs)
        {
			txtDateOffsetForAlerts.Visible = cmbDateOffsetForAlerts.Text.ToUpper().Contains(" FUTURE") || cmbDateOffsetForAlerts.Text.ToUpper().Contains(" PAST");
			if (!txtDateOffsetForAlerts.Visible)
			{
				txtDateOffsetForAlerts.Text = string.Empty;
			}
		}
		
		/// <summary>
		/// Focus moves to the days box only when the choice needs a number.
		/// </summary>
		private void cmbDateOffsetForAlerts_SelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            cmbDateOffsetForAlerts_Click(cmbDateOffsetForAlerts, eventArgs);

            if (txtDateOffsetForAlerts.Visible)
                txtDateOffsetForAlerts.Focus();
        }

        /// <summary>
        /// Forwards the key and its modifier flags to Frm_Key_Dwn with the shared changes counter.
        /// </summary>
        private void txtDateOffsetForAlerts_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			int KeyCode;
			int Shift;

			KeyCode = (int)eventArgs.KeyCode;
			Shift = (int)eventArgs.KeyData / 65536;

			FormManager.Frm_Key_Dwn(txtColumnOne, KeyCode, Shift, ref changes);
		}

		/// <summary>
		/// Shows help for the offset choices in the first status bar item, which must exist.
		/// </summary>
		private void txtOffsetForAlerts_Enter(object sender, EventArgs eventArgs)
		{
            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
				statusStripControl.Items[0].Text = "Use the system date ('Today') or a set number of days from the system date ('Days in future' or 'Days in past')";
			}
        }

		/// <summary>
		/// Blanks the status prompt that txtOffsetForAlerts_Enter set.
		/// </summary>
		private void txtDateOffsetForAlerts_Leave(object sender, EventArgs eventArgs)
		{
			StatusStrip statusStripControl = null;
			if (FormHasStatusBar(out statusStripControl))
			{
				StatusStrip statusStrip = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(txtDateOffsetForAlerts.FindForm(), "StatusBar1");
				if (statusStrip.Items.Count > 0)
				{
					statusStrip.Items[0].Text = "  ";
				}
			}
		}

        /// <summary>
        /// Shows the period prompt in the first status bar item.
        /// </summary>
        private void UpdatePrompt(PeriodCombo comboX)
        {
            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                statusStripControl.Items[0].Text = "Select Period";
            }
        }

        /// <summary>
        /// ENTER is swallowed and moves focus to the second period combo when a range is showing.
        /// Other keys go through PeriodComboKeyDown, which can refuse them by setting the code to
        /// 0.
        /// </summary>
        private void PeriodComboColumn1_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            var myPeriodCombo1 = ((PeriodCombo)eventSender);

            if (keyAscii == 13) // ENTER
            {
                keyAscii = 0;
                if (periodComboColumn2.Visible)
                    FormManager.Frm_Set_Fcs(periodComboColumn2);
            }
            else
            {
                FormManager.PeriodComboKeyDown(myPeriodCombo1, ref keyAscii);
            }
            //if invalidkeypress was 1, now it's 0
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }
        /// <summary>
        /// ENTER is swallowed here and moves focus nowhere. Other keys are filtered the same way as
        /// in the first combo.
        /// </summary>
        private void PeriodComboColumn2_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            var myPeriodCombo1 = ((PeriodCombo)eventSender);
            int keyAscii = eventArgs.KeyChar;
            if (keyAscii == 13) // ENTER
            {
                keyAscii = 0;
            }
            else
            {
                FormManager.PeriodComboKeyDown(myPeriodCombo1, ref keyAscii);
            }
            //if invalidkeypress was 1, now it's 0
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void PeriodComboColumn1_Enter(object eventSender, System.EventArgs eventArgs)
        {
            UpdatePrompt((PeriodCombo)eventSender);
        }

        /// <summary>
        /// Like the text range, an empty second period in "Between" starts as a copy of the first.
        /// </summary>
        private void PeriodComboColumn2_Enter(object eventSender, System.EventArgs eventArgs)
        {
            if (cmbComparison.Text == "Between" && periodComboColumn2.Text == "")
            {
                periodComboColumn2.Text = periodComboColumn1.Text;
            }

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                UpdatePrompt((PeriodCombo)eventSender);
            }
        }

        /// <summary>
        /// Blanks the status prompt that UpdatePrompt set.
        /// </summary>
        private void PeriodComboColumn1_Leave(object eventSender, System.EventArgs eventArgs)
        {
            string wRecStr = string.Empty;
            string wDsc = string.Empty;

            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                StatusStrip statusStrip = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(periodComboColumn1.FindForm(), "StatusBar1");
                if (statusStrip.Items.Count > 0)
                {
                    statusStrip.Items[0].Text = "  ";
                }
            }
        }

        /// <summary>
        /// Blanks the period status prompt when either period combo loses focus.
        /// </summary>
        private void PeriodComboColumn2_Leave(object eventSender, System.EventArgs eventArgs)
        {
            string wRecStr = string.Empty;
            string wDsc = string.Empty;

            var myFldPrp = DataAccess.MiddleMan.Dbs_Get_Prp_New(periodComboColumn2.DataField);
            StatusStrip statusStripControl = null;
            if (FormHasStatusBar(out statusStripControl))
            {
                StatusStrip statusStrip = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(periodComboColumn1.FindForm(), "StatusBar1");
                if (statusStrip.Items.Count > 0)
                {
                    statusStrip.Items[0].Text = "  ";
                }
            }
        }
    }}
