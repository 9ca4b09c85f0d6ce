/*
 * Handles the grid's retention overrides, the security view toggle, the posting period, the
 * important-notes panel and the form's default instance. When a user edits the
 * CompleteRetentionAmount or StoredRetentionAmount cells, SetOverriddenGridCells asks for
 * confirmation once and calls SetGridColumnOverridden, which writes "Yes" or "No" into a companion
 * grid column and flags the cell. DisplayGridCellOverride later rebuilds the cell flags from those
 * companion columns. The two Validate methods check an overridden amount against its calculated
 * amount and blank the cell on failure, and RecalculateRetention rebuilds CompleteReductionAmount
 * before calling Clc_Ttl. Several of these methods work by moving Grid1's current Row and Col, so
 * callers save that position and put it back afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_7 : VbxForm
    {
        #region Text, Label, and Grid Column Constants

        //Size values
        private int formDesignWidth = (int)(900 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(800 * GlobalConstants.dpiFactor);

        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);

        private int footerFieldMininumSize = (int)(75 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(175 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(130 * GlobalConstants.dpiFactor);
        private int spaceBetweenFooterColumns = (int)(118 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(32 * GlobalConstants.dpiFactor);

        #endregion

        #region Functional Variables
        //Functional variables
        private string ThsFle = string.Empty, LstRcd = string.Empty, QryFil = string.Empty, CpyTxt = string.Empty, GrdCmp = string.Empty, EntDta = string.Empty;
        private DropManager _dropMan = new DropManager();
        private List<int> AmountCols = new List<int>();
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Keeps each hidden grid column with the width it had, so the column can be shown again at
        /// that width.
        /// </summary>
        private Dictionary<GridColumn, int> hiddenColumnsAndWidths = new Dictionary<GridColumn, int>();
        private string formBasicCaption = string.Empty;
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// Its IsShowingSecurity flag is set and cleared together with the form's own flag when the
        /// security view is toggled.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        /// <summary>
        /// Gets security indicators only when _udfMan reports a bolted entry screen and this
        /// control is visible.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();
        #endregion
        #region Event Handlers

        /// <summary>
        /// Reads Mnu_ViewSecurity.Checked as the requested state: checked turns the security view
        /// on, unchecked turns it off and redisplays the record or starts a new one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(Object sender, EventArgs eventArgs)
        {
            DialogResult recordResult = DialogResult.No;
            if (Mnu_ViewSecurity.Checked == true)
            {
                // The field history menu item is clicked while field history is showing, so that
                // view is toggled before the security indicators are applied.
                if (IsShowingFieldHistory == true)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                // Unsaved edits must be settled before security is shown. The record number is
                // read first because saving, reloading or starting a new record can change
                // Text1[0].
                if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                {
                    decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
                    // Character 8226 is the bullet that fills each {0} placeholder in the prompt
                    // below.
                    char vbBullet = Convert.ToChar(8226);
                    const string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   {0} Click Yes to save your changes.\n   {0} Click No to discard your changes.\n   {0} Click Cancel to return to the record without viewing security.";

                    // Style 3 gives Yes, No and Cancel, and the result is cast straight to
                    // DialogResult for the comparisons below.
                    recordResult = (DialogResult)MBMessageBox.mbMsgBox(string.Format(message, vbBullet), 3);

                    if (recordResult == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // If the record still reports changes after Mnu_Save, the save did not
                        // complete, so the menu check is undone and security is not shown.
                        if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Reloads the saved record from the database so the screen shows the
                            // stored values before the indicators are applied.
                            Dsp_Rcd(connection, recordNumber);
                        }
                    }
                    else if (recordResult == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding edits reloads the record only if it exists. Otherwise
                            // Changes is reset to zero before Mnu_New is clicked, so the screen
                            // starts a new record.
                            if (MiddleMan.RecordExists(connection, ThsFle, recordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, recordNumber);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Cancel undoes the menu check and returns before any security flag is
                        // set.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                // The security flag is set on the form, on the menu through FormManager, on
                // _udfMan and, when shown, on the custom fields, so all of them display indicators
                // together.
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                // Turning security off clears the same four places in the same order they were
                // set.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }
                //only re-display the record if they were displaying a valid record to start with
                if (Text1[0].Enabled == false)
                {
                    // Reloads by the number still in Text1[0] so the fields are redrawn without
                    // the indicators.
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
                else
                {
                    Mnu_New.PerformClick();
                }


            }


        }

        /// <summary>
        /// Sets the toolbar's posting period from the date text in Text1[11], using FormManager's
        /// rules.
        /// </summary>
        private void SetPeriodFromDate(Connection connection)
        {
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[11].Text);
        }

        /// <summary>
        /// Does nothing unless GlobalConstants.UsePeriodSetFromDate is on. When it is on, puts the
        /// ledger's default period and the current fiscal year on the toolbar button.
        /// </summary>
        private void SetPeriodToCompanyDefault(Connection connection)
        {
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void ImportantNotes_VisibleChanged(Object eventSender, EventArgs eventArgs)
        {
            // When the notes panel is hidden while it was meant to hold focus, focus moves to the
            // next tab stop so it is not left on a hidden control.
            if (ImportantNotes.Visible == false && focusOnImportantNotes == true)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        #endregion

        #region Utilities


        /// <summary>
        /// Text1[33] is the source text. An empty source or an empty result from
        /// MBString.GetImportantNotes hides the panel. Otherwise only the panel text is set, and
        /// this method does not make the panel visible.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string alertText = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!string.IsNullOrEmpty(alertText))
            {
                ImportantNotes.SetText(alertText);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
            return;
        }

        /// <summary>
        /// Only the two retention columns have companion columns, which get "No" when the override
        /// is removed and "Yes" when it is set. For any other column only the cell flag changes.
        /// The current cell is left at (row, col), so callers restore it; for example,
        /// (StoredRetentionAmount, 3, false) writes "Yes" to StoredRetentionAmountOverridden in row
        /// 3 and flags that cell.
        /// </summary>
        private void SetGridColumnOverridden(int col, int row, bool removeOverride)
        {
            if (col == (int)GridColumn.CompleteRetentionAmount)
            {
                if (removeOverride == true)
                {
                    Grid1.set_TextMatrix(row, (int)GridColumn.CompleteRetentionAmountOverridden, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, (int)GridColumn.CompleteRetentionAmountOverridden, "Yes");
                }
            }

            if (col == (int)GridColumn.StoredRetentionAmount)
            {
                if (removeOverride == true)
                {
                    Grid1.set_TextMatrix(row, (int)GridColumn.StoredRetentionAmountOverridden, "No");
                }
                else
                {
                    Grid1.set_TextMatrix(row, (int)GridColumn.StoredRetentionAmountOverridden, "Yes");
                }
            }

            Grid1.Row = row;
            Grid1.Col = col;
            // The cell flag is the inverse of removeOverride, so it always matches the text just
            // written.
            Grid1.CurrentCellOverridden = !removeOverride;
        }

        /// <summary>
        /// Any companion text starting with "y" or "Y" counts as overridden, so "Yes" and "yes"
        /// both do and blank does not. Columns other than the two retention columns always give
        /// false.
        /// </summary>
        private bool IsGridColumnOverridden(int col, int row)
        {
            bool returnValue = false;

            if (col == (int)GridColumn.CompleteRetentionAmount && Grid1.get_TextMatrix(row, (int)GridColumn.CompleteRetentionAmountOverridden).ToUpper().StartsWith("Y"))
            {
                returnValue = true;
            }

            if (col == (int)GridColumn.StoredRetentionAmount && Grid1.get_TextMatrix(row, (int)GridColumn.StoredRetentionAmountOverridden).ToUpper().StartsWith("Y"))
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Reapplies the overridden-cell flags from the companion columns for every data row,
        /// starting at 1 because row 0 holds the headers.
        /// </summary>
        private void DisplayGridCellOverride(bool clearGrid)
        {
            int GrdCol = Grid1.Col;
            int GrdRow = Grid1.Row;

            // Redraw is turned off because each row moves the current cell twice, and it is turned
            // back on only after the saved cell is restored.
            Grid1.Redraw = false;

            int lastRow = 0;
            // When clearGrid is true every row up to Rows - 1 is scanned, so flags left on rows
            // that have emptied are reset. Otherwise the scan stops at the row GridManager.Fnd_Lst
            // returns.
            if (clearGrid == true)
            {
                lastRow = Grid1.Rows - 1;
            }
            else
            {
                lastRow = GridManager.Fnd_Lst(Grid1);
            }

            for (int CntrLp = 1; CntrLp <= lastRow; CntrLp++)
            {
                if (Grid1.get_TextMatrix(CntrLp, (int)GridColumn.CompleteRetentionAmountOverridden).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = CntrLp;
                    Grid1.Col = (int)GridColumn.CompleteRetentionAmount;
                    Grid1.CurrentCellOverridden = true;
                }
                else
                {
                    Grid1.Row = CntrLp;
                    Grid1.Col = (int)GridColumn.CompleteRetentionAmount;
                    Grid1.CurrentCellOverridden = false;
                }

                
                if (Grid1.get_TextMatrix(CntrLp, (int)GridColumn.StoredRetentionAmountOverridden).ToUpper().StartsWith("Y"))
                {
                    Grid1.Row = CntrLp;
                    Grid1.Col = (int)GridColumn.StoredRetentionAmount;
                    Grid1.CurrentCellOverridden = true;
                    Color originalCellColor = Grid1.CellForeColor;
                }
                else
                {
                    Grid1.Row = CntrLp;
                    Grid1.Col = (int)GridColumn.StoredRetentionAmount;
                    Grid1.CurrentCellOverridden = false;
                }
            }

            Grid1.Row = GrdRow;
            Grid1.Col = GrdCol;
            Grid1.Redraw = true;
        }

        /// <summary>
        /// Handles an edit or a delete over the current selection. Not-yet-overridden retention
        /// cells become overrides after one confirmation, and with isDeleting, already overridden
        /// cells lose their override.
        /// </summary>
        private void SetOverriddenGridCells(bool isDeleting)
        {
            bool askedQuestion = false;
            bool abortOverride = false;

            int firstColumn = Grid1.Col;
            int lastColumn = Grid1.ColSel;
            int firstRow = Grid1.Row;
            int lastRow = Grid1.RowSel;

            // Col/ColSel and Row/RowSel can come in either order depending on the direction of the
            // drag, so they are sorted here; for example, Row 5 with RowSel 2 gives rows 2 to 5.
            if (Grid1.ColSel < Grid1.Col)
            {
                firstColumn = Grid1.ColSel;
                lastColumn = Grid1.Col;
            }

            if (Grid1.RowSel < Grid1.Row)
            {
                firstRow = Grid1.RowSel;
                lastRow = Grid1.Row;
            }

            //the row and column are not valid unless located between the retention columns
            if (firstColumn >= (int)GridColumn.CompleteRetentionAmount && lastColumn <= (int)GridColumn.StoredRetentionAmount)
            {
                // The selection is saved because SetGridColumnOverridden moves the current cell.
                // It is restored only if at least one cell was changed.
                int gridRow = Grid1.Row;
                int gridRowSel = Grid1.RowSel;
                int gridColumn = Grid1.Col;
                int gridColumnSel = Grid1.ColSel;
                bool resultDisplayed = false;

                for (int col = firstColumn; col <= lastColumn; col++)
                {
                    if (col == (int)GridColumn.CompleteRetentionAmount || col == (int)GridColumn.StoredRetentionAmount)
                    {
                        for (int row = firstRow; row <= lastRow; row++)
                        {
                            //if it is already overridden, just let the existing or deleted result stand
                            if (IsGridColumnOverridden(col, row) == false)
                            {
                                // The prompt is shown at most once per call, at the first cell
                                // that is not yet overridden, and its answer governs every later
                                // such cell in the selection.
                                if (askedQuestion == false)
                                {
                                    string overrideMessage = string.Empty;
                                    // The singular wording is used only when the selection is a
                                    // single cell.
                                    if (firstColumn == lastColumn && firstRow == lastRow)
                                    {
                                        overrideMessage = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for this grid cell.\n\nIf you later change your mind, press Delete to remove the override and resume having the amount calculated.\n\nDo you want to continue?";
                                    }
                                    else
                                    {
                                        overrideMessage = "Reminder: You are overriding calculated amounts. The program will no longer automatically compute the values for these grid cells.\n\nIf you later change your mind, press Delete to remove the overrides and resume having the amounts calculated.\n\nDo you want to continue?";
                                    }

                                    if (MBMessageBox.mbMsgBox(overrideMessage, 4) == MBMessageBox.mbYes)
                                    {
                                        SetGridColumnOverridden(col, row, false);
                                        resultDisplayed = true;
                                    }
                                    else
                                    {
                                        // Declining sets abortOverride so later cells in the
                                        // selection are cleared instead of being flagged. Only the
                                        // first selected row gets EntDta back.
                                        abortOverride = true;
                                        //put back the original value
                                        if (row == firstRow)
                                        {
                                            Grid1.set_TextMatrix(row, col, EntDta);
                                        }

                                    }
                                }
                                else
                                {
                                    //if they chose not to override, clear the cell or we will set the override flag unknowingly
                                    if (abortOverride == true)
                                    {
                                        Grid1.set_TextMatrix(row, col, string.Empty);
                                    }
                                    else
                                    {
                                        SetGridColumnOverridden(col, row, false);
                                        resultDisplayed = true;
                                    }
                                }
                                // Set after the first not-yet-overridden cell whatever the answer
                                // was, so the prompt is not shown again.
                                askedQuestion = true;
                            }
                            else if (isDeleting)
                            {
                                // A delete on an already overridden cell writes "No" and unflags
                                // it, so the amount goes back to being calculated.
                                SetGridColumnOverridden(col, row, true);
                                resultDisplayed = true;
                            }
                        }
                    }
                }
                if (resultDisplayed == true)
                {
                    Grid1.Row = gridRow;
                    Grid1.Col = gridColumn;
                    Grid1.RowSel = gridRowSel;
                    Grid1.ColSel = gridColumnSel;
                }
            }
        }

        /// <summary>
        /// Checks each row's override against Retained plus NonCashRetentionReductions. The
        /// override must have the same sign and be no larger in size; it stops at the first failing
        /// row.
        /// </summary>
        bool ValidateCompleteRetentionAmount(int firstRow, int lastRow)
        {
            bool returnValue = true;
            // For example, Retained 100 plus NonCashRetentionReductions 20 gives 120, so overrides
            // from 0 to 120 pass and 130 or -5 fail. A total of -50 allows -50 to 0.
            for (int index = firstRow; index <= lastRow; index++)
            {
                string rowText = string.Empty;
                // The row number goes into the message only when more than one row is being
                // checked.
                if (lastRow > firstRow)
                {
                    rowText = " for row " + index.ToString();
                }

                //store the calculated retention total for the row
                decimal calculatedRetentionTotal = MBString.Str_Num_Val(Grid1.get_TextMatrix(index, (int)GridColumn.Retained)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(index, (int)GridColumn.NonCashRetentionReductions));

                //store their overridden amount
                decimal completeRetentionAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(index, (int)GridColumn.CompleteRetentionAmount));

                //perform the validation
                if (calculatedRetentionTotal >= 0) //positive retention
                {
                    if (completeRetentionAmount < 0) //and negative complete retention amount override
                    {
                        // The messages take the column captions from header row 0, so they follow
                        // whatever text the headers show.
                        MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.CompleteRetentionAmount) + rowText +
                                              " is not valid. The amount cannot be negative when the " + Grid1.get_TextMatrix(0, (int)GridColumn.Retained) + " plus the " +
                                              Grid1.get_TextMatrix(0, (int)GridColumn.NonCashRetentionReductions) + " is a positive amount.");
                        returnValue = false;
                        // Only one message is shown, for the first failing row, because the loop
                        // stops there.
                        break;
                    }
                    else if (completeRetentionAmount > calculatedRetentionTotal) //and too high a complete retention amount override
                    {
                        MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.CompleteRetentionAmount) + rowText + " is not valid. The amount cannot exceed the " +
                                              Grid1.get_TextMatrix(0, (int)GridColumn.Retained) + " plus the " + Grid1.get_TextMatrix(0, (int)GridColumn.NonCashRetentionReductions) + " amount of " +
                                              MBString.Str_Fmt_Cur(calculatedRetentionTotal) + ".");
                        returnValue = false;
                        break;
                    }
                }
                else //negative retention
                {
                    if (completeRetentionAmount > 0) //and positive complete retention amount override
                    {
                        MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.CompleteRetentionAmount) + rowText +
                                              " is not valid. The amount cannot be positive when the " + Grid1.get_TextMatrix(0, (int)GridColumn.Retained) + " plus the " +
                                              Grid1.get_TextMatrix(0, (int)GridColumn.NonCashRetentionReductions) + " is a negative amount.");
                        returnValue = false;
                        break;
                    }
                    else if (completeRetentionAmount < calculatedRetentionTotal) //and too low a complete retention amount override
                    {
                        MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.CompleteRetentionAmount) + rowText + " is not valid. The amount cannot exceed the " +
                                              Grid1.get_TextMatrix(0, (int)GridColumn.Retained) + " plus the " + Grid1.get_TextMatrix(0, (int)GridColumn.NonCashRetentionReductions) + " amount of " +
                                              MBString.Str_Fmt_Cur(calculatedRetentionTotal) + ".");
                        returnValue = false;
                        break;
                    }
                }
            }

            // On failure the CompleteRetentionAmount cell in firstRow, not necessarily the failing
            // row, is blanked and made the current cell.
            if (returnValue == false)
            {
                Grid1.set_TextMatrix(firstRow, (int)GridColumn.CompleteRetentionAmount, string.Empty);
                Grid1.Row = firstRow;
                Grid1.Col = (int)GridColumn.CompleteRetentionAmount;
            }

            return returnValue;
        }

        /// <summary>
        /// Checks one row's StoredRetentionAmount against its PriorReductionAmount. For example, a
        /// prior amount of 80 allows 0 to 80, and -30 allows -30 to 0.
        /// </summary>
        private bool ValidateStoredRetentionAmount(int gridRow)
        {
            bool returnValue = true;
            //store their overridden amount
            decimal storedRetentionAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.StoredRetentionAmount));

            //perform the validation
            if (MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.PriorReductionAmount)) >= 0) //positive prior reductions
            {
                // In each branch the two conditions cannot both be true, so at most one message is
                // shown.
                if (storedRetentionAmount < 0) //and negative stored reduction amount override
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.StoredRetentionAmount) +
                                          " is not valid. The amount cannot be negative when the " + Grid1.get_TextMatrix(0, (int)GridColumn.PriorReductionAmount) + " is a positive amount.");
                    returnValue = false;
                }
                
                if (storedRetentionAmount > MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.PriorReductionAmount))) //and too high a stored retention amount override
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.StoredRetentionAmount) + " is not valid. The amount cannot exceed the " +
                                          Grid1.get_TextMatrix(0, (int)GridColumn.PriorReductionAmount) + " amount of " +
                                          MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.PriorReductionAmount))) + ".");
                    returnValue = false;
                }
            }
            else //negative prior reductions
            {
                if (storedRetentionAmount > 0) //and positive stored retention amount override
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.StoredRetentionAmount) +
                                          " is not valid. The amount cannot be positive when the " + Grid1.get_TextMatrix(0, (int)GridColumn.PriorReductionAmount) + " is a negative amount.");
                    returnValue = false;
                }
                
                if (storedRetentionAmount < MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.PriorReductionAmount))) //and too low a stored retention amount override
                {
                    MBMessageBox.mbMsgBox("The " + Grid1.get_TextMatrix(0, (int)GridColumn.StoredRetentionAmount) + " is not valid. The amount cannot exceed the " +
                                          Grid1.get_TextMatrix(0, (int)GridColumn.PriorReductionAmount) + " amount of " +
                                          MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Grid1.get_TextMatrix(gridRow, (int)GridColumn.PriorReductionAmount))) + ".");
                    returnValue = false;
                }
            }

            // On failure the stored amount is blanked and the cell becomes current so the user can
            // enter a new value.
            if (returnValue == false)
            {
                Grid1.set_TextMatrix(gridRow, (int)GridColumn.StoredRetentionAmount, string.Empty);
                Grid1.Row = gridRow;
                Grid1.Col = (int)GridColumn.StoredRetentionAmount;
            }

            return returnValue;
        }



        /// <summary>
        /// Sets each row's CompleteReductionAmount to CompleteRetentionAmount plus
        /// StoredRetentionAmount; for example, 120 plus 30 writes 150 formatted as currency, and a
        /// zero sum leaves the cell blank. Clc_Ttl then runs once on the same connection after all
        /// rows.
        /// </summary>
        private void RecalculateRetention(int firstRow, int lastRow)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                for (int row = firstRow; row <= lastRow; row++)
                {
                    decimal completeRetentionAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.CompleteRetentionAmount)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.StoredRetentionAmount));
                    if (completeRetentionAmount != 0)
                    {
                        Grid1.set_TextMatrix(row, (int)GridColumn.CompleteReductionAmount, MBString.Str_Fmt_Cur(completeRetentionAmount));
                    }
                    else
                    {
                        Grid1.set_TextMatrix(row, (int)GridColumn.CompleteReductionAmount, string.Empty);
                    }

                }
                Clc_Ttl(connection);
            }

        }

        private void SetRetentionTotalOverride(bool isDeleting)
        {
            // Red text in Text1[27] and Text1[62] marks the retention total as overridden,
            // alongside chkRetentionTotalOverridden.
            if (chkRetentionTotalOverridden.Checked == false)
            {
                // Asks only when Text1[27] is already red or a delete is under way. Both sides of
                // the | are always evaluated, which is harmless here because neither has side
                // effects.
                if (Text1[27].ForeColor == Color.Red | isDeleting)
                {
                    string overrideMessage = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for Retention.\n\nIf you later change your mind, press Delete to remove the override and resume having the Retention total calculated.\n\nDo you want to continue?";
                    // The Accounting edition calls this amount Holdback, so it gets its own
                    // wording.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Accounting)
                    {
                        overrideMessage = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for Holdback.\n\nIf you later change your mind, press Delete to remove the override and resume having the Holdback total calculated.\n\nDo you want to continue?";
                    }
                    if (MBMessageBox.mbMsgBox(overrideMessage, 4) == MBMessageBox.mbYes)
                    {
                        chkRetentionTotalOverridden.Checked = true;
                        Text1[27].ForeColor = Color.Red;
                        Text1[62].ForeColor = Color.Red;
                    }
                    else
                    {
                        // Declining clears both fields and their red color, so a calculated total
                        // can replace them.
                        chkRetentionTotalOverridden.Checked = false;
                        Text1[27].ForeColor = SystemColors.WindowText;
                        Text1[62].ForeColor = SystemColors.WindowText;
                        Text1[27].Text = string.Empty;
                        Text1[62].Text = string.Empty;
                    }
                }
            }
            else
            {
                // Once overridden, only a delete removes the override. Other edits keep it without
                // asking again.
                if (isDeleting)
                {
                    chkRetentionTotalOverridden.Checked = false;
                    Text1[27].ForeColor = SystemColors.WindowText;
                    Text1[62].ForeColor = SystemColors.WindowText;
                }

            }
            
            // Set on every path so the totals are recalculated after any change to the override.
            RequiresCalculation = true;
        }
        /// <summary>
        /// Creates a form lazily when none exists or the last one was disposed.
        /// m_InitializingDefInstance is true during construction so the constructor records the new
        /// form as the default instance. The setter replaces the reference without disposing the
        /// old form.
        /// </summary>
        public static Frm3_7 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm3_7();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Control arrays with fixed sizes, filled by the Initialize methods in the constructor.
        /// This part of the class indexes Text1 at 0, 11, 27, 33 and 62, all within its 75 entries.
        /// </summary>
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];

        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];

        public Button[] Btn_Gtx = new Button[2];

        public Button[] Btn_Sht = new Button[1] ;

        public Button[] Btn_View = new Button[6];

        public VbxCheckBox[] Check1 = new VbxCheckBox[4];

        public Button[] Btn_Wnd = new Button[1] ;

        public RadioButton[] Option1 = new RadioButton[2];


        public VbxTextBox[] Text1 = new VbxTextBox[75] ;

        /// <summary>
        /// A new form becomes the default instance only if none exists and it is either being built
        /// by DefInstance or is of the entry point's declaring type.
        /// </summary>
        public Frm3_7()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // An assembly without an entry point makes this lookup throw. The exception is
                    // logged and the form simply does not become the default instance.
                    try
                    {
                        //the start-up form becomes the default instance
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            // isInitializingComponent is true only while InitializeComponent runs, and the control
            // arrays are filled after it returns.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeOption1();
            InitializeText1();
        }

        /// <summary>
        /// Disposes the components container before the base form disposes itself and its controls.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion


    }

}
