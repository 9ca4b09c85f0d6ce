/*
 * Handles the vendor form's lookup buttons, check boxes, combo boxes and activation. Each lookup
 * button fills shared GlobalConstants fields (query text or prebuilt data, title, format and
 * flags) and then opens "GridForm", so every field a case needs is set before that call.
 * Certificates first go through Frm_Rec_Vld, which makes sure the vendor header exists, offering
 * to save it through Mnu_Save_Click and reading the outcome back through the form's SavBtn and
 * SavSuc fields. Enter handlers bring the tab that holds a control to the front, and key handlers
 * pass keys to FormManager unless field-history or security mode takes them first. The Combo1[7]
 * handlers share orgPrenote to decide when to warn, restore the old choice, or switch the ACH
 * payment fields on or off.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_4 : CodePort.Controls.VbxForm
	{
        /// <summary>
        /// Handles the Btn_View control array. The sender's position in the array selects which
        /// grid opens. Indexes with no case, such as 0 or 1, open nothing but still reach the
        /// enable toggle at the end. Cases that fail validation return early and skip that toggle.
        /// </summary>
        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A sender whose Tag names a restricted action stops here, before any grid is built. A
            // control with no Tag skips this check.
            if (eventSender is Control && ((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
            {

                return;
            }

            // In this method only the certificates case uses PayNum, which carries the raw vendor
            // number text into Frm_Rec_Vld.
            string PayNum = string.Empty;

            switch (Array.IndexOf(Btn_View, eventSender))
            {
                // Frm_Vld_Rcd must accept the vendor number in Text1[0] before any query is built.
                // When it does not, the handler returns at once.
                case 2 : 
                    //Available Sub Contracts

                    if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // DlgEdt is 0 for every listing grid in this handler. Only the
                        // certificates case sets -1, and that case also sets DlgSav and
                        // DlgParentFields.
                        GlobalConstants.DlgEdt = 0;
                        // The where clause receives the decimal returned by Str_Num_Val, the same
                        // value Frm_Rec_Vld compares with 0M, not the raw text of Text1[0].
                        GlobalConstants.DlgTxt = "Select " + "subcon.recnum,subcon.ctcnum,subcon.jobnum," + "subcon.phsnum,subcon.dscrpt,subcon.condte," + "subcon.cntttl From subcon " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "order by subcon.recnum Group By subcon.vndnum";
                        GlobalConstants.DlgTtl = "Subcontracts";
                        // QGrdDrill is set to 1 for every case except Invoice Payments and
                        // Certificates.
                        GlobalConstants.QGrdDrill = 1;
                        // Every case except Certificates sets this flag in this method.
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                // The open and closed order grids split orders on status 4. For example, status 2
                // appears under Open and status 4 under Closed. Status 5 would match neither
                // filter.
                case 3 : 
                    //Open Purchase Orders

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.DlgEdt = 0;
                        GlobalConstants.DlgTxt = "Select " + "pchord.recnum,pchord.ordnum,pchord.orddte," + "pchord.dscrpt,pchord.jobnum,pchord.deldte," + "pchord.status,pchord.pchttl From PchOrd " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status < 4 " + "order by pchord.recnum Group By pchord.vndnum";
                        GlobalConstants.DlgTtl = "Open Purchase Orders";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 4 : 
                    //Closed Purchase Orders

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.DlgEdt = 0;
                        // The status column is left out here because every row in this grid has
                        // status 4.
                        GlobalConstants.DlgTxt = "Select " + "pchord.recnum,pchord.ordnum,pchord.orddte," + "pchord.dscrpt,pchord.jobnum,pchord.deldte," + "pchord.pchttl From PchOrd " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status = 4 " + "order by pchord.recnum Group By pchord.vndnum";
                        GlobalConstants.DlgTtl = "Closed Purchase Orders";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 5 : 
                    //Open Invoices

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.DlgEdt = 0;

                        // The Canadian edition selects hldamt and hldrem where the other editions
                        // select retain and invnet. The filter, the order and the remaining
                        // columns are the same in both branches.
                        if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                        {
                            GlobalConstants.DlgTxt = "Select " + "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte," + "acpinv.jobnum,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal," + "acpinv.hldamt,acpinv.hldrem From AcpInv " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status < 4 " + "order by acpinv.recnum Group By acpinv.vndnum";
                        }
                        else
                        {
                            GlobalConstants.DlgTxt = "Select " + "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte," + "acpinv.jobnum,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal," + "acpinv.retain,acpinv.invnet From AcpInv " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status < 4 " + "order by acpinv.recnum Group By acpinv.vndnum";
                        }

                        GlobalConstants.DlgTtl = "Open Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 6 : 
                    //Paid Invoices

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.DlgEdt = 0;

                        // Paid invoices use the same Status = 4 filter in both editions. Only the
                        // Canadian branch adds hldamt and hldrem after invbal.
                        if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                        {
                            GlobalConstants.DlgTxt = "Select " + "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte," + "acpinv.jobnum,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal," + "acpinv.hldamt,acpinv.hldrem From AcpInv " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status = 4 " + "order by acpinv.recnum Group By acpinv.vndnum";
                        }
                        else
                        {
                            GlobalConstants.DlgTxt = "Select " + "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte," + "acpinv.jobnum,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.invbal From AcpInv " + "Where vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "And Status = 4 " + "order by acpinv.recnum Group By acpinv.vndnum";
                        }

                        GlobalConstants.DlgTtl = "Paid Invoices";
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 7 : 
                    //Invoice Payments

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.DlgEdt = 0;
                        
                        // Payments are joined to invoices on recnum and filtered by the invoice's
                        // vendor number. No status condition is applied, and recnum > 0 keeps only
                        // payment rows tied to an invoice record.
                        GlobalConstants.DlgTxt = "Select " + "acppmt.chknum,acppmt.chkdte,acpinv.invnum,acpinv.jobnum," + "acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.achbch,acppmt.depdte " + "from acppmt,acpinv,acppmt " + "Inner Join acpinv on acppmt.recnum = acpinv.recnum " + "where acpinv.vndnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + //displays pmts to invoices on hold as well
                        "and acppmt.recnum > 0 " + "order by acppmt.chknum Group By acpinv.vndnum";

                        GlobalConstants.DlgTtl = "Invoice Payments";
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 8 : 
                    //Certificates

                    PayNum = Text1[0].Text;

                    // Certificates skip Frm_Vld_Rcd. The grid opens only when Frm_Rec_Vld returns
                    // non-zero, meaning the vendor record already exists or has just been saved
                    // successfully.
                    if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, PayNum, "actpay", "certificate", "vendor") != 0)
                    {
                        GlobalConstants.DlgEdt = -1;
                        // Certificate rows are matched on recnum equal to the vendor number and
                        // listed in line-number order. There is no edition branch here.
                        GlobalConstants.DlgTxt = "Select vndcrt.dscrpt,vndcrt.jobnum,vndcrt.dtercv," + "vndcrt.expdte,vndcrt.cntwrn,vndcrt.stppay," + "vndcrt.ntetxt From vndcrt " + "Where recnum = " + StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + " " + "Order By vndcrt.linnum";
                        GlobalConstants.DlgTtl = "Certificates";
                        GlobalConstants.DlgSav = 0;
                        // The value is built as the parent field name, a tab character, then the
                        // vendor number from Str_Num_Val.
                        GlobalConstants.DlgParentFields = "vndcrt.recnum" + "\t" + StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    }
                    break;
                case 9 : 
                    //Ledger Transactions - Payments to Vendors

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The two ledger cases pass prebuilt text in DlgDta and then set DlgTxt to
                        // an empty string, unlike the query cases above. The wait cursor is shown
                        // only while GetVendorPayments runs.
                        Cursor.Current = Cursors.WaitCursor;
                        GlobalConstants.DlgDta = GetVendorPayments();
                        Cursor.Current = Cursors.Default;

                        GlobalConstants.DlgTtl = "All Payments from Accounting Transactions";
                        // DlgTag names a ledger field for some grid columns and leaves the
                        // remaining entries empty.
                        GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,,";
                        GlobalConstants.DlgFmt = "Row   |>Ledger Record#|<Transaction#|<Date    |>Payment Method    |>Payment Amount       |>1099 Amount   ";
                        if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                        {
                            GlobalConstants.DlgFmt = GlobalConstants.DlgFmt.Replace("Check", "Cheque");
                            GlobalConstants.DlgFmt = GlobalConstants.DlgFmt.Replace("ACH", "EFT");
                        }
                        GlobalConstants.DlgTxt = "";
                        GlobalConstants.DlgEdt = 0;
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        // RowCountBeforeGroup is the number of carriage returns in DlgDta minus
                        // one. For example, text with five "\r" characters stores 4.
                        GlobalConstants.RowCountBeforeGroup = StringUtilities.MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;
                // This case follows the same path as case 9, using GetVendorCreditCardPayments,
                // its own tag list and its own column format. It has no edition-specific wording
                // step.
                case 10:
                    //Ledger Transactions - Credit Card Payments from Vendors

                    if (!UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
                    {
                        return;
                    }

                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        GlobalConstants.DlgDta = GetVendorCreditCardPayments();
                        Cursor.Current = Cursors.Default;

                        GlobalConstants.DlgTtl = "Credit Card Payments";
                        GlobalConstants.DlgTag = "lgrtrn.recnum,,,lgrtrn.trndte,lgrtrn.dscrpt,";
                        GlobalConstants.DlgFmt = "Row    |>Ledger Record#|<Card Issuer Account|<Credit Card|<Date  |<Description   |>Amount       |>1099 Amount   ";
                        GlobalConstants.DlgTxt = "";
                        GlobalConstants.DlgEdt = 0;
                        GlobalConstants.QGrdDrill = 1;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.RowCountBeforeGroup = StringUtilities.MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
                        UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                    }
                    break;

            }

            //Followup routines

            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}

        /// <summary>
        /// Returns -1 when child records such as certificates may be entered, and 0 otherwise.
        /// recnum must parse above zero. If Text1[0] is editable and the record already exists in
        /// TblNme, the result is -1 at once. A read-only number field, or a record missing from the
        /// table, leads to a save prompt instead. The result is -1 only if the user answers Yes and
        /// the save reports success through SavSuc. Dscrpt and RecNme only fill in the message
        /// text.
        /// </summary>
        public int Frm_Rec_Vld(ref int SavBtn, ref int SavSuc, string recnum, string TblNme, string Dscrpt, string RecNme)
        {
            int functionReturnValue = 0;

            bool boolDo = false;

            if (StringUtilities.MBString.Str_Num_Val(recnum) > 0M)
            {
                // A read-only number field is treated like a missing record: both lead to the save
                // prompt, and the existence lookup is skipped.
                boolDo = Text1[0].ReadOnly;

                if (!boolDo)
                {
                    using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The lookup matches the text of recnum against the recnum column of
                        // TblNme, using a connection opened only for this check.
                        if (!MiddleMan.RecordExists(con, TblNme, recnum, "recnum"))
                        {
                            boolDo = true;
                        }
                    }

                }

                if (boolDo)
                {
                    //this asks if the user wants to save to header since it has not been
                    //saved since they keyed in the vendor number...
                    if (Messaging.MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", the " + RecNme + " record needs to be saved.\n\nDo you want to save this " + RecNme + " now?", (int)MsgBoxStyle.YesNo + (int)MsgBoxStyle.Question, "") == UIManagement.FormManager.vbYes)
                    {
                        // The caller at the Btn_View certificates case passes the form's own
                        // SavBtn and SavSuc fields by ref. Because of this, Mnu_Save_Click sees
                        // SavBtn at -1 while it runs, and any SavSuc value it sets is read here
                        // afterwards. SavBtn returns to 0 whether or not the save succeeded.
                        SavBtn =  - 1;
                        SavSuc = 0;

                        Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                        SavBtn = 0;
                        if (SavSuc != 0)
                        {
                            // If Mnu_Save_Click leaves SavSuc at 0, the result stays 0 and the
                            // caller opens nothing.
                            functionReturnValue =  - 1;
                        }
                    }
                }
                else
                {
                    functionReturnValue =  - 1;
                }
            }
            else
            {

                // Zero, negative values, and any text that Str_Num_Val does not read as above zero
                // end here with a message and a result of 0.
                Messaging.MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", you need to first enter the " + RecNme + " number!");
            }
            return functionReturnValue;
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Each Btn_Wnd button works on the Text1 element with the same index. Changes is
            // passed by ref so Frm_Wnd_Clk can mark the form as changed.
            UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }
		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs stays at -1 while the pointer is over a Btn_Wnd button, and goes back to 0 on
			// leave.
			LstFcs =  - 1;
		}
		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The form uses -1 for true in its flags, so this marks the record as changed.
			Changes =  - 1;
		}
		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwarding to Check1_Click means any check-state change sets Changes, including
			// changes made from code. Only Check1[6] also affects another control.
			Check1_Click(eventSender, eventArgs);

            if (Array.IndexOf(Check1, eventSender) == 6)
            {
                // When checked, Text1[32] joins the tab order with the window color. When
                // unchecked, it leaves the tab order and takes the form's back color. A field with
                // security keeps the security color in both states.
                if (Check1[6].Checked)
                {
                    Text1[32].TabStop = true;
                    Text1[32].BackColor = Text1[32].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                }
                else
                {
                    Text1[32].TabStop = false;
                    Text1[32].BackColor = Text1[32].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                }
            }
		}
		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Before focus lands, the tab holding the check box is selected: 0 and 6 go to tab 1,
            // 1, 4 and 5 to tab 2, and 2 and 3 to tab 4. Any other index leaves the current tab as
            // it is.
            switch (Array.IndexOf(Check1, eventSender)) 
            {
                case 0 : 
                case 6 : 
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                    }
                    break;
                case 1 : 
                case 4 : 
                case 5 : 
                    if (SSTab1.SelectedIndex != 2)
                    {
                        SSTab1.SelectedIndex = 2;
                    }
                    break;
                case 2 : 
                case 3 : 
                    if (SSTab1.SelectedIndex != 4)
                    {
                        SSTab1.SelectedIndex = 4;
                    }
                    break;
            }
            UIManagement.FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}
		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // In field-history mode every key is swallowed and normal key handling is skipped.
            // Only F12 on a check box with change history does something: it opens that field's
            // history for the vendor number in Text1[0].
            if (IsShowingFieldHistory)
            {
                if (eventSender is VbxCheckBox && ((VbxCheckBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        VbxCheckBox t = (VbxCheckBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, t.DataField, "Vendor", Text1[0].Text, this);
                    }
                }

                eventArgs.Handled = true;

                return;
            }

            // Unlike the Combo1 key handler, this has no F7 gate in security mode, so every key
            // reaches Frm_Chk_Dwn before the security indicator is refreshed.
            UIManagement.FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);

            if (IsShowingSecurity)
            {
                UIManagement.FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }

			if (KeyCode == (int) Keys.Return)
			{
				// Return on Check1[1] processes pending window messages with DoEvents, then
				// switches to tab 3 and puts focus on RFPCombo.
				if (Array.IndexOf(Check1, eventSender) == 1)
				{
					System.Windows.Forms.Application.DoEvents();
					SSTab1.SelectedIndex = 3;
					UIManagement.FormManager.Frm_Set_Fcs(RFPCombo);
				}
			}
		}
		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may rewrite the key by ref. A result of 0 marks the key as handled and
            // writes '\0' back. Any other value replaces the typed character.
            UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
        private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // One connection is opened for the permission checks in the cases below. Type lists
            // need a non-zero Dbs_Vfy_Grp result, and cost types use their own check. Vendor Types
            // opens without any check. Index 0 has no case.
            using (var con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                switch (Array.IndexOf(Cmb_Lst, eventSender))
                {
                    case 1 : 
                        //Vendor Types

                        UIManagement.ListBoxManager.Lst_Edt_Lst(ref Combo1[1], "vndtyp", "Vendor Types");
                        break;
                    case 2:
                        // Purchase order types are available in every product edition,
                        // so no product edition check is made here.
                        {
                            if (DBFunctions.Dbs_Vfy_Grp(con, 6, 6, 1) != 0)
                            {
                                //PO Types

                                UIManagement.ListBoxManager.Lst_Edt_Lst(ref PchComb, "pchtyp", "Purchase Order Types");
                            }
                        }
                        break;
                    case 3 : 
                        //Subcontract Types

                        if (DBFunctions.Dbs_Vfy_Grp(con, 6, 7, 1) != 0)
                        {
                            UIManagement.ListBoxManager.Lst_Edt_Lst(ref SubComb, "sbctyp", "Subcontract Types");
                        }

                        break;
                    case 4 : 

                        //Cost Types

                        if (DBFunctions.Dbs_Vfy_Grp_CostTypes(con))
                        {
                            UIManagement.ListBoxManager.Lst_Edt_Lst(ref Combo1[4], "csttyp", "Cost Types");
                        }

                        break;
                    case 5 : 
                        //RFP Types
                        if (DBFunctions.Dbs_Vfy_Grp(con, 6, 11, 1) != 0)
                        {
                            UIManagement.ListBoxManager.Lst_Edt_Lst(ref RFPCombo, "reqtyp", "RFP Types");
                        }
                    break;
                
                }
            }
        }
        private void combo1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Only Combo1[7] has special handling. Choosing the index already stored in orgPrenote
            // does nothing, not even setting Changes.
            switch (Array.IndexOf(Combo1, eventSender))
            {
                case 7:	// Pre_Status
                    if (Combo1[7].SelectedIndex != orgPrenote)
                    {
                        Changes = -1;

                        // Moving to index 0 while Text1[46] is not blank asks for confirmation
                        // unless blnSkipMsge is set. If blnSkipMsge is set, the fields are neither
                        // cleared nor restored.
                        if (Combo1[7].SelectedIndex == 0)
                        {
                            if (Text1[46].Text.Trim().Length != 0)
                            {
                                if (!blnSkipMsge)
                                {
                                    if (Messaging.MBMessageBox.mbMsgBox("Warning: Changing the Status to 'None' will clear all the ACH payment account fields.\n\nDo you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "To retain the information on this ACH payment account, answer 'No' and select 'Inactive' for the Status.", (int)MsgBoxStyle.YesNo + (int)MsgBoxStyle.DefaultButton2) == UIManagement.FormManager.vbYes)
                                    {
                                        Enable_DirectDep_Fields(false);
                                    }
                                    else
                                    {
                                        // Example: orgPrenote is 2, the user picks 0, and answers
                                        // No. Setting the index back to 2 fires
                                        // SelectedIndexChanged again, but that call finds 2 equal
                                        // to orgPrenote and returns without acting.
                                        Combo1[7].SelectedIndex = orgPrenote;
                                    }
                                }
                            }
                            else
                            {
                                Enable_DirectDep_Fields(false);
                            }
                        }
                        else
                        {
                            // Moving from index 0 to any other index enables the payment fields.
                            // Moving between two non-zero indexes leaves them as they are.
                            if (orgPrenote == 0)
                            {
                                Enable_DirectDep_Fields(true);
                            }
                        }

                        // The stored index becomes the new baseline, so a repeated event for the
                        // same choice is ignored.
                        orgPrenote = Combo1[7].SelectedIndex;
                    }

                    break;
                default:
                    // Every other combo in the array only marks the form as changed.
                    Changes = -1;
                    break;
            }
        }
        private void combo1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Routing SelectedIndexChanged through the same logic means index changes made from
            // code are handled the same way as clicks.
            combo1_Click(eventSender, eventArgs);
        }
        private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Selects the tab that holds the combo being entered. Combo1[1] leaves the tab
            // unchanged. Only the default case also resets focus.
            switch ((Array.IndexOf(Combo1, eventSender)))
            {
                case 3 : 
                    if (SSTab1.SelectedIndex != 0)
                    {
                        SSTab1.SelectedIndex = 0;
                    }
                    break;
                case 2 : 
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                    }
                    break;
                case 4 : 
                case 5 : 
                case 6 : 
                case 9 : 
                    if (SSTab1.SelectedIndex != 2)
                    {
                        SSTab1.SelectedIndex = 2;
                    }
                    break;
                case 7 : 
                    // Recording the index on entry gives combo1_Click its baseline, both for
                    // detecting a change and for restoring the value when the user cancels.
                    orgPrenote = Combo1[7].SelectedIndex;
                    if (SSTab1.SelectedIndex != 4)
                    {
                        SSTab1.SelectedIndex = 4;
                    }
                    break;
                case 8 : 
                    if (SSTab1.SelectedIndex != 4)
                    {
                        SSTab1.SelectedIndex = 4;
                    }
                    break;
                case 10 : 
                    if (SSTab1.SelectedIndex != 3)
                    {
                        SSTab1.SelectedIndex = 3;
                    }
                    break;
                case 1 : 
                    break;
                // Any combo index not listed opens tab 0. The focus call then puts focus back
                // on the same combo.
                default: 
                    if (SSTab1.SelectedIndex != 0)
                    {
                        SSTab1.SelectedIndex = 0;
                        UIManagement.FormManager.Frm_Set_Fcs(Combo1[Array.IndexOf(Combo1, eventSender)]);
                    }
                    break;
            }
            UIManagement.FormManager.Frm_Cmb_Gfc(Combo1[Array.IndexOf(Combo1, eventSender)]);
        }
        private void Combo1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // Field-history handling here matches Check1_KeyDown, but a combo box must also have
            // change history for F12 to open it.
            if (IsShowingFieldHistory)
            {
                if (eventSender is VbxComboBox && ((VbxComboBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        VbxComboBox t = (VbxComboBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, t.DataField, "Vendor", Text1[0].Text, this);
                    }
                }

                eventArgs.Handled = true;

                return;
            }

            // In security mode only F7 gets through to Frm_Cmb_Dwn. After that, the security
            // indicator is refreshed.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;

                return;
            }

            UIManagement.FormManager.Frm_Cmb_Dwn(Combo1[Array.IndexOf(Combo1, eventSender)], ref KeyCode);

            if (IsShowingSecurity)
            {
                UIManagement.FormManager.UpdateSecurityIndicator(Combo1[Array.IndexOf(Combo1, eventSender)]);
            }
        }
        private void Combo1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Uses the same rule as Check1_KeyPress: 0 means the key was handled, and any other
            // value replaces the typed character.
            UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }
        private void Frm4_4_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Setting SkipActivate to -1 skips exactly one activation. It is reset here, so the
            // next activation runs normally.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // Custom fields are shown again only when the form is not maximized, UDF data exists,
            // and the redisplay flag is set. The flag is cleared before the call, so the screen
            // opens once per request.
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }
	}
}
