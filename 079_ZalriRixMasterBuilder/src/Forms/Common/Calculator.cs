/*
 * Runs a pop-up adding-machine calculator that keeps a printed-tape style log in Grid1. Number
 * keys, operator keys, typed keys in Entry and every conversion or pitch menu all end up in
 * key_Click. key_Click calls Clc_Ttl, which folds the Entry value into the running total ClcTtl
 * using the pending operator OprAtr and writes one tape row per step. Conversion and pitch menus
 * put a factor in Entry, set the operator and a row label (CnvAtr), then run the Equals branch as
 * if it had been pressed. A starting value arrives through GlobalConstants.ClcTxt and the chosen
 * result leaves through GlobalConstants.ClcPst. The decimal-places choice is saved in MscTbl on
 * close and read back on load.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class Calculator : CodePort.Controls.VbxForm
    {
        #region Declarations
        /// <summary>
        /// .NET custom numeric format string for the current Places radio button. It stays empty
        /// until Load checks a radio button and Option1_CheckedChanged fills it in.
        /// </summary>
        private string FmtNum = string.Empty;
        /// <summary>
        /// Running total. Clc_Ttl updates it, and Sqroot and 1/x overwrite it by parsing the
        /// formatted Total text back.
        /// </summary>
        private double ClcTtl;
        /// <summary>
        /// Operator waiting to be applied to the next entry: "*", "+", "-", "/", or empty. With
        /// empty, the next entry replaces the total.
        /// </summary>
        private string OprAtr = string.Empty;
        /// <summary>
        /// Label for the next tape row, set by the conversion menus. Clc_Ttl writes it once and
        /// then empties it.
        /// </summary>
        private string CnvAtr = string.Empty;
        /// <summary>
        /// Passed by reference to FormManager.Frm_Frm_Lod on load; this class never reads it.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Last grid row written to the tape. Zero means the tape is empty, so the next Clc_Ttl
        /// starts a fresh calculation.
        /// </summary>
        private int GrdLin;
        /// <summary>
        /// True only while InitializeComponent runs, so radio buttons checked by the designer code
        /// do not trigger format changes.
        /// </summary>
        private bool isInitializingComponent;
        #endregion Declarations

        #region Imported Methods
        /// <exclude/>
        public void Cnvt_LCse()
        {
            int Pth = 0;
            var UctStr = string.Empty;

            // Pth is the 1-based position of the first '&' in the label, or 0 when there is none.
            Pth = this.CnvAtr.IndexOf('&') + 1;
            // Acts only when the '&' is not the first character. A leading '&' or a missing '&'
            // leaves CnvAtr unchanged.
            if ((Pth - 1) > 0)
            {
                // The character right after the '&' is lowercased only when the '&' sits mid-word
                // rather than after a space. Example: "abC&Xyz" gives Pth 4; 'C' is not a space,
                // so the result is "abC&xyz". In "Square &Inches", a space precedes the '&', so
                // the capital stays.
                if (this.CnvAtr[Pth - 2].ToString() != " ")
                {
                    // Rebuilds the string: everything up to and including the '&', then the
                    // lowercased character, then the rest after that character.
                    UctStr = this.CnvAtr[Pth].ToString();
                    this.CnvAtr = this.CnvAtr.Substring(0, Math.Min(this.CnvAtr.Length, Pth)) + UctStr.ToLower() + this.CnvAtr.Substring(Pth + 1);
                }
            }
        }

        #endregion Imported Methods

        #region Visual Basic 6 Replacement Methods
        private void Check_Click(object eventSender, EventArgs eventArgs)
        {
            // The sender's position in the Check array picks which display is returned: 1 Total, 2
            // Memory, 3 Entry. Any other sender does nothing.
            int Index = Array.IndexOf(this.Check, eventSender);
            switch (Index)
            {
                case 1:
                    // The chosen value goes to the shared ClcPst for the calling code. Leading
                    // blanks are trimmed first.
                    GlobalConstants.ClcPst = this.Total.Text.TrimStart();
                    // Values not starting with '-' get a leading space, so positive and negative
                    // results share a sign column. An empty display becomes a single space,
                    // because the one-character substring of "" is "".
                    if (GlobalConstants.ClcPst.Substring(0, Math.Min(GlobalConstants.ClcPst.Length, 1)) != "-")
                    {
                        GlobalConstants.ClcPst = " " + GlobalConstants.ClcPst;
                    }

                    // Closes the shared default instance. Its Closed handler then unregisters the
                    // form and saves the Places choice. DoEvents lets pending window messages from
                    // the close run before returning.
                    DefInstance.Close();
                    Application.DoEvents();
                    break;
                case 2:
                    GlobalConstants.ClcPst = this.Memory.Text.TrimStart();
                    if (GlobalConstants.ClcPst.Substring(0, Math.Min(GlobalConstants.ClcPst.Length, 1)) != "-")
                    {
                        GlobalConstants.ClcPst = " " + GlobalConstants.ClcPst;
                    }

                    DefInstance.Close();
                    Application.DoEvents();
                    break;
                case 3:
                    GlobalConstants.ClcPst = this.Entry.Text.TrimStart();
                    if (GlobalConstants.ClcPst.Substring(0, Math.Min(GlobalConstants.ClcPst.Length, 1)) != "-")
                    {
                        GlobalConstants.ClcPst = " " + GlobalConstants.ClcPst;
                    }

                    DefInstance.Close();
                    Application.DoEvents();
                    break;
            }
        }

        /// <exclude/>
        public void Clc_Ttl()
        {
            string Prtl = string.Empty;
            string ErrMsg = string.Empty;

            // An empty Entry makes the whole method a no-op. Callers such as the menu handlers
            // rely on this when nothing has been typed.
            if (this.Entry.Text.Length > 0)
            {
                // With an empty tape, any operator or label left from before is discarded. The
                // entry then takes the default branch and becomes the new total.
                if (GrdLin == 0)
                {
                    this.OprAtr = "";
                    this.CnvAtr = "";
                }

                // The pending operator decides how the entry combines with the total. Example:
                // ClcTtl 10, OprAtr "+", Entry "5" gives 15. With no operator, the entry simply
                // replaces the total.
                switch (OprAtr ?? "")
                {
                    case "*":
                        ClcTtl = ClcTtl * (double)MBString.Str_Num_Val(this.Entry.Text);
                        break;
                    case "+":
                        // Addition and subtraction are done in decimal and converted back to
                        // double. Multiplication and division stay in double.
                        ClcTtl = (double)((decimal)this.ClcTtl + MBString.Str_Num_Val(this.Entry.Text));
                        break;
                    case "-":
                        ClcTtl = (double)((decimal)this.ClcTtl - MBString.Str_Num_Val(this.Entry.Text));
                        break;
                    case "/":
                        // A zero divisor is refused with a message and an early return. Entry, the
                        // tape and ClcTtl are left untouched, so the caller can see the entry was
                        // not consumed.
                        if (Math.Abs((double)MBString.Str_Num_Val(this.Entry.Text)) > 0d)
                        {
                            ClcTtl = this.ClcTtl / (double)MBString.Str_Num_Val(this.Entry.Text);
                        }
                        else
                        {
                            ErrMsg = "Unable to divide by zero!";
                            Messaging.MBMessageBox.mbMsgBox(ErrMsg, 64, "");
                            return;
                        }

                        break;
                    default:
                        ClcTtl = (double)MBString.Str_Num_Val(this.Entry.Text);
                        break;
                }

                // The row shows the value entered, not the new total. Prtl is the entry text with
                // a space in front, formatted below.
                Prtl = " " + this.Entry.Text;
                // Each folded entry takes the next grid row. Grid1.Row is moved there so the cell
                // write below lands on it in the current column.
                GrdLin++;
                this.Grid1.Row = GrdLin;
                // The ten-places option formats with .NET directly using FmtNum. Every other
                // option goes through ReportUtilities.FUsing with the same format string.
                if (this.Option1[5].Checked)
                {
                    if (CnvAtr != "")
                    {
                        // Row text is any existing cell text, the conversion label, two spaces,
                        // the operator, two spaces and the value. Example with ten places: "Feet
                        // to Meters  *  .3048".
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + CnvAtr + "  " + OprAtr + "  " + MBString.Str_Num_Val(Prtl).ToString(FmtNum));
                        // The label is used once, so only the row that applied the conversion
                        // factor carries it.
                        this.CnvAtr = "";
                    }
                    else
                    {
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + OprAtr + "  " + MBString.Str_Num_Val(Prtl).ToString(FmtNum));
                    }

                    this.Total.Text = ClcTtl.ToString(FmtNum);
                }
                else
                {
                    if (CnvAtr != "")
                    {
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + CnvAtr + "  " + OprAtr + "  " + ReportManager.ReportUtilities.FUsing(Prtl, ref FmtNum));
                        this.CnvAtr = "";
                    }
                    else
                    {
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + OprAtr + "  " + ReportManager.ReportUtilities.FUsing(Prtl, ref FmtNum));
                    }

                    this.Total.Text = ReportManager.ReportUtilities.FUsing(ClcTtl.ToString(), ref FmtNum);
                }

                // Clearing Entry marks the value as consumed. key_Click's Equals branch tests for
                // a leftover entry to detect a refused division.
                this.Entry.Text = "";
                // Keeps the newest row within eight visible rows. Example: GrdLin 10 with TopRow 1
                // gives 10 − 1 = 9 > 7, so TopRow becomes 3.
                if (GrdLin - this.Grid1.TopRow > 7)
                {
                    this.Grid1.TopRow = GrdLin - 7;
                }
            }
        }
        #endregion Visual Basic 6 Replacement Methods

        #region Click Events
        private void Command1_Click(object eventSender, EventArgs eventArgs)
        {
            // Full reset of tape, displays and pending operator. ClcTtl and CnvAtr are not zeroed
            // here; GrdLin 0 makes the next Clc_Ttl discard them.
            Clr_Grd();
            this.Grid1.Row = 1;
            this.Grid1.TopRow = 1;
            GrdLin = 0;
            this.Total.Text = "";
            this.Memory.Text = "";
            this.Entry.Text = "";
            this.OprAtr = "";
            this.Label10.Text = "";

            // Returns focus to Entry so typing continues without a click.
            UIManagement.FormManager.Frm_Set_Fcs(this.Entry);
        }

        private void Entry_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // Typed keys are mapped to the same key buttons the mouse uses, so both paths share
            // key_Click.
            int KeyAscii = eventArgs.KeyChar;
            switch (KeyAscii)
            {
                // Escape closes the form. Zeroing KeyAscii marks the key as handled below.
                case 27: //Exit
                    KeyAscii = 0;
                    Mnu_Exit_Click(this.Mnu_File, eventArgs);
                    break;
                case 45: //minus
                    // The operator character is not suppressed, so it still reaches Entry after
                    // this handler. The queued backspace arrives later and deletes it, after
                    // key_Click has already folded and cleared the entry.
                    SendKeys.Send("{BS}");
                    key_Click(this.key[13], eventArgs);
                    break;
                case 43: //plus
                    SendKeys.Send("{BS}");
                    key_Click(this.key[14], eventArgs);
                    break;
                case 47: //divide
                    SendKeys.Send("{BS}");
                    key_Click(this.key[11], eventArgs);
                    break;
                case 42: //multiply
                    SendKeys.Send("{BS}");
                    key_Click(this.key[12], eventArgs);
                    break;
                case 61: //Equals
                    SendKeys.Send("{BS}");
                    key_Click(this.key[10], eventArgs);
                    break;
                case 13: //Enter
                    KeyAscii = 0;
                    // Enter on an empty Entry returns the Total to the caller and closes.
                    // Otherwise it adds the entry to the total without changing the pending
                    // operator.
                    if (this.Entry.Text.Length == 0)
                    { //No entry add to Total
                        Check_Click(this.Check[1], eventArgs);
                    }
                    else
                    { //Clc Entry to Total
                        key_Click(this.key[15], eventArgs);
                    }
                    break;
            }

            // Only keys zeroed above are swallowed. All others, including operators, pass through
            // to the text box.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Calculator_Load(object eventSender, EventArgs eventArgs)
        {
            // The connection is used only to read the saved Places choice.
            using (RENBEREN.SQL.Connection cnDB = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string I_Rec = string.Empty;
                string WrkStr = string.Empty;
                string SrcLbl = string.Empty;
                string FllSch = string.Empty;
                FllSch = "mscfld";

                // The form-loading helper receives the table name "mscfld" and this form. Changes
                // is passed by reference.
                UIManagement.FormManager.Frm_Frm_Lod(ref Changes, FllSch, this, false);
                this.Check[1].Image = Properties.Resources.GridCheck;
                this.Check[2].Image = Properties.Resources.GridCheck;
                this.Check[3].Image = Properties.Resources.GridCheck;
                this.Grid1.FormatString = "    |>";
                // Column 0 is the narrow fixed header column. Column 1, which the designer sets as
                // the current column, is widened because every tape row is written there.
                this.Grid1.set_ColWidth(0, 30);
                this.Grid1.set_ColWidth(1, 230);
                SrcLbl = "CalcOption";
                // The lookup key is "CalcOption" padded to 150 characters and upper-cased.
                // Save_Defaults builds the identical key when writing, so both sides must change
                // together.
                SrcLbl = MBString.Str_Pad_Wrd(SrcLbl, 150, false).ToUpper();
                I_Rec = DataAccess.MiddleMan.GetField(cnDB, "MscTbl", "DtaLin", SrcLbl, "dtanme");
                if (I_Rec != "")
                {
                    // Checking a radio button raises Option1_CheckedChanged, which sets FmtNum.
                    // The stored value is used directly as the Option1 index.
                    this.Option1[(int)MBString.Str_Num_Val(I_Rec)].Checked = true;
                }
                else
                {
                    // With no saved choice, two decimal places is the default.
                    this.Option1[2].Checked = true;
                }
                // Starts with an empty tape and no operator. ClcPst is cleared so closing without
                // picking a value returns an empty string.
                GrdLin = 0;
                this.OprAtr = "";
                GlobalConstants.ClcPst = "";
                UIManagement.GridManager.Grd_Ren(this.Grid1, 1);
                // ClcTxt carries a starting value whose last character is an operator. Example:
                // "12.5*" puts 12.5 in Entry, Clc_Ttl makes it the total on tape row 1, and "*"
                // becomes the pending operator shown in Label10.
                if (GlobalConstants.ClcTxt.Length != 0)
                {
                    this.Entry.Text = GlobalConstants.ClcTxt.Substring(0, GlobalConstants.ClcTxt.Length - 1);
                    Clc_Ttl();
                    this.OprAtr = GlobalConstants.ClcTxt.Substring(GlobalConstants.ClcTxt.Length - Math.Min(GlobalConstants.ClcTxt.Length, 1));
                    GlobalConstants.ClcTxt = "";
                    this.Label10.Text = this.OprAtr;
                }
                // The designer texts stop at the angle, e.g. "6.0 (26.57". Each pitch item gets
                // the degree sign (character 176) and a closing parenthesis. Loop bounds 20, 12
                // and 16 match the filled slots; slot 0 of each array is unused.
                for (int I = 1; I <= 20; I++)
                {
                    this.Mnu_PitchLst[I].Text = this.Mnu_PitchLst[I].Text + Convert.ToChar(176).ToString() + ")";
                }
                for (int I = 1; I <= 12; I++)
                {
                    this.Mnu_PitchLst2[I].Text = this.Mnu_PitchLst2[I].Text + Convert.ToChar(176).ToString() + ")";
                }
                for (int I = 1; I <= 16; I++)
                {
                    this.Mnu_PitchLst3[I].Text = this.Mnu_PitchLst3[I].Text + Convert.ToChar(176).ToString() + ")";
                }
            }
        }

        private void Calculator_Closed(object eventSender, EventArgs eventArgs)
        {
            // Unregisters the form from FormManager, then saves the Places choice to the database.
            UIManagement.FormManager.Frm_Unl_Glb(this);
            Save_Defaults();
        }

        private void Insrt_Click(object eventSender, EventArgs eventArgs)
        {
            // Insert buttons share their index with the Check buttons. Insrt[2] (Memory) acts
            // exactly as Check[2], returning the Memory value and closing.
            Button[] ref_Check = this.Check;
            Button[] ref_Insrt = this.Insrt;
            Check_Click(ref_Check[System.Array.IndexOf(ref_Insrt, eventSender)], eventArgs);
        }

        private void key_Click(object eventSender, EventArgs eventArgs)
        {
            // Exceptions from any branch are caught and discarded by the empty catch. A key that
            // throws partway keeps whatever state changes it made before the throw.
            try
            {
                string Prtl = string.Empty;
                string ErrMsg = string.Empty;

                // Keys 0–9 sit at the array index equal to their digit, so the index is appended
                // as text. The caret moves to the end so the next digit follows it.
                if (Array.IndexOf(this.key, eventSender) < 10)
                { //0 to 9
                    this.Entry.Text = this.Entry.Text + Convert.ToString(Array.IndexOf(this.key, eventSender));
                    this.Entry.SelectionStart = this.Entry.Text.Length;
                }
                else if (Array.IndexOf(this.key, eventSender) == 10)
                { //Equals
                    // Folds the pending entry into the total first. The tape then gets an "=" row
                    // showing the total.
                    Clc_Ttl();
                    // An entry still present means a zero divisor was refused. The operator stays
                    // pending so the corrected entry is divided into the total.
                    if (this.Entry.Text.Length > 0)
                    {
                        UIManagement.FormManager.Frm_Set_Fcs(this.Entry);
                        return;
                    }
                    // Uses the formatted Total text, with a space in front, as the value of the
                    // "=" row.
                    Prtl = " " + this.Total.Text;
                    GrdLin++;
                    this.Grid1.Row = GrdLin;
                    if (this.Option1[5].Checked)
                    {
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + "=  " + MBString.Str_Num_Val(Prtl).ToString(FmtNum));
                    }
                    else
                    {
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, this.Grid1.get_TextMatrix(this.Grid1.Row, this.Grid1.Col) + "=  " + ReportManager.ReportUtilities.FUsing(Prtl, ref FmtNum));
                    }

                    // Clearing the operator means the next typed entry starts a new total.
                    // Example: 5 + 3 = writes rows "5", "+  3" and "=  8", and typing 4 then +
                    // makes 4 the total.
                    this.OprAtr = "";
                    if (GrdLin - this.Grid1.TopRow > 7)
                    {
                        this.Grid1.TopRow = GrdLin - 7;
                    }
                }
                else if (Array.IndexOf(this.key, eventSender) == 11)
                { //Divide
                    // Each operator key applies the previous operator to the current entry, then
                    // records itself as pending. This gives left-to-right evaluation: 2 + 3 * 4
                    // yields 20.
                    Clc_Ttl();
                    OprAtr = "/";
                }
                else if (Array.IndexOf(this.key, eventSender) == 12)
                { //Multiply
                    Clc_Ttl();
                    OprAtr = "*";
                }
                else if (Array.IndexOf(this.key, eventSender) == 13)
                { //Subtract
                    Clc_Ttl();
                    OprAtr = "-";
                }
                else if (Array.IndexOf(this.key, eventSender) == 14)
                { //Add
                    Clc_Ttl();
                    OprAtr = "+";
                }
                else if (Array.IndexOf(this.key, eventSender) == 15)
                { //Enter
                    // Enter adds the entry to the tape and keeps the operator pending, so repeated
                    // Enters keep applying it.
                    Clc_Ttl();
                }
                else if (Array.IndexOf(this.key, eventSender) == 16)
                { //M+
                    // M+ adds the displayed Total, not ClcTtl, to Memory. The trailing space is
                    // appended after formatting.
                    if (this.Option1[5].Checked)
                    {
                        this.Memory.Text = (MBString.Str_Num_Val(this.Memory.Text) + MBString.Str_Num_Val(this.Total.Text)).ToString(FmtNum) + " ";
                    }
                    else
                    {
                        this.Memory.Text = ReportManager.ReportUtilities.FUsing((MBString.Str_Num_Val(this.Memory.Text) + MBString.Str_Num_Val(this.Total.Text)).ToString(), ref FmtNum) + " ";
                    }
                }
                else if (Array.IndexOf(this.key, eventSender) == 17)
                { //M-
                    if (this.Option1[5].Checked)
                    {
                        this.Memory.Text = ((double)MBString.Str_Num_Val(this.Memory.Text) - (double)MBString.Str_Num_Val(this.Total.Text)).ToString(FmtNum) + " ";
                    }
                    else
                    {
                        this.Memory.Text = ReportManager.ReportUtilities.FUsing(((double)MBString.Str_Num_Val(this.Memory.Text) - (double)MBString.Str_Num_Val(this.Total.Text)).ToString(), ref FmtNum) + " ";
                    }
                }
                else if (Array.IndexOf(this.key, eventSender) == 18)
                { //Mrc
                    // Recall copies Memory into Entry without the leading blanks, ready to be
                    // folded in by the next key.
                    this.Entry.Text = this.Memory.Text.TrimStart();
                }
                else if (Array.IndexOf(this.key, eventSender) == 19)
                { //Pi
                    // Pi is inserted as the fixed text "3.1416", replacing anything already typed.
                    this.Entry.Text = "3.1416";
                }
                else if (Array.IndexOf(this.key, eventSender) == 20)
                { //Sq Root
                    // Square root acts on the displayed Total rather than on Entry, and logs its
                    // own "SqRoot =" row.
                    if (this.Option1[5].Checked)
                    {
                        this.Total.Text = Math.Sqrt((double)MBString.Str_Num_Val(this.Total.Text)).ToString(FmtNum) + " ";
                    }
                    else
                    {
                        this.Total.Text = ReportManager.ReportUtilities.FUsing(Math.Sqrt((double)MBString.Str_Num_Val(this.Total.Text)).ToString(), ref FmtNum) + " ";
                    }
                    GrdLin++;
                    this.Grid1.Row = GrdLin;
                    this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, "SqRoot = " + this.Total.Text.Trim());
                    // ClcTtl is reparsed from the formatted Total. Later steps continue from the
                    // rounded displayed value, not the full-precision root.
                    ClcTtl = (double)MBString.Str_Num_Val(this.Total.Text);
                }
                else if (Array.IndexOf(this.key, eventSender) == 21)
                { //Clr Total
                    // Clear Total also empties the tape. With GrdLin 0, the next entry starts a
                    // fresh total regardless of the pending operator.
                    this.Total.Text = "";
                    Prtl = "";
                    Clr_Grd();
                    GrdLin = 0;
                    this.Grid1.TopRow = 1;
                    ClcTtl = 0;
                }
                else if (Array.IndexOf(this.key, eventSender) == 22)
                { //Clr Memory
                    this.Memory.Text = "";
                }
                else if (Array.IndexOf(this.key, eventSender) == 23)
                { //Clr Entry
                    // Clear Entry also drops the pending operator and any conversion label, so the
                    // next entry replaces the total.
                    this.Entry.Text = "";
                    this.OprAtr = "";
                    this.CnvAtr = "";
                }
                else if (Array.IndexOf(this.key, eventSender) == 24)
                { //1/X
                    // 1/x is skipped when the Total is zero. Total, tape and ClcTtl then stay as
                    // they were.
                    if (Math.Abs((double)MBString.Str_Num_Val(this.Total.Text)) > 0d)
                    {
                        if (this.Option1[5].Checked)
                        {
                            this.Total.Text = (1 / ((double)MBString.Str_Num_Val(this.Total.Text))).ToString(FmtNum) + " ";
                        }
                        else
                        {
                            this.Total.Text = ReportManager.ReportUtilities.FUsing((1 / ((double)MBString.Str_Num_Val(this.Total.Text))).ToString(), ref FmtNum) + " ";
                        }
                        GrdLin++;
                        this.Grid1.Row = GrdLin;
                        this.Grid1.set_TextMatrix(this.Grid1.Row, this.Grid1.Col, "1/X = " + this.Total.Text.Trim());
                        ClcTtl = (double)MBString.Str_Num_Val(this.Total.Text);
                    }
                }
                else if (Array.IndexOf(this.key, eventSender) == 27)
                { //.
                    this.Entry.Text = this.Entry.Text + ".";
                }
                //If the textbox is missed no value will be displayed. Setting focus on every click event
                UIManagement.FormManager.Frm_Set_Fcs(this.Entry);

                // Label10 always shows the operator now pending, empty after Equals.
                this.Label10.Text = this.OprAtr;
            }
            catch
            {
            }
        }

        private void key_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // Escape pressed while a key button has focus closes the form, like Escape in Entry.
            int KeyAscii = eventArgs.KeyChar;
            if (KeyAscii == 27)
            { //Exit
                Mnu_Exit_Click(this.Mnu_File, eventArgs);
            }

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <exclude/>
        public void Mnu_Context_Click(object eventSender, EventArgs eventArgs)
        {
            // Opens the help topic from this form's HelpContextID, using the product edition
            // reported by GateKeeper.
            using (var hv = new HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                hv.ShowHelp(this.HelpContextID);
            }
        }

        /// <exclude/>
        public void Mnu_Exit_Click(object eventSender, EventArgs eventArgs)
        {
            // Closes the shared default instance, which is not necessarily this object. Closing
            // fires Calculator_Closed.
            DefInstance.Close();
        }

        /// <exclude/>
        public void Mnu_MtoUSA_Click(object eventSender, EventArgs eventArgs)
        {
            // Every conversion menu follows the same sequence: fold any typed entry, set a factor
            // in Entry with an operator, store the menu text as the row label, then run Equals.
            // Example: total 10 and Meters to Feet gives 10 × 3.28084 = 32.8084. On an empty tape,
            // the second fold resets the operator, so the factor itself becomes the total.
            Clc_Ttl();
            this.OprAtr = "*";
            // The item's position in Mnu_MtoUSA picks the factor. Slot 0 is unused, so items are
            // numbered from 1.
            int Index = Array.IndexOf(this.Mnu_MtoUSA, eventSender);
            switch (Index)
            {
                case 1:
                    //Sq CM to Square Inches.
                    this.Entry.Text = ".1550003";
                    break;
                case 2:
                    //Square Meter to Square Feet
                    this.Entry.Text = "10.76391";
                    break;
                case 3:
                    //Square Meters to Square Yards
                    this.Entry.Text = "1.195990";
                    break;
                case 4:
                    //Square Kilometers to Acres
                    this.Entry.Text = "247.10538";
                    break;
                case 5:
                    //Square Kilometers to Square Miles
                    this.Entry.Text = ".3861006";
                    break;
            }

            // The menu text becomes the row label. Cnvt_LCse adjusts the letter after '&', then
            // the Str_Stp_Chr call with "&" gives the stored label.
            this.CnvAtr = this.Mnu_MtoUSA[Array.IndexOf(this.Mnu_MtoUSA, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            // Simulates Equals. Clc_Ttl multiplies the total by the factor and writes the labelled
            // row, then the "=" row follows.
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_MtoUSC_Click(object eventSender, EventArgs eventArgs)
        {
            // Same sequence as the area handler. The factors here convert cubic metric units to
            // U.S. units by multiplication.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_MtoUSC, eventSender);
            switch (Index)
            {
                case 1:
                    //Cubic Centimeter to Cubic Inches
                    this.Entry.Text = ".06102374";
                    break;
                case 2:
                    //Cubic Meter to Cubic Feet
                    this.Entry.Text = "35.31467";
                    break;
                case 3:
                    //Cubic Meter to Cubic Yards
                    this.Entry.Text = "1.307951";
                    break;
            }

            // Label taken from the clicked item, so the tape row names the conversion applied.
            this.CnvAtr = this.Mnu_MtoUSC[Array.IndexOf(this.Mnu_MtoUSC, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_MtoUSF_Click(object eventSender, EventArgs eventArgs)
        {
            // Metric-to-U.S. fluid conversions. All three multiply the total by the factor placed
            // in Entry.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_MtoUSF, eventSender);
            switch (Index)
            {
                case 1:
                    // ml to Fluid ounce
                    this.Entry.Text = ".0338";
                    break;
                case 2:
                    // Liter to Quart
                    this.Entry.Text = "1.0567";
                    break;
                case 3:
                    // Liter to Gallon
                    this.Entry.Text = ".264";
                    break;
            }

            this.CnvAtr = this.Mnu_MtoUSF[Array.IndexOf(this.Mnu_MtoUSF, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_MtoUSL_Click(object eventSender, EventArgs eventArgs)
        {
            // Metric-to-U.S. length conversions use the same fold, factor, label and Equals
            // sequence as the other menus.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_MtoUSL, eventSender);
            switch (Index)
            {
                case 1:
                    //Cm to Inches
                    this.Entry.Text = ".3937";
                    break;
                case 2:
                    //Meters to Feet
                    this.Entry.Text = "3.28084";
                    break;
                case 3:
                    //Meters to Yards
                    this.Entry.Text = "1.093613";
                    break;
                case 4:
                    //Kilometers to Miles
                    this.Entry.Text = ".62137";
                    break;
            }

            this.CnvAtr = this.Mnu_MtoUSL[Array.IndexOf(this.Mnu_MtoUSL, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_MtoUSW_Click(object eventSender, EventArgs eventArgs)
        {
            // Metric-to-U.S. weight conversions. Each item multiplies the current total by its
            // factor.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_MtoUSW, eventSender);
            switch (Index)
            {
                case 1:
                    //Grams to Ounces
                    this.Entry.Text = ".03527";
                    break;
                case 2:
                    //Kilograms to Pounds
                    this.Entry.Text = "2.2046";
                    break;
                case 3:
                    //Metric Tonnes to Short Tons
                    this.Entry.Text = "1.1023";
                    break;
            }

            this.CnvAtr = this.Mnu_MtoUSW[Array.IndexOf(this.Mnu_MtoUSW, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_PitchLst_Click(object eventSender, EventArgs eventArgs)
        {
            // The pitch menus multiply the total by the factor for the chosen pitch. The tape
            // label is built from the item text rather than copied from it.
            string Nmb = string.Empty;
            string WrkVlu = string.Empty;

            Clc_Ttl();
            this.OprAtr = "*";
            // Items are numbered 1 to 20 in Mnu_PitchLst, matching the cases below in order.
            int Index = Array.IndexOf(this.Mnu_PitchLst, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "1.00086768";
                    break;
                case 2:
                    this.Entry.Text = "1.00346621";
                    break;
                case 3:
                    this.Entry.Text = "1.00778222";
                    break;
                case 4:
                    this.Entry.Text = "1.01379376";
                    break;
                case 5:
                    this.Entry.Text = "1.02147089";
                    break;
                case 6:
                    this.Entry.Text = "1.03077641";
                    break;
                case 7:
                    this.Entry.Text = "1.04166667";
                    break;
                case 8:
                    this.Entry.Text = "1.05409255";
                    break;
                case 9:
                    this.Entry.Text = "1.06800047";
                    break;
                case 10:
                    this.Entry.Text = "1.08333333";
                    break;
                case 11:
                    this.Entry.Text = "1.10003157";
                    break;
                case 12:
                    this.Entry.Text = "1.11803399";
                    break;
                case 13:
                    this.Entry.Text = "1.13727867";
                    break;
                case 14:
                    this.Entry.Text = "1.15770367";
                    break;
                case 15:
                    this.Entry.Text = "1.17924764";
                    break;
                case 16:
                    this.Entry.Text = "1.20185043";
                    break;
                case 17:
                    this.Entry.Text = "1.22545343";
                    break;
                case 18:
                    this.Entry.Text = "1.25000000";
                    break;
                case 19:
                    this.Entry.Text = "1.27543566";
                    break;
                case 20:
                    this.Entry.Text = "1.30170828";
                    break;
            }

            // Item text such as "6.0 (26.57°)" is split with Str_Nxt_Str, asking for piece 1 with
            // a space delimiter. The result fills the "Pitch Factor (...)" label.
            WrkVlu = this.Mnu_PitchLst[Array.IndexOf(this.Mnu_PitchLst, eventSender)].Text;
            Nmb = MBString.Str_Nxt_Str(1, ref WrkVlu, " ");
            this.CnvAtr = "Pitch Factor (" + Nmb + ")";
            // Equals applies the factor and writes the labelled row plus the "=" row.
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_PitchLst2_Click(object eventSender, EventArgs eventArgs)
        {
            string Nmb = string.Empty;
            string WrkVlu = string.Empty;

            // Second pitch range, items 1 to 12. Otherwise identical to Mnu_PitchLst_Click.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_PitchLst2, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "1.32876823";
                    break;
                case 2:
                    this.Entry.Text = "1.35656838";
                    break;
                case 3:
                    this.Entry.Text = "1.38506418";
                    break;
                case 4:
                    this.Entry.Text = "1.41421356";
                    break;
                case 5:
                    this.Entry.Text = "1.47431717";
                    break;
                case 6:
                    this.Entry.Text = "1.53659074";
                    break;
                case 7:
                    this.Entry.Text = "1.60078106";
                    break;
                case 8:
                    this.Entry.Text = "1.66666667";
                    break;
                case 9:
                    this.Entry.Text = "1.73405434";
                    break;
                case 10:
                    this.Entry.Text = "1.80277564";
                    break;
                case 11:
                    this.Entry.Text = "1.87268375";
                    break;
                case 12:
                    this.Entry.Text = "1.94365063";
                    break;
            }

            // Label derived from the clicked item's text in the same way as the first pitch menu.
            WrkVlu = this.Mnu_PitchLst2[Array.IndexOf(this.Mnu_PitchLst2, eventSender)].Text;
            Nmb = MBString.Str_Nxt_Str(1, ref WrkVlu, " ");
            this.CnvAtr = "Pitch Factor (" + Nmb + ")";
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_PitchLst3_Click(object eventSender, EventArgs eventArgs)
        {
            string Nmb = string.Empty;
            string WrkVlu = string.Empty;

            // Third pitch range, items 1 to 16, using the same sequence.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_PitchLst3, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "2.01556444";
                    break;
                case 2:
                    this.Entry.Text = "2.08832735";
                    break;
                case 3:
                    this.Entry.Text = "2.16185363";
                    break;
                case 4:
                    this.Entry.Text = "2.23606798";
                    break;
                case 5:
                    this.Entry.Text = "2.31090410";
                    break;
                case 6:
                    this.Entry.Text = "2.38630351";
                    break;
                case 7:
                    this.Entry.Text = "2.46221455";
                    break;
                case 8:
                    this.Entry.Text = "2.53859104";
                    break;
                case 9:
                    this.Entry.Text = "2.61539247";
                    break;
                case 10:
                    this.Entry.Text = "2.69258240";
                    break;
                case 11:
                    this.Entry.Text = "2.77012836";
                    break;
                case 12:
                    this.Entry.Text = "2.84800125";
                    break;
                case 13:
                    this.Entry.Text = "2.92617498";
                    break;
                case 14:
                    this.Entry.Text = "3.00462606";
                    break;
                case 15:
                    this.Entry.Text = "3.08333333";
                    break;
                case 16:
                    this.Entry.Text = "3.16227766";
                    break;
            }

            // Builds the "Pitch Factor (...)" label from this menu's item text.
            WrkVlu = this.Mnu_PitchLst3[Array.IndexOf(this.Mnu_PitchLst3, eventSender)].Text;
            Nmb = MBString.Str_Nxt_Str(1, ref WrkVlu, " ");
            this.CnvAtr = "Pitch Factor (" + Nmb + ")";
            key_Click(this.key[10], eventArgs);
        }

        private void Save_Defaults()
        {
            string SrcDta = string.Empty;
            var I_Rec = new int[3];
            var CdeDta = new string[3];

            // Builds the same padded, upper-cased "CalcOption" key that Calculator_Load reads. The
            // arrays use slots 1 and 2 only.
            SrcDta = "CalcOption";
            SrcDta = MBString.Str_Pad_Wrd(SrcDta, 150, false);
            CdeDta[1] = SrcDta.ToUpper();
            CdeDta[2] = string.Empty;

            try
            {
                // Records the index of the checked Places radio button as text. If none is
                // checked, an empty string is stored.
                for (int I = 0; I <= 5; I++)
                {
                    if (this.Option1[I].Checked)
                    {
                        CdeDta[2] = I.ToString();
                    }
                }
            }
            catch
            {
            }

            using (var cnDB = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    // The write runs inside a transaction committed right after the update. SQL
                    // failures are shown to the user, and the close goes ahead.
                    using (var WrkTrns = cnDB.BeginTransaction())
                    {
                        // Writes the option index into the dtalin field of the MscTbl row whose
                        // dtanme matches the key.
                        DataAccess.MiddleMan.IsUpdatedRecord(WrkTrns, "MscTbl", "dtalin", CdeDta[2], CdeDta[1], "dtanme");
                        WrkTrns.Commit();
                    }
                }
                catch (RENBEREN.SQL.Exceptions.SQLException connectionException)
                {
                    MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(connectionException.Message);
                }
            }
        }

        /// <exclude/>
        public void Mnu_StdA_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S. area conversions set the operator per item: "/" converts to the larger unit,
            // "*" to the smaller. Example: 288 square inches, item 1, gives 288 / 144 = 2 square
            // feet.
            Clc_Ttl();
            int Index = Array.IndexOf(this.Mnu_StdA, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "144";
                    this.OprAtr = "/";
                    break;
                case 2:
                    this.Entry.Text = "144";
                    this.OprAtr = "*";
                    break;
                case 3:
                    this.Entry.Text = "9";
                    this.OprAtr = "/";
                    break;
                case 4:
                    this.Entry.Text = "9";
                    this.OprAtr = "*";
                    break;
                case 5:
                    this.Entry.Text = "1296";
                    this.OprAtr = "*";
                    break;
                case 6:
                    this.Entry.Text = "1296";
                    this.OprAtr = "/";
                    break;
                case 7:
                    this.Entry.Text = "43560";
                    this.OprAtr = "*";
                    break;
                case 8:
                    this.Entry.Text = "43560";
                    this.OprAtr = "/";
                    break;
                case 9:
                    this.Entry.Text = "27878400";
                    this.OprAtr = "*";
                    break;
                case 10:
                    this.Entry.Text = "27878400";
                    this.OprAtr = "/";
                    break;
                case 11:
                    // Item 11 divides square feet by 100.
                    this.Entry.Text = "100";
                    this.OprAtr = "/";
                    break;
            }

            // Label from the clicked item, then the simulated Equals applies the division or
            // multiplication chosen above.
            this.CnvAtr = this.Mnu_StdA[Array.IndexOf(this.Mnu_StdA, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        private void Clr_Grd()
        {
            int I = 0;
            I = 1;
            // Clears every non-empty cell from row 1 and column 1 onward. Row 0 and column 0, the
            // fixed header row and column, keep their contents.
            for (; I <= this.Grid1.Rows - 1; I++)
            {
                for (int J = 1; J <= this.Grid1.Cols - 1; J++)
                {
                    if (this.Grid1.get_TextMatrix(I, J).Length > 0)
                    {
                        this.Grid1.set_TextMatrix(I, J, string.Empty);
                    }
                }
            }
            // Leaves the current row at the first tape line.
            this.Grid1.Row = 1;
        }

        /// <exclude/>
        public void Mnu_StdC_Click(object eventSender, EventArgs eventArgs)
        {
            // Cubic conversions pair each factor with "/" or "*" by direction. Example: 54 cubic
            // feet, item 3, gives 54 / 27 = 2 cubic yards.
            Clc_Ttl();
            int Index = Array.IndexOf(this.Mnu_StdC, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "1728";
                    this.OprAtr = "/";
                    break;
                case 2:
                    this.Entry.Text = "1728";
                    this.OprAtr = "*";
                    break;
                case 3:
                    this.Entry.Text = "27";
                    this.OprAtr = "/";
                    break;
                case 4:
                    this.Entry.Text = "27";
                    this.OprAtr = "*";
                    break;
            }

            this.CnvAtr = this.Mnu_StdC[Array.IndexOf(this.Mnu_StdC, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_StdF_Click(object eventSender, EventArgs eventArgs)
        {
            // All fluid items multiply. Items 2 and 3 share the factor 2, and each step converts
            // to the next smaller unit.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_StdF, eventSender);
            switch (Index)
            {
                case 1:
                    // 8 ounces per cup
                    this.Entry.Text = "8";
                    break;

                case 2:
                case 3:
                    // 2 cups per pint and 2 pints per quart
                    this.Entry.Text = "2";
                    break;

                case 4:
                    // 4 quarts per gallon
                    this.Entry.Text = "4";
                    break;
            }

            this.CnvAtr = this.Mnu_StdF[Array.IndexOf(this.Mnu_StdF, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_StdL_Click(object eventSender, EventArgs eventArgs)
        {
            // Length items come in pairs with one factor: the odd item multiplies into feet or
            // inches, the even item divides back. Example: 24 inches, item 2, gives 24 / 12 = 2
            // feet.
            Clc_Ttl();
            int Index = Array.IndexOf(this.Mnu_StdL, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "12";
                    this.OprAtr = "*";
                    break;
                case 2:
                    this.Entry.Text = "12";
                    this.OprAtr = "/";
                    break;
                case 3:
                    this.Entry.Text = "3";
                    this.OprAtr = "*";
                    break;
                case 4:
                    this.Entry.Text = "3";
                    this.OprAtr = "/";
                    break;
                case 5:
                    this.Entry.Text = "16.5";
                    this.OprAtr = "*";
                    break;
                case 6:
                    this.Entry.Text = "16.5";
                    this.OprAtr = "/";
                    break;
                case 7:
                    this.Entry.Text = "660";
                    this.OprAtr = "*";
                    break;
                case 8:
                    this.Entry.Text = "660";
                    this.OprAtr = "/";
                    break;
                case 9:
                    this.Entry.Text = "5280";
                    this.OprAtr = "*";
                    break;
                case 10:
                    this.Entry.Text = "5280";
                    this.OprAtr = "/";
                    break;
            }

            this.CnvAtr = this.Mnu_StdL[Array.IndexOf(this.Mnu_StdL, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_StdW_Click(object eventSender, EventArgs eventArgs)
        {
            // Weight items always multiply, converting the larger unit into the smaller one.
            Clc_Ttl();
            int Index = Array.IndexOf(this.Mnu_StdW, eventSender);
            switch (Index)
            {
                case 1:
                    this.Entry.Text = "16";
                    this.OprAtr = "*";
                    break;
                case 2:
                    this.Entry.Text = "2000";
                    this.OprAtr = "*";
                    break;
                case 3:
                    this.Entry.Text = "2240";
                    this.OprAtr = "*";
                    break;
            }

            this.CnvAtr = this.Mnu_StdW[Array.IndexOf(this.Mnu_StdW, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_UStoMA_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S.-to-metric area factors. Each item multiplies the total by the value placed in
            // Entry.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_UStoMA, eventSender);
            switch (Index)
            {
                case 1:
                    //Square Inches to Square CM
                    this.Entry.Text = "6.4516";
                    break;
                case 2:
                    //Square Feet to Square CM
                    this.Entry.Text = "929.0304";
                    break;
                case 3:
                    //Square Feet to Square Meters
                    this.Entry.Text = ".09290304";
                    break;
                case 4:
                    //Square Yards to Square Meters
                    this.Entry.Text = ".83612736";
                    break;
                case 5:
                    //Acres to Square Meters
                    this.Entry.Text = "4046.8564";
                    break;
                case 6:
                    //Square Miles to Square Kilometer
                    this.Entry.Text = "2.58998811";
                    break;
            }

            this.CnvAtr = this.Mnu_UStoMA[Array.IndexOf(this.Mnu_UStoMA, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_UStoMC_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S.-to-metric cubic factors, applied by multiplication through the simulated
            // Equals.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_UStoMC, eventSender);
            switch (Index)
            {
                case 1:
                    //Cubic Inches to Cubic CM
                    this.Entry.Text = "16.387064";
                    break;
                case 2:
                    //Cubic Feet to Cubic CM
                    this.Entry.Text = "28316.846592";
                    break;
                case 3:
                    //Cubic Feet to Cu Meters
                    this.Entry.Text = ".028316847";
                    break;
                case 4:
                    //Cubic Yards to Cu Meters
                    this.Entry.Text = ".764554858";
                    break;
            }

            this.CnvAtr = this.Mnu_UStoMC[Array.IndexOf(this.Mnu_UStoMC, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_UStoMF_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S.-to-metric fluid factors. Items 3 and 4 convert pints to milliliters and to
            // liters respectively.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_UStoMF, eventSender);
            switch (Index)
            {
                case 1:
                    // Fluid ounces to ml
                    this.Entry.Text = "29.573528";
                    break;
                case 2:
                    // Cups to ml
                    this.Entry.Text = "236.588";
                    break;
                case 3:
                    // Pints to ml
                    this.Entry.Text = "473.176";
                    break;
                case 4:
                    // Pints to Liters
                    this.Entry.Text = ".473176";
                    break;
                case 5:
                    // Quarts to Liters
                    this.Entry.Text = ".9463529";
                    break;
                case 6:
                    // Gallons to Liter
                    this.Entry.Text = "3.78541";
                    break;
            }

            this.CnvAtr = this.Mnu_UStoMF[Array.IndexOf(this.Mnu_UStoMF, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_UStoML_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S.-to-metric length factors. Example: 12 inches with item 1 gives 12 × 2.54 =
            // 30.48 cm.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_UStoML, eventSender);
            switch (Index)
            {
                case 1:
                    // inches
                    this.Entry.Text = "2.54";
                    break;
                case 2:
                    // feet
                    this.Entry.Text = ".3048";
                    break;
                case 3:
                    // yards
                    this.Entry.Text = ".9144";
                    break;
                case 4:
                    //miles
                    this.Entry.Text = "1.609344";
                    break;
            }

            this.CnvAtr = this.Mnu_UStoML[Array.IndexOf(this.Mnu_UStoML, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        /// <exclude/>
        public void Mnu_UStoMW_Click(object eventSender, EventArgs eventArgs)
        {
            // U.S.-to-metric weight factors, each applied as a multiplication of the current
            // total.
            Clc_Ttl();
            this.OprAtr = "*";
            int Index = Array.IndexOf(this.Mnu_UStoMW, eventSender);
            switch (Index)
            {
                case 1:
                    //Ounces to Grams
                    this.Entry.Text = "28.3495";
                    break;
                case 2:
                    //Pounds to Kg
                    this.Entry.Text = ".45359";
                    break;
                case 3:
                    //Short Tons
                    this.Entry.Text = ".907";
                    break;
            }

            this.CnvAtr = this.Mnu_UStoMW[Array.IndexOf(this.Mnu_UStoMW, eventSender)].Text;
            Cnvt_LCse();
            this.CnvAtr = MBString.Str_Stp_Chr(this.CnvAtr, "&");
            key_Click(this.key[10], eventArgs);
        }

        private void Option1_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            // Skipped while InitializeComponent runs. Afterwards it reacts only to the button
            // being checked, not to the one being cleared.
            if (!this.isInitializingComponent)
            {
                if (((RadioButton)eventSender).Checked)
                {
                    if (Array.IndexOf(this.Option1, eventSender) == 5)
                    {
                        // The ten-places option (index 5) gets ten optional digits after the
                        // point.
                        FmtNum = "#############.##########";
                    }
                    else
                    {
                        // Indexes 0–4 get that many '#' digits after the point. Example: index 2
                        // gives "#############.##", so 3.14159 shows as 3.14. Index 0 gives no
                        // decimals.
                        FmtNum = "#############." + new string((char)35, Array.IndexOf(this.Option1, eventSender));
                    }
                }
            }
        }

        /// <exclude/>
        public static Calculator DefInstance
        {
            get
            {
                // The default instance is created on first use and re-created after it has been
                // disposed. The flag tells the constructor to register the new object itself.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Calculator();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Allows the shared instance to be replaced or cleared from outside.
                m_vb6FormDefInstance = value;
            }
        }

        private static Calculator m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        #endregion Visual Basic 6 Replacement Methods

        #region Default Instance
        public Calculator()
        {
            // Registration happens only when no default instance exists. Otherwise a newly
            // constructed form stays independent.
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
                        // A form created directly also becomes the default when this class
                        // declares the assembly's entry point. The catch covers an assembly with
                        // no entry point, where EntryPoint is null.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Suppresses Option1_CheckedChanged while the designer code builds and checks
            // controls.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // The control arrays are filled only after InitializeComponent has created the
            // controls. Every handler finds its sender's index through Array.IndexOf on these
            // arrays.
            InitializeMnu_PitchLst2();
            InitializeMnu_PitchLst3();
            InitializeMnu_StdF();
            InitializeMnu_StdL();
            InitializeCheck();
            InitializeMnu_PitchLst();
            InitializeMnu_MtoUSW();
            InitializeMnu_UStoMW();
            InitializeMnu_StdA();
            Initializekey();
            InitializeMnu_StdW();
            InitializeMnu_MtoUSA();
            InitializeMnu_UStoMtr();
            InitializeMnu_UStoMF();
            InitializeOption1();
            InitializeMnu_MtoUSL();
            InitializeMnu_MtoUSC();
            InitializeMnu_UStoMC();
            InitializeInsrt();
            InitializeMnu_StdC();
            InitializeMnu_MtoUSF();
            InitializeMnu_Conversions();
            InitializeMnu_UStoML();
            InitializeMnu_UStoMA();
        }
        #endregion Default Instance
    }
}
#pragma warning restore 1591
