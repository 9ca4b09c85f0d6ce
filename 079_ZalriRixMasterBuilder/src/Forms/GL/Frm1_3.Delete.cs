/*
 * Handles the void command on the ledger transaction form. It either voids the displayed general
 * ledger entry in place or, for certain payable sources, posts a reversing entry in the current
 * period. Mnu_Delete_Click first runs a chain of guards (subscription, rights, year, status,
 * source, unsaved edits, cleared flags, duplicate references, linked transfers), each returning
 * early with a message. It then checks source-specific totals, may correct a linked electronic
 * receipt through the payment service, and gathers the rows a reversal must mirror. All database
 * writes happen inside one transaction that commits only at the end, after which the form is reset
 * to a new entry.
 */
namespace ZalriRix.MasterBuilder.Forms.GL {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ZalriRix.BusinessLogic;
    using ZalriRix.BusinessObjects;
    using ZalriRix.BusinessObjects.AP;
    using ZalriRix.BusinessObjects.ProjectManagement;
    using ZalriRix.BusinessObjects.Equipment;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.Posting;
    using ZalriRix.MasterBuilder.SPS;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.Messaging;
    using ZalriRix.StringUtilities;
    using static ZalriRix.StringUtilities.MBString;
    using NorveTor.SpsWrapper.Payment;
    using NorveTor.SQL;
    using NorveTor.SQL.Exceptions;

