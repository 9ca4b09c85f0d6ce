/*
 * Checks the payment amounts entered on the receipt form and handles the events of its header
 * fields and its two grid editors. VerifyCreditsTaken adds up the payment per job in Grid1 and per
 * client in Grid2 and asks the user to confirm any negative total. Vfy_Csh_Grd checks one invoice
 * line's paid, discount and overpayment entries against its balance and earlier payments. Text1
 * handlers run the header fields and do account and client lookups when focus leaves them, while
 * Text2 and Text3 act as in-cell editors that pass keys to GridManager for Grid1 and Grid2. The
 * handlers share form state such as Changes, LstFcs, GrdChg and DepNum, so the order of enter, key
 * and leave events matters.
 */
using Microsoft.VisualBasic;
using System;
using NorveTor.SQL;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using static ZalriRix.DataAccess.DatabaseConnection;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_3 : VbxForm
    {
        /// <summary>
        /// Adds Payamt per job number (the Shtnme column read as a number) over Grid1 rows 1 to
        /// Fnd_Lst, and then adds Payamt per client (Recnum column) over Grid2. For each negative
        /// total it switches to the matching tab, looks up the name and asks whether to go on. It
        /// returns false at the first No and true otherwise, including when both grids are empty.
        /// </summary>
        private bool VerifyCreditsTaken(Connection connection)
        {
            int cnt = 0;
            Dictionary<decimal, decimal> contractTotals = new Dictionary<decimal, decimal>();
            // Rows are read from 1 through the count Fnd_Lst returns, so row 0 is never added into
            // a total.
            cnt = GridManager.Fnd_Lst(Grid1);
            for (int i = 1; i <= cnt; i++)
            {
                decimal jobNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)Forms.AR.Frm3_3.Grd1.Shtnme));
                decimal amount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)Forms.AR.Frm3_3.Grd1.Payamt));
                // Repeated job numbers build one running total. For example, rows of 100 and -150
                // for job 12 give -50, which triggers the warning below.
                if (contractTotals.ContainsKey(jobNumber))
                {
                    contractTotals[jobNumber] += amount;
                }
                else
                {
                    contractTotals.Add(jobNumber, amount);
                }
            }
            foreach (KeyValuePair<decimal, decimal> kvp in contractTotals)
            {
                // Only a total below zero causes a prompt; a total of exactly zero passes without
                // a question.
                if (kvp.Value < 0)
                {
                    // The cursor is set back to the default before the prompt so the user does not
                    // see a busy cursor while answering.
                    Cursor.Current = Cursors.Default;
                    SSTab1.SelectedIndex = 0;
                    // The job number is matched against recnum in actrec, and its shtnme value is
                    // shown in the message.
                    string jobName = MiddleMan.GetField(connection, "actrec", "shtnme", kvp.Key.ToString(), "recnum");

                    // Only a No answer stops the check; any other result goes on to the next
                    // total.
                    if (MBMessageBox.mbMsgBox("Warning: Job " + kvp.Key + " - " + jobName + " has a negative payment total. (This can be ok if you are adjusting or reversing an earlier payment.)\n\nDo you want to continue?", 260) == (int)System.Windows.Forms.DialogResult.No)
                    {
                        contractTotals = null;
                        return false;
                    }
                }
            }
            // The client pass works like the job pass, but it reads Grid2, selects tab 1 and takes
            // the name from reccln.
            Dictionary<decimal, decimal> clientTotals = new Dictionary<decimal, decimal>();
            cnt = GridManager.Fnd_Lst(Grid2);
            for (int i = 1; i <= cnt; i++)
            {
                decimal clientNumber = MBString.Str_Num_Val(Grid2.get_TextMatrix(i, (int)Forms.AR.Frm3_3.Grd2.Recnum));
                decimal amount = MBString.Str_Num_Val(Grid2.get_TextMatrix(i, (int)Forms.AR.Frm3_3.Grd2.Payamt));

                if (clientTotals.ContainsKey(clientNumber))
                {
                    clientTotals[clientNumber] += amount;
                }
                else
                {
                    clientTotals.Add(clientNumber, amount);
                }
            }
            foreach (KeyValuePair<decimal, decimal> kvp in clientTotals)
            {
                if (kvp.Value < 0)
                {
                    Cursor.Current = Cursors.Default;
                    SSTab1.SelectedIndex = 1;
                    string clientName = MiddleMan.GetField(connection, "reccln", "clnnme", kvp.Key.ToString(), "recnum");
                    if (MBMessageBox.mbMsgBox("Warning: Client " + kvp.Key + " - " + clientName + " has a negative payment total. (This can be ok if you are adjusting or reversing an earlier payment.)\n\nDo you want to continue?", 260) == (int)System.Windows.Forms.DialogResult.No)
                    {
                        clientTotals = null;
                        return false;
                    }
                }
            }
            contractTotals = null;
            clientTotals = null;
            // This is reached only when no total was negative or the user accepted every warning.
            return true;
        }
        /// <summary>
        /// Checks one invoice line and returns -1 if any rule fails, or 0 if none do. Opt 1 names
        /// the Contract Invoices grid in messages and any other value names Service Invoices. Cnt
        /// is the line number shown to the user. The case is chosen from the sign of OrgBal, then
        /// from OrgAmt. Each failing check shows its own message, so one line can show several
        /// messages.
        /// </summary>
        private int Vfy_Csh_Grd(int Opt, int Cnt, decimal OrgAmt, decimal OrgBal, decimal TtlDep, decimal TtlOvr, decimal TtlDsc, decimal DscTaken, decimal AmtPaid, decimal TtlBal)
        {
            int Vfy_Csh_GrdRet = 0;
            string tempMsg = "";
            string gridName = "";
            if (Opt == 1)
            {
                gridName = "Contract Invoices";
            }
            else
            {
                gridName = "Service Invoices";
            }
            // An open invoice with a positive balance. For example, with TtlBal 500, TtlDep 450
            // and TtlDsc 60, the sum 510 is more than 500 and the line fails.
            if (OrgBal > 0)
            {
                if (TtlDep + TtlDsc > TtlBal)
                {
                    tempMsg = "Paid + Discount is larger than invoice balance. (See line # " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Cursor.Current = Cursors.Default;
                    Vfy_Csh_GrdRet = -1;
                }
                // Any sum above TtlBal already failed above, and this check rejects an overpayment
                // when the sum is below TtlBal. An overpayment is therefore accepted only when
                // Paid + Discount equals TtlBal exactly.
                if (TtlOvr > 0 && TtlDep + TtlDsc < TtlBal)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Overpayment amounts can only be entered when Paid + Discount equals the invoice balance. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                // A negative TtlDep is a reversal and cannot be larger in size than AmtPaid. For
                // example, with AmtPaid 200, a TtlDep of -250 fails.
                if (TtlDep < 0 && Math.Abs(TtlDep) > AmtPaid)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Payment being reversed is larger than the amount previously paid. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                if (TtlDsc < 0 && Math.Abs(TtlDsc) > DscTaken)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Discount being reversed is larger than the previously taken discount. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
            }
            else if (OrgBal < 0)
            {
                // An open credit, where both the balance and the original amount are negative, so
                // the signs are reversed. The sum must not go below TtlBal: with TtlBal -300,
                // TtlDep -200 and TtlDsc -150 the sum is -350 and the line fails. Positive entries
                // here are reversals, limited by the absolute prior amounts.
                if (OrgAmt < 0)
                {
                    if (TtlDep + TtlDsc < TtlBal)
                    {
                        tempMsg = "Paid + Discount is larger than credit balance. (See line # " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Cursor.Current = Cursors.Default;
                        Vfy_Csh_GrdRet = -1;
                    }
                    if (TtlDep > Math.Abs(AmtPaid))
                    {
                        Cursor.Current = Cursors.Default;
                        tempMsg = "Payment being reversed is larger than the amount previously paid. (See line " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Vfy_Csh_GrdRet = -1;
                    }
                    if (TtlDsc > Math.Abs(DscTaken))
                    {
                        Cursor.Current = Cursors.Default;
                        tempMsg = "Discount being reversed is larger than the previously taken discount. (See line " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Vfy_Csh_GrdRet = -1;
                    }
                }
                else
                {
                    // A negative balance on an invoice whose original amount is not negative. Any
                    // positive paid, overpayment or discount entry is rejected, and only reversals
                    // within earlier amounts are accepted.
                    if (TtlDep > 0 || TtlOvr > 0 || TtlDsc > 0)
                    {
                        Cursor.Current = Cursors.Default;
                        tempMsg = "Additional payment of any kind cannot be applied to overpaid invoices. (See line# " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Vfy_Csh_GrdRet = -1;
                    }
                    if (TtlDep < 0 && Math.Abs(TtlDep) > AmtPaid)
                    {
                        Cursor.Current = Cursors.Default;
                        tempMsg = "Payment being reversed is larger than the amount previously paid. (See line " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Vfy_Csh_GrdRet = -1;
                    }
                    if (TtlDsc < 0 && Math.Abs(TtlDsc) > DscTaken)
                    {
                        Cursor.Current = Cursors.Default;
                        tempMsg = "Discount being reversed is larger than the previously taken discount. (See line " + Cnt + " in " + gridName + " grid.)";
                        MBMessageBox.mbMsgBox(tempMsg, 64, "");
                        Vfy_Csh_GrdRet = -1;
                    }

                }




            }
            else if (OrgAmt > 0)
            {
                // A zero balance on a positive original amount. The same rules apply as for an
                // overpaid invoice: no new positive entries, and reversals only up to AmtPaid and
                // DscTaken.
                if (TtlDep > 0 || TtlOvr > 0 || TtlDsc > 0)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Additional payment of any kind cannot be applied to a Paid invoice. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                if (TtlDep < 0 && Math.Abs(TtlDep) > AmtPaid)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Payment being reversed is larger than the amount previously paid. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                if (TtlDsc < 0 && Math.Abs(TtlDsc) > DscTaken)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Discount being reversed is larger than the previously taken discount. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }


            }
            else
            {
                // A zero balance where OrgAmt is zero or negative, handled as a paid credit.
                // Negative entries are rejected, and positive entries are bounded by |AmtPaid| and
                // |DscTaken|.
                if (TtlDep < 0 || TtlDsc < 0)
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Additional payment of any kind cannot be applied to a Paid credit. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                if (TtlDep > Math.Abs(AmtPaid))
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Payment being reversed is larger than the amount previously paid. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
                if (TtlDsc > Math.Abs(DscTaken))
                {
                    Cursor.Current = Cursors.Default;
                    tempMsg = "Discount being reversed is larger than the previously taken discount. (See line " + Cnt + " in " + gridName + " grid.)";
                    MBMessageBox.mbMsgBox(tempMsg, 64, "");
                    Vfy_Csh_GrdRet = -1;
                }
            }
            return Vfy_Csh_GrdRet;
        }
        /// <summary>
        /// Sends Ctrl+Z to GridManager.Grd_Ctl for the grid whose in-cell editor has focus. Any
        /// other control gets a ^Z keystroke through SendKeys. The control name is upper-cased
        /// first, so the match ignores case.
        /// </summary>
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (ActiveControl.Name.ToUpper())
            {
                case "TEXT2":
                    GridManager.Grd_Ctl(Grid1, Text2, (int)Keys.Z, (int)Buttons.Control);
                    break;
                case "TEXT3":
                    GridManager.Grd_Ctl(Grid2, Text3, (int)Keys.Z, (int)Buttons.Control);
                    break;
                default:
                    SendKeys.Send("^Z");
                    break;
            }
            return;
        }
        /// <summary>
        /// The branch depends on the tab being left, not the new one. Leaving Clients fires Grid2
        /// leave and Grid1 enter, and leaving any other tab does the reverse. Focus moves only when
        /// the grid's Redraw is on. The new index is then stored for the next change.
        /// </summary>
        private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            if (SSTab1PreviousTab == (int)Tabs.Clients)
            {
                Grid2_Leave(Grid2, eventArgs);
                Grid1_Enter(Grid1, eventArgs);
                if (Grid1.Redraw)
                {
                    FormManager.Frm_Set_Fcs(Grid1);
                }
            }
            else
            {
                Grid1_Leave(Grid1, eventArgs);
                Grid2_Enter(Grid2, eventArgs);
                if (Grid2.Redraw)
                {
                    FormManager.Frm_Set_Fcs(Grid2);
                }
            }
            SSTab1PreviousTab = SSTab1.SelectedIndex;
        }
		/// <summary>
		/// Text1 is an array of controls, and Array.IndexOf on the sender finds which field raised
		/// the event. Changes goes through a local for the ref call and is written back afterward.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            int tempRefParam = Changes;
			FormManager.Frm_Txt_Gfc(ref tempRefParam, Text1[Array.IndexOf(Text1, eventSender)]);
            Changes = tempRefParam;
            // Only a field with the Window back color is auto-filled. An empty cash-number field,
            // with an account already entered, gets DepNum + 1; for example, a DepNum of 41 gives
            // "42". DepNum comes from the account lookup in Text1_Leave.
            if ((Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window)))
			{
                if (Array.IndexOf(Text1, eventSender) == (int)TxtCtl1.Cshnum && Text1[(int)TxtCtl1.Cshnum].Text.Length == 0 && Text1[(int)TxtCtl1.Acnum1].Text.Length > 0)
				{
					Text1[(int)TxtCtl1.Cshnum].Text = (DepNum + 1).ToString();
					Changes = -1;
					Text1[(int)TxtCtl1.Cshnum].SelectionLength = Text1[(int)TxtCtl1.Cshnum].Text.Length;
					FormManager.Frm_Set_Fcs(Text1[(int)TxtCtl1.Cshnum]);
				}
			}
			// Clearing LstFcs lets the next Text1_Leave run its lookups, because that method
			// returns early while LstFcs is True.
			LstFcs = (int)TriState.False;
		}
		/// <summary>
		/// Shift holds the modifier bits of KeyData moved down. For example, Ctrl+A is 0x20041,
		/// which divided by 0x10000 gives 2, while the key code bits below 0x10000 are dropped.
		/// </summary>
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int[] KeyCode = new int[]{(int) eventArgs.KeyCode};
			int Shift = (int) eventArgs.KeyData / 0x10000;
            // While the security view is shown, every key except F7 is swallowed. F7 goes on to
            // Frm_Key_Dwn, and the security indicator is then updated for the field.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            LstFcs = (int)TriState.False;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode[0], Shift, ref Changes);
            if (IsShowingSecurity)
            {
                UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }
        /// <summary>
        /// Frm_Txt_Lng may change or clear the typed character. A result of 0 marks the key as
        /// handled, and the result is written back to KeyChar in every case.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int[] iKeyAscii = new int[]{eventArgs.KeyChar};
			FormManager.Frm_Txt_Lng(ref Changes, ref iKeyAscii[0], Text1[Array.IndexOf(Text1, eventSender)]);
			if (iKeyAscii[0] == 0)
			{
				eventArgs.Handled = true;
			}
            eventArgs.KeyChar = Convert.ToChar(iKeyAscii[0]);
        }
        /// <summary>
        /// When LstFcs is True it is reset and this one leave is skipped. Otherwise the lookups run
        /// only if this field's form has the same caption as the active form. A connection is
        /// opened for each leave.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal Cshbal = 0;
			decimal Dep_Num = 0;
			string IntSql = String.Empty;
			string Rererenc = String.Empty;
			decimal invAccount = 0;
            if (LstFcs == (int)TriState.True)
            {
                LstFcs = (int)TriState.False;
                return;
            }
			if (LstFcs == (int)TriState.False)
			{
				int lErr = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if (Form.ActiveForm != null)
				{
					// The forms are compared by caption text, so lookups do not run while focus is
					// moving to another form.
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
                        using (Connection connection = singleton.Database.CreateConnection())
                        {
                            switch (Array.IndexOf(Text1, eventSender))
                            {
                                case (int)TxtCtl1.Datein:
                                    SetPeriodFromDate(connection);
                                    break;
                                case (int)TxtCtl1.Acnum1:
                                    if (Text1[(int)TxtCtl1.Acnum1].Text.Length > 0)
                                    {
                                        invAccount = MBString.Str_Num_Val(Text1[(int)TxtCtl1.Acnum1].Text);
                                        IntSql = invAccount.ToString();
                                        // GetField returns the requested fields tab-separated in
                                        // the order asked. Each Str_Nxt_Str call takes the next
                                        // piece from Rererenc.
                                        Rererenc = MiddleMan.GetField(connection, "lgract", "acttyp,nxtdep,endbal", IntSql, "Recnum");
                                        // Cshbal gets acttyp, DepNum gets nxtdep (which
                                        // Text1_Enter uses later), and Dep_Num gets endbal.
                                        Cshbal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Rererenc, "\t"));
                                        DepNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Rererenc, "\t"));
                                        Dep_Num = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Rererenc, "\t"));
                                        // The account type must be 1. Otherwise the user sees a
                                        // message and focus goes back to the account field. A
                                        // valid account puts its ending balance, formatted as
                                        // currency, into Invamt.
                                        if (Cshbal != 1)
                                        {
                                            MBMessageBox.mbMsgBox("The Account you entered is not valid. Bank accounts need to be in the cash range.", 64, "");
                                            FormManager.Frm_Set_Fcs(Text1[(int)TxtCtl1.Acnum1]);
                                        }
                                        else
                                        {
                                            Text1[(int)TxtCtl1.Invamt].Text = MBString.Str_Fmt_Cur(Dep_Num);
                                        }
                                    }
                                    break;
                                // Changing the customer updates the vault checkboxes for the new
                                // client.
                                case (int)TxtCtl1.Custnum:
                                    SetSPSVaultCheckbox(connection);
                                    break;
                            }
                        }
					}
				}
			}
		}
		/// <summary>
		/// If the grid selection covers more than one column, the old range is repainted with the
		/// control colors. The selection is then reduced to the current column and painted with the
		/// selection colors. After that, the editor text is copied into the cell through CtlText.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			Grid1.CtlText = Text2.Text;
		}
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Grd_Fcs sets up Text2 as the editor over Grid1's current cell.
			GridManager.Grd_Fcs(Grid1, Text2);
		}
        /// <summary>
        /// WndSrc is set to Grd1 first so the shared Pck_Lst works on Grid1. F8 opens the pick list
        /// only when a single cell is selected; every other key goes to Grt_Dwn.
        /// </summary>
        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;
            GlobalConstants.WndSrc = (int)Sources.Grd1;
            if (KeyCode == (int)System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (Connection Cnn = singleton.Database.CreateConnection())
                {
                    Pck_Lst(Cnn);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
            }
        }
        /// <summary>
        /// A connection is opened on every keystroke for Grd_Prt, which may change or clear the
        /// character. A change it reports through GrdChg also sets Changes.
        /// </summary>
        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            using (Connection Cnn = singleton.Database.CreateConnection())
            {
                int iKeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(Cnn, Grid1, Text2, ref GrdChg, ref iKeyAscii);
                if (GrdChg == (int)TriState.True)
                {
                    Changes = (int)TriState.True;
                }
                if (iKeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
            }
        }
        /// <summary>
        /// The cell is committed through Grid1_LeaveCell only when this form is active, matched by
        /// caption. Grt_Lfc then runs and the editor is hidden in every case.
        /// </summary>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            int err = (int)ErrTypes.None;
			if (Form.ActiveForm != null)
			{
				if (this.Text == Form.ActiveForm.Text)
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			err = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[(int)BtnGtx.Btngtx1]);
			Text2.Visible = false;
		}
		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The MouseButtons values are moved down, so Left (0x100000) gives 1, Right gives 2
			// and Middle gives 4.
			int Button = (int) eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "4,6,8,9,10", ref TextPop);
		}
		/// <summary>
		/// This only copies the text into the current Grid2 cell and does not repaint the
		/// selection.
		/// </summary>
		private void Text3_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid2.CtlText = Text3.Text;
		}
		private void Text3_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Grd_Fcs sets up Text3 as the editor over Grid2's current cell.
			GridManager.Grd_Fcs(Grid2, Text3);
		}
        /// <summary>
        /// Works like Text2_KeyDown but for Grid2, with WndSrc set to Grd2 so Pck_Lst works on
        /// Grid2.
        /// </summary>
        private void Text3_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            GlobalConstants.WndSrc = (int)Sources.Grd2;
            if (KeyCode == (int)System.Windows.Forms.Keys.F8 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
            {
                using (Connection Cnn = singleton.Database.CreateConnection())
                {
                    Pck_Lst(Cnn);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid2, Text3, KeyCode, ref Changes);
            }
        }
        /// <summary>
        /// Works like Text2_KeyPress: the character goes through Grd_Prt for Grid2, and GrdChg
        /// being True sets Changes.
        /// </summary>
        private void Text3_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            using (Connection Cnn = singleton.Database.CreateConnection())
            {
                int iKeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(Cnn, Grid2, Text3, ref GrdChg, ref iKeyAscii);
                if (GrdChg == (int)TriState.True)
                {
                    Changes = (int)TriState.True;
                }
                if (iKeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
            }
        }
        /// <summary>
        /// Commits Grid2's cell only when this form is active, then runs Grt_Lfc with the second
        /// Btn_Gtx button and always hides Text3.
        /// </summary>
        private void Text3_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
            int err = (int)ErrTypes.None;
			if (Form.ActiveForm != null)
			{
				if (this.Text == Form.ActiveForm.Text)
				{
					Grid2_LeaveCell(Grid2, eventArgs);
				}
			}
			err = GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[(int)BtnGtx.Btngtx2]);
			Text3.Visible = false;
		}
		private void Text3_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The button value is moved down in the same way as in Text2_MouseDown before it goes
			// to the popup handler.
			int Button = (int) eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, "4,6,8,9,10", ref TextPop);
		}
        /// <summary>
        /// Reads the client's bill-to address fields from reccln by Recnum. Each out value is the
        /// next tab-separated piece, in the order the fields were requested.
        /// </summary>
        private void GetClientDefaultAddress(Connection connection, decimal client, out string address1, out string address2, out string city, out string state, out string zipCode)
        {
            string sql = MiddleMan.GetField(connection, Databases.reccln, "bilad1,bilad2,bilcty,bilste,bilzip", client.ToString(), "Recnum");
            address1 = MBString.Str_Nxt_Stx(ref sql, "\t");
            address2 = MBString.Str_Nxt_Stx(ref sql, "\t");
            city = MBString.Str_Nxt_Stx(ref sql, "\t");
            state = MBString.Str_Nxt_Stx(ref sql, "\t");
            zipCode = MBString.Str_Nxt_Stx(ref sql, "\t");
        }
        /// <summary>
        /// Reads the ten stored payment-contact fields of a client from reccln by Recnum. Each is
        /// split off in request order, so the outs must keep the same order as the field list.
        /// </summary>
        private void GetClientVaultInfo(Connection connection, decimal client, out string firstName, out string middleInitial, out string lastName, out string address1, out string address2, out string city, out string state, out string zipCode, out string country, out string emailAddress)
        {
            string sql = MiddleMan.GetField(connection, Databases.reccln, "vltnme,vltmin,vltlnm,vltad1,vltad2,vltcty,vltste,vltzip,vltcnt,vlteml", client.ToString(), "Recnum");
            firstName = MBString.Str_Nxt_Stx(ref sql, "\t");
            middleInitial = MBString.Str_Nxt_Stx(ref sql, "\t");
            lastName = MBString.Str_Nxt_Stx(ref sql, "\t");
            address1 = MBString.Str_Nxt_Stx(ref sql, "\t");
            address2 = MBString.Str_Nxt_Stx(ref sql, "\t");
            city = MBString.Str_Nxt_Stx(ref sql, "\t");
            state = MBString.Str_Nxt_Stx(ref sql, "\t");
            zipCode = MBString.Str_Nxt_Stx(ref sql, "\t");
            country = MBString.Str_Nxt_Stx(ref sql, "\t");
            emailAddress = MBString.Str_Nxt_Stx(ref sql, "\t");
        }

        /// <summary>
        /// A posting account of 0 means none is set up, which shows a message and returns false;
        /// any other value returns true.
        /// </summary>
        private bool IsCreditCardPostingAccountSelected(decimal postingAccount)
        {
            bool isValid = true;
            if(postingAccount == 0)
            {
                MBMessageBox.mbMsgBox("Unable to process electronic payments because the posting cash account has not been specified on the Electronic Receipts Setup tab of the 7-1 Company Information screen.");
                isValid = false;
            }
            return isValid;
        }


        /// <summary>
        /// Runs only when isElectronicReceipts is set. With no client, both boxes are shown
        /// disabled if the company allows vault use and hidden if not. With a client, the nvrvlt
        /// flag comes first, so a client who is never allowed sees disabled boxes even when the
        /// company does not allow vault use.
        /// </summary>
        private void SetSPSVaultCheckbox(Connection connection)
        {
            if (isElectronicReceipts)
            {
                int vaultTypePriority = 0;
                int savedChanges = Changes;

                // An empty key and key column read the company record's usevlt flag, and vault use
                // counts as allowed only when the value is 1.
                bool companyAllowsVaultUse = (MBString.Str_Num_Val(MiddleMan.GetField(connection, Databases.cmpany, "usevlt", "", "")) == 1);
                decimal client = MBString.Str_Num_Val(Text1[(int)TxtCtl1.Custnum].Text);

                if (client == 0) 
                {
                    if(companyAllowsVaultUse)
                    {
                        chkAllowSPSVault.Visible = true;
                        chkAllowSPSVault.Enabled = false;
                        chkUseVaultInfo.Visible = true;
                        chkUseVaultInfo.Enabled = false;
                    }
                    else
                    {
                        chkAllowSPSVault.Visible = false;
                        chkAllowSPSVault.Enabled = false;
                        chkUseVaultInfo.Visible = false;
                        chkUseVaultInfo.Enabled = false;
                    }   
                }
                else
                {
                    // The fields come back tab-separated in the order nvrvlt, valtid, vlttyp and
                    // are split off in that order.
                    string sql = MiddleMan.GetField(connection, Databases.reccln, "nvrvlt,valtid,vlttyp", client.ToString(), "recnum");
                    bool clientsAreNeverAllowedVaultUse = (MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t")) == 1);
                    string vaultId = MBString.Str_Nxt_Stx(ref sql, "\t");
                    vaultTypePriority = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sql, "\t"));

                    if (clientsAreNeverAllowedVaultUse)
                    {
                        chkAllowSPSVault.Visible = true;
                        chkAllowSPSVault.Enabled = false;
                        chkUseVaultInfo.Visible = true;
                        chkUseVaultInfo.Enabled = false;
                    }
                    //Client toggle is checked and enabled
                    else if (companyAllowsVaultUse)
                    {
                        //There is a valid vault id for this client, so the vault toggle is checked and enabled.
                        if (vaultId.Length > 0)
                        {
                            chkAllowSPSVault.Visible = true;
                            chkAllowSPSVault.Enabled = true;
                            chkUseVaultInfo.Visible = true;
                            chkUseVaultInfo.Enabled = true;
                        }
                        else
                        {
                            chkAllowSPSVault.Visible = true;
                            chkAllowSPSVault.Enabled = true;
                            chkUseVaultInfo.Visible = true;
                            chkUseVaultInfo.Enabled = false;
                        }
                    }
                    //If the company is not active for vault use, then make sure the checkboxes are invisible and disabled
                    else
                    {
                        chkAllowSPSVault.Visible = false;
                        chkAllowSPSVault.Enabled = false;
                        chkUseVaultInfo.Visible = false;
                        chkUseVaultInfo.Enabled = false;
                    }
                }

                // Each box's Checked follows its Enabled state. For example, a client with no
                // vault id under an allowing company gets the allow box checked and the use-vault
                // box unchecked.
                chkAllowSPSVault.Checked = chkAllowSPSVault.Enabled;
                chkUseVaultInfo.Checked = chkUseVaultInfo.Enabled;

                //Adjust the label based on the payment type priority
                if (vaultTypePriority == (int)VaultTypePriority.CardFirstThenBank)
                {
                    chkUseVaultInfo.Text = "Use last credit card";
                }else if (vaultTypePriority == (int)VaultTypePriority.BankFirstThenCard)
                {
                    chkUseVaultInfo.Text = "Use last bank account";
                }
                else
                {
                    chkUseVaultInfo.Text = "Use last payment method";
                }
                chkUseVaultInfo.Refresh();
                // Changes is put back to its value before the call so that setting the boxes here
                // does not change it.
                Changes = savedChanges;
            }
        }

        private void chkUseVaultInfo_Enter(object sender, EventArgs e)
        {
            // Shows the hint for the use-vault box in the first status bar panel.
            StatusBar1.Items[0].Text = "Use client's stored payment information";
        }

        private void Frm3_3_Shown(object sender, EventArgs e)
        {
            // The form is compressed first so the title below is worked out from the resulting
            // Width.
            CompressTheForm();
            Text = GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);            
        }
       

        /// <summary>
        /// When a grid has focus as the form is activated, Grd_Gfc restores that grid's focus
        /// handling.
        /// </summary>
        private void Frm3_3_Activated(object sender, EventArgs e)
        {
            Control control = ActiveControl;
            if (control is MBGrid)
            {
                GridManager.Grd_Gfc((MBGrid)control);
            }
        }

        /// <summary>
        /// Runs the leave handler of the grid on the selected tab, so Contracts uses Grid1 and any
        /// other tab uses Grid2.
        /// </summary>
        private void Frm3_3_Deactivate(object sender, EventArgs e)
        {
            if (SSTab1.SelectedIndex == (int)Tabs.Contracts)
            {
                Grid1_Leave(sender, e);
            }
            else
            {
                Grid2_Leave(sender, e);
            }
        }
    }
}
