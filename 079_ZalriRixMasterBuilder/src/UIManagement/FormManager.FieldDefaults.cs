/*
 * Runs the lookup behind a field's shortcut click, focuses controls and tab pages, finds the first
 * field to tab into, asks about unsaved changes, applies field defaults and edit modes, clears
 * whole forms, fills UDF defaults, and checks that a related field is filled. Field properties
 * come from MiddleMan.Dbs_Get_Prp_New and drive both the lookup table and the defaults.
 * Frm_Clr_Frm walks every nested control through ClearControl, which calls Frm_Set_Dft with NewFrm
 * -1 for Text1 boxes. The shortcut lookup exchanges values with the rest of the program through
 * GlobalConstants.DlgDrl and GlobalConstants.DlgTxt, and marks a form dirty by setting the
 * caller's Changes to -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using MBCost;
using MBCpo;
using MBCpy;
using MBHelpers;
using MBLdt;
using MBMsc;
using MBPrc;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.DataHelpers;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Localization;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    partial class FormManager
    {
        /// <summary>
        /// Underlined letters shortcuts
        /// </summary>
        /// <param name="TextX"></param>
        /// <param name="Changes"></param>
        /// <param name="ChkDta"></param>
        /// <param name="VfyDta"></param>
        /// <param name="VfyNdt"></param>
        public static void Frm_Sht_Clk(VbxTextBox TextX, ref int Changes, string ChkDta, string VfyDta, string VfyNdt)
        {
            string strMsg = string.Empty;
            int iDup = 0;
            decimal lSub = 0;
            string strChk = string.Empty;
            string strVfyNdt = string.Empty;
            // Becomes -1 when the box held no usable value; later that marks Changes and skips the
            // duplicate check, because there is no old value to compare against.
            int iFrz = 0;

            // Focus is only moved when the box is enabled; disabled boxes still go on to the
            // lookup below.
            if (TextX.Enabled)
            {
                Frm_Set_Fcs(TextX);
            }

            // A non-zero result means the field this one depends on is still empty; the user has
            // already been told and moved there, so no lookup is opened.
            if (Frm_Vfy_Rel(TextX, ChkDta, VfyDta, VfyNdt) != 0)
            {
                return;
            }

            // RelFld of these properties names the table the lookup is run against.
            FldPrp FldInf = MiddleMan.Dbs_Get_Prp_New(TextX.DataField);

            // The trimmed box text is narrowed with Str_Nxt_Str using a space separator and kept
            // in DlgDrl as the value shown before the lookup.
            GlobalConstants.DlgDrl = TextX.Text.Trim();
            GlobalConstants.DlgDrl = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgDrl, " ");

            if (GlobalConstants.DlgDrl.Trim().Length == 0)
            {
                // An empty value is passed on as "-2" in DlgDrl instead of an empty string.
                GlobalConstants.DlgDrl = "-2";
                iFrz = -1;            // Curent data is empty - got to open quesry form.
            }

            // Copy of the old value, taken before the lookup can overwrite the global; all later
            // comparisons and messages use this copy.
            string strDlgDrl = GlobalConstants.DlgDrl;
            // Stays 0 unless the lgrsub duplicate query below runs.
            decimal lDup = 0;

            // Takes at most the first six characters, and Math.Min keeps Substring from throwing
            // on a shorter RelFld; for example "lgrsub.recnum" gives "lgrsub" and "job" stays
            // "job".
            strVfyNdt = FldInf.RelFld.Substring(0, Math.Min(FldInf.RelFld.Length, 6));

            // The ledger subaccount case picks the table from the numeric value of
            // GlobalConstants.CtlAct, compared with entries of LedgerProps.LgrDed.
            if (strVfyNdt.ToUpper() == "LGRSUB")
            {
                lSub = MBString.Str_Num_Val(GlobalConstants.CtlAct);

                //custom, job and cost ledger account fields already defined
                if ((lSub == BusinessLogic.LedgerProps.LgrDed[4]) ||
                    (lSub == BusinessLogic.LedgerProps.LgrDed[5]) ||
                    (lSub == BusinessLogic.LedgerProps.LgrDed[7]))
                {
                    strVfyNdt = "eqpmnt";
                }
                else if (lSub == BusinessLogic.LedgerProps.LgrDed[1])
                {
                    strVfyNdt = "actrec";
                }
                else if (lSub == BusinessLogic.LedgerProps.LgrDed[2])
                {
                    strVfyNdt = "reccln";
                }
                else if (lSub == BusinessLogic.LedgerProps.LgrDed[6])
                {
                    strVfyNdt = "actpay";
                }
                else
                {
                    // For any other account the database decides whether subaccounts are allowed
                    // and whether the current value already exists.
                    using (RENBEREN.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        //this just protects custom
                        if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "LgrAct", "SubAct", lSub.ToString(), "recnum")) == 0)
                        {
                            GlobalConstants.DlgDrl = String.Empty;
                            MBMessageBox.mbMsgBox("Subaccounts not allowed for this ledger account!");
                            return;
                        }

                        //accelerator Keys need to track entities properly
                        if (iFrz == 0)
                        {
                            strChk = MBString.Str_Pad_Str(GlobalConstants.CtlAct, " ", 10) + MBString.Str_Pad_Str(strDlgDrl, " ", 10);

                            Dictionary<string, string> where = new Dictionary<string, string>();
                            where.Add("ctract", GlobalConstants.CtlAct);
                            where.Add("recnum", strDlgDrl);

                            // A non-zero result means an lgrsub row already exists for this
                            // account (ctract) and the old number (recnum).
                            lDup = MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgrsub", "recnum", where));
                        }
                    }
                }
            }

            // Cleared first so that a value left from an earlier lookup cannot be read as the
            // choice returned by Frm_Shw_Tbl.
            GlobalConstants.DlgTxt = string.Empty;
            Frm_Shw_Tbl(strVfyNdt);
            // Only a positive numeric result is written back, and only into a box that is enabled
            // and not read-only; otherwise focus just returns to the box.
            if ((MBString.Str_Num_Val(GlobalConstants.DlgTxt) > 0) && TextX.Enabled && !TextX.ReadOnly)
            {

                // The overwrite question is asked only when a different value came back and the
                // box already held one; for example old 12 and new 12 skips straight past it.
                if ((MBString.Str_Num_Val(GlobalConstants.DlgTxt) > 0) &&
                    (MBString.Str_Num_Val(GlobalConstants.DlgTxt) != MBString.Str_Num_Val(strDlgDrl)) &&
                    (iFrz == 0))
                {
                    // The lgrsub case reuses lDup from the query above; other tables are checked
                    // with RecordExists for the old value in the table named by strVfyNdt.
                    if (strVfyNdt.ToUpper() == "LGRSUB")
                    {
                        if (lDup > 0)
                        {
                            iDup = -1;
                        }
                    }
                    else
                    {
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MiddleMan.RecordExists(conn, strVfyNdt, strDlgDrl, "recnum"))
                            {
                                iDup = -1;
                            }
                        }
                    }

                    // When the old value is an existing record, the user confirms the change;
                    // answering No clears DlgTxt and returns before the box or Changes is touched.
                    if (iDup == -1)
                    {
                        strMsg = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                        if (MBMessageBox.mbMsgBox("The '" + strMsg + "' field will change from " + strDlgDrl.Trim() + " to " + GlobalConstants.DlgTxt.Trim() + ".\n\nDo you want to accept this change?", 292) == MBMessageBox.mbNo)
                        {
                            GlobalConstants.DlgTxt = string.Empty;
                            return;
                        }
                    }

                    // -1 in the caller's Changes marks the form as having unsaved edits.
                    Changes = -1;
                }

                // A value picked into an empty box also counts as a change.
                if (iFrz == -1)
                {
                    Changes = -1;
                }

                // DoEvents lets pending messages run so the box is shown and focused before its
                // text is set.
                System.Windows.Forms.Application.DoEvents();
                TextX.Visible = true;

                Frm_Set_Fcs(TextX);
                System.Windows.Forms.Application.DoEvents();

                // The global is cleared right after use so the next lookup starts from an empty
                // result.
                TextX.Text = GlobalConstants.DlgTxt;
                GlobalConstants.DlgTxt = string.Empty;

                // ENTER goes to whichever control holds focus, which is why focus is set before
                // this line.
                System.Windows.Forms.SendKeys.Send("{ENTER}");
                System.Windows.Forms.Application.DoEvents();

            }
            else
            {
                // Nothing usable came back, so the box is only shown and refocused.
                if (TextX.Enabled)
                {
                    TextX.Visible = true;
                    Frm_Set_Fcs(TextX);
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// 4 parameter overload
        /// </summary>
        /// <param name="TextX"></param>
        /// <param name="Changes"></param>
        /// <param name="ChkDta"></param>
        public static void Frm_Sht_Clk(VbxTextBox TextX, ref int Changes, string ChkDta, string VfyDta)
        {
            // Passing empty strings for the missing arguments makes Frm_Vfy_Rel return 0, so these
            // overloads never run the related-field check.
            Frm_Sht_Clk(TextX, ref Changes, ChkDta, VfyDta, String.Empty);
        }

        /// <summary>
        /// 3 parameter overload
        /// </summary>
        /// <param name="TextX"></param>
        /// <param name="Changes"></param>
        public static void Frm_Sht_Clk(VbxTextBox TextX, ref int Changes, string ChkDta)
        {
            Frm_Sht_Clk(TextX, ref Changes, ChkDta, string.Empty, string.Empty);
        }

        /// <summary>
        /// 2 parameter overload
        /// </summary>
        /// <param name="TextX"></param>
        /// <param name="Changes"></param>
        public static void Frm_Sht_Clk(VbxTextBox TextX, ref int Changes)
        {
            Frm_Sht_Clk(TextX, ref Changes, String.Empty, String.Empty, String.Empty);
        }

        /// <summary>
        /// 1 parameter overload
        /// </summary>
        /// <param name="TextX"></param>
        public static void Frm_Sht_Clk(VbxTextBox TextX)
        {
            // The local receives the Changes result, which this overload does not return to its
            // caller.
            int i = 0;
            Frm_Sht_Clk(TextX, ref i, "", "", "");
        }

        /// <summary>
        /// Sets focus to specified control
        /// </summary>
        public static void Frm_Set_Fcs(Control control)
        {
            // A control that is not on a form makes FindForm return null; the exception that
            // follows is caught and logged instead of reaching the caller.
            try
            {
                // Minimized forms and forms other than Form.ActiveForm are left alone, so focus is
                // never moved into a window the user is not in.
                if (control.FindForm().WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                //If can't set focus - don't call SetFocus!
                if (control.FindForm() != Form.ActiveForm)
                {
                    return;
                }

                // The control's tab page is selected before Focus, since the comment on
                // SelectHiddenTab records a runtime error when focusing a control on a hidden
                // page.
                SelectHiddenTab(control);
                
                control.Focus();
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Sets focus to specified toolstrip button
        /// </summary>
        public static void Frm_Set_Fcs(ToolStripButton commandButton)
        {
            // Same rules as the Control overload, checked against the form that owns the button's
            // tool strip; the button is then selected.
            try
            {
                if (commandButton.Owner.FindForm().WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                //If can't set focus - don't call SetFocus!
                if (commandButton.Owner.FindForm() != Form.ActiveForm)
                {
                    return;
                }

                commandButton.Select();
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// If the control is on a hidden page, this previous code did not select the hidden page before attempting to set focus, and THIS resulted in a runtime error.
        /// </summary>
        /// <param name="control"></param>
        private static void SelectHiddenTab(Control control)
        {
            //Grab our tab page here
            TabPage page = VbxForm.GetTabPage(control);

            //Make sure that the page actually has a parent - we have already verified that it is a tab page
            if (page != null && page.Parent != null && page.Parent is TabControl)
            {
                //Convert the parent to a tab control
                TabControl tabControl = page.Parent as TabControl;

                //Note that we are going to move the tab selection
                //if and only if the Tag for this tab control is null
                //or the tag has not been set to prevent tab index changes
                if (tabControl.Tag == null || tabControl.Tag.ToString() != "PreventTabIndexChange")
                {
                    // A tab control whose Tag is "PreventTabIndexChange" keeps its current page,
                    // and the page is only assigned when it is not already selected.
                    if (tabControl.SelectedTab != page)
                    {
                        tabControl.SelectedTab = page;
                    }
                }
            }
        }

        /// <summary>
        /// Sets focus to the enabled, tab-stop member of the Text1 control array with the lowest
        /// TabIndex and Window background; when no such box exists it focuses Grid1 if the form
        /// holds an MBGrid.
        /// </summary>
        public static void Frm_Nxt_Tab(Form FormX)
        {
            bool blnChg = false;
            bool blnFnd = false;
            bool blnTl1 = false;
            string[] strCtl = null;
            string[] strIdx = null;
            int[] iTab = null;
            int i = 1;

            List<Control> children = new List<Control>();
            ControlArrays.GetNestedChildControls(FormX, children);
            foreach (Control control in children)
            {
                if (control is VbxTextBox)
                {
                    if (control.Enabled && (control.BackColor == System.Drawing.SystemColors.Window) &&
                        (ControlArrays.GetControlArrayName(control).ToUpper() == "TEXT1") &&
                        (control.TabStop))
                    {
                        // The arrays are filled from slot 1, so slot 0 stays empty with a TabIndex
                        // of 0; a TabIndex is never below 0, so the sort never moves a box into
                        // slot 0.
                        Array.Resize(ref strCtl, i + 1);
                        strCtl[i] = control.Name;

                        Array.Resize(ref strIdx, i + 1);
                        int controlIndex = ControlArrays.GetControlIndex(control);
                        // A negative index marks a box that is not part of a control array,
                        // recorded as an empty string.
                        if (controlIndex < 0)
                        {
                            strIdx[i] = string.Empty;
                        }
                        else
                        {
                            strIdx[i] = controlIndex.ToString();
                        }

                        Array.Resize(ref iTab, i + 1);
                        iTab[i] = control.TabIndex;

                        i++;
                        blnTl1 = true;
                    }
                }
                else if (control is MBGrid)
                {
                    // A grid only matters as the fallback when no box qualifies.
                    blnFnd = true;
                }
            }
            children.Clear();

            //Sort by tab index
            if (blnTl1)
            {
                i = 1;
                // Swap-and-step-back sort over slots 1 upward; for TabIndex values 5 then 3 the
                // arrays are [0,5,3], i=2 swaps them to [0,3,5], and slot 1 ends with the lowest
                // TabIndex.
                while (i < iTab.GetUpperBound(0) + 1)
                {
                    if (iTab[i] < iTab[i - 1])
                    {
                        MBNumber.Swp_Num_Int(ref iTab[i], ref iTab[i - 1]);
                        MBString.Str_Swp_Str(ref strCtl[i], ref strCtl[i - 1]);
                        MBString.Str_Swp_Str(ref strIdx[i], ref strIdx[i - 1]);
                        if (i > 2)
                        {
                            i--;
                        }
                    }
                    else
                    {
                        i++;
                    }
                    // Set once the loop body runs, which happens whenever at least one box was
                    // collected.
                    blnChg = true;
                }

            }

            if (blnChg)
            {
                // With an index the box is taken from the form's Text1 array field; without one,
                // Text1 is read as a single box field.
                if (!(strIdx[1].Length == 0))
                {
                    VbxTextBox[] txtArray = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");
                    // int.Parse is fed the string written from GetControlIndex, so it holds
                    // digits.
                    Frm_Set_Fcs(txtArray[int.Parse(strIdx[1])]);
                }
                else
                {
                    VbxTextBox control = TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(FormX, "Text1");
                    if (control != null)
                    {
                        Frm_Set_Fcs(control);
                    }
                }
            }
            else if (blnFnd)
            {
                // Grid1 is looked up by field name through reflection and skipped when the form
                // has no such field.
                MBGrid grid = TypeResolver.GetReflectedFieldFromForm<MBGrid>(FormX, "Grid1");
                if (grid != null)
                {
                    Frm_Set_Fcs(grid);
                }
            }
        }

        /// <summary>
        /// With changes, the prompt result is mapped: 2 gives Cancel, 7 gives No, and any other
        /// result gives Yes; with no changes it returns None without asking.
        /// </summary>
        internal static DialogResult Frm_Ext_Msg(bool changes)
        {
            if (changes)
            {
                // -1 is non-zero, so the prompt below is always shown on this path.
                switch (Frm_Ext_Msg(-1))
                {
                    case 2:
                        return DialogResult.Cancel;
                    case 7:
                        return DialogResult.No;
                    default:
                        return DialogResult.Yes;
                }
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Returns the message box result, or 0 without asking when Changes is 0.
        /// </summary>
        public static int Frm_Ext_Msg(int Changes)
        {
            if (Changes != 0)
            {
                return MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save your changes?", 35);
            }
            else
            {
                return 0;
            }
        }

        public static void Frm_Set_Dft(VbxTextBox TextX, FldPrp FldInf, int NewFrm, bool blnGridTextGotFocus)
        {
            // Opens its own connection and the transaction from BeginNoopTransaction, runs the
            // transaction overload, then commits.
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            using (NorveTor.SQL.Transaction transaction = conn.BeginNoopTransaction(String.Empty, false))
            {
                Frm_Set_Dft(transaction, TextX, FldInf, NewFrm, blnGridTextGotFocus);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Fills one box with its field default and then applies the skip and edit settings from
        /// FldInf.
        /// </summary>
        public static void Frm_Set_Dft(NorveTor.SQL.Transaction transaction, VbxTextBox TextX, FldPrp FldInf, int NewFrm, bool blnGridTextGotFocus)
        {
            //Don't allow tabbing to secured form field controls (happens even when control is disabled).
            if ((TextX.BackColor == GlobalConstants.BackColorForControlsWithChangeHistory) || TextX.HasSecurity)
            {
                return;
            }

            // Never changed below, so a srcnum field is given "0".
            int _rn = 0;
            bool blnDft = false;

            // Every path starts from an empty box, so a default that does not apply leaves it
            // blank.
            TextX.Text = string.Empty;

            // On the criteria forms named here and on Frm7_8 nothing else happens; the second if
            // has no braces and is the whole body of the first.
            if (TextX.FindForm().Name != "WizardSelectionCriteria" && TextX.FindForm().Name != "QuerySelectionCriteria" && TextX.FindForm().Name != "EditScheduleCriteria")
                if (TextX.FindForm().Name != "Frm7_8")
                {
                    if ((TextX.Enabled))
                    {
                        // Frm_Ext_Rcd is only asked when NewFrm is 0, the grid text did not have
                        // focus and the default is not blank; a true result suppresses the
                        // default.
                        if (NewFrm == 0 && !blnGridTextGotFocus && !string.IsNullOrEmpty(FldInf.Defalt) && FldInf.Defalt.Trim().Length > 0)
                        {
                            blnDft = Frm_Ext_Rcd(TextX.FindForm());
                        }

                        if ((!string.IsNullOrEmpty(FldInf.Defalt)) && (!blnDft) && (!TextX.KillF7Default))
                        {
                            // Keywords are matched without regard to case; "NEXT BY JOB"
                            // deliberately leaves the box empty.
                            switch (FldInf.Defalt.ToUpper())
                            {
                                case "TODAY":
                                    TextX.Text = MBDate.CurDte();
                                    break;
                                case "NEXT":
                                    // The next value comes from GetNextField inside the caller's
                                    // transaction.
                                    TextX.Text = MiddleMan.GetNextField(transaction, TextX.DataField);
                                    break;
                                case "NEXT BY JOB":
                                    TextX.Text = string.Empty;
                                    break;
                                case "NOW":
                                    TextX.Text = System.DateTime.Now.ToShortTimeString();
                                    break;
                                default:
                                    {
                                        // First six characters of the default in upper case, with
                                        // Math.Min guarding short defaults such as "NOW1".
                                        string strPst = FldInf.Defalt.ToUpper().Substring(0, Math.Min(FldInf.Defalt.ToUpper().Length, 6));

                                        if (strPst == "TODAY+" || strPst == "TODAY-")
                                        {
                                            double iVal = Convert.ToDouble(FldInf.Defalt.Substring(5));
                                            TextX.Text = MBDate.FormatDate((System.DateTime.Today.AddDays(iVal)));
                                        }
                                        else
                                        {
                                            // Any other default is used as text; if the following
                                            // test matches, that text may be replaced below.
                                            TextX.Text = FldInf.Defalt;

                                            // A 13-character default whose first dot is at
                                            // position 7, shaped like "abcdef.ghijkl", is treated
                                            // as the DataField of another box on the form.
                                            if (FldInf.Defalt.Trim().Length == 13 &&
                                                FldInf.Defalt.IndexOf('.') + 1 == 7
                                                )
                                            {
                                                // With NewFrm -1, as when ClearControl clears the
                                                // form, a field-reference default leaves the box
                                                // empty.
                                                if (NewFrm == -1)
                                                {
                                                    TextX.Text = string.Empty;
                                                }
                                                else
                                                {
                                                    // The first box whose DataField matches, ignoring
                                                    // case, supplies the text; if none matches, the
                                                    // default's own text stays in the box.
                                                    List<Control> matches = new List<Control>();
                                                    ControlArrays.GetNestedChildControls(TextX.FindForm(), matches);
                                                    foreach (Control control in matches)
                                                    {
                                                        if (control is VbxTextBox &&
                                                           ((VbxTextBox)control).DataField.ToUpper() == FldInf.Defalt.Trim().ToUpper())
                                                        {
                                                            // For date fields ("D") the copied text must pass
                                                            // MbIsDate, otherwise the box is emptied.
                                                            if (FldInf.FldTyp.ToUpper() == "D")
                                                            {
                                                                if (MBDate.MbIsDate(control.Text))
                                                                {
                                                                    TextX.Text = control.Text;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    TextX.Text = string.Empty;
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                TextX.Text = control.Text;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    matches.Clear();
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    // These DataField rules run even for disabled boxes and override any default
                    // set above.
                    if (TextX.DataField.EndsWith("entdte"))
                    {
                        TextX.Text = MBDate.CurDte();
                    }

                    // Fields ending in usrnme get the current user, except those starting with
                    // usrlst or remids.
                    if (TextX.DataField.EndsWith("usrnme") && !TextX.DataField.StartsWith("usrlst") && !TextX.DataField.StartsWith("remids"))
                    {
                        TextX.Text = GlobalConstants.CurUsr;
                    }

                    if (TextX.DataField.EndsWith("actprd") || TextX.DataField.EndsWith("actper"))
                    {
                        // The posting period, year and month come from the form's mbToolBar1 field
                        // and are skipped when the form has none.
                        MBToolBar mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(),"mbToolBar1");
                       
                        if (mbToolBar != null)
                        {
                            TextX.Text = mbToolBar.GetPostingPeriodFromButton();
                        }
                    }

                    if (TextX.DataField.EndsWith("postyr"))
                    {
                        MBToolBar mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");

                        if (mbToolBar != null)
                        {
                            TextX.Text = mbToolBar.GetPostingYearFromButton();
                        }
                    }

                    if (TextX.DataField == "mscfld.postpr")
                    {
                        MBToolBar mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");

                        if (mbToolBar != null)
                        {
                            TextX.Text = mbToolBar.GetPostingMonthAndYearFromButton(transaction);
                        }
                    }

                    if (TextX.DataField.EndsWith("srcnum"))
                    {
                        TextX.Text = _rn.ToString();
                    }

                    // UsrSkp 0 gives a tab stop and any other value removes it; a locked field
                    // then loses its tab stop regardless.
                    if (TextX.DataField.Length > 0)
                    {
                        int usrSkip = FldInf.UsrSkp;
                        if (usrSkip == 0)
                        {
                            TextX.TabStop = true;
                        }
                        else
                        {
                            TextX.TabStop = false;
                        }
                        // 0 and 2 give an editable box with the Window colour, 1 gives a read-only
                        // box with the form's background; any other value leaves Enabled, ReadOnly
                        // and colour unchanged.
                        switch (FldInf.UsrEdt)             //NORMAL or Tab.From.top0;Lock.Top1;Gray.Top2"
                        {
                            case 0:
                                TextX.Enabled = true;
                                TextX.ReadOnly = false;
                                // Frm_Nxt_Tab and ClearControl only treat boxes with this Window
                                // colour as tab candidates.
                                TextX.BackColor = System.Drawing.SystemColors.Window;
                                break;
                            case 1:           //Lock
                                TextX.Enabled = true;
                                TextX.TabStop = false;
                                TextX.ReadOnly = true;
                                TextX.BackColor = TextX.FindForm().BackColor;
                                break;
                            case 2:
                                TextX.Enabled = true;
                                TextX.ReadOnly = false;
                                TextX.BackColor = System.Drawing.SystemColors.Window;
                                break;
                            //Not Applicable
                        }
                    }
                }
        }
        /// <summary>
        /// WPF text box version: it has no form-name exclusions or grid-focus flag, and copies the
        /// default as plain text, so "TODAY" stays the literal word.
        /// </summary>
        public static void Frm_Set_Dft_SpellChecker(WpfTextBox TextX, FldPrp FldInf, int NewFrm)
        {
            //Don't allow tabbing to secured form field controls (happens even when control is disabled).
            if ((TextX.BackColor == GlobalConstants.BackColorForControlsWithChangeHistory) || TextX.HasSecurity)
            {
                return;
            }

            bool blnDft = false;

            TextX.Text = string.Empty;

            if ((TextX.Enabled))
            {
                if (NewFrm == 0 && !string.IsNullOrEmpty(FldInf.Defalt) && FldInf.Defalt.Trim().Length > 0)
                {
                    blnDft = Frm_Ext_Rcd(TextX.FindForm());
                }

                if ((!string.IsNullOrEmpty(FldInf.Defalt)) && (!blnDft) && (!TextX.KillF7Default))
                {
                    TextX.Text = FldInf.Defalt;
                }
            }

            if (TextX.DataField.Length > 0)
            {
                int usrSkip = FldInf.UsrSkp;
                if (usrSkip == 0)
                {
                    TextX.TabStop = true;
                }
                else
                {
                    TextX.TabStop = false;
                }
                switch (FldInf.UsrEdt)             //NORMAL or Tab.From.top0;Lock.Top1;Gray.Top2"
                {
                    case 0:
                        TextX.Enabled = true;
                        TextX.ReadOnly = false;
                        TextX.BackColor = System.Drawing.SystemColors.Window;
                        break;
                    case 1:           //Lock
                        TextX.Enabled = true;
                        TextX.TabStop = false;
                        TextX.ReadOnly = true;
                        TextX.BackColor = TextX.FindForm().BackColor;
                        break;
                    case 2:
                        TextX.Enabled = true;
                        TextX.ReadOnly = false;
                        TextX.BackColor = System.Drawing.SystemColors.Window;
                        break;
                    //Not Applicable
                }
            }
        }

        /// <summary>
        /// Clears/initializes each field on a form, and sets default campos for each field
        /// </summary>
        public static void Frm_Clr_Frm(Form FormX, ref int Changes)
        {
            // Same connection and commit wrapper as Frm_Set_Dft.
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            using (NorveTor.SQL.Transaction transaction = conn.BeginNoopTransaction(String.Empty, false))
            {
                Frm_Clr_Frm(transaction, FormX, ref Changes);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Resets every nested control through ClearControl, turns off the toolbar's notes,
        /// attachment and alert images, focuses the first Text1 box and resets the form's change
        /// state.
        /// </summary>
        public static void Frm_Clr_Frm(NorveTor.SQL.Transaction transaction, Form FormX, ref int Changes)
        {
            // One FldPrp instance is passed to every ClearControl call and refilled by each
            // property lookup.
            FldPrp FldInf = new FldPrp();

            List<Control> children = new List<Control>();
            ControlArrays.GetNestedChildControls(FormX, children);
            foreach (Control control in children)
            {
                ClearControl(transaction, control, FldInf);
            }
            children.Clear();

            MBToolBar mbToolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
            
            if (mbToolBar != null)
            {
                mbToolBar.SetNotesImage(false);
            }

            if (mbToolBar != null)
            {
                mbToolBar.SetAttachmentsImage(false);
            }

            if (mbToolBar != null)
            {
                mbToolBar.SetAlertNotesImage(false);
            }

            VbxTextBox[] textBoxes = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(FormX, "Text1");
            // The first Text1 box is made editable before it gets focus.
            if (textBoxes != null && textBoxes[0] != null)
            {
                textBoxes[0].ReadOnly = false;
                Frm_Set_Fcs(textBoxes[0]);
            }

            // Clearing leaves the form with no unsaved changes, and WndSql and WndSrc are reset
            // with it.
            Changes = 0;
            GlobalConstants.WndSql = string.Empty;
            GlobalConstants.WndSrc = 0;
        }

        /// <summary>
        /// Gives each UDF its field default; ParentIDNum is cleared first.
        /// </summary>
        public static void SetUDFDefaults(UDFManager UDFMan)
        {
            UDFMan.ParentIDNum = string.Empty;
            FldPrp FldInf = new FldPrp();

            using (RENBEREN.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            using (RENBEREN.SQL.Transaction transaction = conn.BeginNoopTransaction(String.Empty, false))
            {
                foreach (UDFObject udf in UDFMan.UDFData)
                {
                    MiddleMan.Dbs_Get_Prp_New(udf.TableDotField, ref FldInf);

                    if (udf.IsCheckbox)
                    {
                        // Checkbox UDFs store the numeric value of the default as text.
                        udf.Value = MBString.Str_Num_Val(FldInf.Defalt).ToString();
                    }
                    else
                    {
                        // When a text UDF has no default its Value is left as it was.
                        if (!string.IsNullOrEmpty(FldInf.Defalt))
                        {
                            // Same keyword rules as Frm_Set_Dft except that NEXT has no special
                            // meaning here and is stored as text.
                            switch (FldInf.Defalt.ToUpper())
                            {
                                case "TODAY":
                                    udf.Value = MBDate.CurDte();
                                    break;
                                case "NOW":
                                    udf.Value = System.DateTime.Now.ToShortTimeString();
                                    break;
                                default:
                                    {
                                        string strPst = FldInf.Defalt.ToUpper().Substring(0, Math.Min(FldInf.Defalt.ToUpper().Length, 6));

                                        if (strPst == "TODAY+" || strPst == "TODAY-")
                                        {
                                            // Substring(5) keeps the sign, so "TODAY-10" becomes
                                            // ten days before today.
                                            double iVal = Convert.ToDouble(FldInf.Defalt.Substring(5));
                                            udf.Value = MBDate.FormatDate((System.DateTime.Today.AddDays(iVal)));
                                        }
                                        else
                                        {
                                            udf.Value = FldInf.Defalt;
                                        }
                                        break;
                                    }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets one control according to its type, taking defaults from the field properties of
        /// its DataField.
        /// </summary>
        private static void ClearControl(NorveTor.SQL.Transaction transaction, Control currentControl, FldPrp FldInf)
        {
            if (currentControl is VbxTextBox)
            {
                // The text is cleared and the change-history flag reset before any default is
                // applied.
                currentControl.Text = string.Empty;

                if (((VbxTextBox)currentControl).HasChangeHistory)
                    ((VbxTextBox)currentControl).HasChangeHistory = false;

                if (ControlArrays.GetControlArrayName(currentControl).ToUpper() == "TEXT1")
                {
                    string s = ((VbxTextBox)currentControl).DataField;
                    MiddleMan.Dbs_Get_Prp_New(ref s, ref FldInf);
                    // NewFrm -1 skips Frm_Ext_Rcd and empties field-reference defaults, so only
                    // keyword and literal defaults are restored.
                    Frm_Set_Dft(transaction, (VbxTextBox)currentControl, FldInf, -1, false);
                    Frm_Grp_Fld(currentControl);

                }
                else
                {
                    // Boxes outside the Text1 array get no default; they regain a tab stop only
                    // when they have the Window colour.
                    if (currentControl.BackColor == System.Drawing.SystemColors.Window)
                    {
                        currentControl.TabStop = true;
                    }
                }
            }
            else if (currentControl is VbxPictureBox)
            {
                string strFld = ((VbxPictureBox)currentControl).DataField;

                // Only bound picture boxes are reset; an unbound one keeps its image.
                if (strFld.Length > 0)
                {
                    ((VbxPictureBox)currentControl).Image = null;

                    // A null Tag is replaced with an empty string so the ToString calls below
                    // work.
                    if (currentControl.Tag == null)
                    {
                        currentControl.Tag = string.Empty;
                    }

                    if (currentControl.Tag.ToString().Length > 0)
                    {
                        // A numeric Tag restores a square size, for example "48" gives 48 by 48; a
                        // non-numeric Tag makes Convert.ToInt32 throw.
                        currentControl.Height = Convert.ToInt32(currentControl.Tag.ToString());
                        currentControl.Width = Convert.ToInt32(currentControl.Tag.ToString());
                    }
                }
            }
            else if (currentControl is MBGrid)
            {
                MBGrid GridX = (MBGrid)currentControl;
                if (GridX != null)
                {
                    // Grids tagged NC or EXIT, in any case, keep their contents.
                    if (GridX.Tag.ToString().ToUpper() != "NC" && GridX.Tag.ToString().ToUpper() != "EXIT")
                    {
                        GridX.set_TextMatrix(0, 0, "Row");
                        GridManager.Clr_Grd(GridX);
                    }
                }
            }
            else if (currentControl is VbxComboBox)
            {
                // With a default the list selection is set from it; otherwise, or when unbound,
                // nothing is selected.
                if (((VbxComboBox)currentControl).HasChangeHistory)
                    ((VbxComboBox)currentControl).HasChangeHistory = false;

                string strFld = ((VbxComboBox)currentControl).DataField;

                if (strFld.Length > 0)
                {
                    MiddleMan.Dbs_Get_Prp_New(strFld, ref FldInf);
                    if (FldInf.Defalt.Length > 0)
                    {
                        ListBoxManager.Lst_Dft_Cmb(1, (VbxComboBox)currentControl, FldInf.Defalt);
                    }
                    else
                        ((VbxComboBox)currentControl).SelectedIndex = -1;

                    Frm_Grp_Fld(currentControl);
                }
                else
                {
                    ((VbxComboBox)currentControl).SelectedIndex = -1;
                }
                ((VbxComboBox)currentControl).DataChanged = false;
            }
            else if (currentControl is Label)
            {
                // Only bordered (FixedSingle) labels are cleared, and a Tag of "NC" keeps even
                // those.
                if (currentControl.Tag == null || currentControl.Tag.ToString() != "NC")
                {
                    if (((Label)currentControl).BorderStyle == BorderStyle.FixedSingle)
                    {
                        currentControl.Text = string.Empty;
                    }
                }
            }
            else if (currentControl is VbxCheckBox)
            {
                if (((VbxCheckBox)currentControl).HasChangeHistory)
                    ((VbxCheckBox)currentControl).HasChangeHistory = false;

                string strFld = ((VbxCheckBox)currentControl).DataField;

                // Convert.ToBoolean on the numeric default gives true for any non-zero value, so
                // "1" checks the box and "0" clears it.
                if (strFld.Length > 0)
                {
                    MiddleMan.Dbs_Get_Prp_New(strFld, ref FldInf);
                    ((VbxCheckBox)currentControl).Checked = Convert.ToBoolean(MBString.Str_Num_Val(FldInf.Defalt));
                    Frm_Grp_Fld(currentControl);
                }
                else
                {
                    ((VbxCheckBox)currentControl).Checked = false;
                }
                ((VbxCheckBox)currentControl).DataChanged = false;

            }
            else if (currentControl is WpfTextBox)
            {
                // WPF text boxes are always given defaults, whatever their array name.
                currentControl.Text = string.Empty;

                if (((WpfTextBox)currentControl).HasChangeHistory)
                    ((WpfTextBox)currentControl).HasChangeHistory = false;

                string s = ((WpfTextBox)currentControl).DataField;
                MiddleMan.Dbs_Get_Prp_New(ref s, ref FldInf);
                Frm_Set_Dft_SpellChecker((WpfTextBox)currentControl, FldInf, -1);
                Frm_Grp_Fld(currentControl);
            }
        }

        /// <summary>
        /// Before a lookup on the field ChkDta (e.g. a phase), the field it depends on, VfyDta
        /// (e.g. the job), must be filled on the same form. When it is empty the user is told to
        /// select the VfyNdt first, the focus goes there and -1 is returned; otherwise 0.
        /// </summary>
        public static int Frm_Vfy_Rel(VbxTextBox TextX, string ChkDta, string VfyDta, string VfyNdt)
        {
            // Returns 0 without checking when either field name is empty or the box is not the
            // ChkDta field, comparing names without regard to case.
            if (string.IsNullOrEmpty(ChkDta) || string.IsNullOrEmpty(VfyDta)
                || !string.Equals(TypeResolver.GetControlDataField(TextX), ChkDta, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            // The related control is searched for across the whole form; a missing control or one
            // with non-blank text passes the check.
            Control relatedControl = Frm_Fnd_Rel(TextX.FindForm(), VfyDta);
            if (relatedControl == null || relatedControl.Text.Trim().Length > 0)
            {
                return 0;
            }
            MBMessageBox.mbMsgBox("You need to first select a " + VfyNdt + ".");
            Frm_Set_Fcs(relatedControl);
            return -1;
        }

        /// <summary>
        /// Depth-first search in Controls order that returns the first control whose data field
        /// matches, ignoring case; a parent is matched before its children, and a null parent gives
        /// null.
        /// </summary>
        private static Control Frm_Fnd_Rel(Control parent, string dataField)
        {
            if (parent == null)
            {
                return null;
            }
            foreach (Control child in parent.Controls)
            {
                if (string.Equals(TypeResolver.GetControlDataField(child), dataField, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
                Control found = Frm_Fnd_Rel(child, dataField);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