    internal partial class Frm1_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {
        public void Mnu_Delete_Click(object eventSender, System.EventArgs eventArgs) {
            // The connection is opened for the whole handler and disposed on every exit, including
            // the early returns below. The write transaction at the end is begun on it.
            using(NorveTor.SQL.Connection database = DatabaseConnection.singleton.Database.CreateConnection()) {
                // oldBank is not a bank number: it receives the record number of the offsetting
                // transfer row found below, and l_lLgrRec receives that row's lgrrec. Both must be
                // above zero for the offset to be voided.
                decimal oldBank = 0;
                string sql = string.Empty;
                decimal l_lTrnRec = 0;
                decimal l_lLgrRec = 0;
                int dataSrc = 0;
                decimal trnNum = 0;
                decimal amt199 = 0;
                string mySQL3 = string.Empty;
                string[] myFields = new string[4];
                int iRows = 0;
                int trNumTmp = 0;
                int lastYear;
                int lastPeriod;
                int trNum;
                int year;
                string k_Str_Srh = string.Empty;
                string k_SrhFld = string.Empty;
                string[] k_Str_Flds;
                int idx = 0;
                int idx2 = 0;
                string sSQL = string.Empty;
                string sSQL2 = string.Empty;
                string l_LdgRow = string.Empty;
                string l_LdgRec = string.Empty;
                decimal chkAmount = 0;
                decimal amountPaid;
                decimal debitCreditAmount;
                // These electronic receipt values are filled only when the payment service accepts
                // a credit or a void for a source 30 receipt, and are written to elcrcp inside the
                // transaction. Otherwise electronicTransType stays Unknown and no elcrcp write
                // happens.
                string electronicResponse = string.Empty;
                string electronicBearerId = string.Empty;
                string verticalCode = string.Empty;
                string electronicLast4 = string.Empty;
                string electronicPayorName = string.Empty;
                string electronicTransDate = string.Empty;
                decimal electronicTransAmount = 0;
                LedgerProcessor.ElectronicTransactionType electronicTransType = LedgerProcessor.ElectronicTransactionType.Unknown;

                // Text1[0] holds the ledger record number (it is later used as recnum in lgrtrn).
                // A value of zero or less means no record is loaded and falls through to the
                // prompt at the end.
                if(Str_Num_Val(this.Text1[0].Text) > 0) {
                    if(GlobalConstants.IsExpiredSubscription) {
                        int iMsgNum = 0;
                        // Standard message 35 is shown and nothing is written while the
                        // subscription is expired.
                        MessageStrings.Std_Msg(35,ref iMsgNum, "");
                        return;
                    }

                    // Supervisors may always void; other users need FrmVoid to be nonzero.
                    if(!Security.IsCurrentUserSupervisor && this.FrmVoid == 0) {
                        MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
                        return;
                    }

                    // A zero in Text1[29] blocks the void; the same value is later passed as trNum
                    // to the void checks.
                    if(Str_Num_Val(this.Text1[29].Text) == 0) {
                        MBMessageBox.mbMsgBox("Unable to void prior year entries!",64);
                        return;
                    }

                    // Zero-dollar checks skip the status test. Their state is judged by whether
                    // any acppmt row still points at this ledger record through lgrrec, and no
                    // such row means the reversal already happened.
                    if(IsZeroDollarCheckRecord()) {
                        if(!MiddleMan.RecordExists(database, "acppmt",Str_Num_Val(this.Text1[31].Text).ToString(),"lgrrec")) {
                            MBMessageBox.mbMsgBox("This zero dollar transaction has already been reversed.", 64);
                            return;
                        }
                    }
                    else if(Str_Num_Val(Combo1.Text) == 3) {
                        MBMessageBox.mbMsgBox("Entry is already void!",64);
                        return;
                    }

                    trNumTmp = (int)Str_Num_Val(this.Text1[9].Text);
                    // These source numbers are refused outright; their entries must be voided from
                    // the module that created them.
                    if(trNumTmp == 5 ||
                        trNumTmp == 6 ||
                        trNumTmp == 7 ||
                        trNumTmp == 8 ||
                        trNumTmp == 9 ||
                        trNumTmp == 11 ||
                        trNumTmp == 12 ||
                        trNumTmp == 13 ||
                        trNumTmp == 16 ||
                        trNumTmp == 17 ||
                        trNumTmp == 18 ||
                        trNumTmp == 22 ||
                        trNumTmp == 23) {
                        MBMessageBox.mbMsgBox("Unable to void entries from this source. Use the appropriate module to void entries.",64);
                        return;
                    }
                    else if(trNumTmp == 29) {
                        // Source 29 entries also require access rights to 4-3-3. The refusal says
                        // EFT for the CBA edition and ACH otherwise.
                        if(DBFunctions.Dbs_Vfy_Grp(database, 4,3,3,true,false) == 0) {
                            string payMethodName = "ACH";
                            if(GateKeeper.GetProductEdition() == ProductEdition.CBA) {
                                payMethodName = "EFT";
                            }
                            MBMessageBox.mbMsgBox("Unable to void. AP " + payMethodName + " payment transactions require access rights to 4-3-3 " + payMethodName + " Payment File Manager.", 64);
                            return;
                        }
                    }

                    // Pending edits (Changes nonzero) stop the void through standard message 29,
                    // because the void works from the stored record and the form fields.
                    if(Changes != 0) {
                        int iMsgNum = 0;
                        MessageStrings.Std_Msg(29,ref iMsgNum, "");
                        return;
                    }

                    // Status 2 is Cleared. Neither cleared bank items nor items cleared in the
                    // card reconciliation can be voided.
                    if(Str_Num_Val(Combo1.Text) == 2) {
                        MBMessageBox.mbMsgBox("Unable to void. This transaction has a Status of 'Cleared'.");
                        return;
                    }

                    if(this.chkCardCleared.CheckState == System.Windows.Forms.CheckState.Checked) {
                        MBMessageBox.mbMsgBox("Unable to void. This transaction has Cleared the Credit Card Reconciliation.");
                        return;
                    }

                    // amt199 is the ledger record number (the same Text1[0] value tested above).
                    // trnNum is the lgrrec key used to find linked payment, cost and receipt rows,
                    // and dataSrc is the source number that picks the validation branch.
                    amt199 = Str_Num_Val(Text1[0].Text);
                    trnNum = Str_Num_Val(Text1[31].Text);
                    dataSrc = (int)Str_Num_Val(Text1[9].Text);

                    // A true result stops the void without any further message from this method.
                    if(LedgerProcessor.HasDuplicateLedgerRef(database,trnNum,false)) {
                        return;
                    }

                    // lastPeriod and lastYear come from the toolbar's current posting period. They
                    // drive the void checks and stamp every row a reversal writes.
                    mbToolBar1.GetPeriodAndYearFromButton(out lastPeriod,out lastYear);
                    trNum = (int)Str_Num_Val(Text1[29].Text);
                    year = (int)Str_Num_Val(Text1[27].Text);
                    l_lTrnRec = Str_Num_Val(Text1[16].Text);
                    k_SrhFld = string.Empty;
                    l_lLgrRec = 0;
                    oldBank = 0;

                    // A nonzero trnlnk value links this entry to a transfer. The query finds the
                    // other ledger rows sharing that link, excluding this record.
                    if(l_lTrnRec > 0) {
                        sSQL = "Select recnum,status,lgrrec from lgrtrn where trnlnk = " + l_lTrnRec.ToString() + " And recnum <> " + amt199.ToString();
                        myFields = new string[4];
                        RowData bankData = database.ReadData(sSQL);
                        List<string> bankDataResults = bankData.GetFieldData();
                        if(bankDataResults.Count > 0) {
                            int transStatus = 0;
                            // Only the first matching row is used. Fields are read from index 1 in
                            // select order: recnum, status, lgrrec.
                            foreach(string bankDataResult in bankDataResults) {
                                myFields = MBString.ConvertToStringArray(bankDataResult);
                                oldBank = Str_Num_Val(myFields[1]);
                                transStatus = (int)Str_Num_Val(myFields[2]);
                                l_lLgrRec = Str_Num_Val(myFields[3]);
                                break;
                            }
                            // If the partner row is cleared (status 2), the whole void is refused.
                            // Otherwise the user must agree that the partner will be voided too,
                            // which happens inside the transaction on the void path.
                            if(oldBank > 0) {
                                if(transStatus == 2) {
                                    MBMessageBox.mbMsgBox("Unable to void. This transaction was part of a transfer of funds, and the offsetting transaction record# " + oldBank + " has a Status of 'Cleared'.");
                                    return;
                                }
                                else if(MBMessageBox.mbMsgBox("This transaction was part of a transfer of funds. The offsetting transaction record# " + oldBank + " will also be voided.\n\nDo you want to continue?",4) == MBMessageBox.mbNo) {
                                    return;
                                }
                            }
                        }
                    }

                    // bReverse decides between voiding the entry in place and posting a new
                    // reversing entry. Only sources 14, 15, 25, 29, and source 26 with an empty
                    // Text1[8], can reverse. VerifyVoidOrReverse returning 2 cancels, 7 selects
                    // reversal, and any other value leaves a plain void. All other sources go
                    // through VerifyVoid, which only allows or cancels.
                    bool bReverse = false;
                    if((dataSrc == 14 || dataSrc == 15 || dataSrc == 25 || (dataSrc == 26 && Text1[8].Text.Length == 0))
                        || dataSrc == 29) {
                        switch(LedgerProcessor.VerifyVoidOrReverse(database, trNum, year, lastPeriod, lastYear)) {
                            case 2:
                                return;

                            case 7:
                                bReverse = true;
                                break;
                        }
                    }
                    else {
                        if(!LedgerProcessor.VerifyVoid(database, trNum,year,lastPeriod,lastYear)) {
                            return;
                        }
                    }

                    // The form's text is copied into CpyTxt here, after the void-or-reverse choice
                    // and before the source checks and writes.
                    this.CpyTxt = FormManager.Frm_Cpy_Txt(this);

                    // Receipt sources 10 and 30 must balance: the grid's bank lines must equal the
                    // recorded receipts before anything is voided.
                    if(dataSrc == 10 || dataSrc == 30) {
                        decimal tranAmount = 0;
                        decimal bankTotal = 0;
                        string[] paidInv = new string[4];
                        int lastRow = GridManager.Fnd_Lst(this.Grid1);
                        // Grid row 0 is skipped. For each row whose column 2 matches LgrDed[1] or
                        // LgrDed[2], column 5 minus column 4 is added. Example: a bank line with 0
                        // in column 4 and 250 in column 5 adds 250.
                        for(idx = 1; idx <= lastRow; idx++) {
                            decimal cellVal = Str_Num_Val(Grid1.get_TextMatrix(idx, 2));
                            if((cellVal == LedgerProps.LgrDed[1]) || (cellVal == LedgerProps.LgrDed[2])) {
                                bankTotal = bankTotal + (Str_Num_Val(Grid1.get_TextMatrix(idx, 5)) - Str_Num_Val(Grid1.get_TextMatrix(idx, 4)));
                            }
                        }
                        // Each acrpmt and srvpmt row linked by lgrrec adds its amount, discount
                        // taken and applied credit. Example: 200 + 5 + 0 from acrpmt and 45 + 0 +
                        // 0 from srvpmt gives 250, which matches the grid total above. Any
                        // difference, even a cent, stops the void.
                        sql = "Select amount,dsctkn,aplcrd from acrpmt where lgrrec = " + trnNum.ToString();
                        paidInv = new string[4];
                        RowData paidInvs1 = database.ReadData(sql);
                        List<string> paidInvs1Results = paidInvs1.GetFieldData();
                        foreach(string paidInvs1Result in paidInvs1Results) {
                            paidInv = MBString.ConvertToStringArray(paidInvs1Result);
                            tranAmount = tranAmount + Str_Num_Val(paidInv[1]) + Str_Num_Val(paidInv[2]) + Str_Num_Val(paidInv[3]);
                        }
                        sql = "Select amount,dsctkn,aplcrd from srvpmt where lgrrec = " + trnNum.ToString();
                        paidInv = new string[4];
                        RowData paidInvs2 = database.ReadData(sql);
                        List<string> paidInvs2Results = paidInvs2.GetFieldData();
                        foreach(string paidInvs2Result in paidInvs2Results) {
                            paidInv = MBString.ConvertToStringArray(paidInvs2Result);
                            tranAmount = tranAmount + Str_Num_Val(paidInv[1]) + Str_Num_Val(paidInv[2]) + Str_Num_Val(paidInv[3]);
                        }
                        if(tranAmount != bankTotal) {
                            MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                            return;
                        }

                        if(dataSrc == 30) {
                            // GetField returns the three elcrcp columns joined by tabs. Each
                            // Str_Nxt_Stx call takes the next field in order from the ref string.
                            string elRcpData = MiddleMan.GetField(database,"elcrcp","trngid,vanref,paymnt", trnNum.ToString(),"lgrrec");
                            string elTrnId = MBString.Str_Nxt_Stx(ref elRcpData,"\t");
                            string vanRef = MBString.Str_Nxt_Stx(ref elRcpData,"\t");
                            decimal elRcpAmt = Str_Num_Val(MBString.Str_Nxt_Stx(ref elRcpData,"\t"));
                            // A transaction id together with a reference means the receipt went
                            // through the payment service, so its settlement state decides the
                            // correction. Settled receipts get a credit, unsettled ones a void,
                            // and an unknown state only asks the user.
                            if(elTrnId.Length > 0 && vanRef.Length > 0) {
                                MBMessageBox.mbMsgBox("This transaction is linked to an electronic receipt processed in Paya Exchange. The program will also attempt to correct the receipt in Paya Exchange.");
                                string MID = string.Empty;
                                string MKey = string.Empty;
                                DBFunctions.GetMerchantIDAndKey(database,out MID,out MKey);
                                ReceiptsRequestor request = new ReceiptsRequestor(MID,MKey);
                                ReceiptsResponseHandler response = new ReceiptsResponseHandler();
                                ReceiptsResponseHandler.TransactionSettlementResponse settlementResponse = response.IsSettledTransaction(GlobalConstants.CurUsr,request,elTrnId);
                                // message and reminder are shared by every branch where the online
                                // correction fails. Answering No cancels the whole void; answering
                                // Yes continues with the ledger void alone and shows the reminder.
                                string message = "The program could not correct the electronic receipt in Paya Exchange.\n\nDo you want to void this general ledger transaction anyway?";
                                string reminder = "Reminder: Log on to Paya Exchange to make the necessary corrections to this receipt.";
                                switch(settlementResponse) {
                                    case ReceiptsResponseHandler.TransactionSettlementResponse.Settled:
                                        ReceiptsRequestor request2 = new ReceiptsRequestor(MID,MKey);
                                        ReceiptsResponseHandler response2 = new ReceiptsResponseHandler();
                                        NorveTor.SpsWrapper.Payment.PaymentResponseObject responseObj = new PaymentResponseObject();
                                        // On an accepted credit the response fields are kept, so a
                                        // negative elcrcp row can be written later in the
                                        // transaction.
                                        if(response2.IsAcceptedCredit(GlobalConstants.CurUsr,request,elRcpAmt,vanRef,out responseObj)) {
                                            electronicTransAmount = elRcpAmt;
                                            electronicResponse = responseObj.TransactionID;
                                            electronicBearerId = responseObj.VANReference;
                                            electronicPayorName = LedgerProcessor.GetElectronicPayorName(responseObj);
                                            verticalCode = responseObj.PaymentTypeID;
                                            // Keeps at most the last four characters. Example:
                                            // "1234567890" has length 10, so the index is 6 and
                                            // "7890" is kept; a three-character value gives index
                                            // 0 and is kept whole.
                                            int last4Index = Math.Max(responseObj.Last4.Length - 4,0);
                                            electronicLast4 = responseObj.Last4.Substring(last4Index);
                                            electronicTransDate = responseObj.TransactionDate;
                                            electronicTransType = LedgerProcessor.ElectronicTransactionType.Credit;
                                            MBMessageBox.mbMsgBox("A credit transaction for the client has been issued in Paya Exchange.");
                                        }
                                        else {
                                            if(MBMessageBox.mbMsgBox(message,4) == MBMessageBox.mbNo) {
                                                return;
                                            }
                                            MBMessageBox.mbMsgBox(reminder);
                                        }
                                        break;

                                    case ReceiptsResponseHandler.TransactionSettlementResponse.NotSettled:
                                        // On success the service supplies the void date through
                                        // electronicTransDate. The existing elcrcp row is later
                                        // updated rather than a new one added.
                                        if(response.IsVoidedTransaction(GlobalConstants.CurUsr,request,elTrnId,vanRef,out electronicTransDate)) {
                                            electronicTransType = LedgerProcessor.ElectronicTransactionType.Void;
                                            MBMessageBox.mbMsgBox("The electronic receipt has been voided in Paya Exchange.");
                                        }
                                        else {
                                            if(MBMessageBox.mbMsgBox(message,4) == MBMessageBox.mbNo) {
                                                return;
                                            }
                                            MBMessageBox.mbMsgBox(reminder);
                                        }
                                        break;

                                    case ReceiptsResponseHandler.TransactionSettlementResponse.UnKnown:
                                        // patrons may still void a gl transaction when there is no internet
                                        if(MBMessageBox.mbMsgBox(message,4) == MBMessageBox.mbNo) {
                                            return;
                                        }
                                        MBMessageBox.mbMsgBox(reminder);
                                        break;
                                }

                            }
                            // no payment for a receipt with a bearer id means it was entered manually as a gl receipt
                            else if(elTrnId.Length == 0 && vanRef.Length > 0) {
                                // Only a reminder is shown here; the void itself continues
                                // unchanged.
                                MBMessageBox.mbMsgBox("Reminder: This transaction is for an electronic receipt that was entered manually. You need to also correct the receipt manually in Paya Exchange.");
                            }
                        }
                    }
                    // invoice number is only saved to prior year lgr if it is in the current year
                    // if value is empty then this transaction was entered in the prior year
                    // however, voiding/reversing transactions are generated in the current year
                    // source 26 bae stmt does not save invoice number in prior year
                    else if(dataSrc == 14 ||
                        dataSrc == 15 ||
                        dataSrc == 25 ||
                        dataSrc == 26 ||
                        dataSrc == 29) {
                        // For payable sources, every acppmt row tied to this ledger record adds
                        // its amount, discount and applied credit to chkAmount. Fields 4 and 5 are
                        // the payment's invoice recnum and that invoice's status.
                        sql = "Select acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.recnum,acpinv.status from acppmt,acpinv,acppmt Inner Join acpinv on acppmt.recnum = acpinv.recnum where acppmt.lgrrec = " + trnNum.ToString();
                        myFields = new string[6];
                        RowData apInvs1 = DatabaseConnection.singleton.Database.ReadData(sql);
                        List<string> apInvs1Results = apInvs1.GetFieldData();
                        List<decimal> posted = new List<decimal>();
                        foreach(string apInvs1Result in apInvs1Results) {
                            myFields = MBString.ConvertToStringArray(apInvs1Result);
                            chkAmount = chkAmount + Str_Num_Val(myFields[1]) + Str_Num_Val(myFields[2]) + Str_Num_Val(myFields[3]);
                            // Invoices with status 5 are collected. Per the message these are
                            // voided invoices, and any one of them blocks the action.
                            if(Str_Num_Val(myFields[5]) == 5) {
                                posted.Add(Str_Num_Val(myFields[4]));
                            }
                        }
                        string apVerb = "void";
                        if(bReverse) {
                            apVerb = "reverse";
                        }
                        // Example: posted holding 101 and 102 yields "associated invoice record
                        // numbers 101, 102 were voided"; a single invoice yields "record number
                        // 101 was".
                        if(posted.Count > 0) {
                            string invoiceNumbers = string.Empty;
                            string invoiceNumberPrefix = string.Empty;
                            foreach(decimal invoiceNumber in posted) {
                                invoiceNumbers += invoiceNumberPrefix + invoiceNumber.ToString();
                                invoiceNumberPrefix = ", ";
                            }
                            string wasWere = " was";
                            string recordNums = "record number";
                            if(posted.Count > 1) {
                                wasWere = " were";
                                recordNums = "record numbers";
                            }
                            MBMessageBox.mbMsgBox("You cannot " + apVerb + " this payment because the associated invoice " + recordNums + " " + invoiceNumbers + wasWere + " voided.");
                            return;
                        }
                        // The absolute payment total must match Label2[1]. Example: payments of
                        // -300 with Label2[1] showing 300 pass. Source 26 with an empty Text1[8]
                        // is exempt.
                        if(Math.Abs(chkAmount) != Str_Num_Val(this.Label2[1].Text)) {
                            if( !(dataSrc == 26 && this.Text1[8].Text.Length == 0) ) {
                                MBMessageBox.mbMsgBox("Warning! Unable to " + apVerb + " transaction!");
                                return;
                            }
                        }
                        // When Payee2 in Text1[4] has a value, it must appear on the scdpay rows
                        // of the invoice whose recnum is in myFields[4], which holds the last
                        // payment row read above. The name is passed through Str_Pad_Wrd with
                        // width 50, and its quotes are doubled for the SQL literal.
                        if(Text1[4].Text.Trim().Length > 0) {
                            k_Str_Srh = MBString.Str_Pad_Wrd(Text1[4].Text.Trim(),50,false);
                            k_SrhFld = "amount";
                            mySQL3 = "Select " + k_SrhFld + " From scdpay Where recnum  = " + myFields[4] + " And UCase$(paynme) = '" + k_Str_Srh.Replace("'", "''") + " '";
                            k_Str_Flds = new string[2];
                            RowData scdPays = database.ReadData(mySQL3);
                            if(scdPays.Count() == 0) {
                                MBMessageBox.mbMsgBox("Unable to " + apVerb + " transaction. Payee2 not found on related payable invoice record.");
                                return;
                            }
                        }
                    }

                    // Any nonzero result from Vfy_Cst_Vod cancels. This check runs for every
                    // source, after the source-specific checks.
                    if(GL.Vfy_Cst_Vod(database,trnNum) != 0) {
                        return;
                    }

                    // These lists and the ledger row strings are filled only for a reversal, and
                    // before the transaction starts, so the transaction itself only writes.
                    List<APPayment> reverse1Payments = new List<APPayment>();
                    List<JobCost> reverse1Costs1 = new List<JobCost>();
                    List<EquipmentCost> reverse1Costs2 = new List<EquipmentCost>();
                    string paymentBuilder = string.Empty;
                    string costBuilder = string.Empty;
                    // myRecNum, taken from Text1[1], becomes the trnnum of the reversing ledger
                    // row and of every reversing cost row.
                    string myRecNum = this.Text1[1].Text;

                    // Each payment row linked by lgrrec is copied into an APPayment; fields map
                    // from index 1 in select order.
                    if(bReverse) {
                        sql = "Select acppmt.recnum,acppmt.dscrpt,acppmt.chknum,acppmt.chkdte,acppmt.amount,acppmt.dsctkn,acppmt.aplcrd,acppmt.depdte From acppmt Where lgrrec = " + trnNum.ToString();
                        myFields = new string[9];
                        RowData paymentRecord1 = database.ReadData(sql);
                        List<string> paymentRecord1Results = paymentRecord1.GetFieldData();
                        foreach(string paymentRecord1Result in paymentRecord1Results) {
                            myFields = MBString.ConvertToStringArray(paymentRecord1Result);
                            APPayment pay = new APPayment();
                            pay.RecordNumber = Str_Num_Val(myFields[1]);
                            pay.Description = myFields[2];
                            pay.CheckNumber = myFields[3];
                            pay.CheckDate = myFields[4];
                            pay.Amount = Str_Num_Val(myFields[5]);
                            pay.DiscountTaken = Str_Num_Val(myFields[6]);
                            pay.AppliedCredit = Str_Num_Val(myFields[7]);
                            pay.DepositDate = myFields[8];
                            reverse1Payments.Add(pay);
                        }
                        // Job cost rows for this ledger record are captured so that negated copies
                        // can be posted.
                        sql = "Select wrkord,dscrpt,jobnum,phsnum,cstcde,csttyp,cstamt,ntetxt From jobcst Where lgrrec = " + trnNum.ToString();
                        myFields = new string[9];
                        RowData costCode1 = database.ReadData(sql);
                        List<string> costCode1Results = costCode1.GetFieldData();
                        foreach(string costCode1Result in costCode1Results) {
                            myFields = MBString.ConvertToStringArray(costCode1Result);
                            JobCost job = new JobCost();
                            job.WorkOrderNumber = myFields[1];
                            job.Description = myFields[2];
                            job.Job = Str_Num_Val(myFields[3]);
                            job.Phase = Str_Num_Val(myFields[4]);
                            job.CostCode = Str_Num_Val(myFields[5]);
                            job.CostType = (int)Str_Num_Val(myFields[6]);
                            job.CostAmount = Str_Num_Val(myFields[7]);
                            job.Notes = myFields[8];
                            reverse1Costs1.Add(job);
                        }
                        // Equipment cost rows are captured the same way.
                        sql = "Select eqpnum,dscrpt,cstcde,csttyp,cstamt,ntetxt From eqpcst Where lgrrec = " + trnNum.ToString();
                        myFields = new string[7];
                        RowData costCode2 = database.ReadData(sql);
                        List<string> costCode2Results = costCode2.GetFieldData();
                        foreach(string costCode2Result in costCode2Results) {
                            myFields = MBString.ConvertToStringArray(costCode2Result);
                            EquipmentCost equip = new EquipmentCost();
                            equip.Equipment = Str_Num_Val(myFields[1]);
                            equip.Description = myFields[2];
                            equip.CostCode = Str_Num_Val(myFields[3]);
                            equip.CostType = (int)Str_Num_Val(myFields[4]);
                            equip.CostAmount = Str_Num_Val(myFields[5]);
                            equip.Notes = myFields[6];
                            reverse1Costs2.Add(equip);
                        }

                        // Amounts come from the stored ledger record (recnum Text1[0]), not from
                        // the form. chkamt and amt199 arrive tab-joined and are split in that
                        // order.
                        sSQL2 = MiddleMan.GetField(database,"lgrtrn","chkamt,amt199",this.Text1[0].Text,"recnum");
                        amountPaid = Str_Num_Val(MBString.Str_Nxt_Stx(ref sSQL2,"\t"));
                        debitCreditAmount = Str_Num_Val(MBString.Str_Nxt_Stx(ref sSQL2,"\t"));
                        // " R" is appended only when the number is 18 characters or shorter, so
                        // the result stays within 20. Example: "CHK1001" becomes "CHK1001 R"; a
                        // 19-character number is left unchanged and the reversal carries the same
                        // trnnum.
                        if(myRecNum.Length <= 18) {
                            myRecNum += " R";
                        }

                        // l_LdgRow is a run of name-tab-value-tab pairs parsed by Dbs_Lgr_Rcd. The
                        // new row is dated from the form but posted in lastPeriod of lastYear,
                        // with status 1 and vodrec pointing at the original.
                        l_LdgRow = "trnnum\t" + myRecNum + "\t";
                        l_LdgRow = l_LdgRow + "trndte\t" + this.Text1[2].Text + "\t";
                        l_LdgRow = l_LdgRow + "dscrpt\t" + this.Text1[7].Text  +" (Reversed)\t";            // reversed
                        l_LdgRow += "status\t1\t";
                        l_LdgRow = l_LdgRow + "srcnum\t" + dataSrc.ToString() + "\t";                       // reversed
                        l_LdgRow = l_LdgRow + "actprd\t" + lastPeriod.ToString() + "\t";
                        l_LdgRow = l_LdgRow + "postyr\t" + lastYear.ToString() + "\t";
                        l_LdgRow = l_LdgRow + "entdte\t" + MBDate.CurDte() + "\t";
                        l_LdgRow = l_LdgRow + "ntetxt\t" + this.Text1[33].Text + "\t";
                        l_LdgRow = l_LdgRow + "usrdf1\t" + this.Text1[17].Text + "\t";
                        l_LdgRow = l_LdgRow + "usrdf2\t" + this.Text1[18].Text + "\t";
                        l_LdgRow = l_LdgRow + "pchord\t" + this.Text1[14].Text + "\t";
                        l_LdgRow = l_LdgRow + "payee1\t" + this.Text1[3].Text + "\t";
                        l_LdgRow = l_LdgRow + "payee2\t" + this.Text1[4].Text + "\t";
                        l_LdgRow = l_LdgRow + "addrs1\t" + this.Text1[5].Text + "\t";
                        l_LdgRow = l_LdgRow + "addrs2\t" + this.Text1[6].Text + "\t";
                        l_LdgRow = l_LdgRow + "ctynme\t" + this.Text1[10].Text + "\t";
                        l_LdgRow = l_LdgRow + "state_\t" + this.Text1[13].Text + "\t";
                        l_LdgRow = l_LdgRow + "zipcde\t" + this.Text1[12].Text + "\t";
                        l_LdgRow = l_LdgRow + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                        l_LdgRow = l_LdgRow + "vodrec\t" + trnNum.ToString()  + "\t";                       // reversed
                        decimal vendorNumber = Str_Num_Val(Text1[8].Text);
                        l_LdgRow = l_LdgRow + "vndnum\t" + vendorNumber.ToString() + "\t";                  // reversed
                        l_LdgRow = l_LdgRow + "bnkcat\t" + Str_Num_Val(this.Combo2.Text).ToString() + "\t"; // reversed
                        // Both amounts are negated. Example: a stored chkamt of 250 is written as
                        // -250.
                        l_LdgRow = l_LdgRow + "amt199\t" + (debitCreditAmount * -1).ToString() + "\t";      // reversed
                        l_LdgRow = l_LdgRow + "chkamt\t" + (amountPaid * -1).ToString() + "\t";             // reversed

                        iRows = GridManager.Fnd_Lst(Grid1);
                        int linecount = 0;
                        string d_GrdLin = string.Empty;
                        string[] d_GrdFlds;
                        // Each grid row's columns 1 to 5 are parsed into d_GrdFlds and rejoined
                        // with fields 4 and 5 swapped, which puts each line's amount in the
                        // opposite column. Rows are separated by "\r" in l_LdgRec.
                        for(idx2 = 1; idx2 <= iRows; idx2++) {
                            d_GrdLin = GridManager.Grd_Get(Grid1,idx2,idx2,1,5);
                            d_GrdFlds = new string[6];
                            GridManager.Grd_Lin(ref linecount,ref d_GrdLin,d_GrdFlds);

                            string l_LdgRowGrd = string.Empty;
                            l_LdgRowGrd = d_GrdFlds[1] + "\t" + d_GrdFlds[2] + "\t" + d_GrdFlds[3] + "\t" + d_GrdFlds[5] + "\t" + d_GrdFlds[4] + "\r";
                            l_LdgRec = l_LdgRec + l_LdgRowGrd;
                        }
                    }

                    // The wait cursor is reset before every return below and after the commit.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    try {
                        // All writes share this transaction. Both void failures roll it back
                        // explicitly, and a SQLException leaves it disposed without a commit.
                        using(NorveTor.SQL.Transaction trans = database.BeginTransaction()) {
                            if(bReverse) {
                                string lgrAll = string.Empty;
                                // trnNum is passed by ref, so the lgrrec written to the cost and
                                // payment rows below is whatever value it holds after this call.
                                // lgrAll and the returned record number then tie the grid lines to
                                // the new ledger row.
                                decimal lgrRec = BusinessLogic.GL.Dbs_Lgr_Rcd(trans,l_LdgRow,ref trnNum,out lgrAll);
                                BusinessLogic.GL.Dbs_Lgr_Grd(trans,lgrAll,l_LdgRec,lgrRec,lastPeriod,lastYear,LedgerProps.LgrDed);

                                // Each captured job cost is posted again with cstamt and blgamt
                                // negated, so the pair nets to zero. Example: a cost of 120 gets a
                                // row of -120 marked "(Reversed)".
                                foreach(JobCost job in reverse1Costs1) {
                                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                    recordData.Add(new RecordDataInfo("wrkord",job.WorkOrderNumber));
                                    recordData.Add(new RecordDataInfo("dscrpt",job.Description + " (Reversed)"));
                                    recordData.Add(new RecordDataInfo("jobnum",job.Job.ToString()));
                                    recordData.Add(new RecordDataInfo("phsnum",job.Phase.ToString()));
                                    recordData.Add(new RecordDataInfo("cstcde",job.CostCode.ToString()));
                                    recordData.Add(new RecordDataInfo("csttyp",job.CostType.ToString()));
                                    recordData.Add(new RecordDataInfo("cstamt",(job.CostAmount * -1).ToString()));
                                    recordData.Add(new RecordDataInfo("blgamt",(job.CostAmount * -1).ToString()));
                                    recordData.Add(new RecordDataInfo("ntetxt",job.Notes));
                                    recordData.Add(new RecordDataInfo("trnnum", myRecNum));
                                    recordData.Add(new RecordDataInfo("trndte", this.Text1[2].Text));
                                    recordData.Add(new RecordDataInfo("actprd", lastPeriod.ToString()));
                                    recordData.Add(new RecordDataInfo("postyr", lastYear.ToString()));
                                    recordData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    recordData.Add(new RecordDataInfo("srcnum", dataSrc.ToString()));
                                    recordData.Add(new RecordDataInfo("status","1"));
                                    recordData.Add(new RecordDataInfo("bllsts","1"));
                                    recordData.Add(new RecordDataInfo("usrnme",GlobalConstants.CurUsr));
                                    recordData.Add(new RecordDataInfo("lgrrec", trnNum.ToString()));
                                    string jobCstRec;
                                    MiddleMan.AddNewParentRecord(trans,"jobcst",recordData,out jobCstRec);
                                }

                                // Equipment costs are negated the same way, but no billing amount
                                // is written for them.
                                foreach(EquipmentCost equip in reverse1Costs2) {
                                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                    recordData.Add(new RecordDataInfo("eqpnum",equip.Equipment.ToString()));
                                    recordData.Add(new RecordDataInfo("dscrpt",equip.Description + " (Reversed)"));
                                    recordData.Add(new RecordDataInfo("cstcde",equip.CostCode.ToString()));
                                    recordData.Add(new RecordDataInfo("csttyp",equip.CostType.ToString()));
                                    recordData.Add(new RecordDataInfo("cstamt",(equip.CostAmount * -1).ToString()));
                                    recordData.Add(new RecordDataInfo("ntetxt",equip.Notes));
                                    recordData.Add(new RecordDataInfo("trnnum", myRecNum));
                                    recordData.Add(new RecordDataInfo("trndte", this.Text1[2].Text));
                                    recordData.Add(new RecordDataInfo("actprd", lastPeriod.ToString()));
                                    recordData.Add(new RecordDataInfo("postyr", lastYear.ToString()));
                                    recordData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    recordData.Add(new RecordDataInfo("srcnum", dataSrc.ToString()));
                                    recordData.Add(new RecordDataInfo("status","1"));
                                    recordData.Add(new RecordDataInfo("usrnme",GlobalConstants.CurUsr));
                                    recordData.Add(new RecordDataInfo("lgrrec", trnNum.ToString()));
                                    string equipCodeRec;
                                    MiddleMan.AddNewParentRecord(trans,"eqpcst",recordData,out equipCodeRec);
                                }

                                // Each reversing payment row is added under the invoice's _idnum
                                // with negated amount, discount and applied credit. ReverseAPPayment then receives
                                // the original positive amounts.
                                foreach(APPayment pay in reverse1Payments) {
                                    // The invoice's _idnum is read within the transaction and
                                    // stored as _idref, so the new payment row sits under that
                                    // invoice.
                                    string payIdNumber = MiddleMan.GetField(trans,"acpinv","_idnum",pay.RecordNumber.ToString(),"recnum");

                                    decimal payAmount = pay.Amount * -1;
                                    decimal payDiscount = pay.DiscountTaken * -1;
                                    decimal payAppliedCredit = pay.AppliedCredit * -1;

                                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                    recordData.Add(new RecordDataInfo("_idref",payIdNumber));
                                    recordData.Add(new RecordDataInfo("recnum",pay.RecordNumber.ToString()));
                                    recordData.Add(new RecordDataInfo("dscrpt",pay.Description + " (Reversed)"));
                                    recordData.Add(new RecordDataInfo("chknum",pay.CheckNumber));
                                    recordData.Add(new RecordDataInfo("chkdte",pay.CheckDate));
                                    recordData.Add(new RecordDataInfo("actper",lastPeriod.ToString()));
                                    recordData.Add(new RecordDataInfo("amount",payAmount.ToString()));
                                    recordData.Add(new RecordDataInfo("dsctkn",payDiscount.ToString()));
                                    recordData.Add(new RecordDataInfo("aplcrd",payAppliedCredit.ToString()));
                                    recordData.Add(new RecordDataInfo("lgrrec",trnNum.ToString()));
                                    recordData.Add(new RecordDataInfo("postyr",lastYear.ToString()));
                                    recordData.Add(new RecordDataInfo("depdte",pay.DepositDate));
                                    MiddleMan.AddNewChildRecord(trans,"acppmt",recordData);

                                    ReverseAPPayment(trans,pay.RecordNumber,pay.Amount,pay.DiscountTaken,pay.AppliedCredit,Text1[4].Text);
                                }
                            }
                            else {
                                // A zero result means the ledger void failed. The transaction is
                                // rolled back and no ledger changes from this handler are kept.
                                if(BusinessLogic.GL.Lgr_Vod_Rcd(trans,LedgerProps.LgrDed,amt199,trnNum,trNum,year,GateKeeper.GetProductEdition(),IsZeroDollarCheckRecord()) == 0) {
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                    trans.Rollback();
                                    MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                                    return;
                                }
                                // Linked job cost entries for this ledger record are voided in the
                                // same transaction.
                                BusinessLogic.GL.Lgr_Vod_Jbc(trans,1,trnNum);
                                // A void at the payment service updates the existing elcrcp row's
                                // date and type. A credit instead adds a new elcrcp row under the
                                // ledger record's _idnum with the amount negated; for example, a
                                // 150 receipt gives paymnt -150.
                                if(electronicTransType == LedgerProcessor.ElectronicTransactionType.Void) {
                                    string elRcpFlds = "dtetim\ttrntyp";
                                    string elRcpVals = electronicTransDate + "\t" + ((int)electronicTransType).ToString();
                                    MiddleMan.IsUpdatedField(trans, "elcrcp",elRcpFlds,elRcpVals,trnNum.ToString(),"lgrrec",false);
                                }
                                else if(electronicTransType == LedgerProcessor.ElectronicTransactionType.Credit) {
                                    string lgrRecNum = MiddleMan.GetField(trans,"lgrtrn","_idnum",amt199.ToString(),"recnum");
                                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                    recordData.Add(new RecordDataInfo("_idref", lgrRecNum));
                                    recordData.Add(new RecordDataInfo("lgrrec", trnNum.ToString()));
                                    recordData.Add(new RecordDataInfo("trngid", electronicResponse));
                                    recordData.Add(new RecordDataInfo("vanref", electronicBearerId));
                                    recordData.Add(new RecordDataInfo("payor_", electronicPayorName));
                                    recordData.Add(new RecordDataInfo("paytyp", verticalCode));
                                    recordData.Add(new RecordDataInfo("last4_", electronicLast4));
                                    recordData.Add(new RecordDataInfo("paymnt", (-electronicTransAmount).ToString()));
                                    recordData.Add(new RecordDataInfo("dtetim", electronicTransDate));
                                    recordData.Add(new RecordDataInfo("trntyp", ((int)electronicTransType).ToString()));
                                    string elRcpRec;
                                    MiddleMan.AddNewParentRecord(trans, "elcrcp",recordData,out elRcpRec);
                                }
                                // check to see if offset record needs to be voided
                                if(oldBank > 0 && l_lLgrRec > 0) {
                                    if(BusinessLogic.GL.Lgr_Vod_Rcd(trans,LedgerProps.LgrDed,oldBank,l_lLgrRec,trNum,year,GateKeeper.GetProductEdition(),IsZeroDollarCheckRecord()) == 0) {
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                        trans.Rollback();
                                        MBMessageBox.mbMsgBox("Warning: Unable to void transaction.");
                                        return;
                                    }
                                }
                            }
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            // The commit happens only after every write above has succeeded.
                            trans.Commit();
                        }
                    }
                    catch(SQLException sqlEx) {
                        MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        return;
                    }

                    // After a successful commit the form is cleared as if New had been chosen.
                    this.Mnu_New_Click(this.Mnu_New,eventArgs);
                } else {
                    // Reached when Text1[0] is zero or less.
                    MBMessageBox.mbMsgBox("You need to select a transaction first!",64);
                }
            }
        } // Mnu_Delete_Click
    }
}
