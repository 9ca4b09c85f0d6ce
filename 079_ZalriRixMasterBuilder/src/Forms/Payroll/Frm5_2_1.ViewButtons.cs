/*
 * Handles the employee form's view buttons and the focus, key and change events of its check
 * boxes, combo boxes and direct deposit box, plus form activation. Each view button writes the
 * dialog settings into GlobalConstants (DlgTxt, DlgTtl and the rest) and then calls Frm_Shw_Frm to
 * open "GridForm", so those globals must be filled before that call. The licence, training, raise
 * and hire buttons first go through Frm_Rec_Vld, which can run the form's save through
 * Mnu_Save_Click and reads the result from SavSuc. Click handlers share the form's Changes flag,
 * setting it to -1 on edits, and the mouse handlers share LstFcs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NorveTor.ApplicationTelemetry;
using NorveTor.ORM;
using NorveTor.PayrollTax.BratalinWrapper;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.InternalBatch;
using ZalriRix.MasterBuilder.Forms.RefreshCommunications;
using ZalriRix.MasterBuilder.HelpersOrManagers;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.SageTimeClockCodeport;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement.SessionManager;
using ZalriRix.MasterBuilder.Uni;
using ZalriRix.MasterBuilder.UserManagement.UserProfile;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SharedBetweenClientAndServer;
using ZalriRix.SharedBetweenClientAndServer.Objects;
using ZalriRix.SharedWithWebApi;
using ZalriRix.SharedBetweenClientAndServer.Enums;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_1 : VbxForm
    {
        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            // Only a Control whose Tag is set is checked; the Tag string is the key given to
            // FormActionRestrictedSecurity, and a true result ends the click before any work is
            // done.
            if (eventSender is Control && ((Control)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString())) { return; }
            }

            // Cst first receives the tab-separated field string read from the employee row and is
            // used up piece by piece; later cases reuse it for the employee number text.
            String Cst = "";
            String Nme = "";
            // Q1gt to Q4gt hold the quarterly gross amounts, the Qt?fic and Qt?med values the two
            // other wage rows, and Yttot, Ytfic and Ytmed the sums of each row's four quarters.
            decimal Q4gt = 0;
            decimal Q3gt = 0;
            decimal Q2gt = 0;
            decimal Q1gt = 0;
            decimal Yttot = 0;
            decimal Ytfic = 0;
            decimal Ytmed = 0;
            decimal Qt4med = 0;
            decimal Qt3med = 0;
            decimal Qt2med = 0;
            decimal Qt1med = 0;
            decimal Qt4fic = 0;
            decimal Qt3fic = 0;
            decimal Qt2fic = 0;
            decimal Qt1fic = 0;
            string Cap = "";
            string MedName = "";
            string FICName = "";
            // The box at index 31 gets a leading space only when it has text, so Nme2 joins
            // indexes 26, 31 and 1 with single spaces; for example "A", "" and "B" give "A B"
            // rather than "A  B".
            string Nme1 = Text1[31].Text;
            if (Nme1.Length > 0)
            {
                Nme1 = " " + Nme1;
            }
            string Nme2 = Text1[26].Text + Nme1 + " " + Text1[1].Text;
            // The clicked button's position in the Btn_View array picks the action; a position
            // with no case does nothing here.
            switch (Array.IndexOf(Btn_View, eventSender))
            {
                // Earnings
                case 2:
                    // The employee number box must pass Frm_Vld_Rcd before any database read; on
                    // failure the handler returns and skips the Enabled toggle at the end.
                    if (FormManager.Frm_Vld_Rcd(Text1[0]) == false) { return; }
                    using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // This case supplies ready-made rows through DlgDta rather than a query,
                        // so DlgTxt is cleared; DlgFmt gives the pipe-separated column headings.
                        GlobalConstants.DlgTxt = "";
                        GlobalConstants.DlgTtl = "5-2-1 Earnings for " + Nme2;
                        GlobalConstants.DlgFmt = "Row    |<Earning Type   |>Quarter 1    |>Quarter 2    |>Quarter 3   |>Quarter 4   |>Ytd Total    ";
                        // Row labels depend on the product edition; any edition other than these
                        // two leaves Cap, FICName and MedName as empty strings.
                        if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                        {
                            Cap = "Unadjusted Gross Wages";
                            FICName = "Social Security Wages";
                            MedName = "Medicare Wages";
                        }

                        else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            Cap = "Unadjusted Gross Wages";
                            FICName = "Canada Pension Plan Wages";
                            MedName = "Employment Insurance Wages";
                        }

                        // GetField returns the twelve listed columns of the Employ row whose
                        // recnum matches the number box, as one tab-separated string; the reads
                        // below must follow the same column order.
                        Cst = MiddleMan.GetField(Db, "Employ", "qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med", Text1[0].Text, "recnum");
                        // Each Str_Nxt_Str call takes the next tab-delimited piece from Cst, which
                        // it receives by ref so the following call moves on, and Str_Num_Val turns
                        // that piece into a decimal.
                        Q1gt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Q2gt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Q3gt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Q4gt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        // The year total is the sum of the four quarters; for example 1000 + 1200
                        // + 0 + 800 gives 3000.
                        Yttot = Q1gt + Q2gt + Q3gt + Q4gt;
                        Qt1fic = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt2fic = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt3fic = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt4fic = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Ytfic = Qt1fic + Qt2fic + Qt3fic + Qt4fic;
                        Qt1med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt2med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt3med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Qt4med = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Cst, "\t"));
                        Ytmed = Qt1med + Qt2med + Qt3med + Qt4med;
                        // Three rows are built, gross wages, then the FIC row, then the Med row;
                        // tabs separate the cells and "\r" ends each row.
                        Nme = Cap + "\t" + MBString.Str_Fmt_Cur(Q1gt) + "\t" + MBString.Str_Fmt_Cur(Q2gt) + "\t" + MBString.Str_Fmt_Cur(Q3gt) + "\t" + MBString.Str_Fmt_Cur(Q4gt) + "\t" + MBString.Str_Fmt_Cur(Yttot) + "\r";
                        Nme = Nme + FICName + "\t" + MBString.Str_Fmt_Cur(Qt1fic) + "\t" + MBString.Str_Fmt_Cur(Qt2fic) + "\t" + MBString.Str_Fmt_Cur(Qt3fic) + "\t" + MBString.Str_Fmt_Cur(Qt4fic) + "\t" + MBString.Str_Fmt_Cur(Ytfic) + "\r";
                        Nme = Nme + MedName + "\t" + MBString.Str_Fmt_Cur(Qt1med) + "\t" + MBString.Str_Fmt_Cur(Qt2med) + "\t" + MBString.Str_Fmt_Cur(Qt3med) + "\t" + MBString.Str_Fmt_Cur(Qt4med) + "\t" + MBString.Str_Fmt_Cur(Ytmed) + "\r";
                        GlobalConstants.DlgDta = Nme;
                        // DlgEdt is 0 here and in the paychecks case, while the licence, training,
                        // raise and hire cases set it to -1 and also pass DlgParentFields.
                        GlobalConstants.DlgEdt = 0;
                        // Frm_Shw_Frm gets no data of its own besides the form name, so every
                        // dialog global has to be set before this call.
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                // Paychecks Button
                case 3:
                    if (FormManager.Frm_Vld_Rcd(Text1[0]) == false) { return; }
                    using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Selects the employee's pay records with status below 4; the employee
                        // number goes through Str_Num_Val, so only its numeric value is placed
                        // into the SQL text.
                        GlobalConstants.DlgTxt = "Select payrec.recnum,payrec.status,payrec.chknum,payrec.chkdte,payrec.ttlhrs,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,payrec.ddpbch From payrec Where empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And status < 4 Order by payrec.recnum Group By payrec.empnum";
                        GlobalConstants.DlgTtl = "Payroll for " + Nme2;
                        GlobalConstants.DlgEdt = 0;
                        // Only this case sets QGrdDrill and AllowGridSortOnGroupedGrid; the other
                        // cases leave them unchanged.
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                // Licenses Button
                case 4:
                    // Cases 4 to 7 use Frm_Rec_Vld instead of Frm_Vld_Rcd; a 0 result breaks out
                    // without opening the grid but still reaches the Enabled toggle below.
                    Cst = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Cst, "employ", "licenses", "employee") == 0) { break; }
                    GlobalConstants.DlgTxt = "Select emplic.typnum,emplic.licnum,emplic.expdte,emplic.ntetxt from emplic where empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by emplic.typnum";
                    GlobalConstants.DlgTtl = "Employee Licenses for " + Nme2;
                    GlobalConstants.DlgEdt = -1;
                    GlobalConstants.DlgSav = 0;
                    // DlgParentFields pairs the child table's employee column with the employee
                    // number, separated by a tab.
                    GlobalConstants.DlgParentFields = "emplic.empnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    break;
                // Training Button
                case 5:
                    Cst = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Cst, "employ", "training", "employee") == 0) { break; }
                    GlobalConstants.DlgTxt = "Select emptrn.typnum,emptrn.lstdte,emptrn.trcycl,emptrn.nxtdte,emptrn.ntetxt from emptrn where empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by emptrn.typnum";
                    GlobalConstants.DlgTtl = "Employee Training for " + Nme2;
                    GlobalConstants.DlgEdt = -1;
                    GlobalConstants.DlgSav = 0;
                    GlobalConstants.DlgParentFields = "emptrn.empnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    break;
                // Raise History Button
                case 6:
                    // Raise history needs its own permission; without it a message is shown and
                    // the case breaks before any record check.
                    if (HasSecurityForPayRateHistory() == false)
                    {
                        MBMessageBox.mbMsgBox("Access rights have not been granted to this option.");
                        break;
                    }

                    Cst = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Cst, "employ", "raise history", "employee") == 0) { break; }
                    GlobalConstants.DlgTxt = "Select emppay.chgdte,emppay.rtetyp,emppay.orgamt,emppay.chgamt,emppay.pctchg,emppay.newamt,emppay.ntetxt from emppay where empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by emppay.chgdte";
                    GlobalConstants.DlgTtl = "Employee Raise History for " + Nme2;
                    GlobalConstants.DlgEdt = -1;
                    GlobalConstants.DlgSav = 0;
                    GlobalConstants.DlgParentFields = "emppay.empnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    break;
                // Previous Hire History Button
                case 7:
                    // Hire history is gated the same way by HasSecurityForHireHistory.
                    if (HasSecurityForHireHistory() == false)
                    {
                        MBMessageBox.mbMsgBox("Access rights have not been granted to this option.");
                        break;
                    }

                    Cst = Text1[0].Text;
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Cst, "employ", "hire history", "employee") == 0) { break; }
                    GlobalConstants.DlgTxt = "Select emphre.chgdte,emphre.prvsts,emphre.status,emphre.dtehre,emphre.dteina,emphre.ntetxt from emphre where empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by emphre.chgdte";
                    GlobalConstants.DlgTtl = "Employee Hire History for " + Nme2;
                    GlobalConstants.DlgEdt = -1;
                    GlobalConstants.DlgSav = 0;
                    GlobalConstants.DlgParentFields = "emphre.empnum\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    break;
                case 8: // State Sick Leave Button
                    // Sick hours need only a non-empty employee number; when it is empty, focus
                    // goes back to the number box and the handler returns without the Enabled
                    // toggle.
                    if (Text1[0].Text.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Employee# needs to be entered.");
                        FormManager.Frm_Set_Fcs(Text1[0]);
                        return;
                    }

                    ShowStateSickHours();
                    break;
            }

            // Only cases that end in break get here; every early return skips these two lines.
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        /// <summary>
        /// Returns -1 when the child data may be opened and 0 otherwise. A number that is not above
        /// 0 shows a message and returns 0; for example "0" or "abc" both stop here. A record
        /// counts as unsaved when the number box is read-only or no row with that recnum exists in
        /// TblNme; the user is then asked to save, and -1 comes back only if that save sets SavSuc
        /// nonzero. An editable box whose row exists returns -1 at once.
        /// </summary>
        public int Frm_Rec_Vld(ref int SavBtn, ref int SavSuc, string recnum, string TblNme, string Dscrpt, string RecNme)
        {

            int functionReturnValue = 0;
            if (MBString.Str_Num_Val(recnum) > 0)
            {
                // RecLck starts as the read-only state of the number box, so the existence query
                // runs only when the box is editable.
                bool RecLck = Text1[0].ReadOnly;
                if ((RecLck == false))
                {
                    using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (MiddleMan.RecordExists(Db, TblNme, recnum, "recnum") == false)
                        {
                            RecLck = true;
                        }
                    }

                }
                if (RecLck == true)
                {
                    if (MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", the " + RecNme + " record needs to be saved." + "\n\n" + "Do you want to save this " + RecNme + " now?", 36, "") == MsgBoxResult.Yes)
                    {
                        // SavBtn is -1 only while Mnu_Save_Click runs and goes back to 0 after it;
                        // SavSuc is cleared first so that only a nonzero value set during the save
                        // counts as success.
                        SavBtn = -1;
                        SavSuc = 0;
                        Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                        SavBtn = 0;
                        if (SavSuc != 0)
                        {
                            functionReturnValue = -1;
                        }
                    }

                }
                else
                {
                    functionReturnValue = -1;
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", you need to first enter the " + RecNme + " number!");
            }
            return functionReturnValue;
        }

        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            // Each Btn_Wnd button acts on the Text1 box at the same index; Changes is passed by
            // ref so FormManager can update it.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            // LstFcs is -1 while the pointer is over a Btn_Wnd or Btn_Sht button and 0 after it
            // leaves; it is shared form state.
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Check1_Click(Object eventSender, EventArgs eventArgs)
        {
            // Setting Changes to -1 marks the record as edited; both Click and CheckStateChanged
            // come here.
            Changes = -1;
        }

        private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
            // Check boxes 10 and 12 switch the W4 picture panel to a matching image; the other
            // check boxes leave the image as it is.
            if (Array.IndexOf(Check1, eventSender) == 10) // Allow 2 Dependents, Multiple Jobs
            {
                pnlW4Image.BackgroundImage = ZalriRix.MasterBuilder.Properties.Resources.W4_Step2;
            }
            if (Array.IndexOf(Check1, eventSender) == 12) // Exempt From Withholding
            {
                pnlW4Image.BackgroundImage = ZalriRix.MasterBuilder.Properties.Resources.W4_Exempt;
            }
        }

        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier keys sit above the low 16 bits of KeyData, so dividing by 0x10000 keeps
            // only them; for example Shift (0x10000) gives 1, Control (0x20000) 2 and Alt
            // (0x40000) 4.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            // In field-history mode every key is swallowed; only F12 on a control that has change
            // history opens that field's history for this employee.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox theControl = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, theControl.DataField, "Employee", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // Outside history mode the key goes to the shared check-box handler, and the security
            // indicator is refreshed afterward when security display is on.
            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Frm_Cmb_Prs may rewrite the key code; 0 marks the key as handled, and the code,
            // changed or not, is written back to KeyChar.
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs)
        {
            // Cmb_Lst 1 and 2 open the list editors for EmplComb 3 and 4, each only when
            // Dbs_Vfy_Grp returns nonzero for the numbers that match the editor's title prefix.
            switch (Array.IndexOf(Cmb_Lst, eventSender))
            {
                case 1:
                    using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (DBFunctions.Dbs_Vfy_Grp(Db, 5, 3, 2) != 0)
                        {
                            ListBoxManager.Lst_Edt_Lst(ref EmplComb[3], "wkrcmp", "5-3-2 Workers Compensation");
                        }
                    }
                    break;
                case 2:
                    using (var Db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (DBFunctions.Dbs_Vfy_Grp(Db, 5, 3, 3) != 0)
                        {
                            ListBoxManager.Lst_Edt_Lst(ref EmplComb[4], "paypst", "5-3-3 Employee Positions");
                        }
                    }
                    break;
            }
        }

        private void DirDepos_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void DirDepos_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            DirDepos_Click(eventSender, eventArgs);
        }

        private void DirDepos_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(DirDepos);
        }

        private void DirDepos_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox theControl = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, theControl.DataField, "Employee", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Chk_Dwn(DirDepos, KeyCode);
        }

        private void DirDepos_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void EmplComb_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void EmplComb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            EmplComb_Click(eventSender, eventArgs);
            // For the W4 year list, the prompt appears only when the employee has old W4 data but
            // no new W4 data, a year is selected and the prompt has not yet been answered Yes.
            if (Array.IndexOf(EmplComb, eventSender) == 5) // W4 form year list box.
            {
                if (hasOldW4Info == true && hasNewW4Info == false && EmplComb[5].SelectedIndex >= 0 && hasShownW4WarningMessage == false)
                {
                    string W4MessageString = "Enter information on this tab only for federal W-4 forms for the year 2020, or later.\n\n";
                    W4MessageString += "If you enter information on this tab, Sage 100 Contractor will use it to compute federal income tax withholding, ";
                    W4MessageString += "and it will clear the marital status, allowances and other federal tax-related fields on the Calculations tab.\n\n";
                    W4MessageString += "Are you entering information from a 2020 or newer federal W-4 form?";
                    if (MBMessageBox.mbMsgBox(W4MessageString, 260) == MsgBoxResult.No)
                    {
                        // Setting SelectedIndex to -1 raises this handler again, and there the >=
                        // 0 test keeps the prompt from repeating; the return skips
                        // EnableW4Controls in this call.
                        EmplComb[5].SelectedIndex = -1;
                        return;
                    }
                    else
                    {
                        // After a Yes the flag stays set, so later year changes go straight to
                        // EnableW4Controls.
                        hasShownW4WarningMessage = true;
                    }
                }
                // W4 controls are enabled exactly when the year list shows some text.
                EnableW4Controls(EmplComb[5].Text.Length > 0);
            }
        }

        private void EmplComb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox theControl = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, theControl.DataField, "Employee", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // While security is shown, only F7 reaches the shared combo handler; other keys are
            // swallowed.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(EmplComb[Array.IndexOf(EmplComb, eventSender)], ref KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(EmplComb[Array.IndexOf(EmplComb, eventSender)]);
            }
        }

        private void EmplComb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void EmplComb_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(EmplComb[Array.IndexOf(EmplComb, eventSender)]);
            // Entering a combo box brings its tab page forward: indexes 1, 4, 7, 8 and 9 go to
            // page 1, indexes 2, 11 and 12 to page 2, and index 5 to page 7 with the W4 step
            // image. Focus is set back on the combo only when the page was actually switched.
            switch (Array.IndexOf(EmplComb, eventSender))
            {
                    // Basic Pay
                case 1:
                case 4:
                case 7:
                case 8:
                case 9:
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                        FormManager.Frm_Set_Fcs(EmplComb[Array.IndexOf(EmplComb, eventSender)]);
                    }

                    break;
                    // Department
                case 2:
                case 11:
                case 12:
                    if (SSTab1.SelectedIndex != 2)
                    {
                        SSTab1.SelectedIndex = 2;
                        FormManager.Frm_Set_Fcs(EmplComb[Array.IndexOf(EmplComb, eventSender)]);
                    }

                    break;
                case 5: // W4 form year list box.
                    pnlW4Image.BackgroundImage = ZalriRix.MasterBuilder.Properties.Resources.W4_Step1c;
                    if (SSTab1.SelectedIndex != 7)
                    {
                        SSTab1.SelectedIndex = 7;
                        FormManager.Frm_Set_Fcs(EmplComb[Array.IndexOf(EmplComb, eventSender)]);
                    }
                    break;
            }
        }

        private void Frm5_2_1_Activated(Object eventSender, EventArgs eventArgs)
        {
            // SkipActivate set to -1 skips exactly one activation; it is reset to 0 so the next
            // activation runs normally.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
            Control activeControl = ActiveControl;
            // When a grid is the active control, its focus handling runs again on reactivation.
            if (activeControl is MBGrid)
            {
                GridManager.Grd_Gfc((MBGrid)activeControl);
            }
            // The custom field screen reopens only when the form is not maximized, there is UDF
            // data and the redisplay flag is set; the flag is cleared first so later activations
            // don't reopen it.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }
    }
}
