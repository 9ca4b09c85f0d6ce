/*
 * Edits cells of an MBGrid through a VbxTextBox and a button laid over the current cell, and
 * copies, pastes and saves grid data. Grd_Chg runs on a cell change. It reads the column's field
 * name from the grid's comma-separated Tag and loads that field's properties. From them it decides
 * whether the overlaid text box is editable, which cell indicators (lookup, calendar, quick list,
 * shortcut, picklist, Outlook) are set, and what prompt the form's status bar shows. It then calls
 * Grt_Mve_Pos to place the text box and button over the cell. The copy and paste helpers treat a
 * block of cells as tab-separated columns and carriage-return-ended rows; bounds go through
 * Init_Starts_And_Ends or Grid_Init_For_Put. Grd_Sve_Dft and Grd_Sve_Csr store column widths and
 * cursor direction as MscTbl rows keyed by form caption, grid name and current user.
 */
using System;
using Sage.ExtensionMethods;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.CentralizedCaching;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.GLC;
using ZalriRix.MasterBuilder.GLC.Sql;
using ZalriRix.MasterBuilder.OLE;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.ReportManager;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using ZalriRix.ScriptManager.ScriptStepClasses;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.Messaging;
using System.Collections.Generic;
using ZalriRix.MBServerLogic.ActivityCenter;
using ZalriRix.DataAccess.DataAccessLogging;
using ZalriRix.MasterBuilder.UtilityMenus;
using System.Drawing;
using ZalriRix.DateUtilities;
using System.Text;
using ZalriRix.MasterBuilder.MenuUI;
using NorveTor.SQL.Exceptions;


