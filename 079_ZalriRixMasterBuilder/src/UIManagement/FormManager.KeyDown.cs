/*
 * Keyboard handling for form controls: a combo box gets letter type-ahead, a check box and a text
 * box both open the field property editor on F7 for supervisors, and a text box turns page, arrow
 * and function keys into record navigation, calendar, calculator, lookup, file, color, drill-down
 * and find actions. Lookups and popups exchange data through shared fields on GlobalConstants
 * (WndTbl, WndSql, WndVal, DlgTxt, CldPst, ClcPst, DlgDrl, PckLst), which are set before a dialog
 * opens and read after it closes. A picked value is written into the text box and followed by a
 * queued ENTER plus Application.DoEvents, so the box's own ENTER handling runs at once. Changes is
 * passed by ref and set to -1 when an edit is made, but only when the text box's back color
 * differs from its form's back color, the test used before every write here.
 */
using System;
using System.Drawing;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class FormManager
    {
        /// <summary>
        /// Type-ahead for a combo box: a key in 63–124 selects the next item, after the current one
        /// and wrapping round, whose text starts with that uppercase character or whose text after
        /// the first " - " starts with it. F7 (118) opens the property editor for supervisors.
        /// KeyDwn is by ref: every key in the search range is set to 0, even with no match, so the
        /// caller sees it as consumed; F7 and other keys pass back unchanged.
        /// </summary>
        public static void Frm_Cmb_Dwn(MasterBuilder.CodePort.Controls.VbxComboBox ComboX, ref int KeyDwn)
        {
            //----------------------   Frm_Cmb_Key_Down
            int tmpIdx = 0;
            // Set when the forward scan finds a match, so the wrap-around scan is skipped.
            bool tmpFnd = default(bool);
            // Holds the typed key as an uppercase one-character string, e.g. key 65 gives "A".
            string tmpFnd1 = String.Empty; //Last Character Trying To Find 
            
            // Numeric keypad codes 96–105 are shifted down by 48 onto the digit-row codes 48–57,
            // e.g. 97 becomes 49. The results fall below 63, so keypad digits never reach the
            // search case.
            if (KeyDwn >= 96 & KeyDwn <= 105)
            {
                KeyDwn = KeyDwn - 48;
            }
            
            // case 118 is listed before the 63–124 range, so F7 is caught there and never runs a
            // search.
            switch (KeyDwn)
            {
                // F7 opens the field property editor, gated on supervisor rights, the same rule as
                // the check box and text box handlers.
                case 118:
                    if (Security.IsCurrentUserSupervisor)
                    {
                        // Only supervisors reach Frm_Set_Prp; everyone else gets the denial
                        // message and nothing changes.
                        Frm_Set_Prp(ComboX);
                    }
                    else
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Access Denied! " +
                            "Company administrator rights are required to set field properties!");
                    }
                    // KeyDwn is not cleared for F7, so the caller still sees 118.
                    break;
                // Any code in this range starts a search. Letters are 65–90, and the range also
                // takes punctuation codes and the F-key codes other than F7.
                case >= 63 and <= 124:
                    // The character is uppercased but items are compared case-sensitively, so only
                    // items starting with an uppercase letter match on their first character.
                    tmpFnd1 = ((char)KeyDwn).ToString().ToUpper();
                    // Clearing the ref key before the search marks the key as consumed whether or
                    // not an item is found.
                    KeyDwn = 0;
                    
                    //Proper Case Text
                    for (int i = (ComboX.SelectedIndex + 1); i <= ComboX.Items.Count - 1; i++)
                    {
                        // First test: the item text starts with the typed character. Starting at
                        // SelectedIndex + 1 means pressing the same letter again moves to the next
                        // item with that letter; with nothing selected (-1) the scan starts at
                        // item 0.
                        if (Convert.ToString(ComboX.Items[i]).StartsWith(tmpFnd1))
                        {
                            // Selecting the item here changes SelectedIndex on the combo box and
                            // so raises its own selection handling.
                            ComboX.SelectedIndex = i;
                            // Marks success so the wrap-around pass below is skipped.
                            tmpFnd = true;
                            // Stops at the first match after the current item.
                            break;
                        }
                        // Second test: for items shaped like "code - Name", the first character
                        // after " - " is compared, so typing "S" can find "12 - Supplies" as well
                        // as items starting with "S".
                        tmpIdx = Convert.ToString(ComboX.Items[i]).IndexOf(" - ");
                        // Requires the separator after position 0. An item that starts with " - "
                        // is checked only by the StartsWith test above.
                        if (tmpIdx > 0)
                        {
                            // The character three places after the separator start, i.e. just past
                            // " - ", is uppercased before comparing, so this test ignores case
                            // even though StartsWith does not.
                            if (ComboX.Items[i].ToString()[tmpIdx + 3].ToString().ToUpper() == tmpFnd1)
                            {
                                ComboX.SelectedIndex = i;
                                tmpFnd = true;
                                break;
                            }
                        }
                    }
                    
                    //wrap
                    if (!tmpFnd)
                    {
                        // The wrap pass scans from item 0 up to and including the current item, so
                        // with a single match the current item is reselected. It does not run when
                        // nothing is selected, because the forward pass already covered every
                        // item.
                        for (int i = 0; i <= ComboX.SelectedIndex; i++)
                        {
                            //Proper Case Text
                            if (Convert.ToString(ComboX.Items[i]).StartsWith(tmpFnd1))
                            {
                                // Returning here leaves the method with the match selected. The
                                // forward pass uses break because its match must also skip this
                                // loop.
                                ComboX.SelectedIndex = i;
                                return;
                            }
                            // Same " - " rule as the forward pass, applied to the wrapped range.
                            tmpIdx = Convert.ToString(ComboX.Items[i]).IndexOf(" - ");
                            if (tmpIdx > 0)
                            {
                                // Uppercased comparison of the character after the separator, as
                                // in the forward pass.
                                if (ComboX.Items[i].ToString()[tmpIdx + 3].ToString().ToUpper() == tmpFnd1)
                                {
                                    ComboX.SelectedIndex = i;
                                    return;
                                }
                            }
                        }
                    }

                    // With no match in either pass the selection is left unchanged and the key
                    // stays consumed.
                    break;
            }
        }
        
        /// <summary>
        /// F7 handling for a check box: supervisors get the property editor, others a denial
        /// message. KeyDwn is by value, so nothing is reported back to the caller.
        /// </summary>
        public static void Frm_Chk_Dwn(MasterBuilder.CodePort.Controls.VbxCheckBox CheckX, int KeyDwn)
        {
            //----------------------   Frm_Chk_Key_Down
            //Set Properties
            if (KeyDwn == 118)
            {
                // Same supervisor gate as the combo box and text box handlers.
                if (Security.IsCurrentUserSupervisor)
                {
                    // Opens the property editor for this check box.
                    Frm_Set_Prp(CheckX);
                }
                else
                {
                    // Non-supervisors only see this message. No property editor is shown.
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Access Denied! " +
                        "Company administrator rights are required to set field properties!");
                }
            }
        }

        /// <summary>
        /// Overload for callers with no job/phase context: forwards everything with an empty
        /// job_phase, so the F5 lookup sets no job or phase values and builds cost-code limits from
        /// an empty string.
        /// </summary>
        public static void Frm_Key_Dwn(MasterBuilder.CodePort.Controls.VbxTextBox TextX, int KeyDwn, int Shift, ref int Changes, string ChkFld, string VfyFld, string VfyNme)
        {
            // Passes Changes by ref so edits made by the full overload reach this caller.
            Frm_Key_Dwn(TextX, KeyDwn, Shift, ref Changes, ChkFld, VfyFld, VfyNme, string.Empty);
        }

        //----------------------   Frm_Key_Dwn
        public static void Frm_Key_Dwn(MasterBuilder.CodePort.Controls.VbxTextBox TextX, 
            int KeyDwn, int Shift, ref int Changes, string ChkFld, string VfyFld, string VfyNme, string job_phase)
        {
            // Chooses what the catch block does: while true, an exception is logged and answered
            // with a beep instead of being rethrown. It is set for the arrow-key navigation and
            // around the F9 record jump.
            bool assignDef = false;
            // Despite its name, holds the purchase order number found for the F6 "pchord.ordnum"
            // drill-down before it is copied to DlgDrl.
            decimal unused = default(decimal);
            // Numeric value of GlobalConstants.CtlAct, compared with LedgerProps.LgrDed entries to
            // pick the lookup table for "LGRSUB" related fields.
            decimal wrkODL = default(decimal);
            // Trimmed text box content whose leading number becomes WndVal for the F5 lookup.
            string strODLWork = default;
            // Holds the record number found by the F9 find; only a value above zero moves the form
            // to that record.
            decimal unused1 = default(decimal);
            // Holds the work order number found for the F6 "srvinv.ordnum" drill-down.
            decimal unused2 = default(decimal);
            string tmpFld = default;
            string tmpRte = default;
            string tmpFil = default;
            string tmpWrd = default;
            string tmpDsc = default;
            // Holds the text box Tag saved before a dialog opens, so it can be restored when the
            // dialog returns nothing.
            string tmpTxt = string.Empty;
            // Filled by Dbs_Get_Prp_New from TextX.DataField in each case that needs it; its
            // FldTyp, FldDec, RelFld, PckLst, QwkLst, ShtBtn and FndBtn decide what each key does.
            DataAccess.MiddleMan.FldPrp fldPrp = default(DataAccess.MiddleMan.FldPrp);
            
            try 
            {
                // Later cases call TextX.Tag.ToString() without a null check, so a null Tag is
                // replaced with an empty string first.
                if (TextX.Tag == null)
                {
                    TextX.Tag = string.Empty;
                }
                // Key codes follow the Windows Forms key values; the small codes 2–6 share the
                // handlers of F2–F6.
                switch (KeyDwn)
                {
                    // Page Up focuses the box and asks DBFunctions for the previous record; a beep
                    // signals that none was found.
                    case 33: //Page Up
                        // Focus is set before the search so the record change applies to this
                        // control.
                        Frm_Set_Fcs(TextX);
                        // Dbs_Fnd_Prv reports success as a bool; false only triggers the beep.
                        if (!DBFunctions.Dbs_Fnd_Prv(TextX))
                        {
                            // The beep is the only feedback when no earlier record exists.
                            System.Media.SystemSounds.Beep.Play();
                        }
                        break;
                    // Page Down does the same for the next record, using a connection that is
                    // opened here and disposed when the block ends.
                    case 34: //Page Down
                        // The using block disposes the connection after the search, including when
                        // it throws.
                        using (var cn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            
                            // Focus is set first, as for Page Up.
                            Frm_Set_Fcs(TextX);
                            // Beeps when Dbs_Fnd_Nxt returns false.
                            if (!DBFunctions.Dbs_Fnd_Nxt(cn, TextX))
                            {
                                // Audible feedback only; the current record stays.
                                System.Media.SystemSounds.Beep.Play();
                            }
                        }
                        // The connection has been disposed by the time control leaves the case.
                        break;
                    // Left arrow with Shift 4 clicks "previous" on whichever navigation controls
                    // the form has: the Btn_Dta button array and/or the mbToolBar1 tool strip,
                    // both found by reflection. If both exist, both are clicked.
                    case 37://"Move to previous Record
                        // Set before the clicks so an exception from them is answered with a beep
                        // instead of being rethrown.
                        assignDef = true;
                        // Without Shift 4 the arrow key does nothing here.
                        if (Shift == 4)
                        {
                            // Returns null when the form has no Btn_Dta field, which the check
                            // below allows for.
                            System.Windows.Forms.Button[] dataControlNavigationButtonsOfMain = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Button[]>(TextX.FindForm(), "Btn_Dta");
                            // Returns null when the form has no mbToolBar1 field.
                            MBToolBar dataControlNavigationButtons = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");

                            // Skipped on forms without the button array.
                            if (dataControlNavigationButtonsOfMain is not null)
                            {
                                // Index 2 of Btn_Dta is the previous-record button; the arrow
                                // cases use indexes 1, 2, 4 and 5.
                                dataControlNavigationButtonsOfMain[2].PerformClick(); //previous
                            }
                            // Skipped on forms without the toolbar.
                            if (dataControlNavigationButtons is not null)
                            {
                                // The toolbar button is found by item name, so renaming
                                // btnPrevious would make this lookup return null.
                                dataControlNavigationButtons.toolStrip_DataControl.Items["btnPrevious"].PerformClick();
                            }

                        }
                        // assignDef stays true after the break, so no later step in this call
                        // resets it.
                        break; ;
                    // Up arrow with Shift 4 moves to the first record through the same two
                    // navigation controls.
                    case 38://"Move to first Record
                        // Errors from the clicks beep instead of propagating.
                        assignDef = true;
                        // Plain Up arrow is ignored here.
                        if (Shift == 4)
                        {
                            // Reflected lookup of the button array, null when absent.
                            System.Windows.Forms.Button[] dataControlNavigationButtonsOfMain = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Button[]>(TextX.FindForm(), "Btn_Dta");
                            // Reflected lookup of the toolbar, null when absent.
                            MBToolBar dataControlNavigationButtons = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                            // Only forms with Btn_Dta are clicked here.
                            if (dataControlNavigationButtonsOfMain is not null)
                            {
                                // Index 1 is the first-record button.
                                dataControlNavigationButtonsOfMain[1].PerformClick(); //first
                            }
                            // Only forms with mbToolBar1 are clicked here.
                            if (dataControlNavigationButtons is not null)
                            {
                                // Clicks the toolbar item named btnFirst.
                                dataControlNavigationButtons.toolStrip_DataControl.Items["btnFirst"].PerformClick();
                            }
                        }
                        // Ends the Up arrow case.
                        break; ;
                    // Right arrow with Shift 4 moves to the next record.
                    case 39://"Move to next Record
                        // Errors from the clicks beep instead of propagating.
                        assignDef = true;
                        // Plain Right arrow is ignored here.
                        if (Shift == 4)
                        {
                            // Null when the form has no Btn_Dta.
                            System.Windows.Forms.Button[] dataControlNavigationButtonsOfMain = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Button[]>(TextX.FindForm(), "Btn_Dta");
                            // Null when the form has no mbToolBar1.
                            MBToolBar dataControlNavigationButtons = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                            // Button array path.
                            if (dataControlNavigationButtonsOfMain is not null)
                            {
                                // Index 4 is the next-record button.
                                dataControlNavigationButtonsOfMain[4].PerformClick(); //next
                            }
                            // Toolbar path.
                            if (dataControlNavigationButtons is not null)
                            {
                                // Clicks the toolbar item named btnNext.
                                dataControlNavigationButtons.toolStrip_DataControl.Items["btnNext"].PerformClick();
                            }
                        }
                        // Ends the Right arrow case.
                        break; 
                    // Down arrow with Shift 4 moves to the last record.
                    case 40://"Move to last Record
                        // Errors from the clicks beep instead of propagating.
                        assignDef = true;
                        // Plain Down arrow is ignored here.
                        if (Shift == 4)
                        {
                            // Null when the form has no Btn_Dta.
                            System.Windows.Forms.Button[] dataControlNavigationButtonsOfMain = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Button[]>(TextX.FindForm(), "Btn_Dta");
                            // Null when the form has no mbToolBar1.
                            MBToolBar dataControlNavigationButtons = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                            // Button array path.
                            if (dataControlNavigationButtonsOfMain is not null)
                            {
                                // Index 5 is the last-record button.
                                dataControlNavigationButtonsOfMain[5].PerformClick(); //last
                            }
                            // Toolbar path.
                            if (dataControlNavigationButtons is not null)
                            {
                                // Clicks the toolbar item named btnLast.
                                dataControlNavigationButtons.toolStrip_DataControl.Items["btnLast"].PerformClick();
                            }
                        }
                        // Ends the Down arrow case.
                        break;
                    // Insert and Delete only flag a change; the edit itself is left to the text
                    // box.
                    case 45: //Insert
                    case 46: //Delete
                        // The back-color test guards every Changes = -1 in this method; a box
                        // colored like its form never marks the record changed.
                        if (TextX.BackColor != TextX.FindForm().BackColor)
                        {
                            // -1 is the value this method uses to report a change through the ref
                            // parameter.
                            Changes = -1;
                        }
                        break;
                    // F2 shows the calendar form only when a user is logged in, and posts the
                    // chosen date back only into date fields.
                    case 2:
                    case 113: //F2
                        // An empty CurUsr skips the calendar entirely.
                        if (GlobalConstants.CurUsr.Length > 0)
                        {
                            // CldPst is cleared before the calendar opens, so a date left from an
                            // earlier pick is never posted.
                            GlobalConstants.CldPst = string.Empty;
                            // The calendar opens for any bound or unbound box; the field type is
                            // checked only after it closes.
                            Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Calendar.DefInstance, 1);
                            // Unbound boxes (empty DataField) get nothing back from the calendar.
                            if (TextX.DataField.Length > 0)
                            {
                                // Loads field properties to learn the field type.
                                DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);
                                // Field type "D" is the only one that receives the calendar value.
                                if (fldPrp.FldTyp == "D")
                                {
                                    // Posts only when a date was picked and the back-color test
                                    // allows edits.
                                    if (GlobalConstants.CldPst.Length > 0 && TextX.BackColor != TextX.FindForm().BackColor)
                                    {
                                        // Focus comes before the text change so the ENTER that
                                        // follows reaches this box.
                                        Frm_Set_Fcs(TextX);
                                        // The picked date replaces the text as returned in CldPst.
                                        TextX.Text = GlobalConstants.CldPst;
                                        // The queued ENTER runs the box's normal entry handling
                                        // for the new value.
                                        SendKeys.Send("{ENTER}");
                                        // DoEvents processes the queued ENTER before this handler
                                        // returns.
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                }
                                else
                                {
                                    // For non-date fields focus returns to the box and the text is
                                    // untouched.
                                    Frm_Set_Fcs(TextX);
                                }
                            }
                        }
                        // Ends the F2 case.
                        break;
                    // F3 shows the calculator and posts its result only into fields with decimal
                    // places.
                    case 3:
                    case 114: //F3
                        // ClcPst is cleared so only a value from this calculator session can be
                        // posted.
                        GlobalConstants.ClcPst = System.String.Empty;
                        // Tag is saved so it can be put back if nothing is posted.
                        tmpTxt = TextX.Tag.ToString();
                        // The calculator form opens before the field type is checked.
                        Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Calculator.DefInstance, 1);
                        // Unbound boxes get nothing back.
                        if (TextX.DataField.Length > 0)
                        {
                            // Loads properties to read FldDec.
                            DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);
                            // Only fields with FldDec > 0 take the calculator result; others keep
                            // their text.
                            if (fldPrp.FldDec > 0)
                            {
                                // Needs a result and the back-color test to pass.
                                if (GlobalConstants.ClcPst.Length > 0 && TextX.BackColor != TextX.FindForm().BackColor)
                                {
                                    // Unlike F2, the text is set before focus.
                                    TextX.Text = GlobalConstants.ClcPst;
                                    Frm_Set_Fcs(TextX);
                                    // The queued ENTER commits the value through the box's own
                                    // handling.
                                    SendKeys.Send("{ENTER}");
                                    // Processes the queued ENTER now.
                                    System.Windows.Forms.Application.DoEvents();
                                    // The back-color test is checked again after the ENTER has
                                    // been processed, because that handling has already run by
                                    // this point.
                                    if (TextX.BackColor != TextX.FindForm().BackColor)
                                    {
                                        // Reports the posted value as a change.
                                        Changes = -1;
                                    }
                                    // ClcPst is cleared after use so a later F3 on another box
                                    // cannot pick it up.
                                    GlobalConstants.ClcPst = string.Empty;
                                }
                            }
                            else
                            {
                                // Non-decimal fields only regain focus.
                                Frm_Set_Fcs(TextX);
                                // Lets pending messages run before the Tag is restored.
                                System.Windows.Forms.Application.DoEvents();
                                // Puts back the Tag saved before the calculator opened.
                                TextX.Tag = tmpTxt;
                            }
                        }
                        // Ends the F3 case.
                        break;
                    // F4 with no modifier opens the lookup form filtered by the typed text, for
                    // fields with a related field other than the three handled as F6 drill-downs.
                    case 4:
                    case 115: //F4
                        // With any Shift value other than 0, F4 does nothing.
                        if (Shift == 0)
                        {
                            // A non-zero result from Frm_Vfy_Rel ends the handler before any
                            // lookup; F5, F6 and F9 use the same check.
                            if (Frm_Vfy_Rel(TextX, ChkFld, VfyFld, VfyNme) != 0)
                            {
                                // Nothing is changed when the relation check fails.
                                return; //————   V TRAP V   ————
                            }
                            // Loads RelFld, which names the related table and field.
                            DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);
                            // Requires a logged-in user, a related field, non-empty text and the
                            // back-color test. The three excluded related fields are the ones F6
                            // opens as drill-downs.
                            if (GlobalConstants.CurUsr.Length > 0
                                && fldPrp.RelFld.Length > 0 && TextX.Text.Length > 0
                                && TextX.BackColor != TextX.FindForm().BackColor
                                && fldPrp.RelFld != "pchord.ordnum"
                                && fldPrp.RelFld != "subcon.ctcnum"
                                && fldPrp.RelFld != "srvinv.ordnum")
                            {
                                // The trimmed text is the search value.
                                tmpDsc = TextX.Text.Trim();
                                // The first six characters of RelFld are the table:
                                // "employ.recnum" gives WndTbl "employ".
                                GlobalConstants.WndTbl = fldPrp.RelFld.Substring(0, Math.Min(fldPrp.RelFld.Length, 6));
                                // The last six characters are the field, taken by length so that
                                // "employ.recnum" (13 characters) gives Substring(7) = "recnum".
                                tmpFld = fldPrp.RelFld.Substring((fldPrp.RelFld.Length - Math.Min(fldPrp.RelFld.Length, 6)));
                                
                                //if we are searching for a numeric description Then set our description field to our field
                                //otherwise search via description field and not field otherwise
                                if (MBString.Str_Not_Ins(0, tmpDsc, "0123456789"))
                                {
                                    // A true result from Str_Not_Ins selects a description search.
                                    // For employ, the FindEmployeeByLastName preference switches
                                    // the column to "fullst".
                                    if (GlobalConstants.WndTbl.ToLower() == "employ" && UserPreferences.Instance.FindEmployeeByLastName)
                                    {
                                        // The lookup then matches on the fullst column instead of
                                        // the table's description column.
                                        tmpFld = "fullst";
                                    }
                                    else
                                    {
                                        // Other tables use the description column named by
                                        // DataDefs for WndTbl.
                                        tmpFld = DataDefs.GetDescriptionFieldName(GlobalConstants.WndTbl);
                                    }

                                    //  fix stuff like ' or "" or [ or ]
                                    tmpDsc = tmpDsc.Replace("\"", @"''");
                                    // Quotes are doubled so the text can sit inside a quoted SQL
                                    // literal: "O'Neil" becomes "O''Neil".
                                    tmpDsc = tmpDsc.Replace("'", @"''");
                                    // Marker character placed before square brackets in the search
                                    // text.
                                    string sBrk = @"¦";
                                    // Each "[" is prefixed with the marker.
                                    tmpDsc = tmpDsc.Replace("[", (sBrk + "["));
                                    // Each "]" is prefixed with the marker.
                                    tmpDsc = tmpDsc.Replace("]", (sBrk + "]"));

                                    // Exact, case-insensitive match on the description column:
                                    // "O'Neil" on fullst gives UPPER(fullst) = "O''NEIL".
                                    GlobalConstants.WndSql = "UPPER(" + tmpFld + ") = \"" + tmpDsc.ToUpper() + "\"";
                                }
                                else
                                {
                                    // Digit-only text: single quotes are doubled for the SQL
                                    // literal.
                                    tmpDsc = tmpDsc.Replace("'", @"''");
                                    // "*" becomes the SQL wildcard "%", so "12*5" matches like
                                    // 12%5.
                                    tmpDsc = tmpDsc.Replace("*", "%");
                                    // Prefix match on the related field: text "12" with field
                                    // recnum gives recnum LIKE '12%'.
                                    GlobalConstants.WndSql = (tmpFld + " LIKE '" + tmpDsc) + "%'";
                                }
                                
                                // Tag is saved so it can be restored if the lookup returns
                                // nothing.
                                tmpTxt = TextX.Tag.ToString();
                                // The lookup form reads its filter from WndTbl and WndSql, which
                                // are set just above; the using block disposes it after the modal
                                // dialog closes.
                                using (var lookup = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
                                {
                                    // Tells the lookup which field it was opened from.
                                    lookup.callingDataField = TextX.DataField;
                                    // Modal, owned by the text box's form, so control resumes here
                                    // only after it closes.
                                    lookup.ShowDialog(TextX.FindForm());
                                }
                                // The box is made visible again after the dialog closes.
                                TextX.Visible = true;
                                // Focus returns to the box before any result is posted.
                                Frm_Set_Fcs(TextX);
                                // Lets focus and repaint messages run before DlgTxt is read.
                                System.Windows.Forms.Application.DoEvents();
                                
                                //WPC 60108 Only assign Chg is changed
                                if (GlobalConstants.DlgTxt.Length > 0)
                                {
                                    // The word SHOWPICKLIST, in any case, is not posted. It is
                                    // cleared and F8 is queued instead.
                                    if (GlobalConstants.DlgTxt.ToUpper() == "SHOWPICKLIST")
                                    {
                                        // Cleared so the marker word never ends up in the text
                                        // box.
                                        GlobalConstants.DlgTxt = string.Empty;
                                        // Queues F8 to the focused box; this handler's own F8 case
                                        // does nothing.
                                        SendKeys.Send("{F8}");
                                    }
                                    else
                                    {
                                        // Marks a change only when the back-color test passes, yet
                                        // the text below is replaced either way.
                                        if (TextX.BackColor != TextX.FindForm().BackColor)
                                        {
                                            Changes = -1;
                                        }
                                        // The value chosen in the lookup replaces the typed search
                                        // text.
                                        TextX.Text = GlobalConstants.DlgTxt;
                                        // ENTER commits the chosen value through the box's normal
                                        // handling.
                                        SendKeys.Send("{ENTER}");
                                    }
                                    // Runs the queued F8 or ENTER before returning.
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                else
                                {
                                    // No selection: the Tag saved before the lookup is put back.
                                    TextX.Tag = tmpTxt;
                                }
                            }
                        }
                        // Ends the F4 case.
                        break;;
                    // F5 chooses by field type: file browse for "F", color picker for "X",
                    // calendar popup for "D", quick list when QwkLst is 1, and otherwise a lookup
                    // on the related table.
                    case 5:
                    case 116: //F5
                        // Same relation check as F4; a non-zero result ends the handler.
                        if (Frm_Vfy_Rel(TextX, ChkFld, VfyFld, VfyNme) != 0)
                        {
                            // Nothing is shown when the relation check fails.
                            return; //TRAP
                        }
                        // Loads the properties that pick the branch below.
                        DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);

                        // PckLst is set globally for the dialogs below: PreventPickList forces 0,
                        // which overrides the field setting.
                        if (GlobalConstants.PreventPickList)
                        {
                            // Pick lists off.
                            GlobalConstants.PckLst = 0;
                        }
                        else if ((fldPrp.PckLst == 1) && GlobalConstants.GrdPck.Length > 0)
                        {
                            // Pick list on (-1) for a pick-list field while GrdPck is non-empty.
                            GlobalConstants.PckLst = -1;
                        }
                        else if (fldPrp.PckLst == 1 && ControlArrays.GetControlArrayName(TextX) == "Text1")
                        {
                            // Also on for pick-list fields in the control array named "Text1".
                            GlobalConstants.PckLst = -1;
                        }
                        else
                        {
                            // Every other field gets no pick list.
                            GlobalConstants.PckLst = 0;
                        }
                        
                        // File fields: Fil_Fnd_Fle is given the current text and the field name
                        // and returns a file path, or an empty string when none is chosen.
                        if (fldPrp.FldTyp == "F")
                        {
                            // The current text is passed as the starting value.
                            tmpRte = TextX.Text;
                            // The field name is passed with it.
                            tmpFld = TextX.DataField;
                            // An empty result leaves the text and Changes untouched.
                            tmpFil = IO.FileIO.Fil_Fnd_Fle(tmpRte, tmpFld);
                            if (tmpFil.Length > 0)
                            {
                                // Focus comes before the text change so the ENTER reaches this
                                // box.
                                Frm_Set_Fcs(TextX);
                                // Processes the focus change first.
                                System.Windows.Forms.Application.DoEvents();
                                // "remset." fields keep the full path.
                                if (TextX.DataField.StartsWith("remset."))
                                {
                                    // Full path kept.
                                    TextX.Text = tmpFil;
                                }
                                else if (TextX.DataField != "tkfprt.prtspc")
                                {
                                    // Other fields, except "tkfprt.prtspc", drop the first two
                                    // characters: "C:\dir\a.txt" becomes "\dir\a.txt".
                                    TextX.Text = tmpFil.Substring(2);
                                }
                                else if (tmpFil.ToUpper().StartsWith("C:"))
                                {
                                    // "tkfprt.prtspc" drops the two characters only when the path
                                    // starts with "C:".
                                    TextX.Text = tmpFil.Substring(2);
                                }
                                else
                                {
                                    // Any other path for "tkfprt.prtspc" is kept whole.
                                    TextX.Text = tmpFil;
                                }
                                // ENTER commits the path through the box's handling.
                                SendKeys.Send("{ENTER}");
                                // Processes the queued ENTER now.
                                System.Windows.Forms.Application.DoEvents();
                                // The change is flagged after the ENTER, by the same back-color
                                // test.
                                if (TextX.BackColor != TextX.FindForm().BackColor)
                                {
                                    // Reports the new path as a change.
                                    Changes = -1;
                                }
                            }
                        }
                        else if (fldPrp.FldTyp == "X")
                        {
                            // Color fields: the form's CmDialog1Color dialog is found by
                            // reflection; forms without it skip the picker silently.
                            ColorDialog CmDialog1 = TypeResolver.GetReflectedFieldFromForm<ColorDialog>(TextX.FindForm(), "CmDialog1Color");
                            // Skipped when the form has no such field.
                            if (CmDialog1 != null)
                            {
                                // The text is read as an OLE color integer, so non-numeric text
                                // throws inside Convert.ToInt32.
                                CmDialog1.Color = ColorTranslator.FromOle(Convert.ToInt32(TextX.Text));
                                // Modal, owned by the text box's form.
                                CmDialog1.ShowDialog(TextX.FindForm());
                                // The dialog's color is written back as an OLE integer. This path
                                // does not change Changes or send ENTER.
                                TextX.Text = Convert.ToString(ColorTranslator.ToOle(CmDialog1.Color));
                            }
                        }
                        else if (fldPrp.FldTyp == "D")
                        {
                            // Date fields: Tag is saved for restoring later.
                            if (TextX.Tag != null)
                            {
                                // Saved copy of the Tag.
                                tmpTxt = TextX.Tag.ToString();
                            }
                            else
                            {
                                // Sets an empty Tag instead when none is present.
                                TextX.Tag = string.Empty;
                            }
                            
                            //96416
                            Forms.Common.CalendarPopUp.DefInstance.Title = "Select " + MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(fldPrp.FldDsc, fldPrp.UsrDsc, fldPrp.CanDsc);
                            // The popup's current date is set only when the text is a valid date;
                            // otherwise whatever DefaultDate it already holds is kept.
                            if (DateUtilities.MBDate.MbIsDate(TextX.Text))
                            {
                                // The popup is a shared DefInstance, so this value stays with the
                                // instance.
                                ZalriRix.MasterBuilder.Forms.Common.CalendarPopUp.DefInstance.DefaultDate = TextX.Text;
                            }
                            // Screen position of the box's top-left corner, used to place the
                            // popup.
                            Point textXLocation = TextX.PointToScreen(Point.Empty);
                            // First choice is to the right of the box, same top, with a 4-pixel
                            // gap scaled by dpiFactor: a box at x = 100, 200 wide, at factor 1.5
                            // puts the popup at x = 306.
                            Forms.Common.CalendarPopUp.DefInstance.Location = new Point(textXLocation.X + TextX.Width + (int)(4d * GlobalConstants.dpiFactor), textXLocation.Y);

                            // Each fallback is tried only when the previous placement is not fully
                            // visible.
                            if (!IsFormFullyVisible(Forms.Common.CalendarPopUp.DefInstance))
                            {
                                // Grid text boxes move the popup to the left of the box at the
                                // same height.
                                if (TextX.IsGridTextBox)
                                {
                                    // Left edge is the box's x minus popup width minus the scaled
                                    // gap.
                                    Forms.Common.CalendarPopUp.DefInstance.Location =
                                        new Point(textXLocation.X - Forms.Common.CalendarPopUp.DefInstance.Width - (int)(4d * GlobalConstants.dpiFactor), textXLocation.Y);
                                }
                                else
                                {
                                    // Other boxes try left of the box and below it.
                                    Forms.Common.CalendarPopUp.DefInstance.Location =
                                        new Point(textXLocation.X - Forms.Common.CalendarPopUp.DefInstance.Width - (int)(4d * GlobalConstants.dpiFactor),
                                        textXLocation.Y + TextX.Height + (int)(4d * GlobalConstants.dpiFactor));

                                    // If below still does not fit, the popup goes left of the box
                                    // and above it. No further check follows.
                                    if (!IsFormFullyVisible(Forms.Common.CalendarPopUp.DefInstance))
                                    {
                                        // Top is the box's y minus popup height minus the scaled
                                        // gap.
                                        Forms.Common.CalendarPopUp.DefInstance.Location =
                                            new Point(textXLocation.X - Forms.Common.CalendarPopUp.DefInstance.Width - (int)(4d * GlobalConstants.dpiFactor),
                                                textXLocation.Y - Forms.Common.CalendarPopUp.DefInstance.Height - (int)(4d * GlobalConstants.dpiFactor));
                                    }
                                }
                            }
                            
                            // Modal, owned by the box's parent control rather than its form.
                            Forms.Common.CalendarPopUp.DefInstance.ShowDialog(TextX.Parent);
                            // The box is made visible again after the popup closes.
                            TextX.Visible = true;
                            // Focus returns before the result is posted.
                            Frm_Set_Fcs(TextX);
                            // Processes pending messages before DlgTxt is read.
                            System.Windows.Forms.Application.DoEvents();
                            //96382
                            if (GlobalConstants.DlgTxt.Length > 0 && TextX.BackColor != TextX.FindForm().BackColor)
                            {
                                // Here Changes is set before the text, and both depend on the
                                // back-color test passing.
                                Changes = -1;
                                // The chosen date replaces the text.
                                TextX.Text = GlobalConstants.DlgTxt;
                                // ENTER commits the date through the box's handling.
                                SendKeys.Send("{ENTER}");
                                // Processes the queued ENTER now.
                                System.Windows.Forms.Application.DoEvents();
                            }
                            else
                            {
                                // No date or no edit allowed: the saved Tag is restored.
                                TextX.Tag = tmpTxt;
                            }
                        }
                        else if (fldPrp.QwkLst == 1)
                        {
                            // Quick-list fields are handed to Frm_Wnd_Clk, which may update
                            // Changes through its ref parameter.
                            Frm_Wnd_Clk(TextX, ref Changes);
                        }
                        else
                        {
                            // Generic lookup: needs a logged-in user, a related field or a
                            // DataField ending in "recnum", and the back-color test.
                            if (GlobalConstants.CurUsr.Length > 0)
                            {
                                // Either a related field or a "recnum" field is enough to open a
                                // lookup.
                                if (fldPrp.RelFld.Length > 0 || TextX.DataField.EndsWith("recnum"))
                                {
                                    // The back-color test comes before anything is looked up.
                                    if (TextX.BackColor != TextX.FindForm().BackColor)
                                    {
                                        // With a related field, its first six characters name the
                                        // table.
                                        if (fldPrp.RelFld.Length > 0)
                                        {
                                            // "LGRSUB" related fields may use the equipment table
                                            // instead, depending on CtlAct.
                                            if (fldPrp.RelFld.ToUpper().StartsWith("LGRSUB"))
                                            {
                                                // CtlAct read as a number for comparison with the
                                                // ledger entries below.
                                                wrkODL = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                                                // A match with LedgerProps.LgrDed entry 4, 5 or 7
                                                // switches the lookup table to "eqpmnt".
                                                if (wrkODL == ZalriRix.BusinessLogic.LedgerProps.LgrDed[4]
                                                    || wrkODL == ZalriRix.BusinessLogic.LedgerProps.LgrDed[5]
                                                    || wrkODL == ZalriRix.BusinessLogic.LedgerProps.LgrDed[7])
                                                {
                                                    // The lookup runs on eqpmnt instead of the related
                                                    // table.
                                                    GlobalConstants.WndTbl = "eqpmnt";
                                                }
                                                else
                                                {
                                                    // No match: the first six characters of RelFld.
                                                    GlobalConstants.WndTbl = fldPrp.RelFld.Substring(0, Math.Min(fldPrp.RelFld.Length, 6));
                                                }
                                            }
                                            else
                                            {
                                                // Other related fields: the first six characters of
                                                // RelFld.
                                                GlobalConstants.WndTbl = fldPrp.RelFld.Substring(0, Math.Min(fldPrp.RelFld.Length, 6));
                                            }
                                        }
                                        else
                                        {
                                            // No related field ("recnum" fields): the table is the
                                            // first six characters of DataField itself.
                                            GlobalConstants.WndTbl = TextX.DataField.Substring(0, Math.Min(TextX.DataField.Length, 6));
                                        }
                                        // Bid item and job phase lookups need a job to be selected
                                        // first.
                                        if (GlobalConstants.WndTbl.ToUpper() == "BIDITM"
                                            || GlobalConstants.WndTbl.ToUpper() == "JOBPHS")
                                        {
                                            // An empty JobAct means no job is selected.
                                            if (GlobalConstants.JobAct.Length == 0)
                                            {
                                                // Tells the user to pick a job first.
                                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("A job has not been selected!");
                                                // Focus is put back before leaving.
                                                Frm_Set_Fcs(TextX);
                                                // Nothing is looked up.
                                                return; //———-   ^ TRAP ^   ———-
                                            }
                                        }
                                        
                                        // The typed text is trimmed before its number is read.
                                        strODLWork = TextX.Text.Trim();
                                        // Only the part before the first space is read as a
                                        // number: "125 Main Office" gives WndVal from "125".
                                        if (strODLWork.IndexOf(' ') >= 0)
                                        {
                                            // The lookup reads WndVal as its starting value.
                                            GlobalConstants.WndVal = MBString.Str_Num_Val(strODLWork.Substring(0, Math.Min(strODLWork.Length, strODLWork.IndexOf(' '))));
                                        }
                                        else
                                        {
                                            // No space: the whole trimmed text is read as a
                                            // number.
                                            GlobalConstants.WndVal = MBString.Str_Num_Val(strODLWork);
                                        }
                                        
                                        // Tag is saved for restoring later.
                                        if (TextX.Tag != null)
                                        {
                                            // Saved copy of the Tag.
                                            tmpTxt = TextX.Tag.ToString();
                                        }
                                        else
                                        {
                                            // Sets an empty Tag instead when none is present.
                                            TextX.Tag = string.Empty;
                                        }
                                        
                                        // The lookup form is disposed when the using block ends.
                                        using (var lookup = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
                                        {
                                            // Cost-code fields get phase limits built from
                                            // job_phase, even when job_phase is empty.
                                            if (TextX.DataField.EndsWith("cstcde"))
                                            {
                                                // CreateCostCodeLimits is given job_phase as it was
                                                // passed in.
                                                lookup.limitsPhase = ZalriRix.MasterBuilder.Data.DBFunctions.CreateCostCodeLimits(job_phase);
                                            }
                                            // Job and phase values are set only when job_phase is
                                            // given.
                                            if (!System.String.IsNullOrEmpty(job_phase))
                                            {
                                                // Both calls take job_phase by ref, so the job part
                                                // must be read before the phase part.
                                                lookup.jobValue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref job_phase, "_"));
                                                // Reads the phase value from what the previous call
                                                // leaves in job_phase.
                                                lookup.phaseValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref job_phase, "_"));
                                            }

                                            // Tells the lookup which field it was opened from.
                                            lookup.callingDataField = TextX.DataField;
                                            // Modal, owned by the text box's form.
                                            lookup.ShowDialog(TextX.FindForm());
                                        }
                                        // Same post-lookup steps as F4: show, focus, process
                                        // messages, then post DlgTxt or restore the Tag.
                                        TextX.Visible = true;
                                        // Focus returns before the result is posted.
                                        Frm_Set_Fcs(TextX);
                                        // Processes pending messages before DlgTxt is read.
                                        System.Windows.Forms.Application.DoEvents();
                                        
                                        //WPC 60108 Only assign Chg is Changed
                                        if (GlobalConstants.DlgTxt.Length > 0)
                                        {
                                            // SHOWPICKLIST in any case queues F8 instead of
                                            // posting text.
                                            if (GlobalConstants.DlgTxt.ToUpper() == "SHOWPICKLIST")
                                            {
                                                // Cleared so the marker word is never posted.
                                                GlobalConstants.DlgTxt = string.Empty;
                                                // Queues F8 to the focused box.
                                                SendKeys.Send("{F8}");
                                            }
                                            else
                                            {
                                                // The change is flagged only when the back-color
                                                // test passes.
                                                if (TextX.BackColor != TextX.FindForm().BackColor)
                                                {
                                                    // Reports the chosen value as a change.
                                                    Changes = -1;
                                                }
                                                // The chosen value replaces the typed text.
                                                TextX.Text = GlobalConstants.DlgTxt;
                                                // ENTER commits it.
                                                SendKeys.Send("{ENTER}");
                                            }
                                            // Runs the queued F8 or ENTER before returning.
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        else
                                        {
                                            // No selection: the saved Tag is restored.
                                            TextX.Tag = tmpTxt;
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the F5 case.
                        break;
                    // F6 drills into the related record when the field's ShtBtn is 1: work order,
                    // subcontract and purchase order fields open their tables directly, others go
                    // through Frm_Sht_Clk.
                    case 6:
                    case 117: //F6
                        // Same relation check as F4 and F5.
                        if (Frm_Vfy_Rel(TextX, ChkFld, VfyFld, VfyNme) != 0)
                        {
                            // Nothing is opened when the relation check fails.
                            return; //TRAP
                        }
                        // Tag is saved for the default branch.
                        tmpTxt = TextX.Tag.ToString();
                        // Loads ShtBtn and RelFld.
                        DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);

                        // Fields with ShtBtn other than 1 ignore F6.
                        if (fldPrp.ShtBtn == 1)
                        {
                            // RelFld decides which table is opened.
                            string tmpTPE = fldPrp.RelFld;
                            
                            switch (tmpTPE)
                            {
                                // Work order: the text is resolved to a number, which is handed to
                                // the table form through DlgDrl.
                                case "srvinv.ordnum":
                                    // The connection is disposed after the table form is shown.
                                    using (var cn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Dbs_Fnd_Wrk resolves the text to a number on this
                                        // connection.
                                        unused2 = DBFunctions.Dbs_Fnd_Wrk(cn, TextX.Text);
                                        // DlgDrl is set before Frm_Shw_Tbl is called, so it is in
                                        // place when the form opens.
                                        GlobalConstants.DlgDrl = unused2.ToString();
                                        // Opens the srvinv table form.
                                        Frm_Shw_Tbl("srvinv");
                                    }
                                    
                                    // Ends the work order case.
                                    break ;
                                // Subcontract: the text is padded to 20 characters and uppercased
                                // before being matched against recnum.
                                case "subcon.ctcnum":
                                    // The connection is disposed after the table form is shown.
                                    using (var cn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Padded, uppercased form of the text used as the key.
                                        tmpWrd = MBString.Str_Pad_Wrd(TextX.Text, 20, false).ToUpper();
                                        // Reads ctcnum from the subcon row whose recnum matches
                                        // the padded key.
                                        tmpDsc = MiddleMan.GetField(cn, "subcon", "recnum", tmpWrd, "ctcnum");
                                        // Passed to the table form through DlgDrl.
                                        GlobalConstants.DlgDrl = tmpDsc;
                                        // Opens the subcon table form.
                                        Frm_Shw_Tbl("subcon");
                                    }

                                    // Ends the subcontract case.
                                    break ;
                                // Purchase order: same pattern as the work order case, using
                                // Dbs_Fnd_Pch.
                                case "pchord.ordnum":
                                    // The connection is disposed after the table form is shown.
                                    using (var cn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Dbs_Fnd_Pch resolves the text to a number.
                                        unused = DBFunctions.Dbs_Fnd_Pch(cn, TextX.Text);
                                        // DlgDrl is set before the table form opens.
                                        GlobalConstants.DlgDrl = unused.ToString();
                                        // Opens the pchord table form.
                                        Frm_Shw_Tbl("pchord");
                                    }

                                    // Ends the purchase order case.
                                    break ;
                                default:
                                    // Other related fields go to Frm_Sht_Clk, which may update
                                    // Changes through its ref parameter.
                                    Frm_Sht_Clk(TextX, ref Changes);
                                    // Processes pending messages before the Tag is restored.
                                    System.Windows.Forms.Application.DoEvents();
                                    // The saved Tag is put back only in this branch.
                                    TextX.Tag = tmpTxt;
                                    // Ends the default drill-down.
                                    break;
                            }
                        }
                        // Ends the F6 case.
                        break;
                    // F7 opens the property editor for bound fields, with supervisor rights
                    // required.
                    case 118: //F7
                        // Unbound boxes ignore F7.
                        if (String.IsNullOrEmpty(TextX.DataField))
                        {
                            // Nothing happens without a DataField.
                            return;
                        }
                        // Tag is saved and restored after the editor closes.
                        tmpTxt = TextX.Tag.ToString();
                        // Supervisor rights are required, as in the combo and check box handlers.
                        if (Security.IsCurrentUserSupervisor)
                        {
                            // Record-number fields and "dlypyr.paydte" can be edited only from the
                            // control named "_Text1_0", and with different Frm_Set_Prp flags; from
                            // any other box F7 does nothing for them.
                            if (TextX.DataField.EndsWith(".recnum") || TextX.DataField == "dlypyr.paydte")
                            {
                                if (TextX.Name is "_Text1_0")
                                    Frm_Set_Prp(TextX, false, false, true);
                            }
                            else
                                Frm_Set_Prp(TextX);
                        } 
                        else
                        {
                            // Non-supervisors only see the denial message.
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Access Denied! "+
                                "Company administrator rights are required to set field properties!");
                        }
                        // Processes pending messages before the Tag is restored.
                        System.Windows.Forms.Application.DoEvents();
                        // Puts back the saved Tag.
                        TextX.Tag = tmpTxt;
                        // Ends the F7 case.
                        break;
                    // F9 shows the form's find buttons and, for fields with FndBtn 1, jumps to the
                    // first record whose field starts with the typed text.
                    case 120://"Find Utility
                        // The form that owns the text box.
                        Form tmpIns = TextX.FindForm();
                        // The Btn_Find array is found by reflection and is null on forms without
                        // it.
                        VbxPictureBox[] buttons = TypeResolver.GetReflectedFieldFromForm<VbxPictureBox[]>(tmpIns, "Btn_Find");

                        // Skipped when the form has no Btn_Find array.
                        if (buttons is not null)
                        {
                            foreach (var btn in buttons)
                            {
                                // Every find button except "_Btn_Find_0" is shown. This runs
                                // before the relation check, so the buttons stay visible even when
                                // the handler returns below.
                                if (btn is not null && btn.Name != "_Btn_Find_0")
                                {
                                    // Makes that find button visible.
                                    btn.Visible = true;
                                }
                            }
                        }

                        // Same relation check as the other lookup keys.
                        if (Frm_Vfy_Rel(TextX, ChkFld, VfyFld, VfyNme) != 0)
                        {
                            // No search when the relation check fails.
                            return; //TRAP
                        }
                        // Loads FndBtn and FldTyp.
                        DataAccess.MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref fldPrp);
                        // Fields with FndBtn other than 1 only get the button display.
                        if (fldPrp.FndBtn == 1)
                        {
                            // Uppercased search text; double quotes are turned into two single
                            // quotes.
                            tmpDsc = TextX.Text.ToUpper();
                            // Passed to the database search to mark a date field.
                            bool isDate = false;
                            tmpDsc = tmpDsc.Replace("\"", @"''");
                            // Date fields are normalized first and abandoned if still not a date.
                            if (fldPrp.FldTyp.ToUpper() == "D")
                            {
                                // Marks the search as a date search.
                                isDate = true;
                                // Text that is not exactly 10 characters is passed through
                                // ValidateAndFormat.
                                if (TextX.Text.Trim().Length != 10)
                                {
                                    // Replaces tmpDsc with the formatted result.
                                    DateUtilities.MBDate.ValidateAndFormat(tmpDsc, out tmpDsc);
                                }
                                // If the result is still not a date, the search is dropped without
                                // a beep.
                                if (!DateUtilities.MBDate.MbIsDate(tmpDsc))
                                {
                                    // Leaves without searching.
                                    return;
                                }
                            }
                            
                            // The connection is disposed after the single search.
                            using (var cn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Table is the first six characters of DataField and column is
                                // everything after character 7, so "dlypyr.paydte" searches
                                // dlypyr.paydte and returns recnum, read as a number.
                                unused1 = MBString.Str_Num_Val(MiddleMan.GetFieldStartsWith(cn, TextX.DataField.Substring(0, Math.Min(TextX.DataField.Length, 6)), "recnum", tmpDsc, TextX.DataField.Substring(7), isDate));
                            }

                            // From here until it is reset, an exception beeps instead of being
                            // rethrown.
                            assignDef = true;
                            // A positive record number moves the form to that record by writing it
                            // into the first box of its Text1 array.
                            if (unused1 > decimal.Zero)
                            {
                                // The form's Text1 array is found by reflection.
                                MasterBuilder.CodePort.Controls.VbxTextBox[] txt = TypeResolver.GetReflectedFieldFromForm<MasterBuilder.CodePort.Controls.VbxTextBox[]>(TextX.FindForm(), "Text1");
                                // The first Text1 box is enabled so it can take focus.
                                txt[0].Enabled = true;
                                // Focus moves to that box before its text is set.
                                Frm_Set_Fcs(txt[0]);
                                // The found record number is written into that box.
                                txt[0].Text = unused1.ToString();

                                // SkipDisplayRecordSetFocus is true only while focus returns to
                                // this box and pending messages run, then it is reset to false.
                                GlobalConstants.SkipDisplayRecordSetFocus = true;
                                // Focus returns to the box where F9 was pressed.
                                Frm_Set_Fcs(TextX);
                                // Pending messages run while the flag is set.
                                System.Windows.Forms.Application.DoEvents();
                                // The flag is reset so later record displays are not affected.
                                GlobalConstants.SkipDisplayRecordSetFocus = false;
                            }
                            else
                            {
                                // Zero or negative means no match; the beep is the only feedback.
                                System.Media.SystemSounds.Beep.Play();
                            }
                            // After the search, errors are rethrown again instead of beeping.
                            assignDef = false;
                        }

                        // Ends the F9 case.
                        break;
                    // This code and the ones that follow up to F8 are accepted and ignored here.
                    case 35:
                        // No action.
                        break;
                    case 36:
                        // No action.
                        break;
                    case 41:
                        // No action.
                        break;
                    case 42:
                        // No action.
                        break;
                    case 43:
                        // No action.
                        break;
                    case 44:
                        // No action.
                        break;
                    // F8 reaches this handler when it is queued after SHOWPICKLIST, and does
                    // nothing here.
                    case 119: //F8
                        // No action.
                        break;
                }
            }
            catch (Exception ex) 
            {
                // Every exception is logged first, whatever assignDef holds.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Outside the navigation and find windows the exception goes on to the caller.
                if (!assignDef)
                {
                    // Rethrown to the caller.
                    throw ex;
                }
                else if (assignDef)
                {
                    // Inside those windows the failure becomes a beep and the handler returns
                    // normally.
                    System.Media.SystemSounds.Beep.Play();
                }
            }
        }


    }
}
