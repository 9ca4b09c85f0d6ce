/*
 * Lays out and handles events for an accounts-payable entry form built around the grid Grid1 and
 * the control arrays Text1, PayInvCmb and Check1. CompressTheForm compares the current Width with
 * the design widths. It shrinks or widens the header fields in three columns and stretches five
 * footer columns across the spare width. The grid handlers mostly forward to GridManager. Key-down
 * and double-click can first unlock a posted record for editing through LedgerProcessor and
 * MessagedAndUnlockedForEdit. EntDta holds the cell text captured when a cell is entered, so the
 * leave handler can tell whether the cell changed. supressRecalcTaxMessage and
 * GlobalConstants.WndSql are shared between handlers.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.Core.Sql;
using NorveTor.SQL;
using NorveTor.DataAccess;
using NorveTor.DataAccess.CommonUTFolder;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.CommonBusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.AppSecurity;
using ZalriRix.MasterBuilder.Builders;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.Messaging.Messages;
using ZalriRix.StringUtilities;
using Sage.Timberline.TMO.Infrastructure;
using Sage.Timberline.TMO.Infrastructure.ORM.CRUD;
using Sage.Timberline.TMO.Messaging;

using static ZalriRix.MasterBuilder.AppInit.GateKeeper;
#endregion

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : VbxForm
    {
        /// <summary>
        /// Display the field in 3 columns if there is any strethable space
        /// </summary>
        private void CompressTheForm()
        {
            //Declare initial variables
            int widthOverflow = 0;
            // maxResizeAmount is how much narrower the form is than its design width. It is
            // negative when the form is wider, so subtracting the per-column share later widens
            // the fields instead. Example: design width 1000 and Width 940 give 60, so each of the
            // three header columns gives up 20 px. A Width of 1030 gives -30, or -10 per column,
            // and the fields grow by 10 px.
            const int numberOfFooterColumns = 3;
            int maxResizeAmount = formDesignWidth - Width;
            int leftPaddingResizeAmount = maxResizeAmount / numberOfFooterColumns;
            const int maximumSpaceBetweenFooterSections = 5;
            const int NumberOfFooterExpandingColumns = 4;
            int numberOfPaddings = maximumSpaceBetweenFooterSections + NumberOfFooterExpandingColumns; // 4 exstending space + 5 paddings
            // The footer's spare width is cut into nine equal slots. Example: 95 px over the
            // minimum gives 10 px per slot. The two values start out equal and only part when the
            // cap below applies.
            int amountToAddToFooterLabels = (Width - formDesignMinimumWidth) / numberOfPaddings; // 1/9 of the width
            int footerColumnPlusPaddingExpansionAmount = (Width - formDesignMinimumWidth) / numberOfPaddings;
            // Caps the per-gap growth at maximumLabelExpansionAmount and moves the excess into the
            // footer fields. Example: 30 px per slot with a cap of 20 gives an excess of 10 × 4 =
            // 40. The fields get 30 + 40 / 5 = 38 px, and each gap gets 20 px. widthOverflow stays
            // 0 on this path.
            if (footerColumnPlusPaddingExpansionAmount > maximumLabelExpansionAmount)
            {
                // can't expand all the space unused to label size, so resize space to padding.
                int extraSpaceToAddToPdding = (footerColumnPlusPaddingExpansionAmount - maximumLabelExpansionAmount) *
                                              NumberOfFooterExpandingColumns;
                footerColumnPlusPaddingExpansionAmount = maximumLabelExpansionAmount;
                amountToAddToFooterLabels = amountToAddToFooterLabels + (extraSpaceToAddToPdding / maximumSpaceBetweenFooterSections);
                numberOfPaddings = maximumSpaceBetweenFooterSections;
            }
            else
            {
                // Keeps the remainder of the nine-way split in widthOverflow. It is between 0 and
                // 8 when Width is at least formDesignMinimumWidth. With a smaller Width the
                // remainder is zero or negative, because it takes the dividend's sign, so no extra
                // pixels are handed out. Example: 95 / 9 leaves 5.
                int calculatedWidth = Width - formDesignMinimumWidth;
                int divisor = numberOfPaddings;
                Math.DivRem(calculatedWidth, divisor, out widthOverflow);
            }

            // this first part is to resize existing entry fields, 
            int widthReduction = textBoxDesignWidth - leftPaddingResizeAmount;
            // These are first-column header fields. They all get the design width minus the
            // per-column share, so they stay the same width as each other.
            Text1[1].Width = widthReduction;
            Text1[7].Width = widthReduction;
            Text1[3].Width = widthReduction;
            Text1[4].Width = widthReduction;
            Text1[5].Width = widthReduction;
            Text1[6].Width = widthReduction;
            Text1[8].Width = widthReduction;

            widthReduction = mediumTextBoxDesignWidth - leftPaddingResizeAmount;
            Text1[2].Width = widthReduction;
            Text1[11].Width = widthReduction;
            Text1[12].Width = widthReduction;
            Text1[10].Width = widthReduction;
            Text1[9].Width = widthReduction;

            widthReduction = textBoxThirdColDesignWidth - leftPaddingResizeAmount;
            PayInvCmb[1].Width = widthReduction;
            PayInvCmb[2].Width = widthReduction;
            Text1[60].Width = widthReduction;
            Text1[17].Width = widthReduction;
            Text1[18].Width = widthReduction;
            // Text1[14] shares its row with Comp. It is narrower than Text1[18] by Comp's width
            // and a 3 px gap, so it must be sized after Text1[18].
            Text1[14].Width = Text1[18].Width - Comp.Width - 3;
            Text1[15].Width = widthReduction;

            // resizing the search buttons
            RefreshGridFromPO.Left = Text1[3].Left + Text1[3].Width + Btn_Wnd[0].Width + Btn_Sht[0].Width;
            Ctc_Btn.Left = Text1[4].Left + Text1[4].Width + Btn_Wnd[0].Width + Btn_Sht[0].Width;

            // Column two starts at column one's new right edge, so this must run after the header
            // widths are set. Check1[3] sits 1 px further right than the column-two fields.
            int rightMostPointOfFirstColumn = Text1[1].Left + Text1[1].Width; // two existing fields
            int leftPointOfColumnTwo = rightMostPointOfFirstColumn + spaceBeforeColumnTwo;
            Text1[2].Left = leftPointOfColumnTwo;
            Text1[11].Left = leftPointOfColumnTwo;
            Text1[12].Left = leftPointOfColumnTwo;
            Text1[10].Left = leftPointOfColumnTwo;
            Text1[9].Left = leftPointOfColumnTwo;
            Check1[3].Left = leftPointOfColumnTwo + 1;

            // Column three is placed from Text1[2]'s new right edge, in the same way column two
            // was placed from column one.
            int rightMostPointOfIncrasedFirstColumn = Text1[2].Left + Text1[2].Width; // two wider fields
            int leftPointOfIncreasedColumnTwo = rightMostPointOfIncrasedFirstColumn + spaceBeforeColumnThree;
            PayInvCmb[1].Left = leftPointOfIncreasedColumnTwo;
            PayInvCmb[2].Left = leftPointOfIncreasedColumnTwo;
            Text1[60].Left = leftPointOfIncreasedColumnTwo;
            Text1[17].Left = leftPointOfIncreasedColumnTwo;
            Text1[18].Left = leftPointOfIncreasedColumnTwo;
            Text1[14].Left = leftPointOfIncreasedColumnTwo;
            Text1[15].Left = leftPointOfIncreasedColumnTwo;
            // Comp follows Text1[14] with a 4 px gap scaled by dpiFactor.
            Comp.Left = Text1[14].Left + Text1[14].Width + (int)(4 * GlobalConstants.dpiFactor);

            // we start with the base width and then check the remainder
            int column1ExpandedWidth = footerFieldMininumSize + amountToAddToFooterLabels;
            column1ExpandedWidth = column1ExpandedWidth + ((widthOverflow >= 1) ? 1 : 0);
            Text1[19].Width = column1ExpandedWidth;
            Text1[22].Width = column1ExpandedWidth;
            Text1[63].Width = column1ExpandedWidth;
            Text1[41].Width = column1ExpandedWidth;
            Text1[42].Width = column1ExpandedWidth;
            Text1[43].Width = column1ExpandedWidth;
            Text1[44].Width = column1ExpandedWidth;
            Text1[28].Width = column1ExpandedWidth;


            int column2ExpandedWidth =footerFieldMininumSize + amountToAddToFooterLabels;
            column2ExpandedWidth = column2ExpandedWidth + ((widthOverflow >= 2) ? 1 : 0); ;
            Text1[20].Width = column2ExpandedWidth;
            Text1[23].Width = column2ExpandedWidth;
            Text1[45].Width = column2ExpandedWidth;
            Text1[46].Width = column2ExpandedWidth;
            Text1[47].Width = column2ExpandedWidth;
            Text1[61].Width = column2ExpandedWidth;
            Text1[62].Width = column2ExpandedWidth;
            Text1[30].Width = column2ExpandedWidth;

            int column3ExpandedWidth = footerFieldMininumSize + amountToAddToFooterLabels;
            column3ExpandedWidth = column3ExpandedWidth + ((widthOverflow >= 3) ? 1 : 0); ;
            Text1[21].Width = column3ExpandedWidth;
            Text1[13].Width = column3ExpandedWidth;
            Text1[48].Width = column3ExpandedWidth;
            Text1[49].Width = column3ExpandedWidth;
            Text1[50].Width = column3ExpandedWidth;
            Text1[51].Width = column3ExpandedWidth;
            Text1[35].Width = column3ExpandedWidth;


            int column4ExpandedWidth = footerFieldMininumSize + amountToAddToFooterLabels;
            column4ExpandedWidth = column4ExpandedWidth + ((widthOverflow >= 4) ? 1 : 0); ;
            Text1[24].Width = column4ExpandedWidth;  
            Text1[26].Width = column4ExpandedWidth;
            Text1[16].Width = column4ExpandedWidth;
            Text1[52].Width = column4ExpandedWidth;
            Text1[53].Width = column4ExpandedWidth;
            Text1[54].Width = column4ExpandedWidth;
            Text1[55].Width = column4ExpandedWidth;
            Text1[34].Width = column4ExpandedWidth;


            int column5ExpandedWidth = footerFieldMininumSize + amountToAddToFooterLabels;
            column5ExpandedWidth = column5ExpandedWidth + ((widthOverflow >= 5) ? 1 : 0); ;
            Text1[25].Width = column5ExpandedWidth;  
            Text1[27].Width = column5ExpandedWidth;
            Text1[32].Width = column5ExpandedWidth;
            Text1[56].Width = column5ExpandedWidth;
            Text1[57].Width = column5ExpandedWidth;
            Text1[58].Width = column5ExpandedWidth;
            Text1[59].Width = column5ExpandedWidth;
            Text1[31].Width = column5ExpandedWidth;

            // move postiont to the right
            int column2PostionLeft = Text1[19].Left + Text1[19].Width + spaceBetweenFooterColumns + footerColumnPlusPaddingExpansionAmount;
            column2PostionLeft = column2PostionLeft + ((widthOverflow >= 6) ? 1 : 0);;
            Text1[20].Left = column2PostionLeft;
            Text1[23].Left = column2PostionLeft;
            Text1[45].Left = column2PostionLeft; 
            Text1[46].Left = column2PostionLeft;
            Text1[47].Left = column2PostionLeft;
            Text1[61].Left = column2PostionLeft;
            Text1[62].Left = column2PostionLeft;
            Text1[30].Left = column2PostionLeft;



            int column3PostionLeft = Text1[20].Left + Text1[20].Width + spaceBetweenFooterColumns + footerColumnPlusPaddingExpansionAmount;
            column3PostionLeft = column3PostionLeft + ((widthOverflow >= 7) ? 1 : 0);
            Text1[21].Left = column3PostionLeft;
            Text1[13].Left = column3PostionLeft;
            Text1[48].Left = column3PostionLeft;
            Text1[49].Left = column3PostionLeft;
            Text1[50].Left = column3PostionLeft;
            Text1[51].Left = column3PostionLeft;
            Text1[35].Left = column3PostionLeft;


            int column4PostionLeft = Text1[21].Left + Text1[21].Width + spaceBetweenFooterColumns + footerColumnPlusPaddingExpansionAmount;
            column4PostionLeft = column4PostionLeft + ((widthOverflow >= 8) ? 1 : 0);
            Text1[24].Left = column4PostionLeft;
            Text1[26].Left = column4PostionLeft;
            Text1[16].Left = column4PostionLeft;
            Text1[52].Left = column4PostionLeft;
            Text1[53].Left = column4PostionLeft;
            Text1[54].Left = column4PostionLeft;
            Text1[55].Left = column4PostionLeft;
            Text1[34].Left = column4PostionLeft;

            // Keeps Label34 right-aligned, 4 px left of its field Text1[34] in column four.
            Label34.Left = Text1[34].Left - Label34.Width - 4;

            // Column five uses spaceBeforeLastFooterColumn instead of the usual footer spacing. It
            // is pinned to the grid's right edge minus a dpi-scaled 12 px margin in two cases:
            // when Text1[25] is narrower than its MaximumSize width, or when it would run past
            // that limit. Example: Grid1.Right 900, dpiFactor 1 and width 80 give a left edge of
            // 808.
            int column5PostionLeft = Text1[24].Left + Text1[24].Width + spaceBeforeLastFooterColumn + footerColumnPlusPaddingExpansionAmount;
            // don't allow the last column to get cut off by the right side of the grid
            if ((Text1[25].Width < Text1[25].MaximumSize.Width) ||
                (column5PostionLeft + Text1[25].Width) > (Grid1.Right - (int)(12 * GlobalConstants.dpiFactor)))
            {
                column5PostionLeft = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[25].Width;
            }
            Text1[25].Left = column5PostionLeft;
            Text1[27].Left = column5PostionLeft;
            Text1[32].Left = column5PostionLeft;
            Text1[56].Left = column5PostionLeft;
            Text1[57].Left = column5PostionLeft;
            Text1[58].Left = column5PostionLeft;
            Text1[59].Left = column5PostionLeft;
            Text1[31].Left = column5PostionLeft;
        }

        private void Frm4_2_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Remove all event handlers
            foreach (ToolStripMenuItem top in MainMenu1.Items)
            {
                // Each top-level item goes through the same recursive handler removal. The foreach
                // casts every item to ToolStripMenuItem.
                RemoveMenuItemHandlers(top); // toolstrip menu recursion
            }

            // Clears these globals so no search filter or source from this form is left for later
            // readers.
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            popup.Dispose();
            _dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
            PayCst.Close();
            PayEqp.Close();
            // The two windows are closed before their references are dropped.
            PayCst = null;
            PayEqp = null;

            // customFields is only closed and disposed when it was created.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            // Grid column resizing is handled by GridManager, which is given the grid's edit
            // button and edit box.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            // The flag passed by reference to the sort is not read afterwards. After sorting, the
            // multi-selection is cleared and the current row and header are repainted.
            bool X = false; // MASTERBUILDER-37488
            GridManager.Grd_Srt(Grid1, false, ref X);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            // The unlock path runs only when editing posted transactions is enabled, the record is
            // not a holdback bill, no invoice is queued for voiding (null or RecordNumber 0),
            // Text1[0] has a value, and LedgerProcessor reports the record as editable. The result
            // of MessagedAndUnlockedForEdit is ignored here. Grd_Dbc runs in every case.
            if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
            {
                if (_payableInvoiceToVoid == null || _payableInvoiceToVoid.RecordNumber == 0)
                {
                    if (!string.IsNullOrEmpty(this.Text1[0].Text) &&
                        LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, this.Text2.DataField,
                            _userCanEditPostedRecord))
                    {
                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            MessagedAndUnlockedForEdit(conn);
                            FormManager.Frm_Set_Fcs(Grid1);
                        }
                    }
                }
            }
            GridManager.Grd_Dbc(Grid1, Text2);
        }


        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            // Captures the cell's text on entry. Grid1_LeaveCellSpecial compares it with the text
            // on leaving, and only a difference triggers recalculation.
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Any search filter left over is dropped when the grid gains focus.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            Int32 VExit = 0;
            int amountRowIdColumn;
            string amountDataField;
            List<int> indexRowsToReset = new List<int>();

            // KeyData keeps the modifier flags in its high bits, so dividing by 0x10000 gives
            // Shift = 1, Control = 2 and Alt = 4. Example: Ctrl+X has KeyData 0x20058, which gives
            // keyValue 2 and keyCode 0x58.
            var keyCode = (int) eventArgs.KeyCode;
            var keyValue = (int) eventArgs.KeyData / 0x10000;

            GlobalConstants.WndSql = string.Empty;

            // F12 on a cell with change history shows that cell's history. The record id is read
            // from the last column, and the field name from the current column. The key is then
            // marked handled and nothing else runs.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                amountRowIdColumn = Grid1.Cols - 1;
                amountDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> history = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, amountRowIdColumn) && x.DataField == amountDataField);
                if (history.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(history, history[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true;
                return;
            }

            // This is the same unlock check as on double-click, but it also needs a single
            // selected column and passes the key. Only a successful unlock puts the cell into edit
            // mode through Grd_Dbc.
            if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill)
            {
                if (_payableInvoiceToVoid == null || _payableInvoiceToVoid.RecordNumber == 0)
                {
                    if (!string.IsNullOrEmpty(Text1[0].Text)
                        && Grid1.Col == Grid1.ColSel &&
                        LedgerProcessor.IsEditingVoidableRecord(eventSender, false, keyCode, keyValue,
                            this.Text2.DataField, _userCanEditPostedRecord))
                    {
                        Connection connection;
                        using (connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MessagedAndUnlockedForEdit(connection))
                            {
                                FormManager.Frm_Set_Fcs(Grid1);
                                GridManager.Grd_Dbc(Grid1, Text2);
                            }
                        }
                    }
                }
            }

            // For delete, cut or paste in the Construction edition, this runs before GridManager
            // applies the key. If Text1[3] or Text1[4] has text, the cells are marked as
            // overridden. Otherwise sales tax is recalculated for columns 5, 6 and 8. When rows
            // come back, supressRecalcTaxMessage stops Grid1_LeaveCellSpecial from recalculating
            // them again.
            if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.Construction)
                {
                    ClearRelatedInvoiceRecordNumberInGrid();

                    if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                    {
                        SetOverriddenGridCells(isDeleting: true);
                    }
                    else
                    {
                        if ((Grid1.Col == 5) || (Grid1.Col == 6) || (Grid1.Col == 8))
                        {
                            indexRowsToReset = RecalcSalesTaxOnRows();
                            supressRecalcTaxMessage = indexRowsToReset.Count > 0;
                        }
                    }
                }
            }

            // In column 10, Text1[60] is read as a ca_tax record number and its prvabr value is
            // looked up. That value is written into WndSql as an upper-case filter, with single
            // quotes doubled for the SQL literal. A value of 0 or less sets no filter.
            if (Grid1.Col == 10)
            {
                Int32 i = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text);
                if (i > 0)
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        string s = MiddleMan.GetField(connection,
                            "ca_tax", "prvabr", i.ToString(), "recnum");
                        if (s.Length > 0)
                        {
                            GlobalConstants.WndSql = "UPPER(prvabr) = '" + s.ToUpper().Replace("'", "''") + " '";
                        }
                    }
                }
            }

            // EntDta is passed by reference, so this call can replace the captured cell text.
            GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);

            // F8 with exactly one selected cell opens the pick list. Any other key goes to the
            // general grid key handler.
            if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                Connection connection;
                using (connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                GridManager.Grd_Dwn(ref VExit, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid1);
                }

                // After GridManager has applied the delete, cut or paste, the suppression flag is
                // cleared. Totals are redisplayed using the rows whose tax was recalculated above.
                // A paste into a record with Text1[3] or Text1[4] filled also refreshes the
                // override display.
                if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
                {
                    supressRecalcTaxMessage = false;
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Ttl(connection, indexRowsToReset);
                    }

                    if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                    {
                        if (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V)
                        {
                            DisplayGridCellOverride(false);
                        }
                    }
                }
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            GlobalConstants.WndSql = string.Empty;
            int chr = eventArgs.KeyChar;
            // While _isMessagingToUnlock is true, keystrokes are not passed to the grid at all.
            if (_isMessagingToUnlock != true)
            {
                if (Grid1.Col == 10)
                {
                    // This is the same column-10 province filter built in key-down, so the search
                    // window sees it on a key press as well.
                    Int32 tId = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text);
                    if (tId > 0)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            string code = MiddleMan.GetField(connection,
                                "ca_tax", "prvabr", tId.ToString(), "recnum");
                            if (code.Length > 0)
                            {
                                GlobalConstants.WndSql = "UPPER(prvabr) = '" + code.ToUpper().Replace("'", "''") + " '";
                            }
                        }
                    }
                }

                GridManager.Grd_Prs(ref chr, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            }
        }

        /// <summary>
        /// Runs only while Grid1.Redraw is true. Each branch compares the cell with EntDta to
        /// detect an edit, then sets EntDta to the current text so the next leave starts fresh.
        /// </summary>
        private void Grid1_LeaveCellSpecial(Object eventSender, EventArgs eventArgs)
        {
            Int32 WndRw = 0;
            decimal PJb_Amt = default;
            Int32 PJb_Idx = 0;
            Int32 PEq_Idx = 0;
            Int32 Eaa_Idx = 0;
            Int32 AAA_Idx = 0;
            string CAA_Sch = string.Empty;
            Int32 BAA_Idx = 0;
            Int32 DAA_Idx = 0;
            string FAA_Sch = "";
            Int32 taxRow = 0;
            List<int> rowsToRecalc = new List<int>();


            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Grid1.Redraw)
                {
                    switch (Grid1.Col)
                    {
                        case 1:
                            // A non-empty change in column 1 is run through Grd_Imp. FAA_Sch pairs
                            // grid columns 2, 3 and 4 with the fields prtnme, alpnum and prtunt.
                            // DAA_Idx is -1 when Mnu_ManfactDetails is checked and 0 otherwise.
                            if (EntDta != Grid1.CtlText && Grid1.CtlText.Length > 0)
                            {
                                FAA_Sch = "2,prtnme,3,alpnum,4,prtunt";
                                DAA_Idx = Mnu_ManfactDetails.Checked ? -1 : 0;
                                GridManager.Grd_Imp(connection, BAA_Idx, DftAcct, DftAcct, DftSubAcct, DftSubAcct, CAA_Sch,
                                    AAA_Idx,
                                    Eaa_Idx, PEq_Idx, 1, Grid1, FAA_Sch, WndRw, PJb_Amt,
                                    DAA_Idx);
                                Dsp_Ttl(connection);
                            }

                            EntDta = Grid1.CtlText;

                            break;

                        case 5:
                        case 6:
                        case 8:
                            if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
                            {
                                // In the MasterBuilder edition, the prompt appears only when the
                                // sales tax amount itself is edited. That means column 6 on the
                                // row returned by Sales_Tax_Row, with Mnu_POSalesTax checked and
                                // TaxDist above zero. Once the user answers Yes, blnSkipSalesTax
                                // stops later prompts and column 2 of the row is relabelled.
                                if (Grid1.Col == 6 && Mnu_POSalesTax.Checked && EntDta != Grid1.CtlText &&
                                    TaxDist > 0)
                                {
                                    taxRow = Sales_Tax_Row();
                                    if (taxRow > 0 & Grid1.Row == taxRow)
                                    {
                                        System.Windows.Forms.Application.DoEvents();
                                        if (!blnSkipSalesTax)
                                        {
                                            if (MBMessageBox.mbMsgBox(
                                                    "Reminder: You have manually entered a sales tax amount. The program will no longer automatically compute sales tax for this record." +
                                                    "\n\nDo you want to continue?", 4) == MBMessageBox.mbYes)
                                            {
                                                blnSkipSalesTax = true;
                                                Grid1.set_TextMatrix(Grid1.Row, 2, "Sales Tax (manually entered)");
                                            }
                                        }
                                    }
                                }
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Construction)
                            {
                                if (EntDta != Grid1.CtlText)
                                {
                                    if (Grid1.Col == 8)
                                    {
                                        // A failed holdback check returns at once, so totals are
                                        // not redisplayed and EntDta keeps its old value.
                                        if (ValidateHoldbackAmount(Grid1.Row) == false)
                                            return;
                                        SetOverriddenGridCells(false);
                                    }
                                    
                                    // Tax is not recalculated here when key-down has just done it
                                    // for a delete, cut or paste.
                                    if (!supressRecalcTaxMessage)
                                    {
                                        rowsToRecalc = RecalcSalesTaxOnRows();
                                    }
                                }
                            }

                            if (EntDta != Grid1.CtlText)
                            {
                                Dsp_Ttl(connection, rowsToRecalc);
                            }

                            EntDta = Grid1.CtlText;
                            break;
                        case 10:
                            if (GateKeeper.GetProductEdition() == ProductEdition.Construction)
                            {
                                // In the Construction edition, a change of tax code updates the
                                // tax amounts before GridManager finishes the leave. DoEvents runs
                                // on both sides of that update. In other editions column 10 does
                                // nothing, and EntDta is left unchanged.
                                System.Windows.Forms.Application.DoEvents();
                                UpdateTaxAmounts(connection);
                                GridManager.Grd_Lvc(Grid1);
                                System.Windows.Forms.Application.DoEvents();
                                if (EntDta != Grid1.CtlText)
                                {
                                    Dsp_Ttl(connection);
                                }

                                EntDta = Grid1.CtlText;
                            }

                            break;

                        case 11:
                        case 12:
                        case 13:
                            if (GateKeeper.GetProductEdition() == ProductEdition.Construction)
                            {
                                // In the Construction edition, an edit in columns 11 to 13 marks
                                // the cells as overridden before totals are recomputed.
                                if (EntDta != Grid1.CtlText)
                                {
                                    SetOverriddenGridCells(false);
                                }
                            }

                            if (EntDta != Grid1.CtlText)
                            {
                                Dsp_Ttl(connection);
                            }

                            EntDta = Grid1.CtlText;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            // Plain cell leave is handled by GridManager alone. Change detection happens in
            // Grid1_LeaveCellSpecial.
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            // When the grid loses focus, GridManager is given the edit box and edit button as well
            // as the grid.
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            // The popup menu, TextPop and popup are passed by reference, so GridManager can
            // replace them. The click point is passed in grid coordinates.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2,
                this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
              // Status bar panel 1 shows the total that Grid1 computes for the cells currently
              // selected.
              StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }


    }
}
