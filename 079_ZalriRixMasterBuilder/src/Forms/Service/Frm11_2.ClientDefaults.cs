/*
 * Holds helper routines for service billing that read records through the shared data layer, then
 * fill the form's fields or add database records. One routine finds billing rows (status 10) in a
 * date range whose next bill date has reached the contract end. It asks the user through a
 * scrollable message how to handle them and reports whether posting may go on. Another appends
 * equipment records under a service record, built from a text block of lines split by carriage
 * returns and fields split by tabs, inside the caller's transaction. The others load client
 * defaults, the employee's inventory location and the invoice type's account defaults into form
 * fields. Database access comes from a connection or transaction passed in, a connection opened
 * and disposed locally, or the shared singleton database.
 */
using System;
using System.Collections.Generic;

using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.BusinessLogic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal partial class Frm11_2 : VbxForm
    {
        /// <summary>
        /// Returns false when posting must stop. postExpiredContracts is set true only when the
        /// user answers Yes in warn mode. Any option other than warn or prevent skips the check and
        /// returns true with postExpiredContracts false. The two dates are spliced between # marks
        /// into the SQL text, so they must already be in a form the database accepts there.
        /// </summary>
        private bool IsValidContractDates(ExpiredContractPosting expiredContractOption, string firstDate, string lastDate, out bool postExpiredContracts)
        {
            bool CanPost = true;
            postExpiredContracts = false;

            if (expiredContractOption == ExpiredContractPosting.eWarnPosting || expiredContractOption == ExpiredContractPosting.ePreventPosting)
            {
                // Both ends of the bill date range are inclusive, and only rows with status 10 are
                // read.
                string SqlCommandString = "Select recnum,conend,bildte,clnnum,constd from srvinv where srvinv.status = 10 And bildte >= #" + firstDate + "# And bildte <= #" + lastDate + "#"; ;
                // Indices 1 to 5 line up with the selected columns in order (recnum, conend,
                // bildte, clnnum, constd), as the header row and the detail line below show; slot
                // 0 is never read.
                string[] dbArray = new string[6]; dbArray[0] = ""; dbArray[1] = ""; dbArray[2] = ""; dbArray[3] = ""; dbArray[4] = ""; dbArray[5] = "";

                RowData rowDataFromCommandExecution = DatabaseConnection.singleton.Database.ReadData(SqlCommandString);
                List<string> dataStringLists = rowDataFromCommandExecution.GetFieldData();
                System.Text.StringBuilder ExpiredContractsList = new System.Text.StringBuilder();
                int numRecordsToPost = 0;
                int numExpiredContracts = 0;

                foreach (var row in dataStringLists)
                {
                    dbArray = MBString.ConvertToStringArray(row);

                    // A row with an empty end date or bill date cannot be judged expired, so it is
                    // counted as a row to post.
                    if ((dbArray[2].Length > 0) && (dbArray[3].Length > 0))
                    {
                        // A contract counts as expired when its next bill date is on or after its
                        // end date, so a bill date equal to the end date already counts.
                        if (MBDate.Date2Num(dbArray[3]) >= MBDate.Date2Num(dbArray[2]))
                        {
                            // The column header is added only once, just before the first expired
                            // row.
                            if (numExpiredContracts == 0)
                            {
                                ExpiredContractsList.Append("Client#:\t\tRecord#:\t\tContract Start:\tContract Expired:\tNext Bill: \r\n");
                            }

                            numExpiredContracts++;

                            // Short values get two tabs and values of ten or more characters get
                            // one, so the columns of the message stay roughly aligned.
                            string ClntabToUse = "\t\t";

                            if (dbArray[4].Length >= 10)
                            {
                                ClntabToUse = "\t";
                            }

                            string recNumTabToUse = "\t\t";

                            if (dbArray[1].Length >= 10)
                            {
                                recNumTabToUse = "\t";
                            }

                            ExpiredContractsList.Append(dbArray[4] + ClntabToUse + dbArray[1] + recNumTabToUse + dbArray[5] + "\t" + dbArray[2] + "\t" + dbArray[3] + "\r\n");
                        }
                        else
                        {
                            numRecordsToPost++;
                        }
                    }
                    else
                    {
                        numRecordsToPost++;
                    }
                }

                // When no row is expired nothing is shown and CanPost stays true.
                if (numExpiredContracts > 0)
                {
                    string Msg = string.Empty;
                    string contractCount = string.Empty;
                    string contractReference = string.Empty;
                    string Msg2 = string.Empty;
                    if (numExpiredContracts > 1)
                    {
                        contractCount = "contracts are";
                        contractReference = "these contracts";
                    }
                    else
                    {
                        contractCount = "contract is";
                        contractReference = "this contract";
                    }

                    // Msg2 is filled only when every row in range is expired. For example, 2
                    // expired rows and 0 others give the 'no other contracts' sentence, while 2
                    // expired and 1 other leave it blank.
                    if (numRecordsToPost == 0)
                    {
                        Msg2 = " There are no other contracts to post between " + firstDate + " and " + lastDate + ".";
                    }

                    // Example: warn mode with 2 expired rows and 1 other gives 'The following
                    // contracts are past the expiration date. Do you want to post these contracts
                    // anyway?' followed by the list.
                    if (expiredContractOption == ExpiredContractPosting.eWarnPosting)
                    {
                        Msg = "The following " + contractCount + " past the expiration date." + Msg2 + " Do you want to post " + contractReference + " anyway?" + "\r\n\r\n";
                    }
                    else
                    {
                        Msg = "The following " + contractCount + " past the expiration date and will not be posted.";

                        if (numRecordsToPost > 0)
                        {
                            Msg += " Do you want to post the other contracts?" + "\r\n\r\n";
                        }
                        else
                        {
                            Msg = Msg + Msg2 + "\r\n\r\n";
                        }
                    }

                    Msg += ExpiredContractsList.ToString();

                    //Construct structure for displaying messages

                    using (ScrollableMessage structMsgBox = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                    {
                        if (expiredContractOption == ExpiredContractPosting.eWarnPosting)
                        {

                            // Default button Two is No. Cancel always stops posting. No stops it
                            // only when nothing else is left to post; otherwise posting goes on
                            // without the expired rows. Yes keeps CanPost true and flags the
                            // expired rows for posting.
                            DialogResult buttonClicked = structMsgBox.Show(Msg, ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNoCancel, ScrollableMessage.MsgBoxDefaultButton.Two, true);

                            if (buttonClicked == DialogResult.Cancel)
                            {
                                CanPost = false;
                            }

                            if ((buttonClicked == DialogResult.No) && (numRecordsToPost == 0))
                            {
                                CanPost = false;
                            }

                            if (buttonClicked == DialogResult.Yes)
                            {
                                postExpiredContracts = true;
                            }
                        }
                        else  // ePreventPosting
                        {
                            // When other rows exist the user may go ahead (Yes) or stop (No). When
                            // every row is expired the message only informs, and posting is
                            // stopped.
                            if (numRecordsToPost > 0)
                            {
                                DialogResult buttonClicked = structMsgBox.Show(Msg, ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.One, true);

                                if (buttonClicked == DialogResult.No)
                                {
                                    CanPost = false;
                                }
                            }
                            else
                            {
                                structMsgBox.Show(Msg, ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OKOnly, ScrollableMessage.MsgBoxDefaultButton.One, true);
                                CanPost = false;
                            }
                        }
                    }
                }
            }
            //if we are NOT preventing posting of expired contracts, then this routine should do nothing and
            // just pass back our CanPost value of TRUE to the calling instance.

            return CanPost;
        }

        /// <summary>
        /// Adds one srveqp child record for each line of Segd under the service record number in
        /// Text1[4], all inside the given transaction. Each line holds tab-separated fields in this
        /// order: description, task record number, serial number, site location and billing cycle
        /// in months. Segd is passed by ref and is empty when the method returns.
        /// </summary>
        private void Add_Eqp(Transaction transaction, ref string Segd)
        {
            string AddedDate = string.Empty;
            int BilCyl = 0;
            string EqpDsc = string.Empty;
            string EqpMdl = string.Empty;
            string EqpMfg = string.Empty;
            string TskStr = string.Empty;
            decimal TskNum;
            TskNum = default(decimal);
            string DteAdd = string.Empty;
            string BilDte = string.Empty;
            decimal EqpNum;
            EqpNum = default(decimal);
            string Eqp = string.Empty;
            string Query = string.Empty;
            decimal RecNum;
            RecNum = default(decimal);
            RecNum = MBString.Str_Num_Val(Text1[4].Text);
            Query = "Select eqpnum from srveqp where recnum = " + RecNum.ToString();

            string[] dbArray = new string[2] { "", "" };

            RowData rowDataFromCommandExecution = MiddleMan.ReadData(transaction, Query);
            List<string> dataStringLists = rowDataFromCommandExecution.GetFieldData();

            // Only the last row's eqpnum is kept. The query has no ORDER BY, so this is whichever
            // row the database returns last.
            foreach (var row in dataStringLists)
            {
                dbArray = MBString.ConvertToStringArray(row);

                Eqp = dbArray[1];
            }
            // New numbers continue after that value: an existing 4 gives 5, 6 and so on for the
            // new lines. No rows, or a zero value, starts the numbering at 1.
            EqpNum = MBString.Str_Num_Val(Eqp);
            if (EqpNum == decimal.Zero)
            {
                EqpNum = decimal.One;
            }
            else
            {
                EqpNum++;
            }

            // The install date falls back from Text1[21] to Text1[20] to Text1[2], taking the
            // first that is not blank. The same date is used for every line.
            if (Text1[21].Text.Trim().Length > 0)
            {
                DteAdd = Text1[21].Text;
            }
            else
            {
                if (Text1[20].Text.Trim().Length > 0)
                {
                    DteAdd = Text1[20].Text;
                }
                else
                {
                    DteAdd = Text1[2].Text;
                }
            }
            // Each Str_Nxt_Str call takes the next piece off the front of its ref string. That
            // shrinking of Segd is what ends this loop, and of EqpDsc what steps through the
            // fields.
            while (Segd.Length > 0)
            {
                EqpDsc = MBString.Str_Nxt_Str(1, ref Segd, "\r");

                List<RecordDataInfo> equipmentFields = new List<RecordDataInfo>();

                // The reccln _idnum for this record number becomes the child's _idref link.
                string reccln = MiddleMan.GetField(transaction, "reccln", "_idnum", RecNum.ToString(), "recnum");
                equipmentFields.Add(new RecordDataInfo("_idref", reccln));

                equipmentFields.Add(new RecordDataInfo("recnum", RecNum.ToString()));

                equipmentFields.Add(new RecordDataInfo("eqpnum", EqpNum.ToString()));

                string equipmentDescr = MBString.Str_Nxt_Str(1, ref EqpDsc, "\t"); //dsc

                equipmentFields.Add(new RecordDataInfo("eqpnme", equipmentDescr));
               
                TskNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpDsc, "\t"));
                TskStr = "mannme,mannum";

                // The task number is looked up in tkfprt, and the first two tab fields of the
                // result (mannme, mannum) become the manufacturer and the model.
                string tkfprt = MiddleMan.GetField(transaction, "tkfprt", TskStr, TskNum.ToString(), "recnum");
                EqpMfg = MBString.Str_Nxt_Str(1, ref tkfprt, "\t");
                // Mfg = Mannume
                EqpMdl = MBString.Str_Nxt_Str(1, ref tkfprt, "\t");
                
                equipmentFields.Add(new RecordDataInfo("manfct", EqpMfg));

                equipmentFields.Add(new RecordDataInfo("eqpmdl", EqpMdl));


                string eqpsln = MBString.Str_Nxt_Str(1, ref EqpDsc, "\t");

                equipmentFields.Add(new RecordDataInfo("sernum", eqpsln));

                // The location number comes from Text1[5], not from the line. The line's fourth
                // field fills the free-text site location instead.
                equipmentFields.Add(new RecordDataInfo("locnum", MBString.Str_Num_Val(Text1[5].Text).ToString()));

                string eqpLoc = MBString.Str_Nxt_Str(1, ref EqpDsc, "\t");

                equipmentFields.Add(new RecordDataInfo("sitloc", eqpLoc));

                equipmentFields.Add(new RecordDataInfo("istdte", DteAdd));

                equipmentFields.Add(new RecordDataInfo("isvdte", DteAdd));

                BilCyl = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpDsc, "\t"));//bileqp

                // oemexp is the install date moved forward by the billing cycle. For example, a
                // cycle of 12 gives a date twelve months after DteAdd.
                AddedDate = MBDate.AddMonths(DteAdd, BilCyl);

                equipmentFields.Add(new RecordDataInfo("oemexp", AddedDate));

                MiddleMan.AddNewChildRecord(transaction, "srveqp", equipmentFields);

                // The number goes up for each line, so lines added in one call get consecutive
                // equipment numbers.
                EqpNum++;
            }
        }

        /// <summary>
        /// Loads the client's defaults from reccln into the form's fields, then points
        /// GlobalConstants.ClnLoc and ClnEqp at this client. The ten requested fields are read back
        /// in the order they are named in the query, each call removing one tab-delimited value
        /// from the front of HldStr.
        /// </summary>
        public void Get_Cln_Dft(Connection connection, string strClientNumber)
        {
            string HldStr = string.Empty;
            ClnNum = strClientNumber; //it is already zero-padded

            HldStr = MiddleMan.GetField(connection, "reccln", "ledsrc,srvcon,clndsc,bilbas,dsctrm,duetrm,usrdf5,catxex,pstexm,altnte", ClnNum, "recnum");
            ClnSrs = MBString.Str_Nxt_Str(1, ref HldStr, "\t"); //Ledsrc
            
            SrvCon = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));//SrvCon
            ClnDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));//Clndsc
            ClnBas = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));//Bilbas
            DscTerm = MBString.Str_Nxt_Str(1, ref HldStr, "\t");//dscterm
            DueTerm = MBString.Str_Nxt_Str(1, ref HldStr, "\t");//duetrm

            MkupTbl = MBString.Str_Nxt_Str(1, ref HldStr, "\t").Trim();//usrdf5
            // Each exemption flag is true only when the stored value parses to exactly 1. Any
            // other value, blank included, clears it.
            if (MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref HldStr, "\t")) == decimal.One)//catxex
            {
                isClientGSTHSTExempt = true;
            }
            else
            {
                isClientGSTHSTExempt = false;
            }
            if (MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref HldStr, "\t")) == decimal.One)//pstexm
            {
                isClientPSTExempt = true;
            }
            else
            {
                isClientPSTExempt = false;
            }

            clientAlertNotes = MBString.Str_Nxt_Stx(ref HldStr, "\t");
            // The alert-notes menu item is enabled only when the client has notes.
            Mnu_ViewClientAlert.Enabled = clientAlertNotes.Length > 0;
            AlertNotes.SetText(clientAlertNotes);
            GlobalConstants.ClnLoc = ClnNum;
            GlobalConstants.ClnEqp = ClnNum;
        }

        /// <summary>
        /// Sets EmpLoc to 'record number - location name' for the first invloc row tied to the
        /// employee number in Text1[15]. A number of zero or below, or no matching row, leaves
        /// EmpLoc empty, and any further rows are ignored.
        /// </summary>
        private void Get_Inv_Loc()
        {
            string HldStr = string.Empty;
            string Query = string.Empty;
            decimal EmpNum;
            EmpNum = default(decimal);
            EmpNum = MBString.Str_Num_Val(Text1[15].Text);
            if (EmpNum > decimal.Zero)
            {
                Query = "Select recnum,locnme from invloc where empnum = " + EmpNum.ToString();

                string[] dbArray = new string[3]; dbArray[0] = ""; dbArray[1] = ""; dbArray[2] = "";

                RowData rowDataFromCommandExecution = DatabaseConnection.singleton.Database.ReadData(Query);
                List<string> dataStringLists = rowDataFromCommandExecution.GetFieldData();

                if (dataStringLists.Count > 0)
                {
                    string row = dataStringLists[0];
                    // As in the other queries, index 1 is recnum and index 2 is locnme, so slot 0
                    // is not read.
                    dbArray = MBString.ConvertToStringArray(row);
                    EmpLoc = dbArray[1].Trim() + " - " + dbArray[2].Trim();
                }
                else
                {
                    EmpLoc = "";
                }
            }
            else
            {
                EmpLoc = "";
            }
        }

        /// <summary>
        /// Loads the account defaults for the invoice type chosen in ServInvComb[0] on its own
        /// connection, which is disposed when the method ends. Returns -1 only when the type is
        /// missing and DspMsg is non-zero, after the message is shown; otherwise it returns 0.
        /// </summary>
        private int Get_Typ_Dft(int DspMsg)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int x = 0;
                int TaxI = 0;
                int NTxI = 0;
                string HldStr = string.Empty;
                decimal typNum;
                typNum = default(decimal);

                typNum = MBString.Str_Num_Val(ServInvComb[0].Text);

                HldStr = MiddleMan.GetField(connection, "srvtyp", "dptmnt,cshact,taxinc,ntxinc,dscgvn,invexp,cstcde,csttyp", typNum.ToString(), "recnum");

                // With DspMsg zero, a missing type shows no message and x stays 0, so the method
                // goes on to the account lookups.
                if (HldStr.Length == 0 && ((DspMsg) != 0))
                {
                    MBMessageBox.mbMsgBox("Missing invoice type" + ServInvComb[0].Text, (int)MessageBoxButtons.OK + (int)MessageBoxIcon.Information);
                    x = -1;
                }

                // The eight values are parsed even when the lookup came back empty, before the
                // early return below.
                SrvDpt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvCsh = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvNtx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvInvExp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvCde = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t"));
                SrvCsTyp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref HldStr, "\t")); //1= contract,2=credit,3=debit

                // The early return skips the label lookups, so TaxSub, NtxSub, TaxAct and NtxAct
                // keep whatever they held before.
                if (x != 0)
                {
                    return x;
                }

                // A department label is built only when the tax account's subact is non-zero and a
                // department is set. If the department has no name, TaxSub stays empty rather than
                // showing the number alone.
                TaxI = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", SrvTax.ToString(), "recnum"));

                if ((TaxI != 0) && (SrvDpt > decimal.Zero))
                {
                    TaxSub = MiddleMan.GetField(connection, "dptmnt", "dptnme", SrvDpt.ToString(), "recnum");
                    if (TaxSub.Length > 0)
                    {
                        TaxSub = SrvDpt.ToString().Trim() + " - " + TaxSub;
                    }
                }
                else
                {
                    TaxSub = "";
                }

                // The non-taxable account follows the same subact and department rule, filling
                // NtxSub.
                NTxI = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", SrvNtx.ToString(), "recnum"));

                if ((NTxI != 0) && (SrvDpt > decimal.Zero))
                {
                    NtxSub = MiddleMan.GetField(connection, "dptmnt", "dptnme", SrvDpt.ToString(), "recnum");
                    if (NtxSub.Length > 0)
                    {
                        NtxSub = SrvDpt.ToString().Trim() + " - " + NtxSub;
                    }
                }
                else
                {
                    NtxSub = "";
                }

                // Account labels read 'number - short name'; for example, account 4010 with short
                // name Sales gives '4010 - Sales'. An account with no short name leaves the label
                // empty.
                if (SrvTax > decimal.Zero)
                {
                    TaxAct = MiddleMan.GetField(connection, "lgract", "shtnme", SrvTax.ToString(), "recnum");
                    if (TaxAct.Length > 0)
                    {
                        TaxAct = SrvTax.ToString().Trim() + " - " + TaxAct;
                    }
                }
                else
                {
                    TaxAct = "";
                }

                if (SrvNtx > decimal.Zero)
                {
                    NtxAct = MiddleMan.GetField(connection, "lgract", "shtnme", SrvNtx.ToString(), "recnum");
                    if (NtxAct.Length > 0)
                    {
                        NtxAct = SrvNtx.ToString().Trim() + " - " + NtxAct;
                    }
                }
                else
                {
                    NtxAct = "";
                }

                return x;
            }
        }
    }
}
