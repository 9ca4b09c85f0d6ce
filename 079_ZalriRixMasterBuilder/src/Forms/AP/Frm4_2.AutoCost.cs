/*
 * Handles part of the payable invoice form's event handling: cell moves in Grid1 recompute the
 * line extension and offer per-column default values; Check1 and scroll handlers route to shared
 * FormManager and GridManager helpers; menu commands toggle options stored in MscTbl; and
 * Mnu_AutoCost_Click job-costs a new invoice before saving it. The grid handler shares form fields
 * such as lastTaxCode, gstRate, pstRate, hstRate and isPstCompounded with
 * SetCanadaTaxRatesFromLine, which refreshes them only when the tax code in column 10 changes.
 * Auto costing follows one of three paths (purchase order, subcontract or vendor defaults), fills
 * PayCst, checks the budget there, then saves through PayCst or this form.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusinessObjects.SM;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AES;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.AR.CommissionTypeManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.SDataServices.BusinessRuleExecution;
using ZalriRix.SDataServices.Messaging;
using ZalriRix.SMBPostingCodes;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    /// <summary>
    /// AP invoice form
    /// </summary>
    internal partial class Frm4_2 : VbxForm
    {
        /// <summary>
        /// Runs on every current-cell move. Grd_Chg is called first, for any redraw state, and is
        /// told the cell is editable when Text1[0] is enabled or a voided invoice with a positive
        /// record number is loaded. Everything after it runs only while Grid1.Redraw is true, so
        /// moves made with redraw off get no recalculation and no defaults.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            // One connection serves every lookup below, including the rate reload in
            // SetCanadaTaxRatesFromLine, and is disposed when the handler ends.
            using (Connection DB_Connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Acc = string.Empty;
                string Fst = string.Empty;
                string Loc = string.Empty;
                string Lne = string.Empty;
                string Shr = string.Empty;
                string Lne_Shr = string.Empty;
                string Own_Str = string.Empty;
                int Pos = 0;
                // Sac_Att starts empty on each call, so the ledger short-name lookup for the
                // column 14 default runs again every time that default is offered.
                string Sac_Att = string.Empty;
                string Sac = string.Empty;
                string Sne = string.Empty;
                decimal Ent_Nme = new decimal();

                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled || (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0), false, _userCanEditPostedRecord);
                if (Grid1.Redraw)
                {
                    // Status bar item 1 shows the sum of the currently selected cells, refreshed
                    // on every move.
                    StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                    // Whenever the cursor is in columns 5 to 13, column 7 is rebuilt as column 5
                    // times column 6. For example, 2.5 × 12.00 gives 30.00, formatted as currency.
                    // A product whose absolute value is 0.004 or less, such as 0, blanks the cell
                    // instead.
                    if (Grid1.Col > 4 && Grid1.Col < 14)
                    {
                        Ent_Nme = (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5))) * (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 6)));
                        if (Math.Abs(Ent_Nme) > (decimal)0.004)
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 7, MBString.Str_Fmt_Cur(Ent_Nme));
                        }
                        else
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 7, "");
                        }
                    }

                    // Each case below offers a default only when the current cell is still empty,
                    // so a value already typed is never replaced. Grd_Dft receives the edit text
                    // box and the grid together with the value.
                    switch (Grid1.Col)
                    {
                        case 2:
                            // Column 2 is defaulted only on the first row, when columns 1 and 2
                            // are both blank, and only from a non-empty Text1[7]. Text1[7] is the
                            // same header text that auto costing sends as Dsc.
                            if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 2) == "" && Grid1.get_TextMatrix(Grid1.Row, 1) == "" && Text1[7].Text != "")
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
                            }
                            break;
                        case 5:
                            if (Grid1.get_TextMatrix(Grid1.Row, 5) == "")
                            {
                                // An empty column 5 is offered "1.0000". With the product rule
                                // above, the extension in column 7 then equals column 6.
                                GridManager.Grd_Dft(2, Text2, Grid1, "1.0000");
                            }
                            break;
                        case 8:
                            // Column 8 is offered column 7 × RetRte / 100, rounded to 2 places
                            // away from zero. For example, 1,234.50 at a rate of 10 gives 123.45,
                            // and 0.05 at 10 gives 0.005, which rounds to 0.01. A zero rate skips
                            // the calculation, and a zero result is not offered.
                            if (Grid1.get_TextMatrix(Grid1.Row, 8) == "" && RetRte != 0)
                            {
                                decimal Ret = Math.Round(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7)) * RetRte / 100, 2, MidpointRounding.AwayFromZero);
                                if (Ret != 0)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(Ret));
                                }
                            }
                            break;
                        case 10:
                            // Column 10 takes the header tax code in Text1[60]. Columns 11 to 13
                            // read column 10 to decide whether tax rates must be reloaded.
                            if (Grid1.get_TextMatrix(Grid1.Row, 10) == "" && Text1[60].Text.Length > 0)
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, Text1[60].Text);
                            }
                            break;
                        case 11:
                            // lastTaxCode is a single form-wide cache shared by columns 11, 12 and
                            // 13 and by every row. Rates are reloaded only when column 10 differs
                            // from it, so moving to another row with the same code reuses the
                            // rates already loaded.
                            if (Grid1.get_TextMatrix(Grid1.Row, 11) == "")
                            {
                                //Dont call multiple times if its already obtained for this line
                                if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                {
                                    lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    SetCanadaTaxRatesFromLine(DB_Connection, Grid1.Row);
                                }

                                // The column 11 default is column 9 × gstRate / 100, rounded to 2
                                // places. For example, 200.00 at 5 gives 10.00. It is offered only
                                // when the result is nonzero and AllowDefaultOfTax permits it for
                                // this cell.
                                decimal Ret = Math.Round(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9)) * gstRate / 100, 2, MidpointRounding.AwayFromZero);
                                if (Ret != 0 && AllowDefaultOfTax(Grid1.Row, Grid1.Col))
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(Ret));
                                }
                            }
                            break;
                        case 12:
                            if (Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                            {
                                // The reload check runs before the compounding test because
                                // SetCanadaTaxRatesFromLine sets both pstRate and isPstCompounded.
                                decimal rtePct = 0;
                                //Dont call multiple times if its already obtained for this line
                                if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                {
                                    lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    SetCanadaTaxRatesFromLine(DB_Connection, Grid1.Row);
                                }

                                // When compounded, the base includes the column 11 amount. For
                                // example, 100.00 plus 5.00 at a rate of 9.975 gives 10.47375,
                                // which rounds to 10.47. Without compounding, 100.00 at 8 gives
                                // 8.00.
                                if (isPstCompounded)
                                {
                                    //QST
                                    rtePct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                                }
                                else
                                {
                                    //PST
                                    rtePct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));
                                }

                                //PST/QST
                                decimal Ret = Math.Round(rtePct * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                                if (Ret != 0 && AllowDefaultOfTax(Grid1.Row, Grid1.Col))
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(Ret));
                                }
                            }
                            break;
                        case 13:
                            if (Grid1.get_TextMatrix(Grid1.Row, 13) == "")
                            {
                                //Dont call multiple times
                                if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                {
                                    lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    SetCanadaTaxRatesFromLine(DB_Connection, Grid1.Row);
                                }
                                // The column 13 default is column 9 × hstRate / 100, rounded the
                                // same way, with the same nonzero and AllowDefaultOfTax
                                // conditions.
                                decimal Ret = Math.Round(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9)) * hstRate / 100, 2, MidpointRounding.AwayFromZero);
                                if (Ret != 0 && AllowDefaultOfTax(Grid1.Row, Grid1.Col))
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(Ret));
                                }
                            }
                            break;
                        case 14:
                            // Column 14 chooses between two default accounts. If column 1 equals
                            // Part, the form's Stock value is used; otherwise stkitm is read from
                            // tkfprt by the record number in column 1. A non-empty result offers
                            // LedgerProps.LgrDed[3] as "number - short name". When column 1 is
                            // blank, Sac stays empty and DftAcct is offered.
                            if (Grid1.get_TextMatrix(Grid1.Row, 14) == "")
                            {
                                if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                                {
                                    if (Grid1.get_TextMatrix(Grid1.Row, 1) == Part)
                                    {
                                        Sac = Stock;
                                    }
                                    else
                                    {
                                        Sac = MiddleMan.GetField(DB_Connection, "tkfprt", "stkitm", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
                                    }
                                }
                                if (Sac != "")
                                {
                                    if (Sac_Att == "")
                                    {
                                        Sac_Att = MiddleMan.GetField(DB_Connection, "lgract", "shtnme", LedgerProps.LgrDed[3].ToString(), "recnum");
                                        Sac_Att = LedgerProps.LgrDed[3] + " - " + Sac_Att;
                                    }
                                    GridManager.Grd_Dft(2, Text2, Grid1, Sac_Att);
                                }
                                else
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, DftAcct);
                                }
                            }
                            break;
                        case 15:
                            // Column 15 is defaulted only once column 14 holds an account.
                            if (Grid1.get_TextMatrix(Grid1.Row, 15) == "" && Grid1.get_TextMatrix(Grid1.Row, 14) != "")
                            {
                                // GetField returns subact and jobsub tab-separated, and
                                // Str_Nxt_Str takes them off in that order, so Acc is subact and
                                // Pos is jobsub. No default is offered when Acc is blank.
                                Fst = MiddleMan.GetField(DB_Connection, "lgract", "subact,jobsub", GlobalConstants.CtlAct, "recnum");
                                Acc = MBString.Str_Nxt_Str(1, ref Fst, "\t");
                                Pos = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Fst, "\t"));
                                if (Acc.Trim().Length > 0)
                                {
                                    // When jobsub is 1 and Text1[6] is filled, the sub-account is
                                    // keyed by Text1[6], which auto costing also requires to be
                                    // nonzero. Otherwise DptNum is used if it is set. In both
                                    // cases the lgrsub lookup also matches ctract to the column 14
                                    // account.
                                    if (Text1[6].Text.Length > 0 && Pos == 1)
                                    {
                                        Own_Str = MBString.Str_Num_Val(Text1[6].Text).ToString();
                                        Dictionary<string, string> FieldsAndTheirValues = new Dictionary<string, string>();
                                        FieldsAndTheirValues.Add("recnum", Own_Str);
                                        FieldsAndTheirValues.Add("ctract", MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString());
                                        Shr = MiddleMan.GetField(DB_Connection, "lgrsub", "shtnme", FieldsAndTheirValues);
                                        GridManager.Grd_Dft(2, Text2, Grid1, Own_Str + " - " + Shr);
                                    }
                                    else if (DptNum.Trim().Length > 0)
                                    {
                                        Dictionary<string, string> FieldsAndTheirValues = new Dictionary<string, string>();
                                        FieldsAndTheirValues.Add("recnum", DptNum);
                                        FieldsAndTheirValues.Add("ctract", MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString());
                                        Shr = MiddleMan.GetField(DB_Connection, "lgrsub", "shtnme", FieldsAndTheirValues);
                                        GridManager.Grd_Dft(2, Text2, Grid1, DptNum.Trim() + " - " + Shr);
                                    }
                                }
                            }
                            break;
                        case 16:
                            // If column 14 is not the LgrDed[3] account, an empty column 16 is
                            // reset through Grd_Prop_Reset instead of being defaulted. So the
                            // location default in the else branch is reached only for lines posted
                            // to that account.
                            if (Grid1.get_TextMatrix(Grid1.Row, 16) == "" && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)) != LedgerProps.LgrDed[3])
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1], _userCanEditPostedRecord, string.Empty);
                            }
                            else if (Grid1.Col == 16 && Grid1.get_TextMatrix(Grid1.Row, 16) == "" && Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                            {
                                // Part rows use the form's PartLoc, and only when both Stock and
                                // PartLoc are set.
                                if (Grid1.get_TextMatrix(Grid1.Row, 1) == Part) // if material code is '1' then use stock item default
                                {
                                    if (Stock != "" && PartLoc != "")
                                    {
                                        Lne_Shr = MiddleMan.GetField(DB_Connection, "invloc", "locnme", PartLoc, "recnum");
                                        GridManager.Grd_Dft(2, Text2, Grid1, PartLoc + " - " + Lne_Shr);
                                    }
                                }
                                else
                                {
                                    //Tries to get the location from the Stock Item
                                    Lne = MiddleMan.GetField(DB_Connection, "tkfprt", "stkitm,dftloc", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
                                    // tkfprt returns stkitm and dftloc tab-separated. A location
                                    // is offered only when the line's part has both values,
                                    // formatted as "location - locnme".
                                    Sne = MBString.Str_Nxt_Str(1, ref Lne, "\t");
                                    Loc = MBString.Str_Nxt_Str(1, ref Lne, "\t");
                                    if (Sne != "" && Loc != "")
                                    {
                                        Lne_Shr = MiddleMan.GetField(DB_Connection, "invloc", "locnme", Loc, "recnum");
                                        GridManager.Grd_Dft(2, Text2, Grid1, Loc + " - " + Lne_Shr);
                                    }
                                }

                            }
                            break;
                        case 17:
                            // Column 17 follows the same reset rule as column 16 but has no
                            // default of its own.
                            if (Grid1.get_TextMatrix(Grid1.Row, 17) == "" && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)) != LedgerProps.LgrDed[3])
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1], _userCanEditPostedRecord, string.Empty);
                            }
                            break;
                    }

                    // The hint is appended only if the status text does not already contain "red"
                    // in any case. Because the hint itself contains "red", repeated moves across
                    // overridden cells add it only once.
                    if (IsGridColumnOverridden(Grid1.Col, Grid1.Row) && !StatusBar1.Items[0].Text.ToUpper().Contains("RED"))
                    {
                        StatusBar1.Items[0].Text = StatusBar1.Items[0].Text + " (overridden cells displayed in red - press delete to remove override)";
                    }

                }
            }
        }

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Check1 is a control array; the sender's index in it selects the checkbox passed to
            // Frm_Cmb_Gfc.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // While field history is shown, every key is marked handled and the normal checkbox
            // handling below is skipped. F12 on a checkbox that has change history opens that
            // field's history for the invoice in Text1[0].
            if (IsShowingFieldHistory)
            {
                VbxCheckBox c = null;
                if (((VbxCheckBox)eventSender).HasChangeHistory &&
                eventArgs.KeyCode == Keys.F12)
                {
                    c = (VbxCheckBox)eventSender;
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, c.DataField, "Payable Invoice", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            // In normal mode the key goes to Frm_Chk_Dwn. The security indicator is refreshed
            // afterwards, so it reflects any change that key made.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);

            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }

        }

        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            // Passes the grid together with its edit button and text box to Grd_Scrl on each
            // scroll.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        /// <summary>
        /// Only supervisors can change this option; anyone else falls through to the message at the
        /// end. The menu check is flipped first, and its new state, "True" or "False", is written
        /// to MscTbl.dtalin for the row whose dtanme matches the key.
        /// </summary>
        public void Mnu_AllowFreightVar_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string Fld_Nme = string.Empty;
            if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor == true)
            {
                Mnu_AllowFreightVar.Checked = !Mnu_AllowFreightVar.Checked;
                Fld_Nme = "M4M2AllowFrght";
                // The key is padded to 150 characters and upper-cased before it is used to match
                // dtanme.
                Fld_Nme = MBString.Str_Pad_Wrd(Fld_Nme, 150, false);
                using (Connection DB_Connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction DB_Transaction = DB_Connection.BeginTransaction())
                        {
                            MiddleMan.IsUpdatedRecord(DB_Transaction, "MscTbl", "dtalin", Mnu_AllowFreightVar.Checked.ToString(), Fld_Nme.ToUpper(), "dtanme");
                            DB_Transaction.Commit();
                            // Returning here, and in the catch block, keeps supervisors from
                            // reaching the rights message below.
                            return;
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException Error)
                    {
                        Sage.Diagnostics.Log.Exception(Error, "", "");
                        MessageStrings.ShowSQLErrorMessage(Error.Message);
                        return;
                    }
                }
            }
            MBMessageBox.mbMsgBox("Company administrator rights are required to change this option!");
        }

        /// <summary>
        /// Auto-costs a new invoice and then saves it. Dsp_Ttl runs first, and a true result from
        /// Sec_Msg for FrmSave stops before any checks. A nonzero record number in Text1[0] means
        /// an existing invoice, which goes straight to the final message.
        /// </summary>
        public void Mnu_AutoCost_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection DB_Connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Cst = string.Empty;
                string Cst_Col = string.Empty;
                string Dsc = string.Empty;
                string Ord = string.Empty;
                int Lne_Act_Typ = 0;
                decimal Lne_Cst_Typ = new decimal();
                decimal Lne_Ttl = new decimal();
                int Lne_Ctr = 0;
                decimal Lne_Rtd = new decimal();
                string Ordnum = string.Empty;
                string Pre_Ord_No = string.Empty;
                string Pre_Ph_Nbr = string.Empty;
                int Pre_Trn_Typ = 0;
                string Pre_Ex_Sth = string.Empty;
                decimal Ttl_Amt_Dec = new decimal();
                decimal Ttl_Dlr_Dec = new decimal();
                bool dn_Mgn = false;

                Dsp_Ttl(DB_Connection);

                if (MessageStrings.Sec_Msg(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                //auto costing from the GL integration side
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
                {
                    // This invoice is being saved as fully paid, so it shouldn't be costed
                    if (ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) == 4L) // 4 - Paid (acpinv.status)
                    {
                        if (ConfirmSavingNewRecordWithPaidStatus())
                        {
                            //When its a new record Save the record anyway                     
                            Mnu_Save_Click(eventSender, eventArgs);

                        }
                        return;
                    }
                    //Chk M4M2 Job Empty
                    Ttl_Dlr_Dec = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);
                    Ttl_Amt_Dec = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text);
                    // Text1[6] must hold a nonzero value, or costing stops with the "job has not
                    // been entered" message.
                    if (Ttl_Amt_Dec == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to job cost automatically. Job has not been entered!");
                        return;
                    }
                    //If there is a Discount Rate then check for a Disc Amt
                    if (DscRte > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[19].Text) == 0 && MBMessageBox.mbMsgBox("Reminder: The vendor has a discount rate but no discount amount was entered on this invoice. Do you want to save this record anyway?\n\nClick 'Yes' to save the record without a discount.\n\nClick 'No' to stop and add a discount before saving.", 36, "") != MBMessageBox.mbYes)
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[19]);
                        Application.DoEvents();
                        return;
                    }
                    // Populate "total amount due" with this data if the field is blank 
                    // (If the UI field was not loaded from the database, it will be blank)
                    if (FixMissingUseTaxAmount())
                    {
                        // A true result from FixMissingUseTaxAmount stops costing before any cost
                        // data is built.
                        return;
                    }
                    if (Text1[8].Text != "")
                    {
                        Ord = Text1[8].Text.Trim();
                    }
                    //Job Cost
                    if (Text1[3].Text != "")
                    {
                        // The order number is padded to 20 characters for the pchord lookup, which
                        // returns docsrc and docnum tab-separated. Ordnum takes docnum only when
                        // docsrc is a requisition.
                        Pre_Ord_No = MBString.Str_Pad_Wrd(Text1[3].Text, 20, false);
                        Pre_Ex_Sth = MiddleMan.GetField(DB_Connection, "pchord", "docsrc,docnum", Pre_Ord_No, "ordnum");
                        Pre_Trn_Typ = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Pre_Ex_Sth, "\t")));
                        Pre_Ph_Nbr = MBString.Str_Nxt_Str(1, ref Pre_Ex_Sth, "\t");

                        if (Pre_Trn_Typ == (int)TransactionTypes.REQUISITION)
                        {
                            Ordnum = Pre_Ph_Nbr;
                        }

                    }
                    else
                    {
                        Ordnum = "";
                    }

                    Dsc = Text1[7].Text;
                    // Three paths follow. With Text1[3] set, the purchase order is costed. With
                    // Text1[4] set and the subcontract subject to integration, the subcontract is
                    // costed. Otherwise a single line is built from the vendor defaults DftCde and
                    // DftTyp, both of which must be positive.
                    if (Text1[3].Text == "")
                    {

                        if (Text1[4].Text == "" || IsSubcontractSubjectToSubAPIntegration() == false)
                        {
                            if (DftCde > 0)
                            {
                                if (DftTyp > 0)
                                {
                                    if (Ttl_Amt_Dec > 0)
                                    {
                                        Cursor.Current = Cursors.WaitCursor;
                                        bool QSTExemptForThisRegion = CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(DB_Connection, (int)MBString.Str_Num_Val(Text1[60].Text));
                                        // Lne_Ttl starts from Text1[26] and then adds the cost of
                                        // each grid line whose account is a job-cost type. On this
                                        // path Text1[3] is empty, so Ordnum is the empty string in
                                        // the row built below.
                                        Lne_Ttl += MBString.Str_Num_Val(Text1[26].Text);
                                        // Grd_Get returns the grid text from row 1, column 0. The
                                        // loop runs while Str_Not_Ins finds GlobalConstants.GrdStp
                                        // in Cst_Col. Grd_Lin takes the counter and Cst_Col by ref
                                        // and fills lineCells, which is sized to Grid1.Cols so its
                                        // indices match grid columns.
                                        Cst_Col = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
                                        while (MBString.Str_Not_Ins(0, Cst_Col, GlobalConstants.GrdStp))
                                        {
                                            string[] lineCells = new string[Grid1.Cols];
                                            GridManager.Grd_Lin(ref Lne_Ctr, ref Cst_Col, lineCells);
                                            // Premium costs column 7 only. Standard adds column 12
                                            // unless the header tax code has a QST paid account.
                                            // For example, 1,000.00 plus 99.75 gives 1,099.75 when
                                            // there is no such account.
                                            switch (MasterBuilder.AppInit.GateKeeper.GetProductEdition())
                                            {
                                                case BusinessLogic.ProductEdition.Premium:
                                                    {
                                                        Lne_Cst_Typ = MBString.Str_Num_Val(lineCells[7]);
                                                        break;
                                                    }
                                                case BusinessLogic.ProductEdition.Standard:
                                                    {
                                                        if (QSTExemptForThisRegion)
                                                        {
                                                            Lne_Cst_Typ = MBString.Str_Num_Val(lineCells[7]);
                                                        }
                                                        else
                                                        {
                                                            Lne_Cst_Typ = MBString.Str_Num_Val(lineCells[7]) + MBString.Str_Num_Val(lineCells[12]);
                                                        }
                                                        break;
                                                    }
                                            }

                                            Lne_Rtd = MBString.Str_Num_Val(lineCells[14]);
                                            // Each line's account type is read from LgrAct by the
                                            // column 14 account, one query per line. Only
                                            // DEBIT_JOB_COST and DEBIT_JOB_COST_WITH_PO lines are
                                            // summed. For example, 50.00 from Text1[26] plus one
                                            // job-cost line of 1,099.75 gives 1,149.75, and lines
                                            // on other accounts are skipped.
                                            Lne_Act_Typ = (int)MBString.Str_Num_Val(MiddleMan.GetField(DB_Connection, "LgrAct", "acttyp", Lne_Rtd.ToString(), "Recnum"));
                                            if (Lne_Act_Typ == (int)TransactionTypes.DEBIT_JOB_COST || Lne_Act_Typ == (int)TransactionTypes.DEBIT_JOB_COST_WITH_PO)
                                            {
                                                Lne_Ttl += Lne_Cst_Typ;
                                            }
                                        }

                                        // Builds exactly one tab-separated row ended by "\r":
                                        // Ordnum, Text1[6], Dsc, Ord, the vendor defaults and the
                                        // total. The format "###,###,##0.00" turns 1149.75 into
                                        // "1,149.75" and 0 into "0.00".
                                        Cst = Cst + Ordnum + "\t" + Text1[6].Text + "\t" + Dsc + "\t" + Ord + "\t" + VndCdeDft + "\t" + VndTypDft + "\t" + Lne_Ttl.ToString("###,###,##0.00") + "\r";
                                        // Text1[3] is empty here, so the flag is true exactly when
                                        // Text1[4] holds a subcontract number.
                                        PayCst._parentHasPOSubcontract = Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0;
                                        GridManager.Grd_Put(PayCst.Grid1, 1, 0, 2, 0, Cst);

                                        // Both labels get the same total, so PayCst starts with
                                        // the ledger and cost totals equal.
                                        PayCst.lbl_LgrTotal.Text = Lne_Ttl.ToString("###,###,##0.00");
                                        PayCst.lbl_CostTotal.Text = Lne_Ttl.ToString("###,###,##0.00");

                                        //UseForBudgetProjection Check

                                        if (PayCst.BudgetIsVerified(DB_Connection, dn_Mgn) == false)
                                        {
                                            FormManager.Frm_Shw_Frm(PayCst);
                                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                                            PayCst.Mnu_Save_Click(eventSender, eventArgs);
                                        }
                                        else
                                        {
                                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                                            Mnu_Save_Click(eventSender, eventArgs);
                                        }
                                    }
                                    else
                                    {
                                        MBMessageBox.mbMsgBox("No job found on invoice!");
                                    }
                                }
                                else
                                {
                                    MBMessageBox.mbMsgBox("No default cost type found for vendor!");
                                }
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("No default cost code found for vendor!");
                            }
                        }
                        else
                        {
                            // This branch is reached only when Text1[4] is set and the integration
                            // check passed, so the subcontract flag is fixed to true before
                            // AutoCost_Subcontract fills PayCst.
                            PayCst._parentHasPOSubcontract = true;
                            AutoCost_Subcontract();
                            //UseForBudgetProjection Check
                            if (PayCst.BudgetIsVerified(DB_Connection, dn_Mgn) == false)
                            {
                                FormManager.Frm_Shw_Frm(PayCst);
                                Cursor.Current = System.Windows.Forms.Cursors.Default;
                                PayCst.Mnu_Save_Click(eventSender, eventArgs);
                            }
                            else
                            {
                                Mnu_Save_Click(eventSender, eventArgs);
                            }
                        }

                    }
                    else
                    {
                        // isAutoCostingPO is true only while the save below runs and is cleared
                        // again after it returns.
                        JobCostPurchaseOrder(DB_Connection, false);
                        this.isAutoCostingPO = true;
                        //UseForBudgetProjection Check
                        if (PayCst.BudgetIsVerified(DB_Connection, dn_Mgn) == false)
                        {
                            FormManager.Frm_Shw_Frm(PayCst);
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                            PayCst.Mnu_Save_Click(eventSender, eventArgs);
                        }
                        else
                        {
                            Mnu_Save_Click(eventSender, eventArgs);
                        }
                        this.isAutoCostingPO = false;
                    }
                }
                else
                {
                    MBMessageBox.mbMsgBox("Auto job costing is not available for existing invoices!");
                }
            }
        }

        private bool IsSubcontractSubjectToSubAPIntegration()
        {
            // Returns false at once when there is no subcontract number in Text1[4].
            bool flag = false;
            if (Text1[4].Text == "")
            {
                return flag;
            }

            decimal num = new decimal(0);
            string str = MBString.Str_Pad_Wrd(Text1[4].Text, 20, false);
            decimal sub_AP_integration_date = new decimal(0);
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The subcontract's recnum is found through ctcnum, using the number padded to 20
                // characters, and is compared with dbprps.ctcrec. The result is true only when it
                // is strictly greater. For example, recnum 120 against 100 gives true, and 100
                // against 100 gives false.
                num = MBString.Str_Num_Val(MiddleMan.GetField(connection, "subcon", "recnum", str, "ctcnum"));
                sub_AP_integration_date = MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
            }
            if (num > sub_AP_integration_date)
            {
                flag = true;
            }
            return flag;
        }

        public void Mnu_Batch_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A menu item with a Tag is checked against FormActionRestrictedSecurity using the tag
            // text, and a restricted action stops here.
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) return;
            }
            if (MBString.Str_Num_Val(Text1[16].Text) > 0)
            {
                // Lists the current user's invoices in the batch with status below 5. The user
                // name from Text1[30] is padded to 128 characters and has single quotes doubled
                // before it goes into the query.
                GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.vndnum,acpinv.invnum,acpinv.dscrpt,acpinv.invttl from acpinv where Ucase$(usrnme) = '" + ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[30].Text, 128, false).Replace("'", "''") + " ' and btcnum = " + MBString.Str_Num_Val(Text1[16].Text).ToString() + " and status < 5 order by acpinv.recnum Group By acpinv.btcnum";
                GlobalConstants.DlgTtl = "Batch List";
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.QGrdDrill = 1;
                GlobalConstants.AllowGridSortOnGroupedGrid = true;
                // The dialog globals above are all set before GridForm is shown with them in
                // place.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
            else
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a batch number!");
                // The field that receives focus depends on the edition: Text1[16] for Premium and
                // Text1[51] for Standard.
                if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Premium)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[16]);
                }
                else if(MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Standard)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[51]); //Verify Vendor Batch Textbox
                }
            }
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The help manager is created per request for the current edition and disposed once
            // the topic for HelpContextID is shown.
            using (ZalriRix.HelpViewer.HelpManager HelpSystem = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                HelpSystem.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_GoToTrans_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Reuses the view-button handler, passing Btn_View[3] as the sender so that handler
            // treats this as that button's click.
            Btn_View_Click(Btn_View[3], eventArgs);
        }

        public void Mnu_History_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same forwarding as above, using Btn_View[2].
            Btn_View_Click(Btn_View[2], eventArgs);
        }
        /// <summary>
        /// Works like the freight option but without the supervisor check. Any user flips the menu
        /// check, and its "True" or "False" state is written to MscTbl under the padded,
        /// upper-cased key. SQL errors are logged and shown, and the method then ends.
        /// </summary>
        public void Mnu_ManfactDetails_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string Fld_Nme = string.Empty;

            Mnu_ManfactDetails.Checked = !Mnu_ManfactDetails.Checked;
            Fld_Nme = "M4M2Manufact";
            Fld_Nme = MBString.Str_Pad_Wrd(Fld_Nme, 150, false);

            using (Connection DB_Connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction DB_Transaction = DB_Connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(DB_Transaction, "MscTbl", "dtalin", Mnu_ManfactDetails.Checked.ToString(), Fld_Nme.ToUpper(), "dtanme");
                        DB_Transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException Error)
                {
                    Sage.Diagnostics.Log.Exception(Error, "", "");
                    MessageStrings.ShowSQLErrorMessage(Error.Message);
                }
            }

        }
    }
}