namespace ZalriRix.MasterBuilder.UIManagement
{
    partial class GridManager
    {
        /// <summary>
        /// The purpose of this function is to manage the grid actions.</summary>
        public static void Grd_Chg(System.Windows.Forms.Button WndBtn, VbxTextBox TextX, MBGrid GridX, bool Enable, bool forceChange = false, bool userCanEditPostedRecord = false, string exceptionFields = "", bool openUserEdit1Field = false)
        {
            // Stays empty on the "PREVIOUS" path, so Grd_Dft always gets an empty string there; it
            // is set only on the other default path, where it is not read afterwards.
            string DefaultValue = string.Empty;
            string Fld1 = string.Empty;
            // Set to true only when a memo field ("M") is made read-only by the UsrEdt/LckEdt
            // rules below; later it forces the status-bar prompt to show even though the text box
            // is read-only.
            bool lboolings = false;
            MiddleMan.FldPrp FldPrp = default(MiddleMan.FldPrp);

            // While Redraw is off, the whole method does nothing unless forceChange is passed, so
            // no editor state is reset.
            if (GridX.Redraw || forceChange)
            {
                FormManager.Frm_Set_Fcs(GridX);
                // The editor is hidden before it is reconfigured; Grt_Mve_Pos also ends with it
                // hidden, so nothing in this method makes it visible again.
                TextX.Visible = false;

                // The Tag holds one field name per column, separated by commas; an empty Tag means
                // the grid has no editable fields.
                Fld1 = GridX.Tag.ToString();

                // Clears the bold style that the default-value branch below applies, so a default
                // shown in one cell does not leave the next cell bold.
                TextX.Font = new System.Drawing.Font(TextX.Font, System.Drawing.FontStyle.Regular);

                // All cell-decoration flags are cleared first, so only the flags that this field's
                // properties turn on survive into the repaint.
                GridX.TextOffset = 0;
                GridX.TextDefault = string.Empty; //reset

                GridX.Lookup = false;
                GridX.Shortcut = false;
                GridX.Picklist = false;
                GridX.Quicklist = false;
                GridX.Outlook = false;
                GridX.Calendar = false;

                // With no field list, the editor and button are switched off, and the grid's
                // enabled state is synced before the early return.
                if (Fld1.Length == 0)
                {
                    TextX.Enabled = false;
                    WndBtn.Visible = false;
                    GridX.CurrentCellEnabled = TextX.Enabled;
                    GridX.RepaintCurrentRowAndColumnHeaderCells();
                    return;
                }


                // The column number selects the matching comma-separated entry of Fld1; Fld1 is
                // passed by reference and is not read again after this line.
                TextX.DataField = MBString.Str_Nxt_Str(GridX.Col, ref Fld1, ",");


                //Get the field's mb-assigned properties
                MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref FldPrp);

                // The status bar is found by reflection as a form field named StatusBar1, so it is
                // null on forms without one; every later use checks for null and for at least one
                // item.
                StatusStrip statusBar = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<StatusStrip>(TextX.FindForm(), "StatusBar1");

                // Clear the footnote text by default
                if (statusBar != null)
                {
                    if (statusBar.Items.Count > 0)
                    {
                        // Two spaces serve as the "empty" footnote text throughout this method.
                        statusBar.Items[0].Text = "  ";
                    }
                }

                // A NoEditFlag grid exits before the text is loaded and before TextX.Enabled or
                // CurrentCellEnabled is touched, so those keep the values from the previous cell.
                if (GridX.NoEditFlag)
                {
                    GridX.RepaintCurrentRowAndColumnHeaderCells();
                    return;
                }

                // The field type decides how the editor is seeded: text and date fields start
                // blank even when the cell has content, memo and "O" fields get the raw cell text,
                // and every other type gets the cell text without leading blanks.
                switch (FldPrp.FldTyp)
                {
                    case " ":      //Text
                    case "F":      //DATE
                        TextX.Text = string.Empty; // blank out text field presto
                        break;
                    case "M":      //Memo field
                        TextX.Text = GridX.Text;   // give it the contents of the cell presto!
                        break;
                    case "O":      //File Pointer, always Posting Notes:
                        TextX.Text = GridX.Text;
                        break;
                    default:
                        // For example, a right-aligned cell holding "   12.50" seeds the editor
                        // with "12.50".
                        TextX.Text = GridX.Text.TrimStart(); //ROUN ok because text is what we want to test
                        break;
                }

                //default attributes if cell not enabled
                if (!Grd_Edt(GridX))
                {
                    TextX.Enabled = false;
                    TextX.ReadOnly = true;
                    TextX.BackColor = TextX.FindForm().BackColor;
                    WndBtn.Enabled = false;

                    if (FldPrp.ShtBtn != 0) { GridX.Shortcut = true; }

                    // Set the gridX lookup properties.
                    if (FldPrp.OutBtn != 0 && GlobalConstants.gblnOutlookEnabled) { GridX.Outlook = true; }

                    // The editor and button are repositioned only when the whole cell is on
                    // screen; otherwise they keep their previous bounds.
                    if (GridX.ColIsFullyVisible && GridX.RowIsFullyVisible)
                    {
                        Grt_Mve_Pos(WndBtn, GridX, TextX);
                    }

                    //here for menu codes so comments get filled if not empty
                    if (FldPrp.RelFld == "lgrsub.recnum")
                    {
                        if (GridX.get_TextMatrix(GridX.Row, GridX.Col - 1).Length > 0)
                        {
                            string ctl1XCont = GridX.get_TextMatrix(GridX.Row, GridX.Col - 1);
                            GlobalConstants.CtlAct = MBString.Str_Nxt_Str(1, ref ctl1XCont, " ");
                        }
                        else
                        {
                            GlobalConstants.CtlAct = string.Empty;
                        }
                    }

                    // The unlock hint is shown only when posted-record editing is on, the caller
                    // allows it, a status bar item exists, and the field is either UsrEdt 2 or
                    // listed in exceptionFields.
                    if (GlobalConstants.EditingPostedTransactionsEnabled)
                    {
                        if (userCanEditPostedRecord && statusBar != null && statusBar.Items.Count > 0)
                        {
                            // The exceptionFields match is a case-insensitive substring test on
                            // the whole string, so a DataField matches when it appears anywhere in
                            // the list, including inside a longer name.
                            if (FldPrp.UsrEdt == 2 || exceptionFields.ToLower().Contains(TextX.DataField.ToLower())) // User can always edit the field, even when the record is locked
                            {
                                string formName = TextX.FindForm().Name;
                                // Only this fixed set of form names gets the double-click hint;
                                // every other form gets the blank footnote.
                                if (formName == "Frm1_3" || formName == "Frm3_2" || formName == "Frm4_2" || formName == "Frm11_2" || formName == "JobCosts" || formName == "EquipmentCosts")
                                {
                                    statusBar.Items[0].Text = "Double click to unlock for editing";
                                }
                                else
                                {
                                    statusBar.Items[0].Text = "  ";
                                }
                            }
                        }

                    }

                    // CurrentCellEnabled mirrors the text box, so the repaint shows the cell as
                    // disabled.
                    GridX.CurrentCellEnabled = TextX.Enabled;
                    GridX.RepaintCurrentRowAndColumnHeaderCells();
                    return;
                }

                // Enabled for now; the UsrEdt/LckEdt switch below may turn editing off again.
                TextX.Enabled = true; //allow cell to be edited

                //set a default value if field is null and a default is speced
                if (GridX.Col == GridX.ColSel && GridX.Text.Length == 0 && GridX.get_ColWidth(GridX.Col) > 0 && !GridX.SupressDefault && GridX.FindForm().Visible)
                {
                    //hook will return a value, see script examples
                    if (FldPrp.Defalt.ToUpper() == "PREVIOUS")
                    {
                        Grd_Dft(1, TextX, GridX, DefaultValue); //backward repeat!
                    }
                    else
                    {//not previous value
                        DefaultValue = FldPrp.Defalt;
                        // Bold marks the editor text as a default value; the reset near the start
                        // of this method clears it on the next cell change.
                        TextX.Font = new System.Drawing.Font(TextX.Font, System.Drawing.FontStyle.Bold);
                        FormManager.Frm_Set_Dft(TextX, FldPrp, 0, true);
                        // If the cell is no longer blank after Frm_Set_Dft, the text is aligned,
                        // the cell is emptied, and the editor's text is kept in TextDefault.
                        if (GridX.Text.Trim().Length > 0)
                        {
                            Grd_Algn_Txt(GridX, TextX);
                            GridX.Text = "";
                            GridX.TextDefault = TextX.Text;
                        }
                    }
                }

                // The button is enabled if any of the window, quick-list or Outlook flags is 1.
                // The tooltip goes by priority: Outlook (only when Outlook is enabled globally),
                // then quick list, then calendar for type "D" or lookup for any other type.
                if (FldPrp.WndBtn == 1 || FldPrp.QwkLst == 1 || FldPrp.OutBtn == 1)
                {
                    WndBtn.Enabled = true;

                    if (FldPrp.OutBtn == 1 && GlobalConstants.gblnOutlookEnabled)
                    {
                        ToolTip tooltip = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ToolTip>(WndBtn.FindForm(), "ToolTip1");
                        if (tooltip != null)
                        {
                            tooltip.SetToolTip(WndBtn, "Display Outlook");
                        }
                        // Only the Outlook case replaces the button image; the other cases keep
                        // whatever image the button already had.
                        WndBtn.Image = ZalriRix.MasterBuilder.Properties.Resources.Outlook;
                    }
                    else if (FldPrp.QwkLst == 1)
                    {
                        ToolTip tooltip = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ToolTip>(WndBtn.FindForm(), "ToolTip1");
                        if (tooltip != null)
                        {
                            tooltip.SetToolTip(WndBtn, "Display Quick List");
                        }
                    }
                    else
                    {
                        ToolTip tooltip = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ToolTip>(WndBtn.FindForm(), "ToolTip1");
                        if (tooltip != null)
                        {
                            if (FldPrp.FldTyp == "D")
                            {
                                tooltip.SetToolTip(WndBtn, "Display calendar");
                            }
                            else
                            {
                                tooltip.SetToolTip(WndBtn, "Display lookup window");
                            }
                        }
                    }
                }
                else
                {
                    WndBtn.Enabled = false;
                }

                // Both checking modes are driven by the same flag: either both are on or both are
                // off.
                TextX.ModalCheckOnLeave = TextX.InlineChecking = FldPrp.SplChk != 0;

                //add buttons to grid if specified
                if (FldPrp.WndBtn == 1 || FldPrp.QwkLst == 1)
                {
                    if (FldPrp.FldTyp == "D") { GridX.Calendar = true; }
                    else { GridX.Lookup = true;}
                }

                if (FldPrp.QwkLst == 1){ GridX.Quicklist = true;}

                if (FldPrp.ShtBtn != 0) { GridX.Shortcut = true; }

                if (FldPrp.PckLst == 1) { GridX.Picklist = true; }

                // Set the gridX lookup properties.
                if (FldPrp.OutBtn == 1 && GlobalConstants.gblnOutlookEnabled) { GridX.Outlook = true; }

                // UsrEdt 0 defers to LckEdt: 0 is editable, and 1 is editable only when Enable is
                // true. UsrEdt 1 is locked unless openUserEdit1Field is set. UsrEdt 2 is editable
                // only when Enable is true. In every editable case a memo field stays read-only
                // but sets lboolings. A UsrEdt or LckEdt value outside these cases leaves the text
                // box enabled from the earlier step, with ReadOnly and BackColor unchanged.
                switch (FldPrp.UsrEdt)
                {
                    case 0: //not marked read only by us
                        switch (FldPrp.LckEdt)
                        {
                            case 0: //not locked
                                if (FldPrp.FldTyp == "M")
                                {
                                    // Memo text is never typed into the cell; lboolings keeps the
                                    // prompt visible anyway.
                                    TextX.Enabled = false;
                                    TextX.ReadOnly = true;
                                    TextX.BackColor = TextX.FindForm().BackColor;
                                    lboolings = true;
                                }
                                else
                                {
                                    TextX.Enabled = true;
                                    TextX.ReadOnly = false;
                                    TextX.BackColor = System.Drawing.SystemColors.Window;
                                }
                                break;
                            case 1: //locked
                                if (Enable)
                                {
                                    if (FldPrp.FldTyp == "M")
                                    {
                                        TextX.Enabled = false;
                                        TextX.ReadOnly = true;
                                        TextX.BackColor = TextX.FindForm().BackColor;
                                        lboolings = true;
                                    }
                                    else
                                    {
                                        TextX.Enabled = true;
                                        TextX.ReadOnly = false;
                                        TextX.BackColor = System.Drawing.SystemColors.Window;
                                    }
                                }
                                else
                                {
                                    TextX.Enabled = false;
                                    TextX.ReadOnly = true;
                                    TextX.BackColor = TextX.FindForm().BackColor;
                                }
                                break;
                        }//END STATEMENT

                        break;
                    case 1: //read only by us
                        // With openUserEdit1Field set, a UsrEdt 1 field becomes editable with no
                        // memo check, unlike the other editable branches.
                        if (!openUserEdit1Field) // Exception for FM settings
                        {
                            TextX.Enabled = false;
                            TextX.ReadOnly = true;
                            TextX.BackColor = TextX.FindForm().BackColor;
                        } else
                        {
                            TextX.Enabled = true;
                            TextX.ReadOnly = false;
                            TextX.BackColor = System.Drawing.SystemColors.Window;
                        }
                        
                        break;
                    // Behaves like a locked field (LckEdt 1); in addition, when the field is
                    // locked, the posted-record unlock hint may be shown.
                    case 2: //read only by us unless
                        if (Enable)
                        {
                            if (FldPrp.FldTyp == "M")
                            {
                                TextX.Enabled = false;
                                TextX.ReadOnly = true;
                                TextX.BackColor = TextX.FindForm().BackColor;
                                lboolings = true;
                            }
                            else
                            {
                                TextX.Enabled = true;
                                TextX.ReadOnly = false;
                                TextX.BackColor = System.Drawing.SystemColors.Window;
                            }
                        }
                        else
                        {
                            TextX.Enabled = false;
                            TextX.ReadOnly = true;
                            TextX.BackColor = TextX.FindForm().BackColor;

                            if (GlobalConstants.EditingPostedTransactionsEnabled)
                            {
                                if (userCanEditPostedRecord && statusBar != null && statusBar.Items.Count > 0)
                                {
                                    string formName = TextX.FindForm().Name;
                                    if (formName == "Frm1_3" || formName == "Frm3_2" || formName == "Frm4_2" || formName == "Frm11_2" || formName == "JobCosts" || formName == "EquipmentCosts")
                                    {
                                        statusBar.Items[0].Text = "Double click to unlock for editing";
                                    } else
                                    {
                                        statusBar.Items[0].Text = "  ";
                                    }
                                }
                               
                            }
                        }

                        break;
                }//END STATEMENT

                //here for menu codes so comments get filled
                if (FldPrp.RelFld == "lgrsub.recnum")
                {
                    if (GridX.get_TextMatrix(GridX.Row, GridX.Col - 1).Length > 0)
                    {
                        string ctl1XCont = GridX.get_TextMatrix(GridX.Row, GridX.Col - 1);
                        GlobalConstants.CtlAct = MBString.Str_Nxt_Str(1, ref ctl1XCont, " ");
                    }
                    else
                    {
                        GlobalConstants.CtlAct = string.Empty;
                        TextX.Enabled = false;
                        TextX.ReadOnly = true;
                        WndBtn.Visible = false;
                        GridX.Lookup = false;
                        GridX.Shortcut = false;
                        GridX.Outlook = false;
                        GridX.Calendar = false;
                        TextX.BackColor = TextX.FindForm().BackColor;
                    }
                }

                // The prompt is written only for an editable field or a memo field that the rules
                // left read-only; other read-only fields keep the footnote from earlier steps.
                if (!TextX.ReadOnly || lboolings)
                {
                    if (statusBar != null)
                    {
                        if (statusBar.Items.Count > 0)
                        {
                            string strAst = string.Empty;
                            // The required marker is added if either the field's own required flag
                            // or the user's required flag is 1.
                            if (FldPrp.FldReq == 1 || FldPrp.UsrReq == 1) { strAst = "   |   * Entry is required"; }
                            string prompt = MBString.FixCanadianPromptDateFormat(FldPrp.CanPrm);
                            // The prompt text comes from GetUserDefOrLocalizedDataIfExists, which
                            // is given the field prompt, the user prompt and the fixed-up prompt;
                            // the marker is appended to its result.
                            string strPrm = ZalriRix.MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(FldPrp.Prompt, FldPrp.UsrPrm, prompt) + strAst; //do not trim right hand side
                            // ToolStrip item text treats a single "&" as a mnemonic prefix, so
                            // doubling it shows the ampersand literally, for example "P&L" becomes
                            // "P&&L". When the result is empty, the footnote falls back to two
                            // spaces.
                            if (strPrm.Length > 0) { statusBar.Items[0].Text = strPrm.Replace("&", "&&"); } else { statusBar.Items[0].Text = "  "; }
                        }
                    }
                }

                // Memo, "O" and "L" fields are never repositioned and their button is hidden; all
                // other types are placed only when the cell is fully visible.
                if (FldPrp.FldTyp != "M" && FldPrp.FldTyp != "O" && FldPrp.FldTyp != "L")
                {
                    if (GridX.ColIsFullyVisible && GridX.RowIsFullyVisible) { Grt_Mve_Pos(WndBtn, GridX, TextX); }
                }
                else
                {
                    WndBtn.Visible = false; //no left side button for memo fields and attachments
                }
                // Synced last because the UsrEdt and lgrsub.recnum rules above may have changed
                // TextX.Enabled after the earlier sync points.
                GridX.CurrentCellEnabled = TextX.Enabled;
                GridX.RepaintCurrentRowAndColumnHeaderCells();
            }
        }

