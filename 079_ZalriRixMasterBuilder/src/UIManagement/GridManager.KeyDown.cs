/*
 * Handles keyboard and cursor actions for an MBGrid and the VbxTextBox that edits its cells:
 * insert, paste, copy, cut and delete, lookup and property dialogs on function keys, automatic
 * cursor advance, default values, find, and splitting tab-delimited clipboard text into rows and
 * columns. Grd_Dwn is the main key dispatcher, and its overloads differ only in the window button
 * and job/phase string they pass on. Much of the state is shared through GlobalConstants: DlgTxt
 * carries text into and out of the Lookup and GridFind dialogs, and WndTbl and WndVal are set
 * before a lookup is shown. For paste, Grid_Init_For_Put prepares and grows the target range, and
 * Grd_Lin then consumes the clipboard string one line per call. Status goes back to the caller
 * through ref parameters such as Nml and Changes, where Changes = -1 marks the grid as modified.
 */
namespace ZalriRix.MasterBuilder.UIManagement
{
    using Sage.Diagnostics;
    using ZalriRix.DataAccess;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.Messaging;
    using ZalriRix.NumberUtilities;
    using ZalriRix.StringUtilities;
    using System;
    using System.Drawing;
    using System.Media;
    using System.Windows.Forms;
    using static ZalriRix.DataAccess.MiddleMan;

    internal partial class GridManager
    {
        /// <summary>
        /// Prepares a paste range in place through its ref parameters and erases it, then grows the
        /// grid so every line of Clp fits starting at StartRow.
        /// </summary>
        static void Grid_Init_For_Put(MBGrid GridX, ref int StartRow, ref int EndRow, ref int StartCol, ref int EndCol, string Clp)
        {
            // An EndRow or EndCol of zero means "through the last row or column", so a caller that
            // passes 0 for either gets the whole remaining extent.
            if (EndRow == 0)
            {
                EndRow = GridX.Rows - 1;
            }
            if (EndCol == 0)
            {
                EndCol = GridX.Cols - 1;
            }
            // The swaps make the ranges ascending, so a range given from either corner (for
            // example rows 8 to 3) is treated as rows 3 to 8 before erasing.
            if (StartRow > EndRow)
            {
                MBNumber.Swp_Num_Int(ref StartRow, ref EndRow);
            }
            if (StartCol > EndCol)
            {
                MBNumber.Swp_Num_Int(ref StartCol, ref EndCol);
            }
            // The erase uses the normalized range, before any rows are added. Rows appended below
            // are therefore not cleared here.
            Grd_Ers(GridX, StartRow, EndRow, StartCol, EndCol);

            // See if there are more lines than available Rows.
            int lineCount = MBString.Str_Ins_Cnt(Clp, "\r");

            // Here we need to make sure we have room for all the items
            if (GridX.Rows < (StartRow + lineCount + 1))
            {
                // The line count is the number of "\r" characters, so text ending in a carriage
                // return counts its empty tail too. Example: StartRow 5, three "\r" in Clp and
                // Rows 7: 7 < 5+3+1, so Rows becomes 9.
                GridX.Rows = StartRow + lineCount + 1;

                // EndRow is passed by ref, so the caller sees the enlarged range (8 in the example
                // above) after the grid grows.
                EndRow = GridX.Rows - 1;

                // Re-number the grid
                Grd_Ren(GridX, 1);
            }
        }

        /// <summary>
        /// Advances the cursor after an entry according to GridX.CursorDirection: 0 moves right,
        /// wrapping to the next position at the last column, and 1 moves down, adding a row at the
        /// bottom. FldRcd and EndCol start at defaults and are only passed to the helper routines.
        /// </summary>
        private static void Grd_Csr(MBGrid GridX, VbxTextBox TextX)
        {
            int Opr = 0;
            FldPrp FldRcd = default(FldPrp);
            bool WrtDis = false;
            int EndCol = 0;

            // Focus goes back to the grid first, so the cell moves below happen on the active
            // control.
            FormManager.Frm_Set_Fcs(GridX);
            Opr = GridX.CursorDirection;
            switch (Opr)
            {
                case 0:
                {
                    //Right
                    if (GridX.Col < GridX.Cols - 1)
                    {
                        // WrtDis is filled by Grd_CsrMovRgt. While it is still false afterwards,
                        // Grd_CsrMovNxt is also called to look for the next stop.
                        Grd_CsrMovRgt(GridX, TextX, FldRcd, EndCol, ref WrtDis);
                        if (!WrtDis)
                        {
                            Grd_CsrMovNxt(GridX, TextX, FldRcd, Opr, EndCol, ref WrtDis);
                        }
                    }
                    else
                    {
                        // At the last column there is no cell to the right, so control goes
                        // straight to Grd_CsrMovNxt.
                        Grd_CsrMovNxt(GridX, TextX, FldRcd, Opr, EndCol, ref WrtDis);
                    }

                    break;
                }

                case 1:
                {
                    //Down
                    if (GridX.Row < GridX.Rows - 1)
                    {

                        // The special leave-cell event is raised before Row changes, so handlers
                        // still see the row being left.
                        GridX.RaiseLeaveCellSpecial();
                        // Down arrow - move down one
                        GridX.Row++;
                    }
                    else
                    {
                        // Add a row
                        EndCol = GridX.Col;
                        // On the last row, the current column is passed as EndCol so Grd_CsrAddRow
                        // can place the cursor in the same column of the new row.
                        Grd_CsrAddRow(GridX, TextX, FldRcd, Opr, EndCol, ref WrtDis);
                    }

                    break;
                }
            }

            // This runs for every direction value, including ones neither case handles, so the
            // current cell is always scrolled into view.
            GridX.MakeCellVisible();
        }

