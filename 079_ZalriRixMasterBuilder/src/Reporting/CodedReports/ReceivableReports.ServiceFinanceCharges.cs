/*
 * Supports customer statements for service invoices: it posts finance charges on overdue balances,
 * prints invoice and payment lines into the statement report, checks posting rights, and emails a
 * statement as a temporary PDF. The finance-charge routine sums each client's overdue balance,
 * computes a rounded charge, and in one database transaction writes a ledger entry, a service
 * invoice header and its single line, and an optional post-date alert. The two printing routines
 * add report lines through ReportUtilities and record the report GUIDs of what they print in
 * caller-owned arrays and a comma-terminated string. Failures set PrintingStopLight.IsRed so the
 * caller can stop the run. Emailing prints the current report to a PDF in the temp folder, hands
 * it to the emailer form, and deletes the file afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class ReceivableReports
    {



        /// <summary>
        /// Returns false only after showing a message, when setup is missing or a SQL error occurs.
        /// It returns true both when a charge was posted and when none was needed. VarDta[1] is the
        /// statement date, used as the overdue cutoff and as the transaction, order and invoice
        /// date. FinPrd and postingYear place the ledger entry.
        /// </summary>
        static private bool Statement_Srv_Pst_Fin(decimal Cln, string[] VarDta, int FinPrd, decimal NxtAct, decimal InvTyp, decimal TypDpt, int postingYear)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                bool Ret_Val = false;
                string Act_Num = "";
                decimal Srvinv = 0;
                string Prt_Ln = "";
                string Ord_Num;
                string Inv_Num;
                decimal Lgr_Dfc = 0;
                decimal Lgr_Rec = 0;
                string Dtl_Str = "";
                string Qry_Wrk;
                string Qry_Fld;
                decimal Due = 0;
                decimal Pte_Amt;

                // Every open service invoice of the client with status below 4 is read. Only
                // invoices whose due date is before the statement date add to the balance.
                Qry_Fld = "srvinv.duedte,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn";
                Qry_Wrk = "Select " + Qry_Fld +
                          " From srvinv where srvinv.clnnum = " + Cln.ToString() + " And srvinv.status < 4";

                string[] FldDta = new string[5];
                RowData rowData = connection.ReadData(Qry_Wrk);
                List<String> rows = rowData.GetFieldData();
                foreach (string row in rows)
                {
                    // The converted array is read from index 1, so the four selected fields land
                    // in FldDta[1] through FldDta[4].
                    FldDta = MBString.ConvertToStringArray(row);
                    // Rows with an empty due date are skipped rather than parsed.
                    if ((FldDta[1].Length > 0) && (MBDate.Date2Num(FldDta[1]) < MBDate.Date2Num(VarDta[1])))
                    {
                        // Open balance per invoice is total minus amount paid minus discount
                        // taken. For example, 500 - 200 - 0 adds 300 to Due.
                        Due += MBString.Str_Num_Val(FldDta[2]) - MBString.Str_Num_Val(FldDta[3]) - MBString.Str_Num_Val(FldDta[4]);
                    }
                }
                // A charge is computed only when RptCk2 is 1 and the overdue sum is positive. A
                // zero or credit balance creates nothing, and the method returns true.
                if (GlobalValues.RptCk2 == 1 && Due > 0)
                {
                    // The client's finrte is applied as Due * rate / 1200 and rounded to two
                    // places. For example, Due 1000 and rate 18 give 1000 * 18 / 1200 = 15.00.
                    Pte_Amt = MBNumber.Rnd_Num(Due * MBString.Str_Num_Val(MiddleMan.GetField(connection, "reccln", "finrte", Cln.ToString(), "recnum")) / 1200, 2);
                    // After rounding to two places, this test passes only for a charge of at least
                    // 0.01. Smaller results post nothing.
                    if (Pte_Amt >= .005M)
                    {
                        // The three checks that follow run before any transaction begins, so a
                        // failure leaves the database untouched. Each one shows its message, turns
                        // the stop light red and returns false.
                        if (!MiddleMan.RecordExists(connection, "lgract", ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to create finance charges. Posting account " + ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString() +
                                                  " is designated in Ledger Setup but not found in the chart of accounts!");
                            PrintingStopLight.IsRed = true;
                            return Ret_Val;
                        }
                        if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString(), "recnum")) > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to continue. Cannot create finance charges. Posting account " + ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString() +
                                                  " is not allowed to have subaccounts!");
                            PrintingStopLight.IsRed = true;
                            return Ret_Val;
                        }
                        if (InvTyp == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to create finance charges. No Service Invoice Type found named 'Finance Charge'!");
                            PrintingStopLight.IsRed = true;
                            return Ret_Val;
                        }
                        // The next invoice number serves as the ledger transaction number here,
                        // and later as both ordnum and invnum of the invoice. The ledger entry and
                        // the invoice therefore share one number.
                        Ord_Num = MiddleMan.GetNextField(connection, "srvinv.invnum");
                        // The ledger header is a flat string of alternating field name and value,
                        // each followed by a tab.
                        Qry_Wrk = "trnnum\t" + Ord_Num + "\t";
                        Qry_Wrk = Qry_Wrk + "trndte\t" + VarDta[1] + "\t";
                        Qry_Wrk += "dscrpt\tFinance Charge\t";
                        Qry_Wrk += "status\t1\t";
                        Qry_Wrk += "srcnum\t22\t";
                        Qry_Wrk = Qry_Wrk + "actprd\t" + FinPrd.ToString() + "\t";
                        Qry_Wrk = Qry_Wrk + "postyr\t" + postingYear.ToString() + "\t";
                        Qry_Wrk = Qry_Wrk + "entdte\t" + MBDate.CurDte() + "\t";
                        Qry_Wrk = Qry_Wrk + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                        // Detail lines are tab-separated and end with a carriage return. The first
                        // line uses LgrDed[2] with the client number in the column after the
                        // account. Its amount sits one column earlier than on the second line.
                        Dtl_Str = "Finance Chg\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[2].ToString() + "\t" + Cln.ToString() + "\t" + Pte_Amt.ToString() + "\t\r";
                        // The second line uses LgrDed[10] with no subaccount when NxtAct is 0;
                        // otherwise it uses NxtAct with TypDpt. The invoice line's account below
                        // is chosen by the same rule, so the invoice matches its posting.
                        if (NxtAct == 0)
                        {
                            Dtl_Str = Dtl_Str + "Finance Charge\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString() + "\t\t\t" + Pte_Amt.ToString() + "\r";
                        }
                        else
                        {
                            Dtl_Str = Dtl_Str + "Finance Charge\t" + NxtAct.ToString() + "\t" + TypDpt.ToString() + "\t\t" + Pte_Amt.ToString() + "\r";
                        }

                        try
                        {
                            // The ledger writes, invoice header, invoice line and alert all share
                            // this transaction, so nothing is kept unless Commit is reached.
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                string lgrrecSequence = string.Empty;
                                // Dbs_Lgr_Rcd returns a value passed straight to Dbs_Lgr_Grd,
                                // fills Lgr_Rec by reference and yields the sequence that ties the
                                // detail lines to the header. Lgr_Rec is later stored on the
                                // invoice as lgrrec.
                                Lgr_Dfc = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, Qry_Wrk, ref Lgr_Rec, out lgrrecSequence);
                                ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, lgrrecSequence, Dtl_Str, Lgr_Dfc, FinPrd, postingYear, ZalriRix.BusinessLogic.LedgerProps.LgrDed);

                                List<RecordDataInfo> newData = new List<RecordDataInfo>();
                                newData.Add(new RecordDataInfo("ordnum", Ord_Num));
                                newData.Add(new RecordDataInfo("invnum", Ord_Num));

                                //Get the client data that we need to populate in the invoice header.
                                newData.Add(new RecordDataInfo("clnnum", Cln.ToString()));
                                newData.Add(new RecordDataInfo("orddte", VarDta[1]));
                                newData.Add(new RecordDataInfo("dscrpt", "Finance Charge"));

                                string Qry_Fld1 = "cntnme,phnnum";
                                string Qry_Wrk1 = "SELECT " + Qry_Fld1 + " FROM clncnt WHERE recnum = " + Cln.ToString() + " AND linnum = 1";
                                string[] FldDta1 = new string[3];
                                RowData rowData1 = MiddleMan.ReadData(transaction, Qry_Wrk1);

                                List<String> rows1 = rowData1.GetFieldData();

                                if (rows1.Count > 0)
                                {
                                    FldDta1 = MBString.ConvertToStringArray(rows1[0]);

                                    newData.Add(new RecordDataInfo("ctcnme", FldDta1[1]));
                                    newData.Add(new RecordDataInfo("phnnum", FldDta1[2]));
                                }

                                // GetField returns the six columns joined by tabs. Each
                                // Str_Nxt_Str call removes the next one from Prt_Ln, so these
                                // calls must stay in column order.
                                Prt_Ln = MiddleMan.GetField(transaction, "reccln", "addrs1,addrs2,ctynme,state_,zipcde,duetrm", Cln.ToString(), "recnum");
                                newData.Add(new RecordDataInfo("addrs1", MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t")));
                                newData.Add(new RecordDataInfo("addrs2", MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t")));
                                newData.Add(new RecordDataInfo("ctynme", MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t")));
                                newData.Add(new RecordDataInfo("state_", MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t")));
                                newData.Add(new RecordDataInfo("zipcde", MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t")));

                                // Ord_Num and Inv_Num are reused here to hold the invoice date and
                                // the client's due terms, which is the sixth column left in
                                // Prt_Ln.
                                Ord_Num = VarDta[1];
                                Inv_Num = MBString.Str_Nxt_Str(1, ref Prt_Ln, "\t");
                                if (Inv_Num.Length == 0)
                                {
                                    // Clients with blank terms fall back to "0DY" so that the
                                    // due-date calculation always receives a terms value.
                                    Inv_Num = "0DY";
                                }

                                // The due date comes from the invoice date plus the terms, and the
                                // same date is written as the discount date.
                                string duedteWrkStr = MBDate.FormatDate(MBDate.Dte_New_Trm(Ord_Num, Inv_Num));
                                newData.Add(new RecordDataInfo("duedte", duedteWrkStr));
                                newData.Add(new RecordDataInfo("dscdte", duedteWrkStr));
                                newData.Add(new RecordDataInfo("invdte", VarDta[1]));
                                newData.Add(new RecordDataInfo("invtyp", InvTyp.ToString()));
                                newData.Add(new RecordDataInfo("status", "1"));
                                newData.Add(new RecordDataInfo("priort", "5"));
                                // Total, balance, net and non-taxable amount all equal the charge,
                                // since the single line is marked non-taxable.
                                newData.Add(new RecordDataInfo("invttl", Pte_Amt.ToString()));
                                newData.Add(new RecordDataInfo("invbal", Pte_Amt.ToString()));
                                newData.Add(new RecordDataInfo("invnet", Pte_Amt.ToString()));
                                newData.Add(new RecordDataInfo("nontax", Pte_Amt.ToString()));
                                newData.Add(new RecordDataInfo("actper", FinPrd.ToString()));
                                newData.Add(new RecordDataInfo("lgrrec", Lgr_Rec.ToString()));
                                newData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                newData.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                newData.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                                string Of_Rec;
                                // Srvinv receives the new invoice's record number, and Of_Rec
                                // receives the identifier that the child line must carry in
                                // _idref.
                                Srvinv = MiddleMan.AddNewParentRecord(transaction, "srvinv", newData, out Of_Rec);

                                if (NxtAct == 0)
                                {
                                    Act_Num = ZalriRix.BusinessLogic.LedgerProps.LgrDed[10].ToString();
                                }
                                else
                                {
                                    Act_Num = NxtAct.ToString();
                                }

                                List<RecordDataInfo> newDataChild = new List<RecordDataInfo>();
                                newDataChild.Add(new RecordDataInfo("_idref", Of_Rec));
                                newDataChild.Add(new RecordDataInfo("recnum", Srvinv.ToString()));
                                newDataChild.Add(new RecordDataInfo("linnum", "1"));
                                newDataChild.Add(new RecordDataInfo("dscrpt", "Finance Charge"));
                                newDataChild.Add(new RecordDataInfo("prtqty", "1"));
                                newDataChild.Add(new RecordDataInfo("prtprc", Pte_Amt.ToString()));
                                newDataChild.Add(new RecordDataInfo("extqty", "1"));
                                newDataChild.Add(new RecordDataInfo("extprc", Pte_Amt.ToString()));
                                newDataChild.Add(new RecordDataInfo("slstax", "N"));
                                newDataChild.Add(new RecordDataInfo("actnum", Act_Num.ToString()));
                                newDataChild.Add(new RecordDataInfo("subact", TypDpt.ToString()));
                                // Exactly one line is written. Its record number and _idref tie it
                                // to the header just added.
                                MiddleMan.AddNewChildRecord(transaction, "srvlin", newDataChild);

                                // The alert is built only when DateFunctions reports a mismatch
                                // between the period and year and the statement date. It is sent
                                // inside the transaction, so it is kept only if the commit
                                // succeeds.
                                bool alertPosthDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, FinPrd, FinYear, VarDta[1]);

                                if (alertPosthDateMismatch)
                                {
                                    ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
                                    alert.RecordNumber = Srvinv;
                                    alert.DrillTable = "srvinv";
                                    alert.TransactionSource = 22;
                                    alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                    alert.PostDateMismatch = alertPosthDateMismatch;
                                    alert.PostingYear = FinYear;
                                    alert.Period = FinPrd;
                                    alert.TransactionDate =  VarDta[1];

                                    ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                };

                                // Messages gathered on the transaction are shown only after a
                                // successful commit, in a scrollable warning box.
                                transaction.Commit();

                                if (transaction.HasMessages())
                                {
                                    using (ScrollableMessage messageForm = new ScrollableMessage(MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        messageForm.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Warning, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                    }

                                }

                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // On a SQL error the exception is logged and shown, the stop light
                            // turns red, and false is returned.
                            Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            PrintingStopLight.IsRed = true;
                            return false;
                        }
                    }
                }
                return true;
            }
        }
       
        /// <summary>
        /// Prints the current invoice row held in FldDta and then moves to the next row of rows. It
        /// keeps state for the caller through its ref parameters: c is the row cursor, and Lst and
        /// LstLoc take fields 7 and 8 of the new row, or -1 once the rows are used up.
        /// </summary>
        static private void Statement_PrtSrvInv(List<String> rows, string FldStr, string InvRec, decimal[] Ttl, decimal[] LocTtl, string[] PmtSt, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref int c, string QryFil, int FilNum, ref decimal Lst, ref decimal LstLoc, ref string[] FldDta, ref bool startSectionTotal, string[] beginSectionGUID, string[] endSectionGUID, ref string pmtGUIDS)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string Qry_Wrk = "";
                string Qry_Fld = "";
                decimal Amt_Pad = 0, Dsc_Tkn = 0;
                decimal Amt = 0;

                // Fields 5 and 6 of the row, the invoice total and balance, are added to slots 1
                // and 2 of both the report and location totals before the line is printed.
                Ttl[1] += MBString.Str_Num_Val(FldDta[5]);
                Ttl[2] += MBString.Str_Num_Val(FldDta[6]);
                LocTtl[1] += MBString.Str_Num_Val(FldDta[5]);
                LocTtl[2] += MBString.Str_Num_Val(FldDta[6]);

                // The last argument names the columns that Rpt_Usg_Str is given as totals columns.
                ReportUtilities.Rpt_Usg_Str(connection, FldStr, RptLns[2], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "srvinv.invttl,srvinv.invbal");

                // On the first invoice of a section, the last two report GUIDs become both the
                // begin and end markers in slots 1 and 2. Later invoices only move the end
                // markers. Slot 0 is never used.
                if (startSectionTotal)
                {

                    string lastReportGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                    for (int ii = 1; ii <= 2; ii++)
                    {
                        beginSectionGUID[ii] = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                        endSectionGUID[ii] = beginSectionGUID[ii]; // initialize value to the starting GUID
                    }
                    startSectionTotal = false;
                }
                else
                {
                    string lastReportGUIDs = ReportUtilities.GetLastReportGUIDs(2);

                    for (int ii = 1; ii <= 2; ii++)
                    {
                        endSectionGUID[ii] = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                    }

                }
                // Payment lines are added under the invoice only when RptCk4 is 1 and the invoice
                // shows a nonzero amount paid or discount taken.
                if (GlobalValues.RptCk4 == 1)
                {
                    Qry_Wrk = MiddleMan.GetField(connection, "srvinv", "amtpad,dsctkn", InvRec, "recnum");
                    Amt_Pad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry_Wrk, "\t"));
                    Dsc_Tkn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry_Wrk, "\t"));

                    if ((Math.Abs((double)Amt_Pad) > 0) || (Math.Abs((double)Dsc_Tkn) > 0))
                    {
                        Qry_Fld = "srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.amount";
                        Qry_Wrk = "Select " + Qry_Fld +
                                     " From srvpmt where recnum = " + MBString.Str_Num_Val(InvRec).ToString();

                        string[] FldDta1 = new string[6];

                        RowData rowData = connection.ReadData(Qry_Wrk);
                        List<String> rows1 = rowData.GetFieldData();
                        foreach (string dataRow in rows1)
                        {
                            FldDta1 = MBString.ConvertToStringArray(dataRow);
                            // A new four-slot array is built for each payment, and only slots 1 to
                            // 3 are filled.
                            PmtSt = new string[4];
                            PmtSt[1] = FldDta1[1];
                            PmtSt[2] = FldDta1[2];
                            // The shown amount is discount + applied credit + cash amount. For
                            // example, 5 + 0 + 95 is shown as the formatted currency value of 100.
                            Amt = MBString.Str_Num_Val(FldDta1[3]) + MBString.Str_Num_Val(FldDta1[4]) + MBString.Str_Num_Val(FldDta1[5]);
                            PmtSt[3] = MBString.Str_Fmt_Cur(Amt);
                            ReportUtilities.Rpt_Wid_Orp(connection, "3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, "srvpmt*chknum,srvpmt*chkdte,srvpmt*amount", RptLns[3], PmtSt, ref DtlTxt, ref TxtHgt, ref RptHdr, "srvpmt*amount");

                            // The GUID of each payment line becomes the new end marker for slot 1
                            // and is appended, with a trailing comma, to pmtGUIDS.
                            string lastReportGUID = ReportUtilities.GetLastReportGUID();
                            endSectionGUID[1] = lastReportGUID;
                            pmtGUIDS += lastReportGUID + ",";
                        }
                    }
                }
                // The cursor advances after printing. When it reaches rows.Count, FldDta keeps the
                // printed row and both keys become -1.
                c = c + 1;
                if (c == rows.Count)
                {
                    Lst = -1;
                    LstLoc = -1;
                    return;
                }
                FldDta = MBString.ConvertToStringArray(rows[c]);
                Lst = MBString.Str_Num_Val(FldDta[7]);
                LstLoc = MBString.Str_Num_Val(FldDta[8]);
            }
        }

        static private void Statement_Prt_PmtSR(string Detail, string[] PmtSt, ref string GlbFld, string FldStr, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] endSectionGUID, ref string pmtGUIDS)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string Ord_Rec = "";
                string Qry_Wrk;
                string Qry_Fld;
                decimal Amt_Pad = 0, Dsc_Tkn = 0;
                decimal Amt;

                if (GlobalValues.RptCk4 == 1)
                {
                    // Detail is used as the invoice record number, both for the amount lookup and
                    // in numeric form for the payment query.
                    Ord_Rec = Detail;
                    Qry_Wrk = MiddleMan.GetField(connection, "srvinv", "amtpad,dsctkn", Ord_Rec, "recnum");
                    Amt_Pad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry_Wrk, "\t"));
                    Dsc_Tkn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Qry_Wrk, "\t"));
                    if ((Math.Abs((double)Amt_Pad) > 0) || (Math.Abs((double)Dsc_Tkn) > 0))
                    {
                        Qry_Fld = "srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.amount";
                        Qry_Wrk = "Select " + Qry_Fld +
                                     " From srvpmt where recnum = " + MBString.Str_Num_Val(Ord_Rec).ToString();
                        string[] FldDta = new string[6];

                        RowData rowData = connection.ReadData(Qry_Wrk);
                        List<String> rows = rowData.GetFieldData();
                        foreach (string row in rows)
                        {
                            FldDta = MBString.ConvertToStringArray(row);
                            PmtSt = new string[4];
                            PmtSt[1] = FldDta[1];
                            PmtSt[2] = FldDta[2];
                            // The amount combines discount, applied credit and amount, as in the
                            // invoice printing routine.
                            Amt = MBString.Str_Num_Val(FldDta[3]) + MBString.Str_Num_Val(FldDta[4]) + MBString.Str_Num_Val(FldDta[5]);
                            PmtSt[3] = MBString.Str_Fmt_Cur(Amt);
                            // GlbFld is reset to FldStr before each payment line is printed.
                            GlbFld = FldStr;
                            ReportUtilities.Rpt_Wid_Orp(connection, "2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, "acrpmt*chknum,acrpmt*chkdte,acrpmt*amtpad", RptLns[2], PmtSt, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrpmt*amtpad");
                            string lastReportGUID = ReportUtilities.GetLastReportGUID();
                            endSectionGUID[1] = lastReportGUID;
                            pmtGUIDS += lastReportGUID + ",";
                        }
                        // Return follows the payment loop, so once an invoice has payment activity
                        // nothing else runs after its payments.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The expired-subscription check comes first and shows a standard message. A
        /// non-supervisor with PmSave at 0 is refused next. Supervisors pass whatever PmSave holds.
        /// </summary>
        public static bool HasSaveRightsForPostingFinanceCharges()
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int ret = 0;
                MessageStrings.Std_Msg(35, ref ret, "");

                return false;
            }
            else if (!Security.IsCurrentUserSupervisor && GlobalConstants.PmSave == 0)
            {
                MBMessageBox.mbMsgBox("Unable to post finance charges. You have not been granted rights to save/delete records in this company.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Produces a full path in the temp folder for the statement PDF, or an empty string after
        /// logging and showing the error.
        /// </summary>
        public static string BuildTempPDFFile()
        {

            string statementFilePath = string.Empty;

            try
            {
                statementFilePath = StatementReportFileName;

                // The extension check ignores case, so "Stmt.PDF" keeps its name and "Stmt"
                // becomes "Stmt.pdf".
                if (!statementFilePath.ToLower().EndsWith(".pdf"))
                {
                    statementFilePath += ".pdf";
                }

                // Every character that is not allowed in a file name, path separators included, is
                // replaced by an underscore. For example, "A/B.pdf" becomes "A_B.pdf", so the
                // result always lands directly in the temp folder.
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                List<String> invalidFileNameList = new List<string>();
                for (int i = 0; i < invalidFileNameChars.Length; ++i)
                {
                    invalidFileNameList.Add(invalidFileNameChars[i].ToString());
                }
                StringBuilder validFileNameStringBuilder = new StringBuilder();
                char[] fileNameChars = statementFilePath.ToCharArray();
                for (int i = 0; i < fileNameChars.Length; ++i)
                {
                    if (invalidFileNameList.Contains(fileNameChars[i].ToString()))
                    {
                        validFileNameStringBuilder.Append("_");
                    }
                    else
                    {
                        validFileNameStringBuilder.Append(fileNameChars[i].ToString());
                    }
                }

                statementFilePath = FileIO.Combine(ZalriRix.PathUtilities.PathHelper.TempFileFolderSQL, validFileNameStringBuilder.ToString());

                return statementFilePath;
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                MBMessageBox.mbMsgBox("Unable to create the file for the statement email. " + e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// The statement path goes into the DirectDepositPayStub field and the client name into
        /// EmployeeName, the fields the emailer form reads. Subject and body come from EmailSubject
        /// and EmailMessage.
        /// </summary>
        private static EmailData CreateEmail(string statementDate, string clientName, string statementFilePath, string statementEmailAddress)
        {
            EmailData email = new EmailData();
            email.Recipient = statementEmailAddress;
            email.Subject = EmailSubject;
            email.Message = EmailMessage;
            email.EmployeeName = clientName;
            email.DirectDepositPayStub = statementFilePath;

            return email;
        }

        /// <summary>
        /// Shows the emailer as a topmost statement sender and passes the list by reference. It
        /// returns false only when the form reports that the user cancelled. The form is disposed
        /// either way.
        /// </summary>
        private static bool SentEmail(List<EmailData> emails)
        {
            bool isCanceled = false;
            DirectDepositEmailer statementEmailer = new DirectDepositEmailer();
            statementEmailer.isStatement = true;
            statementEmailer.TopMost = true;
            statementEmailer.Show();
            statementEmailer.SendEmail(ref emails);
            isCanceled = statementEmailer.isCancel;
            statementEmailer.Dispose();

            return !isCanceled;
        }

        /// <summary>
        /// Prints the current report through the PDF printer to the temp file, emails it to the
        /// client, then deletes the file. It returns true unless sending was cancelled, in which
        /// case it also turns the stop light red.
        /// </summary>
        private static bool SentEmailStatement(StatementData statementData)
        {
            bool isCanceled = true;

            PrintDocument MBPrtDoc = PrinterSetup.GetDocument();
            // StandardPrintController prints without a progress dialog, and PrintAllPages supplies
            // the page content.
            MBPrtDoc.PrintController = new StandardPrintController();
            MBPrtDoc.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L" ? true : false;
            MBPrtDoc.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);
            // Printer output is flagged and the page counter reset before printing, so pagination
            // starts fresh for each statement.
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;
            string statementFilePath = string.Empty;
            statementFilePath = BuildTempPDFFile();

            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            // The PDF driver is pointed at the temp path before Print, so the printed pages end up
            // in that file.
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, statementFilePath);
            MBPrtDoc.Print();

            List<EmailData> emails = new List<EmailData>();
            // VarDta[2] is passed as the statement date, and the client's name and email address
            // come from statementData.
            emails.Add(CreateEmail(GlobalValues.VarDta[2], statementData.Name, statementFilePath, statementData.Email));
            if (!SentEmail(emails))
            {
                PrintingStopLight.IsRed = true;
                isCanceled = false;
            }
            // The temp PDF is deleted whether or not the email was sent.
            FileIO.Fil_Kil_Fle(statementFilePath);

            return isCanceled;
        }
    }
}