        /// <summary>
        /// When the editor is visible, the window action goes to Frm_Wnd_Clk, which may update
        /// Changes. Otherwise focus moves to the grid and an F5 keystroke is queued with SendKeys,
        /// so the grid's own key handling runs and Changes stays untouched.
        /// </summary>
        public static void Grd_Wnd(MBGrid GridX, VbxTextBox TextX, ref int Changes)
        {
            //This procedure executes window code for a given grid.

            //Avoid recursion when grid is using a combobox

            if (TextX.Visible)
            {
                FormManager.Frm_Wnd_Clk(TextX, ref Changes);
            }
            else
            {
                //Sets the focus to current grid
                FormManager.Frm_Set_Fcs(GridX);
                System.Windows.Forms.SendKeys.Send("{F5}"); //synthesize f5
            }
        }
        
        /// <summary>
        /// Builds a semicolon-ended recipient list from outlookColumn for rows Row through RowSel,
        /// skipping empty cells, and opens a new Outlook mail with that list. For example, cells
        /// "A", "", "B" give "A;B;". When RowSel is below Row, the loop does not run and the mail
        /// opens with no recipients.
        /// </summary>
        public static void Grd_LaunchOutlook(MBGrid GridX, int outlookColumn)
        {
            string mailTo;
            
            try
            {
                // The outer finally always restores the default cursor, whether the mail opens,
                // creation fails, or an exception is caught below.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                mailTo = string.Empty;

                for (int j = GridX.Row; j <= GridX.RowSel; j++)
                {
                    if (GridX.get_TextMatrix(j, outlookColumn).Length > 0)
                    {
                        mailTo = mailTo + GridX.get_TextMatrix(j, outlookColumn) + ";";
                    }
                }

                try
                {
                    //By Setting the invoking control, the runtime takes care of setting main cursor, running method, and resetting cursor
                    GridX.WithWaitCursor(()=>
                    {
                        string ErrorMessage = null;
                        Outlook.Application outlookObject;
                        // When no Outlook application object can be created, the cursor is reset
                        // before the returned error text is shown, so the message box does not
                        // appear under a wait cursor.
                        if (ZalriRix.ReportManager.Outlook.TryCreateApplicationObject(out ErrorMessage, out outlookObject))
                        {
                            Outlook.MailItem olNewMail = null;
                            try
                            {
                                olNewMail = (Outlook.MailItem)outlookObject.CreateItem(Outlook.OlItemType.olMailItem);
                                olNewMail.To = mailTo;
                                olNewMail.Display();
                                ZalriRix.ReportManager.Outlook.BringUntitledEmailToFront();
                            }
                            finally
                            {
                                olNewMail = null;
                                outlookObject = null;
                            }
                        }
                        else
                        {
                            GridX.UseDefaultCursor();
                            MBMessageBox.mbMsgBox(ErrorMessage);
                        }
                    });
                }
                catch (Exception eNoGatekeeper)
                {
                    // Any exception from creating or showing the mail ends here: it is logged and
                    // a generic message with the product name is shown instead of ErrorMessage.
                    Sage.Diagnostics.Log.Exception(eNoGatekeeper, "", "");
                    MBMessageBox.mbMsgBox(GateKeeper.FullProdName + " was unable to connect to Outlook.");
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Acts only when Button is 2. A text box with a spelling error shows its own context menu
        /// at its top-left corner. Otherwise the grid gets focus, Frm_Mak_Pop builds the popup with
        /// the text box disabled for the call, TextPop is set to true, and MnuPopUp is shown in a
        /// new ContextMenuStrip at the grid's top-left corner.
        /// </summary>
        public static void Grt_Mse_Dwn(int Button, System.Windows.Forms.ToolStripMenuItem MnuPopUp, VbxTextBox TextX, MBGrid GridX, System.Windows.Forms.Form FormX, string DisablLst, ref bool TextPop)
        {
            //This procedure handles the display of shortcut (right-click) menus for a given grid and cell.
            //Avoid recursion when grid is using a combobox

            if (Button == 2)
            {
                if (TextX.HasSpellingError())
                {
                    TextX.ContextMenu.Show(TextX, new Point(0, 0));//let control dictate since paste is not valid for VBTextbox
                }
                else
                {
                    //Sets the focus to current grid
                    FormManager.Frm_Set_Fcs(GridX);
                    //make sure the popup won't actually let me paste
                    TextX.Enabled = false;
                    FormManager.Frm_Mak_Pop(FormX, GridX, DisablLst, TextX.DataField);
                    TextX.Enabled = true;
                    TextPop = true;

                    // create the context menu to be displayed with right mouse-click
                    ContextMenuStrip ShortCut = new ContextMenuStrip();
                    ShortCut.Items.Add(MnuPopUp);
                    ShortCut.Show(GridX, new Point(0, 0));
                }
            }
        }

        /// <remarks>
        /// Save column widths and order in MscTbl
        /// </remarks>
        public static void Grd_Sve_Dft(MBGrid GridX)
        {
            string name = string.Empty;
            string nameOnly = string.Empty;
            string strFormText = string.Empty;
            string ref2 = string.Empty;
            string[] Recs = new string[3];
            try
            {
                if (GridX.Tag.ToString() != "ND" && GridX.Tag.ToString().Length > 0)
                {
                    //determine the form name, removing the version date, removing - if present
                    strFormText = GridX.FindForm().Text.Replace(" ", "");
                    strFormText = GridX.FindForm().Text.Replace("-", "");
                    //Need to remove everything after a vertical bar
                    ref2 = strFormText;
                    if (ref2.Contains("|"))
                    {
                        ref2 = ref2.Substring(0, ref2.IndexOf("|")).TrimEnd();
                    }
                    // For example, caption "Bills|A", grid "Grid1" and user "U1" give ref2 "Bills"
                    // and name "BillsGrid1-U1" before padding.
                    name = (ref2.Substring(0, Math.Min(ref2.Length, 25)) + GridX.Name + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((ref2.Substring(0, Math.Min(ref2.Length, 25)) + GridX.Name + "-" + GlobalConstants.CurUsr).Length, 150)); // must pad to match later search
                    name = MBString.Str_Pad_Wrd(name, 150);
                    nameOnly = (strFormText.Substring(0, Math.Min(strFormText.Length, 10)) + GridX.Name + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((strFormText.Substring(0, Math.Min(strFormText.Length, 10)) + GridX.Name + "-" + GlobalConstants.CurUsr).Length, 30));
                    nameOnly = MBString.Str_Pad_Wrd(name, 150);
                    Recs[1] = name;
                    System.Text.StringBuilder strLin = new System.Text.StringBuilder();
                    // Columns 1 through Cols-1 are checked, and only columns whose field name from
                    // GetFieldOfColumnNumber is exactly 13 characters long are saved. Each saved
                    // column adds "field,width" and a tab; a hidden column is saved with width 0.
                    for (int k = 1; k <= GridX.Cols - 1; k++)
                    {
                        int widthValue = 0;

                        string fieldValue = GetFieldOfColumnNumber(GridX, k);
                        if (fieldValue.Length == 13)
                        {
                            if (GridX.GetColumnVisible(k))
                            {
                                widthValue = GridX.get_ColWidth(k);
                            }
                            //0 for non - visible columns; widthValue for visible columns
                            strLin.Append(fieldValue + "," + widthValue.ToString() + "\t");
                        }
                    }
                    // If no column qualifies, nothing is written and any existing row is kept.
                    if (strLin.Length > 0)
                    {
                        // The line ends with the HASCOLUMNTAGS marker, and every tab becomes
                        // CHR165. For example, two columns give "name1,1200" CHR165 "name2,0"
                        // CHR165 "HASCOLUMNTAGS".
                        strLin.Append("HASCOLUMNTAGS");
                        //need to replace \t marks in string that need to be replaced with TAB 165 character
                        Recs[2] = strLin.ToString().Replace("\t", MBString.CHR165);

                        List<RecordDataInfo> myFieldList = new List<RecordDataInfo>();
                        myFieldList.Add(new RecordDataInfo("dtanme", Recs[1]));
                        myFieldList.Add(new RecordDataInfo("dtalin", Recs[2]));

                        Dictionary<string, string> myWhereClauseList = new Dictionary<string, string>();
                        myWhereClauseList.Add("dtanme", Recs[1]);

                        // The delete and the update run in one transaction, so neither is kept
                        // unless Commit is reached. An SQL error is logged and shown to the user;
                        // any other failure falls to the outer catch and is only logged.
                        using (NorveTor.SQL.Connection myConnection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            try
                            {
                                using (NorveTor.SQL.Transaction myTransaction = myConnection.BeginTransaction())
                                {
                                    MiddleMan.DeleteRecordNoFailure(myTransaction, "MscTbl", nameOnly, "dtanme");
                                    MiddleMan.IsUpdatedRecord(myTransaction, "MscTbl", myFieldList, myWhereClauseList);
                                    myTransaction.Commit();
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                                MessageStrings.ShowSQLErrorMessage(ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
        }


        
        /// <remarks>
        /// Save cursor direction in MscTbl
        /// </remarks>
        private static void Grd_Sve_Csr(MBGrid GridX)
        {
            string name = string.Empty;
            string nameOnly = string.Empty;
            string strFormText = string.Empty;
            string ref2 = string.Empty;

            string[] Recs = new string[3];

            if (GridX.Tag.ToString() != "ND" && GridX.Tag.ToString().Length > 0 && GridX.FindForm().Name.ToUpper() != "GRIDFORM")
            {
                try
                {
                    //determine the form name, removing the version date, removing - if present
                    strFormText = GridX.FindForm().Text.Replace(" ", "");
                    strFormText = GridX.FindForm().Text.Replace("-", "");
                    //Need to remove everything after a vertical bar
                    ref2 = strFormText;
                    if (ref2.Contains("|"))
                    {
                        ref2 = ref2.Substring(0, ref2.IndexOf("|")).TrimEnd();
                    }
                    name = (ref2.Substring(0, Math.Min(ref2.Length, 25)) + GridX.Name + "CSR-" + GlobalConstants.CurUsr).Substring(0, Math.Min((ref2.Substring(0, Math.Min(ref2.Length, 25)) + GridX.Name + "CSR-" + GlobalConstants.CurUsr).Length, 150)); // must pad to match later search
                    name = MBString.Str_Pad_Wrd(name, 150);
                    nameOnly = (strFormText.Substring(0, Math.Min(strFormText.Length, 10)) + GridX.Name + "CSR-" + GlobalConstants.CurUsr).Substring(0, Math.Min((strFormText.Substring(0, Math.Min(strFormText.Length, 10)) + GridX.Name + "CSR-" + GlobalConstants.CurUsr).Length, 30));
                    nameOnly = MBString.Str_Pad_Wrd(name, 150);
                    Recs[1] = name;
                    Recs[2] = GridX.CursorDirection.ToString();
                    List<RecordDataInfo> myFieldList = new List<RecordDataInfo>();
                    myFieldList.Add(new RecordDataInfo("dtanme", Recs[1]));
                    myFieldList.Add(new RecordDataInfo("dtalin", Recs[2]));
                    Dictionary<string, string> myWhereClauseList = new Dictionary<string, string>();
                    myWhereClauseList.Add("dtanme", Recs[1]);
                    using (NorveTor.SQL.Connection myConnection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction myTransaction = myConnection.BeginTransaction())
                            {
                                // Delete and update share one transaction, so a failure in either
                                // leaves the stored row as it was.
                                MiddleMan.DeleteRecordNoFailure(myTransaction, "MscTbl", nameOnly, "dtanme");
                                MiddleMan.IsUpdatedRecord(myTransaction, "MscTbl", myFieldList, myWhereClauseList);
                                myTransaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                        }
                    }
                }
                catch (Exception e)
                {
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
            }
        }

        

        //Called in MBGrid.cs
        public static void Grt_Mve_Pos(System.Windows.Forms.Button WndBtn, MBGrid GridX, VbxTextBox TextX, bool DspRcd = false)
        {

            int BotRow = 0;

            try
            {
                GridX.MakeCellVisible();
                int gridMargin = GridX.LeftMargin;
                // BotRow is the cell's top edge plus 3; the text box sits 1 below it and the
                // button sits at BotRow.
                BotRow = GridX.CellTop + GridX.Top + 3;

                //position hit button if present
                if (GridX.Lookup || GridX.Calendar || (GridX.Outlook && GlobalConstants.gblnOutlookEnabled))
                {
                    // TextOffset becomes the button's width only when the button fits inside the
                    // cell, so column 0 and cells narrower than the button leave the text box at
                    // full width and hide the button later.
                    if (WndBtn.Width <= GridX.CellWidth && GridX.Col > 0) //allow 1st column button
                    {
                        GridX.TextOffset = WndBtn.Width;
                    }
                    else
                    {
                        GridX.TextOffset = 0;
                    }
                }

                if (GridX.TextDefault.Length > 0)
                {
                    GridX.TextDefault = GridX.TextDefault;
                }

                // For example, CellWidth 100 with a 20-wide button gives a text box 79 wide
                // (100-20-1) and a button at cell left + 80. With no offset, the text box is 97
                // wide (100-3).
                if (GridX.TextOffset > 0)
                {
                    int TextLeft = gridMargin + GridX.CellLeft + GridX.Left + 1;
                    int TextTop = BotRow + 1;
                    int TextWidth = GridX.CellWidth - WndBtn.Width - 1;
                    int TextHeigt = GridX.CellHeight - 2;

                    TextX.AutoSize = false;
                    TextX.Font = GridX.Font;
                    TextX.SetBounds(TextLeft, TextTop, TextWidth, TextHeigt);
                }
                else
                {
                    int TextLeft = gridMargin + GridX.CellLeft + GridX.Left + 1;
                    int TextTop = BotRow + 1;
                    int TextWidth = GridX.CellWidth - 3;
                    int TextHeight = GridX.CellHeight - 2;

                    TextX.AutoSize = false;
                    TextX.Font = GridX.Font;
                    TextX.SetBounds(TextLeft, TextTop, TextWidth, TextHeight);
                }

                // This test must match the one that set TextOffset: a stale offset from an earlier
                // cell, with none of these indicators set, still hides the button here.
                if (GridX.Lookup || GridX.Calendar || (GridX.Outlook && GlobalConstants.gblnOutlookEnabled))
                {
                    if (GridX.TextOffset > 0)
                    {
                        WndBtn.Visible = true;
                        int TextLeft = gridMargin + GridX.CellLeft + GridX.Left + GridX.CellWidth - GridX.TextOffset;
                        int TextTop = BotRow;
                        int TextWidth = WndBtn.Width;
                        int TextHeight = GridX.CellHeight;

                        WndBtn.SetBounds(TextLeft, TextTop, TextWidth, TextHeight);
                    }
                    else
                    {
                        WndBtn.Visible = false;
                    }
                }
                else
                {
                    //Reposition hit button if not being used
                    WndBtn.Visible = false;
                }

                // DspRcd runs after the button is placed, so it overrides the visibility just set,
                // zeroes the offset and turns the focus rectangle off.
                if (DspRcd)
                {
                    GridX.TextOffset = 0;
                    WndBtn.Visible = false;
                    GridX.FocusRect = false;
                }
                else
                {
                    GridX.FocusRect = true;
                }

                // The method always leaves the text box hidden, whatever it computed above.
                TextX.Visible = false; //make sure textbox is off

            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
        }
        
        /// <summary>
        /// A call with three arguments binds to this overload rather than the one with the optional
        /// parameter, and it forwards with DspRcd false.
        /// </summary>
        public static void Grt_Mve_Pos(System.Windows.Forms.Button WndBtn, MBGrid GridX, VbxTextBox TextX)
        {
            Grt_Mve_Pos(WndBtn, GridX, TextX, false); //and go
        }
        
        ///<summary>
        /// Set a custom header value
        /// </summary>
        public static void Grd_Set_Edt(MBGrid GridX, string FieldList)
        {
            GridX.set_TextMatrix(0, 0, "Row" + new string(' ', 20) + FieldList);
        }

        /// <summary>
        /// Set the highlighted area (Tab or Enter pressed)
        /// </summary>
        public static void Grd_Tbc(MBGrid GridX, VbxTextBox TextX)
        {
            if (GridX.ColSel != GridX.Col)
            {   //select position
                GridX.CellForeColor = GridX.ForeColor;
                GridX.ColSel = GridX.Col;
                GridX.CellBackColor = GridX.BackColorSel;
                GridX.CellForeColor = GridX.ForeColorSel;
            }
            GridX.Text = TextX.Text;
            //apply data
        }

        /// <summary>
        /// Grd-Get
        /// </summary>
        public static string Grd_Get(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol)
        {
            string Clp;
            int x;
            int Y;
            if (GridX == null)
                Clp = String.Empty;
            else
            {
                Init_Starts_And_Ends(GridX, ref StartRow, ref EndRow, ref StartCol, ref EndCol);
                //First build clipboard
                Clp = String.Empty;
                for (x = StartRow; x <= EndRow; x++)
                {
                    for (Y = StartCol; Y <= EndCol; Y++)
                    {
                        Clp += GridX.get_TextMatrix(x, Y).ToString();
                        if (Y < EndCol)
                        {
                            Clp += "\t";
                        }
                        else
                        {
                            Clp += "\r";
                        }
                    }
                }
            }

            return Clp;
        }

        // ' This procedure copies a bloack of information from a grid
        public static string Grd_Get_Copy(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol)
        {

            string Clp = string.Empty;
            int x;
            int Y;

            if (GridX == null)
            {
                Clp = string.Empty;
            }
            else
            {
                Init_Starts_And_Ends(GridX, ref StartRow, ref EndRow, ref StartCol, ref EndCol);

                for (x = StartRow; x <= EndRow; x++)
                {
                    for (Y = StartCol; Y <= EndCol; Y++)
                    {
                        if (GridX.get_ColWidth(Y) > 0)
                        {
                            Clp += GridX.get_TextMatrix(x, Y).ToString();
                        }
                        if (Y < EndCol)
                        {
                            Clp += "\t";
                        }
                        else
                        {
                            Clp += "\r";
                        }
                    }
                }
            }
            return Clp;
        }

        /// <summary>
        /// ' This procedure copies a block of information from Accounting to anywhere else in 
        /// ' Windows, where there is no concept of "Stop" position, "Tab" position, or "Hidden"
        /// ' Column.  The idea is to leave out the Stop Row at the bottom, and only copy the visible columns
        /// ' Note THIS WILL ONLY WORK if all the grid rows up until "Stop" are the same height, and all the
        /// ' Rows after "Stop" are the same height.
        /// </summary>
        public static string Grd_Get_Copy_For_External_Paste(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol)
        {
            string retval = string.Empty;

            if (GridX != null)
            {
                Init_Starts_And_Ends(GridX, ref StartRow, ref EndRow, ref StartCol, ref EndCol);
                for (int rowNum = StartRow; rowNum <= EndRow; rowNum++)
                {
                    if (GridX.get_RowIsVisible(rowNum))
                    {
                        for (int colNum = StartCol; colNum <= EndCol; colNum++)
                        {
                            if (GridX.get_ColWidth(colNum) > 0)
                            {
                                retval = retval + GridX.get_TextMatrix(rowNum, colNum) + "\t";
                            }
                        }
                        //trim off the last tab and append the CR
                        retval = retval.Substring(0, retval.Length - 1) + "\r";
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// A zero start means 1, which skips fixed row/column 0; a zero end means the last index
        /// (Rows-1 or Cols-1). Reversed bounds are then swapped: for example, startRow 7 and endRow
        /// 2 become 2..7.
        /// </summary>
        private static void Init_Starts_And_Ends(MBGrid GridX, ref int startRow, ref int endRow, ref int startCol, ref int endCol)
        {
            if (startRow == 0)
            {
                startRow = 1;
            }

            if (startCol == 0)
            {
                startCol = 1;
            }

            //change the end var to reflect internal reps at the end of arrays
            if (endRow == 0)
            {
                endRow = GridX.Rows - 1;
            }

            if (endCol == 0)
            {
                endCol = GridX.Cols - 1;
            }

            if (startRow > endRow)
            {
                ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref startRow, ref endRow);
            }

            if (startCol > endCol)
            {
                ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref startCol, ref endCol);
            }

        }

        /// <summary>
        /// Copies columns 1 through Cols-1 of Row into Lin at the same indices; Lin must hold at
        /// least Cols entries. Lin[0] is never written, and a null grid leaves Lin unchanged.
        /// </summary>
        public static void Grd_Gtl(MBGrid GridX, int Row, string[] Lin) {
            int j;

            if (GridX != null)
            {
                for (j = 1; j <= GridX.Cols - 1; j++)
                {
                    Lin[j] = GridX.get_TextMatrix(Row, j);
                }
            }
        }

        // ' This procedure pastes a block of information to a grid
        public static void Grd_Put(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol, string Clp)
        {

            int p;
            int q;
            int I;
            int J;

            if (GridX != null)
            {
                Grid_Init_For_Put(GridX, ref StartRow, ref EndRow, ref StartCol, ref EndCol, Clp);
                J = StartRow;
                I = StartCol;
                GridX.Redraw = false;

                while (Clp.Length > 0)
                {
                    // q and p are 1-based positions, where 0 means the delimiter is absent. The
                    // nearer one ends the current cell: a tab moves right, and "\r" moves to
                    // StartCol of the next row.
                    q = Clp.IndexOf("\t") + 1;

                    p = Clp.IndexOf("\r") + 1;

                    if (q > 0 & p > 0)
                    {
                        if (q < p)
                        {
                            GridX.set_TextMatrix(J, I, Clp.Substring(0, Math.Min(Clp.Length, q - 1)));
                            Clp = Clp.Substring(q);
                            I++;
                        }
                        else
                        {
                            GridX.set_TextMatrix(J, I, Clp.Substring(0, Math.Min(Clp.Length, p - 1)));
                            Clp = Clp.Substring(p);
                            I = StartCol;
                            J++;
                        }
                    }
                    else if (q > 0)
                    {
                        GridX.set_TextMatrix(J, I, Clp.Substring(0, Math.Min(Clp.Length, q - 1)));
                        Clp = Clp.Substring(q);
                        I++;
                    }
                    else if (p > 0)
                    {
                        GridX.set_TextMatrix(J, I, Clp.Substring(0, Math.Min(Clp.Length, p - 1)));
                        Clp = Clp.Substring(p);
                        I = StartCol;
                        J++;
                    }
                    else
                    {
                        // Text after the last delimiter goes into the current cell. For example,
                        // "a\tb\rc" from (1,1) writes a at (1,1), b at (1,2) and c at (2,1).
                        GridX.set_TextMatrix(J, I, Clp);
                        Clp = "";
                    }
                }

                GridX.Redraw = true;
            }
        }

        // ' This procedure pastes in a block of information copied from external sources
        // ' Description of information copied from external source:
        // ' All copy rows are \r, all column delimiters are \t.  Also, the "Stop" row is left out of the copy.
        // ' The idea here is to match the visible columns in the grid (in the order of the visible widths) and not
        // ' even worry about the hidden columns.  The focus position stays where it was.
        // ' Example:  Suppose you are on row #3.  You would only want to see the visible columns with their
        // ' default widths pasted into the current row.  You want to stop if we run out of rows in the block
        // ' be pasted, or you run out of visible columns to paste - it doesn't matter at least in situations
        // ' who has the last word.
        public static void Grd_Put_From_External_Copy(MBGrid GridX, int StartRow, int EndRow, int StartCol, int EndCol, string Clp)
        {
            int x;
            int y;
            bool FinishedGrid;

            if (GridX != null)
            {
                Grid_Init_For_Put(GridX, ref StartRow, ref EndRow, ref StartCol, ref EndCol, Clp);
                y = StartRow;

                GridX.Redraw = false;

                while (Clp.Length > 0)
                {
                    FinishedGrid = false;
                    x = StartCol;
                    string xBuffer = MBString.Str_Nxt_Stx(ref Clp, "\r");
                    while (xBuffer.Length > 0)
                    {
                        string cellText = MBString.Str_Nxt_Stx(ref xBuffer, "\t");
                        // Moves past hidden columns; reaching Cols means no visible column is left
                        // for this cell.
                        while (x < GridX.Cols && GridX.get_ColWidth(x) == 0)
                        {
                            x++;
                            if (x == GridX.Cols)
                            {
                                FinishedGrid = true;
                                break;
                            }
                        }
                        // Once the columns run out, the rest of this row's cells are dropped and
                        // pasting goes on with the next row.
                        if (FinishedGrid || x >= GridX.Cols)
                        {
                            break;
                        }
                        GridX.set_TextMatrix(y, x, cellText);
                        x++;
                    }
                    // The row index advances once per "\r"-separated row, whether or not any of
                    // its cells were written.
                    y++;
                }
                GridX.Redraw = true;
            }
        }
    }
}
