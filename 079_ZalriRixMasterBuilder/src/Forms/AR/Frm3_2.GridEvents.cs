/*
 * Handles resizing, moving and closing of an entry form, and the events of its line-item grid
 * Grid1. Resize redraws the grid through GridManager and keeps a separate custom-fields window
 * beside the form. It then calls CompressTheForm, which recomputes the widths and positions of the
 * header fields and five footer columns. Most grid events go to GridManager, with extra local
 * steps: unlocking a posted record before an edit, importing part data, filling Canada-edition
 * holdback and sales-tax defaults, and recalculating through Clc_Grd. EntDta holds the cell text
 * captured on entry, and LeaveCellSpecial compares against it to detect edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Timer=System.Timers.Timer;
using PelraRo.Core.Facades.ApplicationTelemetry;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Enums;
using ZalriRix.BusinessObjects.PM;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.AppInit.InitialData;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Front;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using Keys=System.Windows.Forms.Keys;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.ApplicationEvents;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_2
	{
        private void Frm3_2_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resize fires while the designer code is still building controls, so layout work
			// waits until those controls exist.
			if (isInitializingComponent) return;

			// Redraw is turned off around the scroll sync so the grid repaints once rather than
			// for each change Grd_Scrl makes.
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

            // A bolted custom-fields window is attached to the form's right edge. Maximizing
            // leaves no room for it, so it is closed, the reference cleared and docking saved as
            // off. Otherwise it is moved to follow the form.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;
                        // The docked window is never taller than the form; a shorter one keeps its
                        // own height.
                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }
                }
            }

            // Layout runs after the docked window is placed. The title is rebuilt last because
            // GetDynamicWindowTitle takes the new width and the caption buttons into account.
            CompressTheForm();

            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Spreads the form's width over the header and footer fields. Header fields shrink by a
        /// third of the shortfall against the design width; integer division truncates, and a wider
        /// form gives a negative value, so they grow. Example: design 900, width 960 gives
        /// Difference -60 and recompression -20, so each header box becomes 20 wider. Width above
        /// the design minimum is split into 9 segments: 5 footer field widths and 4 gaps that widen
        /// the space before footer columns. Leftover pixels from the division are handed out one at
        /// a time.
        /// </summary>
        private void CompressTheForm()
        {
            int DivRemainder = 0;
            int ColWidths = 3;
            int Difference = formDesignWidth - this.Width;
            int TextBoxRecompression = Difference / ColWidths;

            int ExtraWidthMultiplier = 5;
            int ColCount = 4;
            int NameOfTotalSegments = ExtraWidthMultiplier + ColCount;
            int ExtraWidthPerSegment = (this.Width - formDesignMinimumWidth) / NameOfTotalSegments;
            // ColumnExtensionAmount starts equal to ExtraWidthPerSegment. It is kept separate
            // because the cap below can change one without the other.
            int ColumnExtensionAmount = (this.Width - formDesignMinimumWidth) / NameOfTotalSegments;

            // Example, supposing maximumLabelExpansionAmount were 8 and the extra width 95: 95/9
            // gives 10, which is over the cap. The excess (10-8)*4 = 8 moves to the five field
            // segments, so each gets 10 + 8/5 = 11 and each gap gets 8. In this branch
            // DivRemainder stays 0, so no leftover pixels are added.
            if (ColumnExtensionAmount > maximumLabelExpansionAmount)
            { // Our column will only expand to a certain extent. The rest goes to the textboxes.
                int heightToDistribute = (ColumnExtensionAmount - maximumLabelExpansionAmount) * ColCount;
                ColumnExtensionAmount = maximumLabelExpansionAmount;
                ExtraWidthPerSegment = ExtraWidthPerSegment + heightToDistribute / ExtraWidthMultiplier;
                NameOfTotalSegments = ExtraWidthMultiplier;
            }
            else
            {
                // Only the remainder is used here. Example: extra width 95 over 9 segments gives
                // 10 each with remainder 5. The five footer field widths then each get one more
                // pixel, and the gap offsets (checks 6 to 8) get none. The remainder is at most 8,
                // so the checks cover every case.
                Math.DivRem(this.Width - formDesignMinimumWidth, NameOfTotalSegments, out DivRemainder);
            }
            // Header widths depend only on the design widths and the recompression, not on the
            // segment split. The first column keeps its Left position; the second and third
            // columns are positioned from it below.
            Text1[1].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[7].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[3].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[8].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[9].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[2].Width = mediumTextBoxDesignWidth - TextBoxRecompression;
            Text1[11].Width = mediumTextBoxDesignWidth - TextBoxRecompression;
            Text1[12].Width = mediumTextBoxDesignWidth - TextBoxRecompression;
            Text1[10].Width = mediumTextBoxDesignWidth - TextBoxRecompression;
            Text1[14].Width = mediumTextBoxDesignWidth - TextBoxRecompression;
            ConTyp[1].Width = comboBoxDesignWidth - TextBoxRecompression;
            ConTyp[0].Width = comboBoxDesignWidth - TextBoxRecompression;
            Text1[17].Width = textBoxDesignWidth - TextBoxRecompression;
            Text1[18].Width = textBoxDesignWidth - TextBoxRecompression;

            //Now move the second column
            int SecondColumnX = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            // The second column starts after the resized first column plus a fixed gap. The width
            // set above must therefore be in place before this position is read.
            Text1[2].Left = SecondColumnX;
            Text1[11].Left = SecondColumnX;
            Text1[12].Left = SecondColumnX;
            Text1[10].Left = SecondColumnX;
            Text1[14].Left = SecondColumnX;

            //now move the third column
            int ThirdColumnX = Text1[2].Left + Text1[2].Width + spaceBeforeColumnThree;
            // The third column is chained from the second the same way, and the check box sits one
            // pixel further right than the combos and text boxes.
            ConTyp[1].Left = ThirdColumnX;
            ConTyp[0].Left = ThirdColumnX;
            Text1[17].Left = ThirdColumnX;
            Text1[18].Left = ThirdColumnX;
            Check1[3].Left = ThirdColumnX + 1;

            //Footer
            //Set the maximum and minimum sizes for each footer cell based on the design size
            //and how much of the extra width should go there
            int FirstFooterColumnWidth = footerFieldMininumSize + ExtraWidthPerSegment;
            FirstFooterColumnWidth = FirstFooterColumnWidth + (DivRemainder >= 1 ? 1 : 0); // this is a dumb rounding error fix for .net.
            // Each footer column is a vertical stack of text boxes that share one width. All five
            // columns start from the same minimum and segment share and differ only by the
            // leftover-pixel bump.
            Text1[19].Width = FirstFooterColumnWidth;
            Text1[22].Width = FirstFooterColumnWidth;
            Text1[41].Width = FirstFooterColumnWidth;
            Text1[42].Width = FirstFooterColumnWidth;
            Text1[43].Width = FirstFooterColumnWidth;
            Text1[44].Width = FirstFooterColumnWidth;
            Text1[28].Width = FirstFooterColumnWidth;

            int SecondFooterColumnWidth = footerFieldMininumSize + ExtraWidthPerSegment;
            SecondFooterColumnWidth = SecondFooterColumnWidth + (DivRemainder >= 2 ? 1 : 0);
            Text1[20].Width = SecondFooterColumnWidth;
            Text1[23].Width = SecondFooterColumnWidth;
            Text1[47].Width = SecondFooterColumnWidth;
            Text1[48].Width = SecondFooterColumnWidth;
            Text1[49].Width = SecondFooterColumnWidth;
            Text1[57].Width = SecondFooterColumnWidth;
            Text1[30].Width = SecondFooterColumnWidth;

            int ThirdFooterColumnWidth = footerFieldMininumSize + ExtraWidthPerSegment;
            ThirdFooterColumnWidth = ThirdFooterColumnWidth + (DivRemainder >= 3 ? 1 : 0);
            Text1[21].Width = ThirdFooterColumnWidth;
            Text1[13].Width = ThirdFooterColumnWidth;
            Text1[45].Width = ThirdFooterColumnWidth;
            Text1[46].Width = ThirdFooterColumnWidth;
            Text1[58].Width = ThirdFooterColumnWidth;
            Text1[35].Width = ThirdFooterColumnWidth;

            int FourthFooterColumnWidth = footerFieldMininumSize + ExtraWidthPerSegment;
            FourthFooterColumnWidth = FourthFooterColumnWidth + (DivRemainder >= 4 ? 1 : 0);
            Text1[24].Width = FourthFooterColumnWidth;
            Text1[26].Width = FourthFooterColumnWidth;
            Text1[50].Width = FourthFooterColumnWidth;
            Text1[51].Width = FourthFooterColumnWidth;
            Text1[52].Width = FourthFooterColumnWidth;
            Text1[34].Width = FourthFooterColumnWidth;

            int FifthFooterColumnWidth = footerFieldMininumSize + ExtraWidthPerSegment;
            FifthFooterColumnWidth = FifthFooterColumnWidth + (DivRemainder >= 5 ? 1 : 0);
            Text1[25].Width = FifthFooterColumnWidth;
            Text1[27].Width = FifthFooterColumnWidth;
            Text1[32].Width = FifthFooterColumnWidth;
            Text1[53].Width = FifthFooterColumnWidth;
            Text1[54].Width = FifthFooterColumnWidth;
            Text1[55].Width = FifthFooterColumnWidth;
            Text1[56].Width = FifthFooterColumnWidth;
            Text1[31].Width = FifthFooterColumnWidth;

            // Footer columns are chained left to right. Each starts at the previous column's
            // Right, after its width is set, plus the fixed gap, plus the capped gap growth, plus
            // one leftover pixel when the remainder reaches 6, 7 or 8.
            int SecondFooterColumn = Text1[28].Right + spaceBetweenFooterColumns + ColumnExtensionAmount;
            SecondFooterColumn = SecondFooterColumn + (DivRemainder >= 6 ? 1 : 0);
            Text1[20].Left = SecondFooterColumn;
            Text1[23].Left = SecondFooterColumn;
            Text1[47].Left = SecondFooterColumn;
            Text1[48].Left = SecondFooterColumn;
            Text1[49].Left = SecondFooterColumn;
            Text1[57].Left = SecondFooterColumn;
            Text1[30].Left = SecondFooterColumn;

            int ThirdFooterColumn = Text1[30].Right + spaceBetweenFooterColumns + ColumnExtensionAmount;
            ThirdFooterColumn = ThirdFooterColumn + (DivRemainder >= 7 ? 1 : 0);
            Text1[21].Left = ThirdFooterColumn;
            Text1[13].Left = ThirdFooterColumn;
            Text1[45].Left = ThirdFooterColumn;
            Text1[46].Left = ThirdFooterColumn;
            Text1[58].Left = ThirdFooterColumn;
            Text1[35].Left = ThirdFooterColumn;

            int FourthFooterColumn = Text1[35].Right + spaceBetweenFooterColumns + ColumnExtensionAmount;
            FourthFooterColumn = FourthFooterColumn + (DivRemainder >= 8 ? 1 : 0);
            Text1[24].Left = FourthFooterColumn;
            Text1[26].Left = FourthFooterColumn;
            Text1[50].Left = FourthFooterColumn;
            Text1[51].Left = FourthFooterColumn;
            Text1[52].Left = FourthFooterColumn;
            Text1[34].Left = FourthFooterColumn;

            // The label for the fourth column's last box moves with that box, keeping 4 pixels to
            // its left.
            label34.Left = Text1[34].Left - label34.Width - 4;

            // The last column normally follows the fourth. It is pulled back to end 12 DPI-scaled
            // pixels inside the grid's right edge if its first box is below its maximum width or
            // if it would run past that edge.
            int FifthFooterColumn = Text1[34].Right + spaceBeforeLastFooterColumn + ColumnExtensionAmount;
            if (Text1[25].Width < Text1[25].MaximumSize.Width || FifthFooterColumn + Text1[25].Width > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor))
            {
                FifthFooterColumn = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[25].Width;
            }
            Text1[25].Left = FifthFooterColumn;
            Text1[27].Left = FifthFooterColumn;
            Text1[32].Left = FifthFooterColumn;
            Text1[53].Left = FifthFooterColumn;
            Text1[54].Left = FifthFooterColumn;
            Text1[55].Left = FifthFooterColumn;
            Text1[56].Left = FifthFooterColumn;
            Text1[31].Left = FifthFooterColumn;
        }

        private void Frm3_2_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Menu item handlers are detached before the form's other resources are released.
            foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }
            popup.Dispose();
            //Escape event does not fire in the control array. Move to the closed event.
            FormManager.Frm_Unl_Glb(this);
            // The record objects are closed before their references are set to null. The shared
            // window globals are reset so no other form reads this form's values after it is gone.
            RecCst.Close();
			RecEqp.Close();
            _dropMan.Dispose();
            
            GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			RecCst = null;
			RecEqp = null;
            // The custom-fields window is only closed and disposed when one is open; Resize may
            // already have closed it and set the reference to null.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
		}

        private void Frm3_2_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            // Moves before the form has loaded are ignored. After that, a visible bolted
            // custom-fields window follows the form's top-right corner, as in Resize.
            if (isInitializingComponent || !HasLoaded) return;

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

		private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{

			// Column resizing reuses the grid helper so the overlay controls Btn_Gtx[1] and Text2
			// stay aligned with the new column widths.
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
	
		private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
            // Grd_Srt needs a ref flag; its output is not used here. After sorting, the
            // multi-selection is cleared and the header row repainted so no stale highlight
            // remains.
            bool dummy = false;
			GridManager.Grd_Srt(Grid1, false, ref dummy);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}
	
		private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
            // A connection is opened for the unlock check and closed when the handler ends.
            using (Connection MBCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // A posted record can be opened for editing only when that feature is on, the
                // record is not a holdback bill, no invoice is being voided and the record number
                // in Text1[0] is filled in. LedgerProcessor decides whether this double-click is
                // an edit of a voidable record.
                if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill && _receivableInvoiceToVoid == null && Text1[0].Text.Length > 0 && LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, Text2.DataField, _userCanEditPostedRecord))
                {
                    MessagedAndUnlockedForEdit(MBCon);
                    FormManager.Frm_Set_Fcs(Grid1);
                }

                // The double-click edit starts here whether or not the unlock branch above ran.
                GridManager.Grd_Dbc(Grid1, Text2);
            }
        }

        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            // The text on entering a cell is kept so LeaveCellSpecial and key handling can tell
            // whether the cell changed.
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // The shared query global is cleared when the grid gains focus, so lookups no longer
            // see a query left by another control.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            using (Connection MBCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Cancel = 0;
                int KeyCode = (int)eventArgs.KeyCode;
                // Modifier flags sit in the high word of Keys, so dividing by 65536 turns Shift,
                // Control and Alt into 1, 2 and 4. Example: Ctrl+Shift+A gives 3.
                int Shift = (int)eventArgs.KeyData / 65536;

                // F12 on a cell with change history shows that history. The last grid column holds
                // each row's record id, and histories are matched on that id and on the field
                // behind the current column. The key is then marked handled and the handler
                // returns, so no grid key processing follows.
                if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
                {
                    int rowIdColumn = Grid1.Cols - 1;
                    string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                    List<FieldChange> cellHistories = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
                    if (cellHistories.Count > 0)
                    {
                        RecordHistory.ShowFieldHistory(cellHistories, cellHistories[0].DataField, "Row", Grid1.Row.ToString(), this);
                    }
                    eventArgs.Handled = true;
                    return;
                }

                // This works like the double-click unlock, but only when a single column is
                // selected. The cell edit starts only if MessagedAndUnlockedForEdit reports
                // success.
                if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill && _receivableInvoiceToVoid == null && Text1[0].Text.Length > 0 && Grid1.Col == Grid1.ColSel && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, Text2.DataField, _userCanEditPostedRecord) && MessagedAndUnlockedForEdit(MBCon))
                {
                    FormManager.Frm_Set_Fcs(Grid1);
                    GridManager.Grd_Dbc(Grid1, Text2);
                }

                // Special-key handling runs first and can update EntDta through its ref argument.
                GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
                // F8 on a single selected cell opens the pick list. Any other key goes through the
                // normal grid key handler, which can set Cancel and the shared Changes flag.
                if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
                {
                    Pck_Lst(MBCon);
                }
                else
                {
                    GridManager.Grd_Dwn(ref Cancel, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2), null, null);
                }

                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid1);
                }

                // Delete and Ctrl+X clear cells, so totals are recalculated. In the Canada
                // edition, clearing the holdback rate column alone also resets the rate later used
                // as the column 9 default, and the related invoice number in the grid is cleared.
                if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
                {
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        if (Grid1.Col == 9 && Grid1.ColSel == 9)
                        {
                            holdbackRate = 0.0M;
                        }
                        ClearRelatedInvoiceRecordNumberInGrid();
                    }
                    Clc_Grd();
                }
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // While the unlock message is in progress, typed characters are not passed to the
            // grid. The KeyAscii value returned by reference is not used afterwards.
            if (!_isMessagingToUnlock)
            {
                GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            }
        }

        private void Grid1_LeaveCellSpecial(Object eventSender, EventArgs eventArgs)
        {
            int costType = 0;
            int phaseNumber = 0;
            int jobNumber = 0;
            int importRow = 0;
            string taxRate = string.Empty;
            int manufacturerDetails = 0;
            string fieldMap = string.Empty;

            // Work is done only when the grid is painting and the cell text differs from what it
            // was on entry. Redraw is off during layout and bulk updates, and unchanged cells are
            // skipped.
            if (Grid1.Redraw && EntDta != Convert.ToString(Grid1.CtlText))
            {
                // Entering a value in the first column imports that item's data into the same row.
                // The field map lists pairs of grid column number and source field name. Job,
                // phase, cost type and import row are passed as 0. The manufacturer-details flag
                // is -1 when the menu item is checked and 0 otherwise. The tax rate comes from
                // Text1[9].
                if (Grid1.Col == 1 && Grid1.CtlText.Length > 0)
                {
                    using (Connection MBCon = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        fieldMap = "2,prtnme,3,alpnum,";
                        fieldMap = fieldMap + "4,prtunt,6,price,";
                        fieldMap = fieldMap + "8,taxble,18,lgract,";
                        fieldMap = fieldMap + "19,subact,20,cstcde";
                        manufacturerDetails = Mnu_ManfactDetails.Checked ? -1 : 0;
                        taxRate = MBString.Str_Num_Val(Text1[9].Text).ToString();
                        GridManager.Grd_Imp(MBCon, importRow, DftAcct, DftAcct, DftSubAcct, DftSubAcct, taxRate, jobNumber, phaseNumber, costType, 1, Grid1, fieldMap, BilBas, ClnDsc, manufacturerDetails);
                    }
                }

                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    // A holdback rate typed in column 9 becomes the rate used as the default for
                    // later rows, unless the holdback was entered manually.
                    if (Grid1.Col == 9 && Grid1.ColSel == 9 && !blnHoldbackManuallyEntered)
                    {
                        holdbackRate = MBString.Str_Num_Val(Grid1.CtlText);
                    }
                    // If a manual holdback amount in column 10 fails validation, the cell is
                    // restored to its text on entry. The handler then returns before recalculating
                    // and without updating EntDta.
                    if (Grid1.Col == 10 && Grid1.ColSel == 10 && !ValidateManuallyEnteredHoldbackAmount())
                    {
                        Grid1.CtlText = EntDta;
                        return;
                    }
                }

                // After recalculation, EntDta is updated to the new text, so leaving the cell
                // again without editing does not recalculate twice.
                Clc_Grd();
                EntDta = Grid1.CtlText;
            }
        }

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            string partNumber = string.Empty;
            string defaultValue = string.Empty;
            bool allowTaxEntry = false;

            // Only the GST, PST and HST amount columns (13, 15, 17) can be edited, and only when
            // Canadian sales-tax entry is allowed.
            if (allowCanadaSalesTaxEntry)
            {
                if (Grid1.Col == 13 || Grid1.Col == 15 || Grid1.Col == 17)
                {
                    allowTaxEntry = true;
                }
            }

            // Grd_Chg runs even while Redraw is off. The status bar and default values below are
            // skipped in that case, so bulk updates do not fill defaults.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled, false, _userCanEditPostedRecord, "", allowTaxEntry);

            if (!Grid1.Redraw) return;

            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

            switch (Grid1.Col)
            {
                // Case 2 fills a default only in the first row with an empty item column, using
                // the value in Text1[7]. Cases 5, 8 and 18 fill their default without checking
                // whether the cell is already filled.
                case 2:
                    if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0 && Text1[7].Text.Length > 0)
                    {
                        defaultValue = Text1[7].Text;
                        GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                    }
                    break;
                case 5:
                    GridManager.Grd_Dft(2, Text2, Grid1, "1.0000");
                    break;
                case 8:
                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        defaultValue = Text1[9].Text.Length > 0 ? "Yes" : "No";
                        GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                    }
                    break;
                case 9:
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 9).Length == 0)
                    {
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(holdbackRate));
                    }
                    break;
                case 10:
                    // Holdback is defaulted only when column 10 is empty and a rate is present.
                    // Example: extension 1,000.00 in column 7 at rate 10 gives 1,000 * 10 / 100 =
                    // 100.00.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 10).Length == 0 && Grid1.get_TextMatrix(Grid1.Row, 9).Length > 0)
                    {
                        decimal extension = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7));
                        decimal rate = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));
                        decimal holdbackAmount = extension * rate / 100;
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(holdbackAmount));
                    }
                    break;
                case 11:
                    // The net amount is recomputed on every visit, even if the cell is filled.
                    // Continuing the example: 1,000.00 - 100.00 = 900.00.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        decimal extension = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7));
                        decimal holdbackAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                        decimal netAmount = extension - holdbackAmount;
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(netAmount));
                    }
                    break;
                case 12:
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 12).Length == 0)
                    {
                        defaultValue = gstRate > 0 ? "Yes" : "No";
                        GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                    }
                    break;
                case 13:
                    // GST is the net amount times gstRate percent when column 12 starts with "Y",
                    // otherwise 0, formatted to 4 decimals. Example with gstRate 5: 900 * 5 / 100
                    // = 45.0000.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 13).Length == 0)
                    {
                        decimal netAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                        bool isTaxable = Grid1.get_TextMatrix(Grid1.Row, 12).StartsWith("Y");
                        decimal gstAmount = 0.0M;
                        if (isTaxable)
                        {
                            gstAmount = netAmount * gstRate / 100;
                        }
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(gstAmount, 4));
                    }
                    break;
                case 14:
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 14).Length == 0)
                    {
                        defaultValue = pstRate > 0 ? "Yes" : "No";
                        GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                    }
                    break;
                case 15:
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 15).Length == 0)
                    {
                        decimal netAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                        bool isTaxable = Grid1.get_TextMatrix(Grid1.Row, 14).StartsWith("Y");
                        decimal pstAmount = 0.0M;
                        if (isTaxable)
                        {
                            // With compounding, PST is charged on net plus the GST in column 13.
                            // Example with pstRate 8: (900 + 45) * 8 / 100 = 75.6000. Without
                            // compounding it is 900 * 8 / 100 = 72.0000.
                            if (isPstCompounded)
                            {
                                decimal gstAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 13));
                                pstAmount = (netAmount + gstAmount) * pstRate / 100;
                            }
                            else
                            {
                                pstAmount = netAmount * pstRate / 100;
                            }
                        }
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(pstAmount, 4));
                    }
                    break;
                case 16:
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 16).Length == 0)
                    {
                        defaultValue = hstRate > 0 ? "Yes" : "No";
                        GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                    }
                    break;
                case 17:
                    // HST follows the GST pattern, using the flag in column 16. Example with
                    // hstRate 13: 900 * 13 / 100 = 117.0000.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 17).Length == 0)
                    {
                        decimal netAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                        bool isTaxable = Grid1.get_TextMatrix(Grid1.Row, 16).StartsWith("Y");
                        decimal hstAmount = 0.0M;
                        if (isTaxable)
                        {
                            hstAmount = netAmount * hstRate / 100;
                        }
                        GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(hstAmount, 4));
                    }
                    break;
                case 18:
                    GridManager.Grd_Dft(2, Text2, Grid1, DftAcct);
                    break;
                case 19:
                    // The default sub-account applies only when the row's account numerically
                    // equals the default account; a row with another account gets nothing here.
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 18)) == MBString.Str_Num_Val(DftAcct))
                    {
                        GridManager.Grd_Dft(2, Text2, Grid1, DftSubAcct);
                    }
                    break;
                case 20:
                    partNumber = Grid1.get_TextMatrix(Grid1.Row, 1);
                    // The cost code is looked up from the database only for a positive item number
                    // in column 1 with column 20 still empty, so an entered value is never
                    // overwritten.
                    if (MBString.Str_Num_Val(partNumber) > 0 && Grid1.get_TextMatrix(Grid1.Row, 20).Length == 0)
                    {
                        using (Connection MBCon = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            defaultValue = MiddleMan.GetField(MBCon, "tkfprt", "cstcde", partNumber, "recnum");
                            GridManager.Grd_Dft(2, Text2, Grid1, defaultValue);
                        }
                    }
                    break;
            }
        }

        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // In field-history mode a key never reaches the normal handling. F12 on a check box
            // with history shows that field's history for the invoice in Text1[0], and every key
            // is marked handled.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox checkBox = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, checkBox.DataField, "Invoice", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // The handlers are shared by the whole Check1 array, so the sender's index selects the
            // box to act on.
            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            // Scrolling uses the same sync call as Resize, so Btn_Gtx[1] and Text2 follow the
            // grid's visible cells.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Image1_DoubleClick(Object eventSender, EventArgs eventArgs)
        {
            // Double-clicking the image runs the same action as its menu item.
            Mnu_Image_Click(Mnu_Image, eventArgs);
        }
	}
}