        /// <summary>
        /// Applies a default value to the current cell and returns -1 when one was applied, or 0
        /// otherwise. Opr 1 uses the next default, 2 uses Dft, and 3 uses Dft if it is non-empty
        /// and the next default if not.
        /// </summary>
        public static int Grd_Dft(int Opr, VbxTextBox TextX, MBGrid GridX, string Dft)
        {
            int returnCode = 0;
            string GridValue = "";
            int GridCol = 0, GridRow = 0;

            // Defaults are skipped while the owning form is hidden, while SupressDefault is set,
            // or when Grd_Edt reports the cell as not editable. All three cases return 0.
            if (GridX.FindForm().Visible == false) return returnCode;

            if (GridX.SupressDefault)
                return returnCode;


            if (!Grd_Edt(GridX, false))
            {
                return returnCode;
            }

            try
            {
                // Only a single-cell selection qualifies. A multi-cell selection leaves the return
                // value at 0.
                if (GridX.Row == GridX.RowSel && GridX.Col == GridX.ColSel)
                {
                    GridRow = GridX.Row;
                    GridCol = GridX.Col;

                    // Row 0 and column 0 are excluded, so header cells never receive defaults.
                    if (GridRow > 0 && GridCol > 0)
                    {
                        // Trailing blanks are trimmed before the value is compared or replaced by
                        // the helpers.
                        GridValue = GridX.Text.TrimEnd();

                        switch (Opr)
                        {
                            case 1:
                            {
                                //Next default
                                if (Grd_Dft_DftNxt(GridRow, GridCol, GridValue, TextX, GridX))
                                {
                                    returnCode = -1;
                                }

                                break;
                            }

                            case 2:
                            {
                                //Specified default
                                if (Grd_Dft_DftStr(Dft, GridValue, TextX, GridX))
                                {
                                    returnCode = -1;
                                }

                                break;
                            }

                            case 3:
                            {
                                //Specified default if given, otherwise next default
                                if (Dft.Length > 0)
                                {
                                    // In mode 3 a non-empty Dft wins. For example Dft "ABC" goes
                                    // to Grd_Dft_DftStr, while an empty Dft falls through to
                                    // Grd_Dft_DftNxt.
                                    if (Grd_Dft_DftStr(Dft, GridValue, TextX, GridX))
                                    {
                                        returnCode = -1;
                                    }
                                }
                                else
                                {
                                    if (Grd_Dft_DftNxt(GridRow, GridCol, GridValue, TextX, GridX))
                                    {
                                        returnCode = -1;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { Log.Exception(ex, "", ""); }

            // Exceptions are logged and swallowed, so the caller gets whatever code had been set
            // before the failure, usually 0.
            return returnCode;
        }

        /// <summary>
        /// Places the cursor at StartRow/StartCol, clamping the row to the last grid row. Example:
        /// Rows 10 and StartRow 12 gives Row 9. The column is set as given, with no range check.
        /// </summary>
        public static void Grd_Set(MBGrid GridX, int StartRow, int StartCol)
        {
            if (StartRow < GridX.Rows - 1)
            {
                GridX.Row = StartRow;
            }
            else
            {
                GridX.Row = GridX.Rows - 1;
            }
            GridX.Col = StartCol;

            //'don't move unless we need to
            GridX.Row = GridX.Row;

            // The target cell is scrolled into view once both coordinates are set.
            GridX.MakeCellVisible();
        }

        /// <summary>
        /// Convenience overload with no job/phase string. It forwards string.Empty, so cost-code
        /// lookups get no job or phase values.
        /// </summary>
        public static void Grd_Dwn(ref int Nml, int Cpd, ref int Changes, MBGrid GridX, VbxTextBox TextX, Keys key, Keys modifierKey, System.Windows.Forms.Button WndBtn)
        {
            Grd_Dwn(ref Nml, Cpd, ref Changes, GridX, TextX, key, modifierKey, WndBtn, string.Empty);
        }

        /// <summary>
        /// Main key dispatcher for grid editing. key is the virtual key code. modifierKey is
        /// converted to the VB6-style shift value, where 1 is Shift, 2 is Ctrl and 3 is both, the
        /// same values the cases below test. Nml and Changes are returned through ref, WndBtn is
        /// repositioned after deletes, and job_phase plus the optional subcontract and PO numbers
        /// only limit cost-code lookups.
        /// </summary>
        public static void Grd_Dwn(ref int Nml, int Cpd, ref int Changes, MBGrid GridX, VbxTextBox TextX, Keys key, Keys modifierKey, System.Windows.Forms.Button WndBtn, string job_phase, string subcontractNumber = null, string purchaseOrderNumber = null)
        {
            int keycode = (int)key;
            int shift = EventArgsTranslator.GetVB6ModifierValueFromKey(modifierKey);
            string ErrMsg = string.Empty;
            decimal DedVal = 0;
            int Row = 0;

            switch (keycode)
            {
                // Insert key (45). Ctrl-C and Ctrl-V also jump here after adjusting shift, so the
                // inner switch on shift decides between insert row, paste and copy.
                case 45:
                {
                    //ctrl-ins
                    Nml = 0;
                    // shift 0 inserts a row, 1 pastes and 2 copies. Any other value just breaks
                    // out with Nml left at 0.
                    switch (shift)
                    {
                        case 0:
                        {
                            //Insert New Row
                            if (Cpd == -1 || GridX.get_TextMatrix(0, 0).Trim() != "Row")
                            {
                                // Rows may only be inserted when Cpd is not -1 and header cell
                                // (0,0) reads "Row". Otherwise the user is told and redraw is
                                // re-enabled before returning.
                                MBMessageBox.mbMsgBox("Insert not allowed on this grid!", 64, "");
                                GridX.Redraw = true;
                                return;
                            }
                            // Rows includes the header row, so Rows >= MaxRows + 1 means MaxRows
                            // data rows already exist. Example: MaxRows 50 and Rows 51 refuses the
                            // insert.
                            if (GridX.Rows >= (GridX.MaxRows + 1))
                            {
                                MBMessageBox.mbMsgBox("Unable to add rows. This grid already has its maximum number of lines of " + GridX.MaxRows.ToString() + ".", 64, "");
                                GridX.Redraw = true;
                                return;
                            }
                            try
                            {
                                // An empty row is added at the current row index. Nml = 1 then
                                // tells the caller a row was inserted.
                                GridX.AddItem(string.Empty, GridX.Row);
                                Nml = 1;
                                Row = GridX.Row;
                                // Rows are renumbered starting from the inserted row, and Changes
                                // = -1 flags the grid as modified.
                                Grd_Ren(GridX, Row);
                                Changes = -1;
                            }
                            catch (Exception ex)
                            {
                                Log.Exception(ex, "", "");
                                ErrMsg = "Unable to paste to grid." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Possible problems:" + GlobalConstants.CrtLnf + "Paste data is too large, grid would exceed 32000 cells, or paste data is not compatible with this grid.";
                                MBMessageBox.mbMsgBox(ErrMsg, 64, "");
                            }
                            break;
                        }

                        // Shift-Insert, or Ctrl-V redirected here, pastes through Grd_Pst. A Cpd
                        // of -1 blocks it the same way as a row insert.
                        case 1:
                        {
                            //shift-ins
                            if (Cpd == -1)
                            {
                                MBMessageBox.mbMsgBox("Insert not allowed on this grid!", 64, "");
                                GridX.Redraw = true;
                                return;
                            }
                            Grd_Pst(GridX, TextX, ref Changes);
                            return;
                        }

                        // Ctrl-Insert, or Ctrl-C redirected here, copies the selection. No Cpd
                        // check applies, because copying does not change the grid.
                        case 2:
                            Grd_Cpy(GridX);
                            return;

                    }

                    break;
                }

                // Delete (46) and X (88) share this branch. A plain X without Ctrl is not a cut
                // and only resets the editor font.
                case 46:
                case 88:
                {
                    if (keycode == 88 && shift != 2)
                    {
                        //regular x - ignore
                        GridX.Redraw = true;
                        TextX.Font = new Font(TextX.Font, FontStyle.Regular);
                        return;
                    }
                    //delete or ctrl-x
                    if (Cpd == -1)
                    {
                        MBMessageBox.mbMsgBox("Delete not allowed on this grid cell!", 64, "");
                        GridX.Redraw = true;
                        return;
                    }
                    // Grd_Cut gets true for the Delete key and false for Ctrl-X, so it can treat
                    // the two differently.
                    if (keycode == 46)
                    {
                        Grd_Cut(GridX, ref Changes, ref Nml, true);
                    }
                    else
                    {
                        Grd_Cut(GridX, ref Changes, ref Nml, false);
                    }
                    // After the cut, the editor is resynced with the cell's new text and the
                    // window button is moved to match the current cell.
                    TextX.Text = GridX.Text;
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                    break;
                }

                // V (86) counts only with Ctrl held. Setting shift to 1 before jumping to case 45
                // turns Ctrl-V into the Shift-Insert paste path.
                case 86:
                {
                    if (shift != 2)
                    {
                        //regular "v" we need to ignore, might be ctrl-v being sent as 86
                        return;
                    }
                    //ctrl-v is handled as shift-ins
                    shift = 1;
                    goto case 45;
                }

                case 67:
                {
                    if (shift != 2)
                    {
                        //regular "c" we need to ignore, might be ctrl-c being sent as 67
                        return;
                    }
                    // C (67) with Ctrl keeps shift at 2, so the jump into case 45 lands on the
                    // copy branch.
                    goto case 45;
                }

                // F4/F5 (115/116) open a lookup for fields that have a related field. Ctrl+Shift
                // combinations are ignored, as are selections spanning several columns.
                case 115:
                case 116:
                {
                    //"F4", "F5"
                    if (shift == 3)
                    {
                        return;
                    }
                    if (GridX.ColSel != GridX.Col)
                    {
                        return;
                    }
                    // The field properties come from the editor's DataField. A non-empty RelFld on
                    // an enabled editor selects the lookup dialog, and anything else goes to the
                    // else branch below.
                    FldPrp fldRcd = Dbs_Get_Prp_New(TextX.DataField);
                    if (fldRcd.RelFld.Length > 0 && TextX.Enabled)
                    {
                        // Two related tables need context first: subaccount lookups need a
                        // controlling account in CtlAct, and bid item lookups need a job in
                        // JobAct.
                        if (fldRcd.RelFld == "lgrsub.recnum" && GlobalConstants.CtlAct.Length == 0)
                        {
                            MBMessageBox.mbMsgBox("You need to have a valid controlling account to display subaccounts!", 64, "");
                            return;
                        }
                        if (fldRcd.RelFld == "biditm.recnum" && GlobalConstants.JobAct.Length == 0)
                        {
                            MBMessageBox.mbMsgBox("A job has not been selected!", 64, "");
                            return;
                        }

                        // The lookup table name is the first six characters of RelFld, or all of
                        // it if shorter. For "lgrsub.recnum" that gives "lgrsub".
                        GlobalConstants.WndTbl = fldRcd.RelFld.Substring(0, Math.Min(fldRcd.RelFld.Length, 6));
                        //perform ledger source list magic
                        if (GlobalConstants.WndTbl.ToUpper() == "LGRSUB" && GlobalConstants.CtlAct.Length > 0)
                        {
                            // For subaccounts, the controlling account's numeric value is compared
                            // with entries of LedgerProps.LgrDed to pick another table. The checks
                            // run in order, so when several entries match, the last one wins.
                            DedVal = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                            if (DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[4] || DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[5] || DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[7])
                            {
                                GlobalConstants.WndTbl = "eqpmnt";
                            }

                            if (DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[1])
                            {
                                GlobalConstants.WndTbl = "actrec";
                            }

                            if (DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[2])
                            {
                                GlobalConstants.WndTbl = "reccln";
                            }

                            if (DedVal == ZalriRix.BusinessLogic.LedgerProps.LgrDed[6])
                            {
                                GlobalConstants.WndTbl = "actpay";
                            }
                        }
                        // The current cell's numeric value is passed in WndVal. DlgTxt is cleared
                        // so that a non-empty DlgTxt after the dialog closes means the user picked
                        // something.
                        GlobalConstants.WndVal = MBString.Str_Num_Val(GridX.Text);
                        GlobalConstants.DlgTxt = string.Empty;
                        // The using block disposes the Lookup form as soon as ShowDialog returns.
                        // Only the result in DlgTxt is used afterwards.
                        using (ZalriRix.MasterBuilder.Forms.Common.Lookup frmLookup = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
                        {
                            // Cost-code fields get phase limits from job_phase. Fields ending in
                            // "cstcde" are also limited by the subcontract and purchase order
                            // numbers.
                            if (TextX.DataField.EndsWith("cstcde") || TextX.DataField.EndsWith("cst8_4"))
                            {
                                frmLookup.limitsPhase = DBFunctions.CreateCostCodeLimits(job_phase);
                                if (!string.IsNullOrEmpty(job_phase))
                                {
                                    // job_phase is split on "_": the text before the first
                                    // underscore becomes jobValue and the next piece becomes
                                    // phaseValue. Both calls take job_phase by ref and consume the
                                    // local copy.
                                    frmLookup.jobValue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref job_phase, "_"));
                                    frmLookup.phaseValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref job_phase, "_"));
                                }
                                if (TextX.DataField.EndsWith("cstcde"))
                                {
                                    frmLookup.limitsSubcontract = DBFunctions.CreateSubcontractCostCodeLimits(subcontractNumber);
                                    frmLookup.limitsPO = DBFunctions.CreatePOCostCodeLimits(purchaseOrderNumber);
                                }
                            }

                            // DedVal is non-zero only when the subaccount branch ran with a
                            // numeric controlling account. The lookup is then keyed on the
                            // redirected table; otherwise the editor's own DataField is used.
                            if (DedVal > 0)
                            {
                                frmLookup.callingDataField = GlobalConstants.WndTbl + ".recnum";
                            }
                            else
                            {
                                frmLookup.callingDataField = TextX.DataField;
                            }
                            frmLookup.ShowDialog(GridX.FindForm());
                        }
                        
                        // A selection has to reach the editor, so the editor is shown and focused.
                        // DoEvents lets the focus change take effect before keystrokes are queued.
                        if (GlobalConstants.DlgTxt.Length > 0)
                        {
                            //need to be active control
                            TextX.Visible = true;
                            FormManager.Frm_Set_Fcs(TextX);
                            Application.DoEvents();
                            
                            
                            // This sentinel result asks for the pick list instead. DlgTxt is
                            // cleared and F8 is sent to the focused editor.
                            if (GlobalConstants.DlgTxt.ToUpper() == "SHOWPICKLIST")
                            {
                                GlobalConstants.DlgTxt = string.Empty;
                                SendKeys.Send("{F8}");
                                return;
                            }
                            // The chosen value is placed in the editor, and a queued Enter commits
                            // it through the editor's normal key handling. A cancelled lookup
                            // returns focus to the grid instead.
                            TextX.Text = GlobalConstants.DlgTxt;
                            SendKeys.Send("{ENTER}");
                            
                            
                        }
                        else
                        {
                            FormManager.Frm_Set_Fcs(GridX);
                        }
                    }
                    else
                    {
                        // Without a related field, or with a disabled editor, the key goes to the
                        // generic form handler. The grid is marked changed unless the field is
                        // grplst.srclst or DataField is null.
                        FormManager.Frm_Key_Dwn(TextX, keycode, shift, ref Changes);
                        if (TextX.DataField != null)
                        {
                            if (TextX.DataField.ToLower() != "grplst.srclst")
                            {
                                Changes = -1;
                            }
                        }
                    }

                    break;
                }

                // F2, and likewise F3 below, briefly shows and focuses the editor so the form
                // handler acts on it, then returns focus to the grid and hides the editor.
                case 113:
                {
                    //F2
                    TextX.Visible = true;
                    FormManager.Frm_Set_Fcs(TextX);
                    FormManager.Frm_Key_Dwn(TextX, keycode, shift, ref Changes);
                    FormManager.Frm_Set_Fcs(GridX);
                    TextX.Visible = false;
                    break;
                }

                case 114:
                {
                    //F3
                    TextX.Visible = true;
                    FormManager.Frm_Set_Fcs(TextX);
                    FormManager.Frm_Key_Dwn(TextX, keycode, shift, ref Changes);
                    FormManager.Frm_Set_Fcs(GridX);
                    TextX.Visible = false;
                    break;
                }

                // F6 gets the same temporary-editor treatment, but only when exactly one cell is
                // selected.
                case 117:
                {
                    //F6
                    if (GridX.ColSel == GridX.Col && GridX.RowSel == GridX.Row)
                    {
                        TextX.Visible = true;
                        FormManager.Frm_Set_Fcs(TextX);
                        FormManager.Frm_Key_Dwn(TextX, keycode, shift, ref Changes);
                        FormManager.Frm_Set_Fcs(GridX);
                        TextX.Visible = false;
                    }

                    break;
                }

                // F7 opens the field property settings for the current column. It needs a
                // single-column selection, and only supervisors get through.
                case 118:
                {
                    //F7
                    if (GridX.ColSel != GridX.Col)
                    {
                        return;
                    }
                    GlobalConstants.InGrid = VBConstants.vbTrue;
                    bool bFlashRow = false;
                    // A selection running from row 1 to the last row marks the whole column as
                    // selected. Only that case triggers the redraw pass below.
                    if (GridX.RowSel == GridX.Rows - 1 && GridX.Row == 1)
                    {
                        bFlashRow = true;
                    }
                    // The grid's Tag is captured now and written back at the end, so whatever the
                    // property dialog or the event pumping leaves in Tag is replaced by the
                    // original value.
                    string sTag = GridX.Tag.ToString();
                    //Set specified properties
                    if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                    {
                        FormManager.Frm_Set_Prp(GridX);
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Access Denied! Company administrator rights are required to set field properties!");
                    }
                    if (bFlashRow)
                    {
                        //Force column redraw(UI logic from VB6)
                        GridX.Redraw = false;
                        // Stepping Row through every data row with Redraw off forces the column to
                        // repaint. The cursor then goes back to row 1.
                        for (int r = 1; r < GridX.Rows; r++)
                        {
                            GridX.Row = r;
                        }
                        GridX.Redraw = true;

                        //Return focus cell to original location
                        GridX.Row = 1;
                    }
                    Application.DoEvents();
                    GridX.Tag = sTag;
                    break;
                }

                // A bare Shift (16) or the "?" key (191) returns at once, leaving the editor font
                // untouched.
                case 16:
                {
                    //Shift
                    return;
                }

                case 191:
                {
                    //?
                    return;
                }

                // Any other key resets the editor font to regular and changes nothing else.
                default:
                {
                    TextX.Font = new Font(TextX.Font, FontStyle.Regular);
                    break;
                }
            }
        }

        /// <summary>
        /// Overload for callers without a window button. A hidden, disabled, zero-size button is
        /// created so the main routine always has a button to reposition.
        /// </summary>
        public static void Grd_Dwn(ref int Nml, int Cpd, ref int Changes, MBGrid GridX, VbxTextBox TextX, Keys key, Keys modifierKey)
        {
            System.Windows.Forms.Button WndBtn = new System.Windows.Forms.Button();
            WndBtn.Height = 0;
            WndBtn.Width = 0;
            WndBtn.Visible = false;
            WndBtn.Enabled = false;
            Grd_Dwn(ref Nml, Cpd, ref Changes, GridX, TextX, key, modifierKey, WndBtn, string.Empty);
        }

        /// <summary>
        /// Same as the previous overload, but forwards a combined job/phase string for cost-code
        /// lookups.
        /// </summary>
        public static void Grd_Dwn(ref int Nml, int Cpd, ref int Changes, MBGrid GridX, VbxTextBox TextX, Keys key, Keys modifierKey, string jobAndPhase)
        {
            System.Windows.Forms.Button WndBtn = new System.Windows.Forms.Button();
            WndBtn.Height = 0;
            WndBtn.Width = 0;
            WndBtn.Visible = false;
            WndBtn.Enabled = false;
            Grd_Dwn(ref Nml, Cpd, ref Changes, GridX, TextX, key, modifierKey, WndBtn, jobAndPhase);
        }

        /// <summary>
        /// Marks EntDta with a fixed token when Ctrl-X, Ctrl-V, Insert or Delete is pressed while
        /// the selection's column is the grid's last column. Any other key or column leaves EntDta
        /// unchanged.
        /// </summary>
        public static void Grd_Dwn_Spc(ref string EntDta, MBGrid GridX, Keys key, Keys modifierKey)
        {
            int keycode = (int)key;
            int shift = EventArgsTranslator.GetVB6ModifierValueFromKey(modifierKey);
            bool makeEntDtaToken = false;

            switch (keycode)
            {
                case 88:
                {
                    //ctrl-x - ignore processing this key in the grid as it'll mess the text in the cell we are about to paste into
                    if (shift == VBConstants.vbCtrlMask)
                    {
                        makeEntDtaToken = true;
                    }
                    break;
                }

                case 86:
                {
                    //ctrl-v - ignore processing this key in the grid as it'll mess the text in the cell we are about to paste into
                    if (shift == VBConstants.vbCtrlMask)
                    {
                        makeEntDtaToken = true;
                    }
                    break;
                }

                case 45:
                {
                    //inserting a grid item, only handled in the last cell
                    makeEntDtaToken = true;
                    break;
                }

                case 46:
                {
                    //delete, only handled in the last cell
                    makeEntDtaToken = true;
                    break;
                }
            }

            if (makeEntDtaToken)
            {
                // The column check uses ColSel, the selection end, not Col. With Cols 6, the token
                // is written only when ColSel is 5.
                if (GridX.ColSel == GridX.Cols - 1)
                {
                    EntDta = "*!@#@!*";
                }
            }
        }

        /// <summary>
        /// Prepares the editor when it takes focus: it aligns the editor with the cell, resets its
        /// colours, and stores a snapshot of its state in its Tag.
        /// </summary>
        public static void Grd_Fcs(MBGrid GridX, VbxTextBox TextX)
        {
            try
            {
                // An alignment failure is only logged, so the colours and Tag snapshot below are
                // still set.
                Grd_Algn_Txt(GridX, TextX);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
            TextX.BackColor = SystemColors.Window;
            TextX.ForeColor = SystemColors.WindowText;
            // The snapshot holds text, Row, Col, RowSel and DataField, in that order, each
            // followed by a tab. Example: "12\t3\t2\t3\tjob.cstcde\t".
            TextX.Tag = TextX.Text + "\t" + GridX.Row + "\t" + GridX.Col + "\t" + GridX.RowSel + "\t" + TextX.DataField + "\t";
        }

        /// <summary>
        /// Runs a find loop over the grid with the shared GridFind dialog. Each matched cell
        /// becomes current, and the dialog reopens for the next search until the text is empty,
        /// nothing more is found, or the mode is unrecognized.
        /// </summary>
        private static void Grd_Fnd(System.Windows.Forms.Button gridButton, MBGrid GridX, VbxTextBox gridText)
        {
            decimal Top;
            int ColCnt = 0;
            int ColPos = 0, RowPos = 0;
            int StrPos = 0;
            string LstSrh = string.Empty;

            //Modified for 61298 to set ColSel to original col and row and jump to next string.
            GlobalConstants.DlgTxt = GridX.Text;
            // The search text starts as the current cell's text, and the selection collapses to
            // the current cell so the search begins from a single position.
            GridX.CellForeColor = GridX.ForeColor;
            GridX.ColSel = GridX.Col;
            GridX.RowSel = GridX.Row;
            LstSrh = GlobalConstants.DlgTxt;

            // When the current cell already contains the text, the row-wise search starts past it.
            // Example with Cols 6: Col 3 gives StrPos 4, while Col 4 fails 5 < 5, so StrPos 1 and
            // ColPos 1 start at the next row.
            if (GridX.get_TextMatrix(GridX.Row, GridX.Col).ToUpper().IndexOf(GlobalConstants.DlgTxt.ToUpper()) >= 0)
            {
                if (GridX.Col + 1 < GridX.Cols - 1)
                {
                    StrPos = GridX.Col + 1;
                }
                else
                {
                    StrPos = 1;
                    ColPos = 1;
                }
            }
            else
            {
                StrPos = 1;
            }

            // Each pass shows the dialog modally. A match jumps to NextSearch, which reopens it,
            // and every other outcome reaches the break and ends the loop.
            while (true)
            {
                GridFind.DefInstance.ShowDialog(GridX.FindForm());

                int ColSta = 0;
                if (GlobalConstants.DlgTxt.Length > 0)
                {
                    // When DlgEdt is true, only the current column is searched, starting one row
                    // below the current row. Columns are not checked for zero width in this mode.
                    if (GlobalConstants.DlgEdt == VBConstants.vbTrue)
                    {
                        ColCnt = GridX.Col;
                        for (RowPos = GridX.Row + 1; RowPos <= GridX.Rows - 1; RowPos++)
                        {
                            if (GridX.get_TextMatrix(RowPos, ColCnt).ToUpper().IndexOf(GlobalConstants.DlgTxt.ToUpper()) >= 0)
                            {
                                GridX.Row = RowPos;
                                if (GridX.Row > 3)
                                {
                                    // For matches below row 3, TopRow is set three rows higher so
                                    // a few rows stay visible above the match.
                                    GridX.TopRow = GridX.Row - 3;
                                }
                                GridX.MakeCellVisible();
                                Grd_Scrl(GridX, gridButton, gridText);

                                // Top estimates the matched row's vertical position from the form
                                // and grid tops, a 16-unit row step and the row's offset from
                                // TopRow. It decides where GridFind is placed.
                                Top = (decimal)GridX.FindForm().Top + GridX.Top + 16 * ((decimal)GridX.Row - GridX.TopRow + 1);
                                if (Top < 266)
                                {
                                    if (Screen.PrimaryScreen.Bounds.Height > 533)
                                    {
                                        GridFind.DefInstance.Top = 366;
                                    }
                                    else
                                    {
                                        GridFind.DefInstance.Top = Screen.PrimaryScreen.Bounds.Height - 133;
                                    }
                                }
                                else
                                {
                                    GridFind.DefInstance.Top = 100;
                                }
                                goto NextSearch;
                            }
                        }
                        // Reaching here means no row below matched. The beep is followed by the
                        // break that closes the search.
                        SystemSounds.Beep.Play();
                    }
                    else if (GlobalConstants.DlgEdt == VBConstants.vbFalse)
                    {
                        // A changed search text restarts the row-wise scan at column 1 of the
                        // current row instead of continuing after the last match.
                        if (GlobalConstants.DlgTxt != LstSrh)
                        {
                            StrPos = 1;
                            ColPos = 0;
                        }
                        // The row-wise scan covers each row from the start row to the end and each
                        // column from StrPos rightwards. Case is ignored because both sides are
                        // upper-cased.
                        for (RowPos = GridX.Row + ColPos; RowPos <= GridX.Rows - 1; RowPos++)
                        {
                            ColSta = StrPos;
                            for (ColCnt = ColSta; ColCnt <= GridX.Cols - 1; ColCnt++)
                            {
                                if (GridX.get_TextMatrix(RowPos, ColCnt).ToUpper().IndexOf(GlobalConstants.DlgTxt.ToUpper()) >= 0)
                                {
                                    // Matches in zero-width columns are passed over, so hidden
                                    // columns never become the current cell.
                                    if (GridX.get_ColWidth(ColCnt) > 0)
                                    {
                                        GridX.Row = RowPos;
                                        GridX.Col = ColCnt;
                                        if (GridX.Row > 3)
                                        {
                                            GridX.TopRow = GridX.Row - 3;
                                        }
                                        GridX.MakeCellVisible();
                                        Grd_Scrl(GridX, gridButton, gridText);

                                        Top = (decimal)GridX.FindForm().Top + GridX.Top + 16 * ((decimal)GridX.Row - GridX.TopRow + 1);
                                        if (Top < 266)
                                        {
                                            if (Screen.PrimaryScreen.Bounds.Height > 533)
                                            {
                                                GridFind.DefInstance.Top = 366;
                                            }
                                            else
                                            {
                                                GridFind.DefInstance.Top = Screen.PrimaryScreen.Bounds.Height - 133;
                                            }
                                        }
                                        else
                                        {
                                            GridFind.DefInstance.Top = 100;
                                        }
                                        // The next search resumes one column to the right on the
                                        // same row, and LstSrh remembers the text so that
                                        // continuation applies only to an unchanged search.
                                        StrPos = ColCnt + 1;
                                        ColPos = 0;
                                        LstSrh = GlobalConstants.DlgTxt;
                                        goto NextSearch;
                                    }
                                }
                            }
                            ColPos = 1;
                            StrPos = 1;
                        }
                        SystemSounds.Beep.Play();
                    }
                }
                break;

            NextSearch:
                continue;
            }

            // The shared dialog instance is closed and cleared, so the next find creates a fresh
            // one.
            if (GridFind.HasInstance())
            {
                GridFind.DefInstance.Close();
                GridFind.DefInstance = null;
            }
        }

        /// <summary>
        /// Sets colours and cursor state on the current cell: editable cells keep the grid's fore
        /// colour, and others take the form's back colour. It then raises the row/column change
        /// event and marks the grid as the working control.
        /// </summary>
        public static void Grd_Gfc(MBGrid GridX)
        {
            if (Grd_Edt(GridX, false))
            {
                GridX.CellForeColor = GridX.ForeColor;
            }
            else
            {
                //Make col grey
                GridX.CellBackColor = GridX.FindForm().BackColor;
                GridX.CellForeColor = GridX.ForeColor;
            }

            // While the form is still hidden, the cursor is moved to the column returned by
            // Fnd_Fst_Col.
            if (!GridX.FindForm().Visible)
            {
                GridX.Col = Fnd_Fst_Col(GridX);
            }

            // A selection ending on the last row collapses to the current row.
            if (GridX.RowSel == GridX.Rows - 1)
            {
                GridX.RowSel = GridX.Row;
            }

            GridX.RaiseRowColChange();
            GridX.IsGridWorkingControl = true;
            GridX.RepaintCurrentRowAndColumnHeaderCells();
        }

        /// <summary>
        /// Takes the first line off Clp, which is passed by ref and shortened, splits it on tabs
        /// into Lin starting at index 1, and sets Fdd true when at least one column was read.
        /// </summary>
        public static void Grd_Lin(ref int Fdd, ref string Clp, string[] Lin)
        {
            int Col = 0;
            string Lne = string.Empty;
            // Pos is the index of the first "\r" plus one, so 0 means no carriage return and the
            // whole remainder is the last line.
            int Pos = Clp.IndexOf("\r") + 1;

            //Get next line (row)
            if (Pos > 0)
            {
                // Example: Clp "a\tb\rc" gives line "a\tb" and leaves Clp as "c". Only the "\r" is
                // removed, so any character after it stays at the front of Clp.
                Lne = Clp.Substring(0, Math.Min(Clp.Length, Pos - 1));
                Clp = Clp.Substring(Pos);
            }
            else
            {
                Lne = Clp;
                Clp = "";
            }
            //Loop through line to obtain tab delineated columns
            while (Lne.Length > 0)
            {
                // Lin must have room for index Col. Slots past the last column read keep their
                // earlier values, because nothing here clears them.
                Col++;
                Pos = Lne.IndexOf("\t") + 1;
                if (Pos > 0)
                {
                    // A trailing tab ends the loop without adding an empty column. Example: "a\t"
                    // fills only Lin[1] with "a".
                    Lin[Col] = Lne.Substring(0, Math.Min(Lne.Length, Pos - 1));
                    Lne = Lne.Substring(Pos);
                }
                else
                {
                    Lin[Col] = Lne;
                    Lne = "";
                }
            }
            // An empty line leaves Col at 0, and Fdd is then set to false.
            if (Col == 0)
            {
                Fdd = VBConstants.vbFalse;
            }
            else
            {
                Fdd = VBConstants.vbTrue;
            }
        }
    }
}
