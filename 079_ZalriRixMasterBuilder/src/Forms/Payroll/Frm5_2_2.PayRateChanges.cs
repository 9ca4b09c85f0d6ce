/*
 * Lays out and drives a payroll entry form whose first tab holds an editable line grid (Grid1) and
 * a second grid (Grid2). Resizing suspends redraw on both grids, keeps the column header boxes in
 * step, docks or closes the custom fields window, recomputes header and footer widths, and
 * refreshes the title. Grid1's key, click and press handlers set the shared GlobalConstants lookup
 * values (WndSql, WndTbl, WndSrc) before handing the event to GridManager. TimDta holds a cell's
 * text from entry so that leaving the cell can tell whether it changed and trigger recalculation.
 * Leaving the pay type or pay group column prompts, row by row, to replace pay or piece rates with
 * the pay group's rates, cached in GrpRt1..GrpRt3 per LstGrp, or with header rates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;


namespace ZalriRix.MasterBuilder.Forms.Payroll
{

    internal partial class Frm5_2_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Runs on every resize, including the one that follows a maximize or restore. It does
        /// nothing while the designer-generated initialization is still running, so controls that
        /// may not exist yet are never touched.
        /// </summary>
        private void Frm5_2_2_Resize(Object eventSender, EventArgs eventArgs)
        {
            //***************************************************************************
            // Purpose: Resizes the form/widens column header text boxes
            //**************************************************************************/
            if (isInitializingComponent)
            {
                return;
            }

            // Both grids stop repainting while the header boxes are synced, so the user never sees
            // a half-updated layout.
            Grid1.Redraw = false;
            Grid2.Redraw = false;

            // The sync is wrapped so that a failure is only logged and the redraw flags below are
            // still set back to true. Otherwise an exception would leave both grids frozen.
            try
            {
                // Only the grid on the visible tab is synced: tab 0 pairs Grid1 with Btn_Gtx[1]
                // and Text2, and any other tab pairs Grid2 with Btn_Gtx[2] and Text3.
                if (SSTab1.SelectedIndex == 0)
                {
                    GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
                }
                else
                {
                    GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            }

            // Redraw comes back on after the try/catch, whether or not the sync threw.
            Grid1.Redraw = true;
            Grid2.Redraw = true;

            // The maximized state is recorded on the UDF manager on every resize, not only for
            // bolted screens.
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

            // Docking work is done only when the custom fields window is attached to this entry
            // screen.
            if (_udfMan.IsBoltedEntryScreen)
            {

                if (WindowState == FormWindowState.Maximized)
                {
                    // if the user maximizes the window, close the UDF window, since
                    // it won't move with the Detail window
                    if (customFields != null)
                    {
                        // Once maximized, the custom fields window has nowhere beside this form to
                        // sit, so it is closed. It is set to null so later resize, move and close
                        // handlers skip it, and the docking setting is saved as false.
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    // In a normal or minimized state the custom fields window is kept flush
                    // against this form's right edge. Unlike the move handler, this does not check
                    // whether it is visible.
                    if (customFields != null)
                    {
                        // When the window is resized, make sure the UDF window keeps
                        // up with the new location.
                        customFields.Left = Left + Width;
                        customFields.Top = Top;
                        // The custom fields window only ever shrinks to match this form's height;
                        // it is never stretched taller.
                        if (customFields.Height > Height)
                        {
                            customFields.Height = Height;
                        }
                    }
                }
            }

            // Widths are recomputed after the docking step, using the Width this resize has just
            // produced.
            CompressTheForm();

            // The title is rebuilt from the stored base caption and the new width, together with
            // the caption-bar buttons that are shown, so it can change as the form narrows.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font,
                                                     ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Keeps a visible custom fields window glued to this form's right edge while the form is
        /// dragged.
        /// </summary>
        private void Frm5_2_2_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            //***************************************************************************
            // Purpose: Moves the custom fields window with Frm5_2_2.
            //**************************************************************************/
            if (isInitializingComponent || !HasLoaded)
            {
                // Moves that happen before load completes are ignored, so the window positions set
                // during startup are left alone.
                return;
            }

            if (_udfMan.IsBoltedEntryScreen)
            {
                // When the window moves, make sure the UDF window keeps up with the new location.
                if (customFields != null && customFields.Visible)
                {
                    // The new left position is the form's Left plus its Width, the same rule the
                    // resize handler uses.
                    customFields.Left = Left + Width;
                    customFields.Top = Top;
                }
            }
        }

        /// <summary>
        /// Shrinks or widens the header and footer boxes in proportion to how far the form's width
        /// is from its design width, then re-chains each column's Left from the column before it.
        /// Widths must be set before the Left values, because each Left is read from a box whose
        /// width has just changed.
        /// </summary>
        private void CompressTheForm()
        {
            // A positive value means the form is narrower than designed. For example, a design
            // width of 1000 and a Width of 910 gives 90. A form wider than its design gives a
            // negative value, which widens the boxes.
            double designIncreaseSpread = formDesignWidth - Width;

            int spaceBetweenTextBoxes = 3;
            int spaceBetweenLabels = 10;


            // The header share is the spread divided by 3 and the footer share is the spread
            // divided by 10. With a spread of 90, each header box loses 30 and each footer control
            // loses 9. Each share is truncated to int where it is used.
            double columnIncreaseSpread = designIncreaseSpread / spaceBetweenTextBoxes;
            double footerDesignIncreaseSpread = designIncreaseSpread / spaceBetweenLabels;



            ////Left Column of Header Group
            Text1[1].Width = textBoxDesignWidth - (int)columnIncreaseSpread;
            // All five boxes in the left header column get the same width, so they stay aligned.
            Text1[2].Width = textBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[3].Width = textBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[4].Width = textBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[5].Width = textBoxDesignWidth - (int)columnIncreaseSpread;

            ////Middle Column of Header Group
            PayRecCmb[0].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[12].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[6].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[11].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[16].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[42].Width = mediumTextBoxDesignWidth - (int)columnIncreaseSpread;

            ////Right Column of Header Group
            Text1[40].Width = smallTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[7].Width = smallTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[9].Width = smallTextBoxDesignWidth - (int)columnIncreaseSpread;
            Text1[10].Width = smallTextBoxDesignWidth - (int)columnIncreaseSpread;

            // Text1[39] sets the width of the pair below it.
            Text1[39].Width = smallTextBoxDesignWidth - (int)columnIncreaseSpread;
            // The pair splits Text1[39]'s width with a small gap. For example, a width of 100
            // gives 48 for each box.
            Text1[44].Width = (Text1[39].Width / 2) - 2;
            // Text1[45] copies Text1[44]'s width here. Its Left is set later so that its right
            // edge lines up with Text1[39]'s right edge.
            Text1[45].Width = Text1[44].Width;


            //// Begin Column Layout
            int currentLeft = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            // The middle header column starts at the right edge of Text1[1] plus
            // spaceBeforeColumnTwo. Every box in that column shares this Left.
            PayRecCmb[0].Left = currentLeft;
            Text1[12].Left = currentLeft;
            Text1[6].Left = currentLeft;
            Text1[11].Left = currentLeft;
            Text1[16].Left = currentLeft;
            Text1[42].Left = currentLeft;

            // The right column is placed from Text1[12], the first box of the middle column after
            // PayRecCmb[0], which has the same width and Left as the rest of that column.
            currentLeft = Text1[12].Left + Text1[12].Width + spaceBeforeColumnThree;

            Text1[40].Left = currentLeft;
            Text1[7].Left = currentLeft;
            Text1[9].Left = currentLeft;
            Text1[10].Left = currentLeft;
            Text1[39].Left = currentLeft;
            Text1[44].Left = currentLeft;
            // With the earlier example, Text1[44] sits at the column's Left and Text1[45] ends at
            // Text1[39].Right, leaving a 4-pixel gap between them.
            Text1[45].Left = Text1[39].Right - Text1[45].Width;
            // A fourth column (Text1[51] and Text1[52]) keeps its design width and is only moved,
            // based on Text1[40]'s right edge.
            currentLeft = Text1[40].Left + Text1[40].Width + spaceBeforeColumnFour;
            Text1[51].Left = currentLeft;
            Text1[52].Left = currentLeft;

            // In the Premium edition the vacation balance label is right-aligned to Text1[39]. In
            // other editions it is right-aligned to Text1[16]. Both add a 5-unit nudge scaled by
            // GlobalConstants.dpiFactor.
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
            {
                lblVacationBalance.Left = Text1[39].Right - lblVacationBalance.Width + (int)(5 * GlobalConstants.dpiFactor);
            }
            else
            {
                lblVacationBalance.Left = Text1[16].Right - lblVacationBalance.Width + (int)(5 * GlobalConstants.dpiFactor);
            }

            // Left Column of Footer Group
            Label2[0].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            // Footer controls are resized in label and box pairs or triples. Each column's boxes
            // share one width so its rows stay aligned.
            Text1[19].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[22].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            // Label2[0] gets a new width but never a new Left. The Text1[19] column is the fixed
            // anchor that the footer chain starts from.
            Label2[3].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[20].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[23].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[4].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[21].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[13].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[5].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[24].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[26].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[6].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[25].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[27].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[7].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[15].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[8].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            // Middle Column of Footer Group
            Label2[8].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[34].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[17].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[14].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[18].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            Label2[15].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[29].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            // Right Column of Footer Group
            Label2[9].Width = footerLabelDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[37].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;
            Text1[35].Width = footerTextBoxDesignWidth - (int)footerDesignIncreaseSpread;

            //// Begin Footer Column Layout
            currentLeft = Text1[19].Left + Text1[19].Width + spaceBetweenFooterColumns;

            // Each footer column's Left is the previous column's Left plus its new width plus
            // spaceBetweenFooterColumns. The order of the chain matters because each step reads
            // the value the step before it wrote.
            Label2[3].Left = currentLeft;
            Text1[20].Left = currentLeft;
            Text1[23].Left = currentLeft;

            // The step is measured from Text1[20], which has the same width and Left as the rest
            // of its column.
            currentLeft = Text1[20].Left + Text1[20].Width + spaceBetweenFooterColumns;

            Label2[4].Left = currentLeft;
            Text1[21].Left = currentLeft;
            Text1[13].Left = currentLeft;

            currentLeft = Text1[21].Left + Text1[21].Width + spaceBetweenFooterColumns;

            Label2[5].Left = currentLeft;
            Text1[24].Left = currentLeft;
            Text1[26].Left = currentLeft;

            currentLeft = Text1[24].Left + Text1[24].Width + spaceBetweenFooterColumns;

            Label2[6].Left = currentLeft;
            Text1[25].Left = currentLeft;
            Text1[27].Left = currentLeft;

            currentLeft = Text1[25].Left + Text1[25].Width + spaceBetweenFooterColumns;

            Label2[7].Left = currentLeft;
            Text1[15].Left = currentLeft;
            Text1[8].Left = currentLeft;

            currentLeft = Text1[15].Left + Text1[15].Width + spaceBetweenFooterColumns;

            Label2[8].Left = currentLeft;
            Text1[34].Left = currentLeft;
            Text1[17].Left = currentLeft;

            currentLeft = Text1[34].Left + Text1[34].Width + spaceBetweenFooterColumns;

            Label2[14].Left = currentLeft;
            Text1[18].Left = currentLeft;

            currentLeft = Text1[18].Left + Text1[18].Width + spaceBetweenFooterColumns;

            Label2[15].Left = currentLeft;
            Text1[29].Left = currentLeft;

            currentLeft = Text1[29].Left + Text1[29].Width + spaceBetweenFooterColumns;

            // The last footer column, Label2[9] with Text1[37] and Text1[35], ends the chain, so
            // its position depends on every width set earlier in this method.
            Label2[9].Left = currentLeft;
            Text1[37].Left = currentLeft;
            Text1[35].Left = currentLeft;
        }

        /// <summary>
        /// Cleanup when the form closes: menu handlers are detached, owned helpers are disposed,
        /// global form bookkeeping is released, and the shared lookup globals are cleared.
        /// </summary>
        private void Frm5_2_2_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Only the top-level menu items are passed in; RemoveMenuItemHandlers is handed each
            // of them in turn.
            foreach (ToolStripMenuItem t in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(t);
            }
            // popup and _dropMan are disposed here, so nothing may use them after the form has
            // closed.
            popup.Dispose();
            _dropMan.Dispose();

            FormManager.Frm_Unl_Glb(this);

            // Clear these strings when exiting the form thus the contents of these variables 
            // will not affect other forms
            GlobalConstants.WndSql = "";
            // WndSql and WndSrc are reset so a pending lookup filter does not leak into the next
            // form that reads them. WndTbl is left as it is.
            GlobalConstants.WndSrc = 0;

            // Hide and close the UDF window
            if (customFields != null)
            {
                // The custom fields window is both closed and disposed. The resize handler only
                // closes it.
                customFields.Close();
                customFields.Dispose();
            }
        }
        /// <summary>
        /// A column width change in Grid1 is passed on with the header button and text box paired
        /// with that grid, the same pair the resize handler uses for tab 0.
        /// </summary>
        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            // The sort helper receives the grid, the flag false and the
            // sortedEditableGridWithLineNum field by ref, so the call may update that field.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);

            // After a sort the old multi-selection is cleared and the current row and column
            // header cells are repainted.
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        /// <summary>
        /// Sets the shared lookup globals for the double-clicked column, then hands the
        /// double-click to GridManager.Grd_Dbc. Column 4 looks up table srvinv with no filter.
        /// Column 9 filters by the record number typed in column 5. Any other column clears all
        /// three globals.
        /// </summary>
        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            switch (Grid1.Col)
            {
                case 4:
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndTbl = "srvinv";
                    GlobalConstants.WndSrc = 1;
                    break;
                case 9:
                    // Column 9 needs a value in column 5 on the same row. With an empty column 5,
                    // the user is warned and no lookup is started.
                    if (Grid1.get_TextMatrix(Grid1.Row, 5) == "")
                    {
                        Messaging.MBMessageBox.mbMsgBox("No job entered on this line!");
                        return;
                    }

                    // The filter is built from the numeric value of column 5. For example, "123"
                    // yields "recnum = 123". WndTbl is not set in this case and keeps its previous
                    // value.
                    GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                    GlobalConstants.WndSrc = 1;
                    break;
                default:
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndTbl = "";
                    GlobalConstants.WndSrc = 0;
                    break;
            }

            // The lookup globals are already set when GridManager.Grd_Dbc is called, and every
            // branch that reaches this line sets them first.
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            // Records the cell's text on entry. The leave-cell handler compares against it to
            // decide whether to recalculate, and the pay type and pay group prompts use it to skip
            // unchanged single cells.
            TimDta = Grid1.CtlText;
        }
        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // The tab is switched to the first page only while Grid1 is redrawing, so focus
            // changes during a resize, when Redraw is false, do not flip tabs.
            if (Grid1.Redraw)
            {
                if (SSTab1.SelectedIndex != 0)
                {
                    SSTab1.SelectedIndex = 0;
                }
            }
            // Grd_Gfc is called on every focus entry, whether or not the tab was switched.
            GridManager.Grd_Gfc(Grid1);
        }
        /// <summary>
        /// Handles Grid1 keys in this order: F12 field history, lookup setup for columns 9 and 4,
        /// blocking of edit keys when popups are disabled, generic key handling, and finally
        /// recalculation after Delete or Ctrl+X.
        /// </summary>
        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            // F12 is taken only when the current cell has recorded change history; otherwise F12
            // falls through to the ordinary key handling.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The row's record id is read from the last grid column, Cols - 1. It is matched
                // with the column's data field against timecardGridHistories.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> timecardGridRowHistoryChanges = timecardGridHistories.FindAll(delegate (FieldChange x)
                {
                    return x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField;
                });
                // When no history entries match, no history window opens, but the key is still
                // marked handled below.
                if (timecardGridRowHistoryChanges.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(timecardGridRowHistoryChanges, timecardGridRowHistoryChanges[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                // Marks F12 as handled so nothing else acts on it once history was checked.
                eventArgs.Handled = true;
            }
            else
            {
                // In column 9 the listed mouse-button and function keys start a lookup on the job
                // number in column 5.
                if (Grid1.Col == 9 && (eventArgs.KeyCode == Keys.MButton || eventArgs.KeyCode == Keys.XButton1 || eventArgs.KeyCode == Keys.XButton2 || eventArgs.KeyCode == Keys.F4 || eventArgs.KeyCode == Keys.F5 || eventArgs.KeyCode == Keys.F6 || eventArgs.KeyCode == Keys.F9))
                {
                    GlobalConstants.JobAct = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                    // A column 5 value whose numeric form is "0" counts as no job. The user is
                    // warned and the method returns before any GridManager key handling runs.
                    if (GlobalConstants.JobAct == "0")
                    {
                        Messaging.MBMessageBox.mbMsgBox("No job entered on this line!");
                        return;
                    }
                    else
                    {
                        // WndSql uses the same "recnum = N" form as the double-click handler.
                        GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                        GlobalConstants.WndSrc = 1;
                    }
                }
                // F4 and F5 in column 4 set up a srvinv lookup. This check is separate from the
                // column 9 check above, so each column gets its own lookup.
                if (eventArgs.KeyCode == Keys.F4 || eventArgs.KeyCode == Keys.F5)
                {
                    if (Grid1.Col == 4)
                    {
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndTbl = "srvinv";
                        GlobalConstants.WndSrc = 1;
                    }
                }

                int b = 0;
                string PopupDisabled = string.Empty;

                // Set_Disabl_Pop fills PopupDisabled by ref. Any non-empty result means popups are
                // disabled on this form.
                Set_Disabl_Pop(ref PopupDisabled);
                if (PopupDisabled.Length > 0)
                {
                    int vb6Modifier = CodePort.EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);
                    // && binds tighter than ||, so the blocked keys are Insert, Delete, X with VB6
                    // modifier value 2, and V with VB6 modifier value 2. Each of them beeps and
                    // stops, so no rows change.
                    if (eventArgs.KeyCode == Keys.Insert || eventArgs.KeyCode == Keys.Delete || eventArgs.KeyCode == Keys.X && vb6Modifier == 2 || eventArgs.KeyCode == Keys.V && vb6Modifier == 2)
                    {
                        SystemSounds.Beep.Play();
                        return;
                    }
                }

                // Grd_Dwn_Spc runs for every key that gets this far and may update TimDta through
                // its ref parameter.
                GridManager.Grd_Dwn_Spc(ref TimDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
                // F8 opens the pick list only when the selection is one cell, meaning Col equals
                // ColSel and Row equals RowSel. With a larger selection, F8 goes to the generic
                // handler instead.
                if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
                {
                    Pck_Lst();
                }
                else
                {
                    // The generic handler also receives the job and phase found through
                    // GridManager.FindJobAndPhase with the fields tmcdln.jobnum and tmcdln.phsnum,
                    // and may change the Changes field by ref.
                    GridManager.Grd_Dwn(ref b, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, GridManager.FindJobAndPhase(Grid1, Text2, "tmcdln.jobnum", "tmcdln.phsnum"));

                    // The security indicator is refreshed only when security display is on.
                    if (IsShowingSecurity)
                    {
                        FormManager.UpdateSecurityIndicator(Grid1);
                    }
                }

                // Deleting or cutting removes values, so the grid is recalculated. This test needs
                // Modifiers to equal Control exactly, unlike the VB6 modifier test above.
                if (eventArgs.KeyCode == Keys.Delete || eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X)
                {
                    Clc_Grid1();
                }
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Typing '?' sets the lookup globals in the same way as a double-click, except that
            // column 9 also clears WndTbl here.
            if (eventArgs.KeyChar == '?')
            {
                switch (Grid1.Col)
                {
                    case 4:
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndSrc = 1;
                        GlobalConstants.WndTbl = "srvinv";
                        break;
                    case 9:
                        GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                        GlobalConstants.WndSrc = 1;
                        GlobalConstants.WndTbl = "";
                        break;
                    default:
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndSrc = 0;
                        GlobalConstants.WndTbl = "";
                        break;
                }
            }
            // The typed character goes to GridManager.Grd_Prs as an int code by ref, together with
            // Text2, the Changes field and the header button.
            int tempTypedChar = eventArgs.KeyChar;

            GridManager.Grd_Prs(ref tempTypedChar, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }
        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            int SingleCell = 0;
            string PopupData = string.Empty;
            // Grd_Lvc always runs first. The column-specific work below happens only while Grid1
            // is redrawing.
            GridManager.Grd_Lvc(Grid1);
            if (Grid1.Redraw)
            {
                switch (Grid1.Col)
                {
                    case 11:
                        // A selection whose RowSel equals Row covers one line. SingleCell is then
                        // set to -1, which lets the rate routines return early when the value did
                        // not change.
                        if (Grid1.RowSel == Grid1.Row)
                        {
                            // We need to only change the one line.
                            SingleCell = -1;
                        }


                        // Reads the pay type just typed. Zero or a negative number skips the
                        // refresh check below.
                        int payTypeEntered = (int)StringUtilities.MBString.Str_Num_Val(Grid1.CtlText);

                        if (payTypeEntered > 0)
                        {
                            // A pay type missing from the cached _payTypes list causes the list to
                            // be reloaded from the database. Otherwise Chg_PyTyp could not map a
                            // newly added type to its system pay type.
                            if (!_payTypes.Exists(pt => pt.RecordNumber == payTypeEntered))
                            {
                                using (Connection con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    _payTypes = BusinessLogic.Payroll.GetCustomPayTypes(con);
                                }
                            }
                        }

                        // Chg_PyTyp runs before TimDta is refreshed at the end of this method, so
                        // it can still compare against the text from cell entry.
                        Chg_PyTyp(SingleCell);

                        break;
                    case 12:
                        if (Grid1.RowSel == Grid1.Row)
                        {
                            // We need to only change the one line.
                            SingleCell = -1;
                        }
                        // DoEvents is called before and after the pay group prompts, letting
                        // pending window messages run around the message boxes. Grd_Lvc is called
                        // a second time after the rates may have been rewritten.
                        System.Windows.Forms.Application.DoEvents();
                        Chg_PyGrp(SingleCell);
                        GridManager.Grd_Lvc(Grid1);
                        System.Windows.Forms.Application.DoEvents();
                        break;
                }
                // Recalculation happens only when the cell's text differs from its text on entry.
                // TimDta is then set to the current text, so a second leave without an edit does
                // not recalculate again.
                if (TimDta != Convert.ToString(Grid1.CtlText))
                {
                    Clc_Grid1();
                }
                TimDta = Grid1.CtlText;
            }
        }
        /// <summary>
        /// After a pay group change in column 12, offers, for each selected row, to replace the
        /// row's pay rate (column 13) or piece rate (column 15) with a rate based on the new group.
        /// The row's pay type in column 11 decides which rate applies. Each change needs a Yes
        /// answer, asked line by line.
        /// </summary>
        private void Chg_PyGrp(int SingleCell)
        {
            decimal CurRate = 0M;
            decimal NewRate = 0M;
            string PopupData = string.Empty;
            decimal PieRte = 0m;

            decimal CurGroup = 0M;
            int v = 0;

            int loop = 0;
            int endLoop = 0;

            // Acts only when the current column is the pay group column.
            if (Grid1.Col != 12)
            {
                return;
            }

            // For a single line, a pay group equal to the text captured on entering the cell
            // means nothing changed, so return before any prompt.
            if (SingleCell == -1)
            {
                // With more than one selected row, no early return happens even if the current
                // cell is unchanged, so every row in the range is still checked.
                if (TimDta == Grid1.CtlText)
                {
                    return;
                }
            }

            // endLoop gets the lower of Row and RowSel and loop gets the higher, so the for loop
            // runs from top to bottom whichever way the selection was dragged. For example, Row 5
            // and RowSel 2 check rows 2 to 5.
            if (Grid1.RowSel >= Grid1.Row)
            {
                endLoop = Grid1.Row;
                loop = Grid1.RowSel;
            }
            else
            {
                endLoop = Grid1.RowSel;
                loop = Grid1.Row;
            }

            // The header rates in Text1[7], Text1[9] and Text1[10] are read once and used for
            // every row. They are the "employee's" Regular, Overtime and Premium rates named in
            // the prompts.
            decimal HigRte1 = StringUtilities.MBString.Str_Num_Val(Text1[7].Text);
            decimal HigRte2 = StringUtilities.MBString.Str_Num_Val(Text1[9].Text);
            decimal HigRte3 = StringUtilities.MBString.Str_Num_Val(Text1[10].Text);
            // A single connection is opened for the whole loop and used only for the piece rate
            // lookup.
            using (Connection con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int systemPayType = 0;
                // The new group comes from the current cell and is applied to every row in the
                // range. Rows do not use their own column 12 values.
                CurGroup = StringUtilities.MBString.Str_Num_Val(Grid1.CtlText);

                for (v = endLoop; v <= loop; v++)
                {
                    NewRate = 0;
                    PopupData = "";
                    int rowPayType = (int)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 11));
                    // A pay type not found in _payTypes yields the default 0. Such a row fails
                    // both the 1 to 6 test and the 7 test, so it is skipped.
                    systemPayType = _payTypes.Where(x => x.RecordNumber == rowPayType).Select(x => x.SystemPayType).FirstOrDefault();

                    CurRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 13));
                    PieRte = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 15));

                    // Hourly pay types 1 to 6 are considered only when the row already has a
                    // non-zero pay rate, so blank rates are never filled in.
                    if (systemPayType > 0 && systemPayType < 7 && CurRate != 0)
                    {
                        switch (systemPayType)
                        {
                            case 1:
                            case 4:
                            case 5:
                            case 6:
                                // A group of 0 or less falls back to the header rate.
                                if (CurGroup > 0)
                                {
                                    GetPaygroupPayRates(CurGroup);
                                    // With Mnu_UseHighRate checked, the group rate is used only if
                                    // it is higher than the header rate. For example, a header
                                    // Regular of 20 and a group rate of 18 offers 20 when checked
                                    // and 18 when unchecked. Either offer is made only if it
                                    // differs from the current rate.
                                    if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt1 > HigRte1))
                                    {
                                        if (GrpRt1 != CurRate)
                                        {
                                            NewRate = GrpRt1;
                                            PopupData = "Paygroup# " + CurGroup.ToString() + "'s Regular";
                                        }
                                    }
                                    else
                                    {
                                        // Check if current rate is different
                                        if (HigRte1 != CurRate)
                                        {
                                            NewRate = HigRte1;
                                            PopupData = "the employee's Regular";
                                        }
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte1 != CurRate)
                                    {
                                        NewRate = HigRte1;
                                        PopupData = "the employee's Regular";
                                    }
                                }
                                break;
                            case 2:
                                //  Overtime
                                if (CurGroup > 0)
                                {
                                    GetPaygroupPayRates(CurGroup);
                                    if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt2 > HigRte2))
                                    {
                                        if (GrpRt2 != CurRate)
                                        {
                                            NewRate = GrpRt2;
                                            PopupData = "Paygroup# " + CurGroup.ToString() + "'s Overtime";
                                        }
                                    }
                                    else
                                    {
                                        // Check if current rate is different
                                        if (HigRte2 != CurRate)
                                        {
                                            NewRate = HigRte2;
                                            PopupData = "the employee's Overtime";
                                        }
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte2 != CurRate)
                                    {
                                        NewRate = HigRte2;
                                        PopupData = "the employee's Overtime";
                                    }
                                }
                                break;
                            case 3:
                                // Premium
                                if (CurGroup > 0)
                                {
                                    GetPaygroupPayRates(CurGroup);
                                    if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt3 > HigRte3))
                                    {
                                        if (GrpRt3 != CurRate)
                                        {
                                            NewRate = GrpRt3;
                                            PopupData = "Paygroup# " + CurGroup.ToString() + "'s Premium";
                                        }
                                    }
                                    else
                                    {
                                        // Check if current rate is different
                                        if (HigRte3 != CurRate)
                                        {
                                            NewRate = HigRte3;
                                            PopupData = "the employee's Premium";
                                        }
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte3 != CurRate)
                                    {
                                        NewRate = HigRte3;
                                        PopupData = "the employee's Premium";
                                    }
                                }
                                break;
                        }

                        // An empty PopupData means the rate already matches, so no prompt appears.
                        if (PopupData != "")
                        {
                            // A pay rate column of width 0 is hidden, and the prompt then leaves
                            // out the rate value. Either way, a Yes writes the new rate to four
                            // decimals.
                            if (Grid1.get_ColWidth(13) > 0)
                            {
                                if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line " + v.ToString() + " to " + PopupData + " rate of " + StringUtilities.MBString.Str_Fmt_Num(NewRate, 4) + "?", 36) == MBMessageBox.mbYes)
                                {
                                    Grid1.set_TextMatrix(v, 13, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                                }
                            }
                            else
                            {
                                if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line " + v.ToString() + " to " + PopupData + " rate?", 36) == MBMessageBox.mbYes)
                                {
                                    Grid1.set_TextMatrix(v, 13, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                                }
                            }
                        }
                    }
                    // Piecework rows (system type 7) with a non-zero piece rate compare against
                    // the group's pcerte value from the paygrp table.
                    if (systemPayType == 7 && PieRte != 0)
                    {

                        // When the group is 0 or less, NewRate stays 0 from the start of the row
                        // and is compared with that value.
                        if (CurGroup > 0)
                        {
                            NewRate = StringUtilities.MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(con, "paygrp", "pcerte", CurGroup.ToString(), "recnum"));
                        }

                        // Check if rate is the same
                        if (NewRate != PieRte)
                        {
                            // As with pay rates, the piece rate value is shown in the prompt only
                            // while column 15 is visible.
                            if (Grid1.get_ColWidth(15) > 0)
                            {
                                if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line " + v.ToString() + " to Paygroup# " + CurGroup.ToString() + "'s Piece rate of " + StringUtilities.MBString.Str_Fmt_Num(NewRate, 4) + "?", 36) == MBMessageBox.mbYes)
                                {
                                    Grid1.set_TextMatrix(v, 15, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                                }
                            }
                            else
                            {
                                if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line " + v.ToString() + " to Paygroup# " + CurGroup.ToString() + "'s Piece rate?", 36) == MBMessageBox.mbYes)
                                {
                                    Grid1.set_TextMatrix(v, 15, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a pay type change in column 11, offers, for each selected row, to replace the pay
        /// or piece rate with the rate for the new type, using each row's own pay group from column
        /// 12. It mirrors Chg_PyPyGrp's rate rules; the difference is which value is shared across
        /// the rows.
        /// </summary>
        private void Chg_PyTyp(int SingleCell)
        {
            //***************************************************************************
            //
            // Purpose: And Ask to Change Pay Rate on Pay Type Change
            // AND Paygroup Change if necessary
            //
            // Inputs:  SingleCell       : Changing only one cell - 0/-1
            //
            //***************************************************************************


            decimal CurRate = 0M;
            decimal NewRate = 0M;
            decimal CurGroup = 0M;
            decimal PieRte = 0m;
            string PopupData = string.Empty;
            int v = 0;
            int PyTyp = 0;
            int loop = 0;
            int endLoop = 0;

            // Acts only when the current column is the pay type column.
            if (Grid1.Col != 11)
            {
                return;
            }

            if (SingleCell == -1)
            {
                if (TimDta == Grid1.CtlText)
                {
                    return;
                }
            }

            // Orders the row range top to bottom in the same way as Chg_PyGrp.
            if (Grid1.RowSel >= Grid1.Row)
            {
                endLoop = Grid1.Row;
                loop = Grid1.RowSel;
            }
            else
            {
                endLoop = Grid1.RowSel;
                loop = Grid1.Row;
            }

            decimal HigRte1 = StringUtilities.MBString.Str_Num_Val(Text1[7].Text);
            decimal HigRte2 = StringUtilities.MBString.Str_Num_Val(Text1[9].Text);
            decimal HigRte3 = StringUtilities.MBString.Str_Num_Val(Text1[10].Text);
            // The typed pay type number is replaced by its system pay type from _payTypes. An
            // unknown type becomes 0, which matches no case below and is not 7, so nothing is
            // offered.
            PyTyp = (int)StringUtilities.MBString.Str_Num_Val(Grid1.CtlText);
            var systemPayType = _payTypes.Where(x => x.RecordNumber == PyTyp).Select(x => x.SystemPayType).FirstOrDefault();
            PyTyp = systemPayType;

            // Each pass resets PopupData and NewRate, so a prompt left over from one row cannot
            // carry into the next.
            for (v = endLoop; v <= loop; v++)
            {
                PopupData = "";
                NewRate = 0;
                // Unlike Chg_PyGrp, the pay group here is read per row. Rows in one selection can
                // therefore be offered different group rates.
                CurGroup = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 12));
                CurRate = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 13));
                PieRte = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(v, 15));

                if (PyTyp < 7 && CurRate != 0)
                {
                    switch (PyTyp)
                    {
                        case 1: // Regular
                        case 4: // Sick
                        case 5: // Vacation
                        case 6: // Personal
                            if (CurGroup > 0)
                            {
                                // GetPaygroupPayRates only queries again when the group differs
                                // from the last one loaded. A run of rows with the same group
                                // reuses GrpRt1..GrpRt3.
                                GetPaygroupPayRates(CurGroup);
                                // The rule for Mnu_UseHighRate is the same as in Chg_PyGrp: when
                                // checked, the group rate must be higher than the header rate to
                                // win.
                                if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt1 > HigRte1))
                                {
                                    if (GrpRt1 != CurRate)
                                    {
                                        NewRate = GrpRt1;
                                        PopupData = "Paygroup# " + CurGroup.ToString() + "'s Regular";
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte1 != CurRate)
                                    {
                                        NewRate = HigRte1;
                                        PopupData = "the employee's Regular";
                                    }
                                }
                            }
                            else
                            {
                                // Check if current rate is different
                                if (HigRte1 != CurRate)
                                {
                                    NewRate = HigRte1;
                                    PopupData = "the employee's Regular";
                                }
                            }
                            break;
                        case 2:
                            //  Overtime
                            if (CurGroup > 0)
                            {
                                GetPaygroupPayRates(CurGroup);
                                if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt2 > HigRte2))
                                {
                                    if (GrpRt2 != CurRate)
                                    {
                                        NewRate = GrpRt2;
                                        PopupData = "Paygroup# " + CurGroup.ToString() + "'s Overtime";
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte2 != CurRate)
                                    {
                                        NewRate = HigRte2;
                                        PopupData = "the employee's Overtime";
                                    }
                                }
                            }
                            else
                            {
                                // Check if current rate is different
                                if (HigRte2 != CurRate)
                                {
                                    NewRate = HigRte2;
                                    PopupData = "the employee's Overtime";
                                }
                            }
                            break;
                        case 3:
                            // Premium
                            if (CurGroup > 0)
                            {
                                GetPaygroupPayRates(CurGroup);
                                if (!Mnu_UseHighRate.Checked || (Mnu_UseHighRate.Checked && GrpRt3 > HigRte3))
                                {
                                    if (GrpRt3 != CurRate)
                                    {
                                        NewRate = GrpRt3;
                                        PopupData = "Paygroup# " + CurGroup.ToString() + "'s Premium";
                                    }
                                }
                                else
                                {
                                    // Check if current rate is different
                                    if (HigRte3 != CurRate)
                                    {
                                        NewRate = HigRte3;
                                        PopupData = "the employee's Premium";
                                    }
                                }
                            }
                            else
                            {
                                // Check if current rate is different
                                if (HigRte3 != CurRate)
                                {
                                    NewRate = HigRte3;
                                    PopupData = "the employee's Premium";
                                }
                            }
                            break;
                    }
                    // No prompt is shown when the chosen rate already equals the row's current
                    // rate.
                    if (PopupData != "")
                    {
                        // If user sees the Pay Rate
                        if (Grid1.get_ColWidth(13) > 0)
                        {
                            if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line " + v.ToString() + " to " + PopupData + " rate of " + StringUtilities.MBString.Str_Fmt_Num(NewRate, 4) + "?", 36) == MBMessageBox.mbYes)
                            {
                                Grid1.set_TextMatrix(v, 13, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                            }
                        }
                        // If user doesn't see the Pay Rate
                        else
                        {
                            if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Pay Rate on line " + v.ToString() + " to " + PopupData + " rate?", 36) == MBMessageBox.mbYes)
                            {
                                Grid1.set_TextMatrix(v, 13, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                            }
                        }
                    }
                }
                // END Set PopupData to pay types' rates.

                if (PyTyp == 7 && PieRte != 0)
                {
                    // Change the Piece Rate if the Paytype = Piecework (7)
                    if (CurGroup > 0)
                    {

                        // A connection is opened per piecework row that has a group, only to read
                        // that group's pcerte value.
                        using (Connection con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            NewRate = StringUtilities.MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(con, "paygrp", "pcerte", CurGroup.ToString(), "recnum"));
                        }

                        // Check if rate is the same
                        if (NewRate != PieRte)
                        {
                            // Unlike Chg_PyGrp, a piece rate is offered only when the row has a
                            // group above 0 and its rate differs.
                            PopupData = "Paygroup# " + CurGroup.ToString() + "'s Piece";
                        }
                    }


                    if (PopupData != "")
                    {
                        // If user sees the piece rate
                        if (Grid1.get_ColWidth(15) > 0)
                        {
                            // A Yes writes the group's piece rate to column 15 with four decimals.
                            // The value appears in the prompt only while that column is visible.
                            if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line " + v.ToString() + " to " + PopupData + " rate of " + StringUtilities.MBString.Str_Fmt_Num(NewRate, 4) + "?", 36) == MBMessageBox.mbYes)
                            {
                                Grid1.set_TextMatrix(v, 15, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                            }
                        }
                        // If user doesn't see the piece rate
                        else
                        {
                            if (Messaging.MBMessageBox.mbMsgBox("Do you want to change the Piece Rate on line " + v.ToString() + " to " + PopupData + " rate?", 36) == MBMessageBox.mbYes)
                            {
                                Grid1.set_TextMatrix(v, 15, StringUtilities.MBString.Str_Fmt_Num(NewRate, 4));
                            }
                        }
                    }
                }
                // END Change the Piece Rate if the Paytype = Piecework (7)
            }

        }

        /// <summary>
        /// Loads payrt1, payrt2 and payrt3 for a pay group into GrpRt1..GrpRt3. Callers read those
        /// fields right after calling.
        /// </summary>
        private void GetPaygroupPayRates(decimal payGroup)
        {
            //***************************************************************************
            //
            // Purpose: Sets module level variables of Paygroup's rates
            //
            // Inputs:  payGroup : Current Paygroup selected
            //
            // Notes: GrpRt's are here for performance - We don't query paygroup table at a
            // paygroup change each time
            //
            //***************************************************************************
            Connection con;

            // A group of 0 or less leaves the cached rates and LstGrp untouched. Both callers only
            // pass groups above 0.
            if (payGroup > 0)
            {
                if (payGroup != LstGrp)
                {
                    using (con = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The three rates come back in one buffer. Str_Nxt_Str is called three
                        // times on it by ref, yielding the values in the order requested: payrt1,
                        // payrt2, payrt3.
                        string installBuff = DataAccess.MiddleMan.GetField(con, "paygrp", "payrt1,payrt2,payrt3", payGroup.ToString(), "recnum");
                        GrpRt1 = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref installBuff, "\t"));
                        GrpRt2 = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref installBuff, "\t"));
                        GrpRt3 = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref installBuff, "\t"));
                        // LstGrp is set after all three rates are loaded, so later calls for the
                        // same group skip the query.
                        LstGrp = payGroup;
                    }
                }
            }
        }
    }
}
