/*
 * Handles the events of the payroll entry grid Grid1, forwarding most of them to the shared
 * GridManager routines and adding form-specific rules per column. Apart from mouse-down and
 * selection-sum updates, the handlers act only while Text1[0] is disabled. Before a lookup is
 * opened, the handlers set the global WndSql and WndSrc values so the job column (8) filters on
 * the job in column 4 and the employee description column (3) uses source 1. EnterCell stores the
 * row's employee number, pay type and pay group in fields, and LeaveCell compares the edited
 * values with them. LeaveCell also validates employee access and status, refreshes pay type data,
 * and turns unit type codes into descriptions for every selected row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.Extensions;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.UIManagement;
using static ZalriRix.DataAccess.PayrollSecurity;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_5_1 : VbxForm
	{
        /// <summary>
        /// Opens the lookup for the current cell on double-click, after first resetting the global
        /// lookup filter so a filter left by an earlier lookup is not reused.
        /// </summary>
        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            if (Text1[0].Enabled == false)
            {
                GlobalConstants.WndSql = ""; //trash out HelpViewer filter
                GlobalConstants.WndSrc = 0; //trash out HelpViewer filter
                // For the job column the lookup is limited to the job whose number sits in column
                // 4 of the same row, so a row without a job is refused instead of opening an
                // unfiltered list.
                if (Grid1.Col == 8)
                {
                    if (Grid1.get_TextMatrix(Grid1.Row, 4) == "")
                    {
                        Messaging.MBMessageBox.mbMsgBox("No job entered on this line!");
                        return;
                    };
                    GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)).ToString();
                    GlobalConstants.WndSrc = 1;
                }

                if (Grid1.Col == 3)
                {
                    GlobalConstants.WndSrc = 1;
                };
                // Grd_Dbc runs after the filter globals are set, so whatever it opens sees the
                // values chosen above.
                GridManager.Grd_Dbc(Grid1, Text2);
            }
        }

        /// <summary>
        /// Takes a snapshot of the row's employee number (column 1), pay type (column 10) and pay
        /// group (column 11); Grid1_LeaveCell compares the edited cells against these to decide
        /// whether to react.
        /// </summary>
        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            EmpNumbr = Grid1.get_TextMatrix(Grid1.Row, 1);//Save EmpNumber field's value when entering a row
            OldPayTyp = (Int32)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
            OldPayGrp = Grid1.get_TextMatrix(Grid1.Row, 11);
        }

		private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            if (Text1[0].Enabled == false)
            {
                GridManager.Grd_Gfc(Grid1);
            }
        }

        /// <summary>
        /// Routes key presses to the shared grid handler, adding F12 field history, job and
        /// employee lookup filters, a copy-range adjustment and a payroll security check around
        /// paste.
        /// </summary>
        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {           
            // F12 shows the change history of the current cell, matched on this row's
            // dlypyr.lineid value and the field bound to the current column; the key is marked
            // handled so nothing else processes it.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory) 
            {
                var ColLineID = GridManager.GetColumnNumberOfField(Grid1, "dlypyr.lineid");
                var caption = GridManager.GetFieldOfColumnNumber( Grid1,Grid1.Col);
                var fieldChanges = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, ColLineID) && x.DataField == caption);
                if (fieldChanges.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(fieldChanges, fieldChanges[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true;
                return;
            }

		    int Wkcol = 0;
            int lDir = 0;
            if (Text1[0].Enabled == false)
            {
                // Allow Job lookup via function keys
                if ( Grid1.Col == 8 )
                {
                    // Function keys and extra mouse buttons on the job column point the lookup at
                    // the job in column 4 and also store it in JobAct; when column 4 yields 0 the
                    // user is told and the key goes no further.
                    switch (eventArgs.KeyCode)
                    {
                        case Keys.MButton:
                        case Keys.XButton1:
                        case Keys.XButton2:
                        case Keys.F4:
                        case Keys.F5:
                        case Keys.F6:
                        case Keys.F9:
                            GlobalConstants.JobAct = StringUtilities.MBString.Str_Num_Val( Grid1.get_TextMatrix( Grid1.Row, 4 ) ).ToString( );
                            if (GlobalConstants.JobAct == "0")
                            {
                                Messaging.MBMessageBox.mbMsgBox("No job entered on this line!");
                                return;
                            }
                            GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)).ToString();
                            GlobalConstants.WndSrc = 1;
                            break;
                        default:
                            break;
                    }
                }
                
                if (Grid1.Col == 3) //Employee Description Column
                {
                    switch (eventArgs.KeyCode)
                    {
                        case Keys.F4:
                        case Keys.F5:
                            GlobalConstants.WndSql = ""; //trash out HelpViewer filter
                            GlobalConstants.WndSrc = 1; 
                            break;
                        default:
                            break;
                    }
                }

                // F8 with only the current cell selected is ignored; any other key, or F8 over a
                // range, goes to Grd_Dwn.
                if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel) {
                    //Do nothing
                } else
                {
                    var keyDataConst = (int)eventArgs.KeyCode;
                    // KeyData carries the modifier bits above the low 16 bits, so dividing by
                    // 65536 leaves them alone: Control is 0x20000, giving 2, which means Control
                    // with no Shift or Alt; 67 and 86 are the key codes of C and V.
                    var eventFlags = (int)eventArgs.KeyData/65536;
                    
                    // ASC-7784 - Can't copy part of a cell
                    if ((eventFlags == 2) && (keyDataConst == 67) && (Grid1.ColSel > Grid1.Col) && (Grid1.ColSel == 30)) //CTL + c
                    {
                        // When a Ctrl+C selection starts left of column 30 and ends exactly on it,
                        // the selection is pulled back to end at column 29 before the copy runs.
                        Grid1.ColSel = 29;
                    };

                    string clipboardOriginalText = string.Empty;
                    bool clipboardUsed = false;

                    if (eventFlags == 2 && keyDataConst == 86 && GlobalConstants.UserSubjectToPayrollSecurity) //CTL + v - Payroll Security check for changes to the employee record.
                    {
                        clipboardUsed = true;
                        // For users under payroll security, the cell text is read before Grd_Dwn
                        // performs the paste, so HandlePasteForPayrollSecurity can compare it
                        // against the pasted result; reading it afterwards would only see the new
                        // value.
                        clipboardOriginalText = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
                    }

                    // Wkcol and lDir are passed as 0; the job and phase lookup result is computed
                    // here and handed to Grd_Dwn with the key.
                    GridManager.Grd_Dwn(
                        ref Wkcol
                        , lDir
                        , ref Changes
                        , Grid1
                        , Text2
                        , eventArgs.KeyCode
                        , eventArgs.Modifiers
                        , Btn_Gtx[1]
                        , GridManager.FindJobAndPhase(Grid1, Text2, "dlypyr.jobnum", "dlypyr.phsnum")
                        );
                    if (clipboardUsed && GlobalConstants.UserSubjectToPayrollSecurity)
                    {
                        HandlePasteForPayrollSecurity(clipboardOriginalText);
                    }
                    // After the key has been processed, the security indicator is refreshed when
                    // it is being shown.
                    if (IsShowingSecurity) FormManager.UpdateSecurityIndicator(Grid1);
                }
            }
        }

        /// <summary>
        /// Typing '?' sets the same lookup filters as a double-click; every character, including
        /// '?', is then passed to Grd_Prs by reference.
        /// </summary>
        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyCode = 0;
            if (Text1[0].Enabled == false)
            {
                if (eventArgs.KeyChar == '?')
                {
                    GlobalConstants.WndSql = ""; //trash out HelpViewer filter
                    GlobalConstants.WndSrc = 0; //trash out HelpViewer filter
                    if (Grid1.Col == 8)
                    {
                        GlobalConstants.WndSql = "recnum = " + StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)).ToString();
                        GlobalConstants.WndSrc = 1;
                    }
                    else if (Grid1.Col == 3) //Employee Description Column
                    {
                        GlobalConstants.WndSrc = 1;
                    }
                }

                KeyCode =  eventArgs.KeyChar;
                GridManager.Grd_Prs(ref KeyCode, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            }
        }

        /// <summary>
        /// Applies column-specific follow-up when the cursor leaves a cell, using one database
        /// connection for the lookups in that pass, and then always records the position with
        /// Grd_Lvc unless an access check stops it.
        /// </summary>
        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            string NewPayGrp = string.Empty;
            int PayUnitsType = 0;
            string PayUnitTypeDescr = string.Empty;
            string EqRecNumber = string.Empty;
            string InputPayUnitsDescr = string.Empty;
            int NewPayTyp = 0;
            string InputPayUnitType = string.Empty;
            int xRow = 0;
            int lRow = 0;
            int uRow = 0;
            string EmpStatus = string.Empty;

            if (Text1[0].Enabled == false)
            {
                // The column rules run only while Redraw is true.
                if (Grid1.Redraw == true)
                {
                    using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        switch (Grid1.Col)
                        {
                            case 1:
                                {
                                    // The employee checks run only when column 1 has changed since
                                    // it was stored and holds a positive number; leaving an
                                    // unchanged cell, such as 105 entered and left as 105, skips
                                    // them.
                                    if (EmpNumbr != Grid1.get_TextMatrix(Grid1.Row, 1) &&  StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)) > 0)
                                    {
                                        var EmployeeNumber = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
                                        // While a record is being displayed the access check is
                                        // skipped; otherwise a user under payroll security without
                                        // access to this employee gets a message, the employee
                                        // number is cleared and the handler returns at once.
                                        if (!isDisplayingRecord && GlobalConstants.UserSubjectToPayrollSecurity && !ZalriRix.DataAccess.PayrollSecurity.HasAccessToEmployeeRecord(EmployeeNumber))
                                        {
                                            Messaging.MBMessageBox.mbMsgBox("You need Payroll Admin access to view or enter information for employee " + Grid1.get_TextMatrix(Grid1.Row, 1) + ".");
                                            Grid1.set_TextMatrix(Grid1.Row, 1, string.Empty);
                                            return;
                                        }
                                        string dlypyr_Employee_number = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString();
                                        
                                        // Reads the employee's status from the employ table by
                                        // record number; any value other than "1" only triggers a
                                        // reminder and the entry stays.
                                        EmpStatus = DataAccess.MiddleMan.GetField(connection, "employ", "status", dlypyr_Employee_number, "recnum");
                                        if (EmpStatus != "1")
                                        {
                                            Messaging.MBMessageBox.mbMsgBox("Reminder: Employee status is not Current.");
                                        }
                                    }
                                    // Storing the value again means a later leave of this cell
                                    // compares against what is now in it.
                                    EmpNumbr = Grid1.get_TextMatrix(Grid1.Row, 1);//Save EmpNumber field's value when leaving it
                                    break;
                                }
                            case 10: //"Pay Type"
                                {
                                    NewPayTyp = (int)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    // The cached pay type list is reloaded only when a positive
                                    // pay type is entered that is not in it; 0 or a known type
                                    // keeps the cache.
                                    if (NewPayTyp > 0 && !_payTypes.Exists(x => x.RecordNumber == NewPayTyp))
                                    {
                                        _payTypes = BusinessLogic.Payroll.GetCustomPayTypes( connection );
                                    }
                                    // Chg_PyTyp receives the old value stored on entry and the new
                                    // value; OldPayTyp is then updated so the next change on this
                                    // row compares against the latest entry.
                                    Chg_PyTyp(connection, Grid1, OldPayTyp, NewPayTyp, 1, 11, 12, 14, "0", "0", "0");
                                    OldPayTyp = NewPayTyp;
                                    break;
                                }
                            case 11:
                                {
                                    NewPayGrp = Grid1.get_TextMatrix(Grid1.Row, 11);
                                    // Handles a pay group change the same way, passing old and new
                                    // values to Chg_PyGrp and then storing the new one.
                                    Chg_PyGrp(connection, Grid1, OldPayGrp, NewPayGrp, 1, 10, 12, 14, "0", "0", "0");
                                    OldPayGrp = NewPayGrp;
                                    break;
                                }
                            case 18: //Exit "Unit" Column
                                {
                                    InputPayUnitsDescr = StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 18)).ToString();
                                    // Uses the numeric value of the unit column as a record number
                                    // in eqpmnt and reads its unttyp; codes 1 to 5 map to a
                                    // description and any other result, including no match, leaves
                                    // it empty.
                                    EqRecNumber = DataAccess.MiddleMan.GetField(connection, "eqpmnt", "unttyp", InputPayUnitsDescr, "recnum");
                                    switch (EqRecNumber)
                                    {
                                        case "1":
                                            {
                                                PayUnitTypeDescr = "1 - Hours";
                                                break;
                                            }
                                        case "2":
                                            {
                                                PayUnitTypeDescr = "2 - Days";
                                                break;
                                            }
                                        case "3":
                                            {
                                                PayUnitTypeDescr = "3 - Weeks";
                                                break;
                                            }
                                        case "4":
                                            {
                                                PayUnitTypeDescr = "4 - Months";
                                                break;
                                            }
                                        case "5":
                                            {
                                                PayUnitTypeDescr = "5 - Miles";
                                                break;
                                            }
                                        default:
                                            {
                                                PayUnitTypeDescr = "";
                                                break;
                                            }
                                    }
                                    // The description is written to column 19 of every row between
                                    // Row and RowSel, whichever comes first; with Row 7 and RowSel
                                    // 4 rows 4 through 7 are filled.
                                    if (Grid1.RowSel >= Grid1.Row)
                                    {
                                        for (xRow = Grid1.Row; xRow <= Grid1.RowSel; xRow++)
                                        {
                                            Grid1.set_TextMatrix(xRow, 19, PayUnitTypeDescr);
                                        }
                                    }
                                    else
                                    {
                                        for (xRow = Grid1.RowSel; xRow <= Grid1.Row; xRow++)
                                        {
                                            Grid1.set_TextMatrix(xRow, 19, PayUnitTypeDescr);
                                        }
                                    }
                                    break;
                                }

                        
                            // Replaces the numeric unit type code in column 23 with its
                            // description on each selected row; codes 1 to 7 have a description
                            // and any other value empties the cell.
                            case 23:
                                {
                                    Text2.Tag = "";
                        
                    
		
                                    // The bounds are ordered so the loop works whether the
                                    // selection was dragged up or down.
                                    if (Grid1.Row <= Grid1.RowSel) {
                                        lRow = Grid1.Row;
                                        uRow = Grid1.RowSel;
                                    }
                                    else {
                                        lRow = Grid1.RowSel;
                                        uRow = Grid1.Row;
                                    };
                                    for (xRow = lRow; xRow <= uRow; xRow++) {
                                        PayUnitsType = (int)StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(xRow, 23));
                                        switch (PayUnitsType) {
                                            case 1:
                                                PayUnitTypeDescr = "1 - Hours";
                                                break;
                                
                                            case 2:
                                                PayUnitTypeDescr = "2 - Days";
                                                break;
                                
                                            case 3:
                                                PayUnitTypeDescr = "3 - Weeks";
                                                break;
                                
                                            case 4:
                                                PayUnitTypeDescr = "4 - Months";
                                                break;
                                
                                            case 5:
                                                PayUnitTypeDescr = "5 - Miles";
                                                break;
                                
                                            case 6:
                                                PayUnitTypeDescr = "6 - Mobilization";
                                                break;
                                
                                            case 7:
                                                PayUnitTypeDescr = "7 - Not Billable";
                                                break;
                                
                                            default:
                                                PayUnitTypeDescr = "";
                                                break;
                                
                                        }
                                        Grid1.set_TextMatrix(xRow, 23, PayUnitTypeDescr);
                                    }
                                    break;
                        
                                }
                        }
                    }
                }
                GridManager.Grd_Lvc(Grid1); //Track current position in spreadsheet
            }
        }

        /// <summary>
        /// When focus leaves the grid, Grd_Lfc is called with the edit box and button.
        /// </summary>
        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            if (Text1[0].Enabled == false)
            {
                GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
            }
        }

        /// <summary>
        /// Passes right or left mouse presses to Grd_Mse_Dwn with the popup menu and popup fields
        /// by reference, so the shared routine can build or replace them; this runs whether or not
        /// Text1[0] is enabled.
        /// </summary>
        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }


        /// <summary>
        /// Shows in the second status bar panel the text that Grid1 builds for the sum of the
        /// selected cells, updated each time a multi-cell selection changes.
        /// </summary>
        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
    }
}
