/*
 * Posts a vendor check to the ledger, writes equipment cost records from a grid, and checks entry
 * forms and setup tables before posting. Most data moves as tab-separated text: the code relies on
 * each MBString.Str_Nxt_Str call removing the next delimited field from the front of its ref
 * string, so fields must be read in the order they were written. The check poster builds a ledger
 * header string, writes it with BusinessLogic.GL, then posts grid lines and one payment record per
 * invoice. The verifiers find their grid, labels and menu item on the form by reflection, show a
 * message on the first problem, and return -1, or 0 when all checks pass. Posting methods work
 * inside a Transaction, while the verifiers only read through a Connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.BusinessSettings;
using ZalriRix.BusinessLogic.Job;
using ZalriRix.BusinessObjects.Job;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Posting
{
    internal partial class LedgerProcessor
    {
        /// <summary>
        /// ChkDta holds check number, check amount, discount, vendor number, payee1 and payee2,
        /// each followed by a tab, then the invoice list. The method writes the ledger header, its
        /// grid lines and a payment record per invoice, and returns the value that Dbs_Lgr_Rcd
        /// returned.
        /// </summary>
        public static decimal Lgr_Pst_Vnd_Chk(Transaction transaction, string ChkDta, string ChkDate, decimal ChkAct, int PrdSet, int postingYear)
        {
            string txt = string.Empty;
            decimal amount = 0.0M;
            decimal paymentAmount = 0.0M;
            decimal invoiceNumber = 0.0M;
            string certificateExpiration = string.Empty;
            string gridText = string.Empty;
            decimal ledgerResult = 0.0M;
            decimal ledgerRecordNumber = 0.0M;
            string zipCode = string.Empty;
            string state = string.Empty;
            string city = string.Empty;
            string address2 = string.Empty;
            string address1 = string.Empty;
            string payee1 = string.Empty;
            string invoiceList = string.Empty;
            string ChkDtl = string.Empty;
            string vendorAddress = string.Empty;
            string payee2 = string.Empty;
            decimal vendorNumber = 0.0M;
            decimal discount = 0.0M;
            decimal checkAmount = 0.0M;
            string checkNumber = string.Empty;
            string by = string.Empty;
            by = ChkDta;
            checkNumber = MBString.Str_Nxt_Str(1, ref by, "\t");
            checkAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref by, "\t"));
            discount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref by, "\t"));
            vendorNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref by, "\t"));
            payee1 = MBString.Str_Nxt_Str(1, ref by, "\t");
            payee2 = MBString.Str_Nxt_Str(1, ref by, "\t");
            // Whatever remains after the six leading fields is the invoice list: tab-separated
            // entries, each holding invoice number, payment amount and discount split by
            // MBString.CHR165.
            invoiceList = by;
            // The five address columns come back as one tab-separated string and are read in the
            // same order they were requested.
            vendorAddress = MiddleMan.GetField(transaction, "actpay", "addrs1,addrs2,ctynme,state_,zipcde", vendorNumber.ToString(), "recnum");
            address1 = MBString.Str_Nxt_Str(1, ref vendorAddress, "\t");
            address2 = MBString.Str_Nxt_Str(1, ref vendorAddress, "\t");
            city = MBString.Str_Nxt_Str(1, ref vendorAddress, "\t");
            state = MBString.Str_Nxt_Str(1, ref vendorAddress, "\t");
            zipCode = MBString.Str_Nxt_Str(1, ref vendorAddress, "\t");
            // ChkDtl is a flat run of name, tab, value, tab pairs, which Dbs_Lgr_Rcd receives as
            // the ledger header.
            ChkDtl = "trnnum\t" + checkNumber + "\t";
            ChkDtl = ChkDtl + "trndte\t" + ChkDate + "\t";
            // The certificate lookup uses the vendor number with job number 0.
            Dictionary<string, string> keys = new Dictionary<string, string>();
            keys.Add("recnum", vendorNumber.ToString());
            keys.Add("jobnum", "0");
            certificateExpiration = MiddleMan.GetField(transaction, "vndcrt", "expdte", keys);
            // A blank expiration adds no flag. Otherwise both dates go through Date2Num, and only
            // a date strictly before today adds the pchord flag, so a certificate expiring today
            // is not flagged.
            if ((certificateExpiration != string.Empty) && (MBDate.Date2Num(certificateExpiration) < MBDate.Date2Num(MBDate.CurDte())))
                ChkDtl += "pchord\tcompexp\t";
            // The Canada edition changes only the wording of the description, never the amounts or
            // accounts.
            string description = "A/P Check";
            if(GateKeeper.GetProductEdition()==ProductEdition.Canada)
            {
                description = "A/P Cheque";
            }
            ChkDtl = ChkDtl + "dscrpt\t" + description + "\t";
            // Status 1 is used when either the check amount or the discount is nonzero; for
            // example, check 0 with discount 12.50 still gives status 1. Status 3 is used only
            // when both are zero.
            if ((Math.Abs(checkAmount) > 0.0M) || (Math.Abs(discount) > 0.0M))
                ChkDtl += "status\t1\t";
            else
                ChkDtl += "status\t3\t";
            ChkDtl += "srcnum\t14\t";
            ChkDtl = ChkDtl + "actprd\t" + PrdSet.ToString() + "\t";
            ChkDtl = ChkDtl + "postyr\t" + postingYear.ToString() + "\t";
            ChkDtl = ChkDtl + "entdte\t" + MBDate.CurDte() + "\t";
            ChkDtl = ChkDtl + "payee1\t" + payee1 + "\t";
            ChkDtl = ChkDtl + "payee2\t" + payee2 + "\t";
            ChkDtl = ChkDtl + "addrs1\t" + address1 + "\t";
            ChkDtl = ChkDtl + "addrs2\t" + address2 + "\t";
            ChkDtl = ChkDtl + "ctynme\t" + city + "\t";
            ChkDtl = ChkDtl + "state_\t" + state + "\t";
            ChkDtl = ChkDtl + "zipcde\t" + zipCode + "\t";
            ChkDtl = ChkDtl + "usrnme\t" + GlobalConstants.CurUsr + "\t";
            ChkDtl = ChkDtl + "vndnum\t" + vendorNumber.ToString() + "\t";
            string lgrRec = string.Empty;
            // Dbs_Lgr_Rcd fills ledgerRecordNumber by ref and lgrRec by out. lgrRec and
            // ledgerResult feed the grid posting, while ledgerRecordNumber goes to Dbs_Upd_199 and
            // to every payment record below.
            ledgerResult = BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, ChkDtl, ref ledgerRecordNumber, out lgrRec);
            // description is reset to the short word, which labels the grid rows and is stored as
            // each payment's dscrpt.
            description = "Check";
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                description = "Cheque";
            }
            // Grid columns are split by tabs and rows end with a carriage return. For check 500 to
            // vendor 12, the first row is "Check", LgrDed[6], 12, 500 with the amount in the
            // fourth column, and the second row carries ChkAct with 500 in the fifth column.
            gridText = description + "\t" + LedgerProps.LgrDed[6].ToString() + "\t" + vendorNumber.ToString() + "\t" + checkAmount.ToString() + "\t\r";
            gridText = gridText + description + "\t" + ChkAct.ToString() + "\t\t\t" + checkAmount.ToString() + "\r";
            // The discount rows mirror the check rows, using LgrDed[11] in place of ChkAct, and
            // are added only for a nonzero discount.
            if (Math.Abs(discount) > 0.0M)
            {
                gridText = gridText + "Discount\t" + LedgerProps.LgrDed[6].ToString() + "\t" + vendorNumber.ToString() + "\t" + discount.ToString() + "\t\r";
                gridText = gridText + "Discount\t" + LedgerProps.LgrDed[11].ToString() + "\t\t\t" + discount.ToString() + "\r";
            }
            BusinessLogic.GL.Dbs_Lgr_Grd(transaction, lgrRec, gridText, ledgerResult, PrdSet, postingYear, LedgerProps.LgrDed);
            DBFunctions.Dbs_Upd_199(transaction, ledgerRecordNumber, checkAmount);
            // Each pass removes one entry from the front of invoiceList, so the loop ends once
            // every entry has been consumed.
            while (invoiceList.Length > 0)
            {
                txt = MBString.Str_Nxt_Str(1, ref invoiceList, "\t");
                // The three CHR165-separated parts are read in order: invoice number, payment
                // amount, then the discount, which is stored as dsctkn.
                invoiceNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref txt, MBString.CHR165));
                paymentAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref txt, MBString.CHR165));
                amount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref txt, MBString.CHR165));
                // This QA hook runs once per invoice entry, before that invoice is touched.
                if(GlobalConstants.gblnQATestTransProcessing)
                {
                    FormManager.TransactionQATest("updating invoice Status and adding payment history during posting AP check");
                }
                // Entries whose invoice number parses to zero or less are consumed without writing
                // anything.
                if (invoiceNumber > 0.0M)
                {
                    // The invoice's _idnum becomes the payment's _idref, which links the new
                    // acppmt child record to its invoice.
                    string recordID = MiddleMan.GetField(transaction, "acpinv", "_idnum", invoiceNumber.ToString(), "recnum");
                    List<RecordDataInfo> insertRecordData = new List<RecordDataInfo>();
                    insertRecordData.Add(new RecordDataInfo("_idref", recordID));
                    insertRecordData.Add(new RecordDataInfo("recnum", invoiceNumber.ToString()));
                    insertRecordData.Add(new RecordDataInfo("dscrpt", description));
                    insertRecordData.Add(new RecordDataInfo("chknum", checkNumber));
                    insertRecordData.Add(new RecordDataInfo("chkdte", ChkDate));
                    insertRecordData.Add(new RecordDataInfo("actper", PrdSet.ToString()));
                    insertRecordData.Add(new RecordDataInfo("amount", paymentAmount.ToString()));
                    insertRecordData.Add(new RecordDataInfo("dsctkn", amount.ToString()));
                    insertRecordData.Add(new RecordDataInfo("lgrrec", ledgerRecordNumber.ToString()));
                    insertRecordData.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                    MiddleMan.AddNewChildRecord(transaction, "acppmt", insertRecordData);
                    // The invoice update runs after its payment record is added and passes payee2
                    // along with the payment and discount amounts.
                    DBFunctions.Dbs_Upd_Inv(transaction, invoiceNumber, paymentAmount, amount, payee2);
                }
            }
            return ledgerResult;
        }

        /// <summary>
        /// Row 0 of GridX is skipped. Each later row with a nonzero amount in column 6 becomes one
        /// EqpCst record. Columns 2 to 7 hold equipment, description, cost code, cost type, amount
        /// and note, and TrnTxt[2], [3] and [7] supply trnnum, trndte and srcnum.
        /// </summary>
        public static void Lgr_Eqp_Cst(Transaction transaction, int Opt, decimal Rec, decimal Vnd, string[] TrnTxt, MBGrid GridX, int PrdSet, int postingYear)
        {
            // The null check runs before the loop, so nothing is written when GridX is missing.
            if (GridX == null)
            {
                throw new ArgumentNullException("Argument GridX passed to LedgerProcessor.Lgr_Eqp_Cst() is null");
            }
            for (int index = 1; index <= (GridX.Rows - 1); index++)
            {
                // Rows with a zero amount are skipped and produce no record.
                if (Math.Abs(MBString.Str_Num_Val(GridX.get_TextMatrix(index, 6))) > 0.0M)
                {
                    List<RecordDataInfo> list = new List<RecordDataInfo>();
                    list.Add(new RecordDataInfo("eqpnum", GridX.get_TextMatrix(index, 2)));
                    list.Add(new RecordDataInfo("trnnum", TrnTxt[2]));
                    list.Add(new RecordDataInfo("dscrpt", GridX.get_TextMatrix(index, 3)));
                    list.Add(new RecordDataInfo("trndte", TrnTxt[3]));
                    list.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                    list.Add(new RecordDataInfo("actprd", PrdSet.ToString()));
                    list.Add(new RecordDataInfo("srcnum", TrnTxt[7]));
                    list.Add(new RecordDataInfo("status", "1"));
                    list.Add(new RecordDataInfo("cstcde", GridX.get_TextMatrix(index, 4)));
                    list.Add(new RecordDataInfo("csttyp", GridX.get_TextMatrix(index, 5)));
                    list.Add(new RecordDataInfo("vndnum", Vnd.ToString()));
                    // Opt scales the stored amount; for example, Opt -1 with 250 in the grid
                    // stores -250.
                    list.Add(new RecordDataInfo("cstamt", (MBString.Str_Num_Val(GridX.get_TextMatrix(index, 6)) * Opt).ToString()));
                    list.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                    list.Add(new RecordDataInfo("lgrrec", Rec.ToString()));
                    list.Add(new RecordDataInfo("ntetxt", GridX.get_TextMatrix(index, 7)));
                    list.Add(new RecordDataInfo("postyr", postingYear.ToString()));
                    string recordID = string.Empty;
                    // The new record's ID is returned but not used here.
                    MiddleMan.AddNewParentRecord(transaction, "EqpCst", list, out recordID);
                }
            }
        }

        /// <summary>
        /// Callers that don't need the message flag get a throwaway EqpMsg.
        /// </summary>
        public static int Lgr_Vfy_Eqc(Connection connection, decimal Eqc, decimal Abe, VbxForm FormX)
        {
            int EqpMsg = 0;
            return Lgr_Vfy_Eqc(connection, Eqc, Abe, FormX, ref EqpMsg);
        }

        /// <summary>
        /// When Abe is positive, each Grid1 row with a nonzero column 6 amount must have a
        /// description, an equipment number of at least 1, a passing status check, a cost code of
        /// at least 1 and a nonzero cost type. The amounts must then sum exactly to Eqc. When Abe
        /// is not positive, lbl_TotalCost must read zero. Returns 0 or -1.
        /// </summary>
        public static int Lgr_Vfy_Eqc(Connection connection, decimal Eqc, decimal Abe, VbxForm FormX, ref int EqpMsg)
        {
            int result = 0;
            decimal costTotal = 0.0M;
            // The list starts with a tab and each number is followed by one, so every number sits
            // between tabs. Searching for "\t5\t" therefore cannot match inside "\t15\t".
            StringBuilder checkedEquipment = new StringBuilder();
            checkedEquipment.Append("\t");
            decimal equipmentNumber = 0.0M;
            if (Abe > 0.0M)
            {
                MBGrid mbgrid = TypeResolver.GetReflectedFieldFromForm<MBGrid>(FormX, "Grid1");
                // Row 0 is skipped; rows 1 to Rows-1 are checked in order, and the first failing
                // row ends the method.
                for (int i = 1; i <= (mbgrid.Rows - 1); i++)
                {
                    if (Math.Abs(MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 6))) > 0.0M)
                    {
                        if (mbgrid.get_TextMatrix(i, 3).Length == 0)
                        {
                            MBMessageBox.mbMsgBox("Missing description in line# " + i.ToString());
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            EqpMsg = -1;
                            return -1;
                        }
                        equipmentNumber = MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 2));
                        if (equipmentNumber < 1.0M)
                        {
                            MBMessageBox.mbMsgBox("Missing equipment# in line# " + i.ToString());
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            EqpMsg = -1;
                            return -1;
                        }
                        // IndexOf returns -1 when not found, so adding 1 and testing for 0 means
                        // this equipment number has not been checked yet. Repeat rows skip the
                        // database status call.
                        if (checkedEquipment.ToString().IndexOf("\t" + equipmentNumber.ToString() + "\t") + 1 == 0)
                        {
                            // When Dbs_Eqp_Sts returns true the method returns -1 here without its
                            // own message, form reshow or change to EqpMsg.
                            if (DBFunctions.Dbs_Eqp_Sts(connection, 0, equipmentNumber, i))
                            {
                                return -1;
                            }
                            checkedEquipment.Append(equipmentNumber.ToString() + "\t");
                        }
                        if (MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 4)) < 1.0M)
                        {
                            MBMessageBox.mbMsgBox("Missing cost code in line# " + i.ToString());
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            EqpMsg = -1;
                            return -1;
                        }
                        if (MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 5)) == 0.0M)
                        {
                            MBMessageBox.mbMsgBox("Missing cost type in line# " + i.ToString());
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            EqpMsg = -1;
                            return -1;
                        }
                        // Only rows that pass every check reach this sum.
                        costTotal += MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 6));
                    }
                }
                // The decimal comparison is exact, so a one-cent difference fails.
                if (costTotal != Eqc)
                {
                    VbxTextBox ledgerTotalLabel = TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(FormX, "lbl_LgrTotal");
                    // A zero grid total fails without a message box; the ledger total is put on
                    // the label and the form is shown again.
                    if (costTotal == 0.0M)
                    {
                        // The label is filled only for totals above 0.004 in size, so a zero
                        // ledger total leaves it unchanged. The format turns 1234.5 into
                        // "1,234.50".
                        if (Math.Abs(Eqc) > 0.004M)
                        {
                            ledgerTotalLabel.Text = Eqc.ToString("###,###,##0.00");
                        }
                        FormManager.Frm_Shw_Frm(FormX, 0);
                        EqpMsg = -1;
                        result = -1;
                    }
                    else
                    {
                        // A nonzero total that differs from the ledger gets the same label update,
                        // plus a message.
                        MBMessageBox.mbMsgBox("Equipment cost total does not match ledger!");
                        if (Math.Abs(Eqc) > 0.004M)
                        {
                            ledgerTotalLabel.Text = Eqc.ToString("###,###,##0.00");
                        }
                        FormManager.Frm_Shw_Frm(FormX, 0);
                        EqpMsg = -1;
                        result = -1;
                    }
                }
            }
            else
            {
                // With no equipment amount expected, any nonzero value on lbl_TotalCost is treated
                // as a mismatch.
                VbxTextBox totalCostLabel = TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(FormX, "lbl_TotalCost");
                if (MBString.Str_Num_Val(totalCostLabel.Text) != 0.0M)
                {
                    MBMessageBox.mbMsgBox("Equipment costs not equal to ledger!");
                    FormManager.Frm_Shw_Frm(FormX, 0);
                    EqpMsg = -1;
                    result = -1;
                }
            }
            return result;
        }

        /// <summary>
        /// This is the job cost counterpart of Lgr_Vfy_Eqc. Grid1 columns are job 3, description 4,
        /// cost code 6, cost type 7 and amount 8. With NoShw 0, failures show a line-numbered
        /// message, reshow the form and set CstMsg. With other values, an "Unable to save" message
        /// is shown and the form and CstMsg are left alone. After the row checks come the total
        /// match, the WIP match and, when required, a per-cost-type floor.
        /// </summary>
        public static int Lgr_Vfy_Cst(Connection connection, decimal Cst, decimal Abc, decimal WIPCst, VbxForm FormX, int NoShw, ref int CstMsg, decimal [] ledgerCostByType)
        {
            int result = 0;
            decimal wipCost = 0.0M;
            decimal costTotal = 0.0M;
            int jobStatus = 0;
            // Each job's status is cached after its first lookup, so later rows for the same job
            // read it from here.
            Dictionary<decimal, int> jobStatuses = new Dictionary<decimal, int>();
            decimal jobNumber = 0.0M;
            // The array has ten slots, indexed directly by each row's cost type.
            decimal[] jobCostByType = new decimal[10];

            if (Abc > 0.0M)
            {
                MBGrid mbgrid = TypeResolver.GetReflectedFieldFromForm<MBGrid>(FormX, "Grid1");
                for (int i = 1; i <= (mbgrid.Rows - 1); i++)
                {
                    if (Math.Abs(MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 8))) > 0.0M)
                    {
                        // A blank description fails only when NoShw is 0; otherwise it is allowed.
                        if (mbgrid.get_TextMatrix(i, 4).Length == 0 && NoShw == 0)
                        {
                            MBMessageBox.mbMsgBox("Missing description in line# " + i);
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            CstMsg = -1;
                            return CstMsg;
                        }
                        jobNumber = MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 3));
                        if (jobNumber < 1.0M)
                        {
                            if (NoShw == 0)
                            {
                                MBMessageBox.mbMsgBox("Missing job number in line# " + i);
                                FormManager.Frm_Shw_Frm(FormX, 0);
                                CstMsg = -1;
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Ledger accounts on purchase order are not valid. Job costing accounts cannot be used for purchase orders that do not contain a job number.");
                            }
                            return -1;
                        }
                        // Each job number is checked only once per pass; the jobs checked are the
                        // keys of jobStatuses.
                        if (!jobStatuses.ContainsKey(jobNumber))
                        {
                            // The status set by Dbs_Job_Sts is kept for each job. The WIP sum
                            // below reads the status of the row's job.
                            if (DBFunctions.Dbs_Job_Sts(connection, MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 3)), i, ref jobStatus))
                            {
                                return -1;
                            }
                            jobStatuses[jobNumber] = jobStatus;
                        }
                        if (MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 6)) < 1.0M)
                        {
                            if (NoShw == 0)
                            {
                                MBMessageBox.mbMsgBox("Missing cost code in line# " + i);
                                FormManager.Frm_Shw_Frm(FormX, 0);
                                CstMsg = -1;
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Missing cost code(s) in purchase order.");
                            }
                            return -1;
                        }
                        if (MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 7)) == 0.0M)
                        {
                            if (NoShw == 0)
                            {
                                MBMessageBox.mbMsgBox("Missing cost type in line# " + i);
                                FormManager.Frm_Shw_Frm(FormX, 0);
                                CstMsg = -1;
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Missing cost type(s) in purchase order.");
                            }
                            return -1;
                        }
                        // WIP and per-type totals are taken from the same column 8 amount as
                        // costTotal. For example, job 100 (status 1) at 300 and job 200 (status 2)
                        // at 200 give costTotal 500 and wipCost 300.
                        costTotal += MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 8));
                        jobStatus = jobStatuses[jobNumber];
                        if (jobStatus == 1)
                        {
                            wipCost += MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 8));
                        }
                        // The cast drops any fraction, so a cost type of 2.7 counts under slot 2.
                        int costType = (int)MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 7));
                        jobCostByType[costType] += MBString.Str_Num_Val(mbgrid.get_TextMatrix(i, 8));
                    }
                }
                // The exact match against Cst comes before the WIP and cost type checks, so those
                // run only when totals agree.
                if (costTotal != Cst)
                {
                    VbxTextBox ledgerTotalLabel = TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(FormX, "lbl_LgrTotal");
                    // Abc > 0 always holds inside this branch, so only a zero grid total takes
                    // this path. NoShw -1 returns at once; other values update the label and
                    // reshow the form.
                    if (Abc > 0.0M && costTotal == 0.0M)
                    {
                        if (NoShw == -1)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Ledger accounts on purchase order are not valid. Job costing accounts cannot be used for purchase orders that do not contain a job number.");
                            return -1;
                        }
                        if (Math.Abs(Cst) > 0.004M)
                        {
                            ledgerTotalLabel.Text = Cst.ToString("###,###,##0.00");
                        }
                        FormManager.Frm_Shw_Frm(FormX, 0);
                        result = -1;
                        CstMsg = -1;
                        return result;
                    }
                    else
                    {

                        // A nonzero grid total that differs from Cst always returns -1. The ledger
                        // total is shown on the label in both NoShw modes.
                        if (NoShw == 0)
                        {
                            MBMessageBox.mbMsgBox("Job costs not equal to ledger!");
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            CstMsg = -1;
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Job costs not equal to ledger!");
                        }
                        if (Math.Abs(Cst) > 0.004M)
                        {
                            ledgerTotalLabel.Text = Cst.ToString("###,###,##0.00");
                        }
                        return -1;
                    }
                }
                // The WIP match applies only when the Mnu_WIPVerify menu item is checked, and it
                // compares exactly against WIPCst.
                ToolStripMenuItem wipVerifyMenuItem = TypeResolver.GetReflectedFieldFromForm<ToolStripMenuItem>(FormX, "Mnu_WIPVerify");
                if (wipVerifyMenuItem.Checked && wipCost != WIPCst)
                {
                    MBMessageBox.mbMsgBox("WIP posting is not equal to job costs.");
                    result = -1;
                    FormManager.Frm_Shw_Frm(FormX, 0);
                    CstMsg = -1;
                    return result;
                }
                // Cost types 1 to 9 are compared, and slot 0 is never checked, so ledgerCostByType
                // needs at least ten entries. For example, cost type 2 with job costs of 400
                // against a ledger expense of 450 fails, while 500 against 450 passes.
                if (LedgerProps.RequireCostTypeOnExpenseAccount == 1)
                {
                    for(int i = 1; i < 10; i++)
                    {
                        if(jobCostByType[i] < ledgerCostByType[i])
                        {
                            // The cost type's name is read only to word the message.
                            string costTypeDescription = MiddleMan.GetField(connection, "csttyp", "typnme", i.ToString(), "recnum");
                            MBMessageBox.mbMsgBox("Unable to save. The job costs of " + MBString.Str_Fmt_Cur(jobCostByType[i]) + " for " + costTypeDescription + " cost type is less than the transaction's expense of " + MBString.Str_Fmt_Cur(ledgerCostByType[i]) + ".");
                            FormManager.Frm_Shw_Frm(FormX, 0);
                            CstMsg = -1;
                            return -1;
                        }
                    }
                }
            }
            else
            {
                // With Abc not positive, any nonzero value on lbl_CostTotal fails.
                VbxTextBox costTotalLabel = TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(FormX, "lbl_CostTotal");
                if (MBString.Str_Num_Val(costTotalLabel.Text) != 0.0M)
                {
                    MBMessageBox.mbMsgBox("Job costs not equal to ledger!");
                    result = -1;
                    FormManager.Frm_Shw_Frm(FormX, 0);
                    CstMsg = -1;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the full overload but discards CstMsg.
        /// </summary>
        public static int Lgr_Vfy_Cst(Connection connection, decimal Cst, decimal Abc, decimal WIPCst, VbxForm FormX, int NoShw, decimal [] ledgerCostByType)
        {
            int CstMsg = 0;
            return Lgr_Vfy_Cst(connection, Cst, Abc, WIPCst, FormX, NoShw, ref CstMsg, ledgerCostByType);
        }

        /// <summary>
        /// Uses NoShw 0, so every failure shows a line-numbered message and reshows the form.
        /// </summary>
        public static int Lgr_Vfy_Cst(Connection connection, decimal Cst, decimal Abc, decimal WIPCst, VbxForm FormX, decimal[] ledgerCostByType)
        {
            int CstMsg = 0;
            return Lgr_Vfy_Cst(connection, Cst, Abc, WIPCst, FormX, 0, ref CstMsg, ledgerCostByType);
        }

        /// <summary>
        /// Reads every payded row with recnum above 0 and collects the bad ones into two
        /// comma-separated lists, one for accounts and one for subaccounts. A message is shown for
        /// each list that isn't empty, and -1 is returned if either list has entries.
        /// </summary>
        public static int Lgr_Vfy_Pac(Connection connection)
        {
            int result = 0;
            string subSeparator = string.Empty;
            string subaccountList = string.Empty;
            string separator = string.Empty;
            string accountList = string.Empty;
            int calcType = 0;
            string cmdtxt = string.Empty;
            string sfields = string.Empty;
            sfields = "recnum,clctyp,dbtact,dbtshp,dbtovh,dbtadm,crdact,crdsub,clcnme,empsub";
            cmdtxt = "Select " + sfields + " from payded Where recnum > 0";
            string[] fields = new string[11];
            RowData rowData = MiddleMan_Extensions.ReadData(connection, cmdtxt);
            List<string> fieldData = rowData.GetFieldData();
            foreach (string row in fieldData)
            {
                // The code reads the selected columns from index 1 in select order: 1 recnum, 2
                // clctyp, 3 to 6 the debit accounts, 7 crdact, 8 crdsub, 9 clcnme and 10 empsub.
                fields = MBString.ConvertToStringArray(row);
                calcType = (int)MBString.Str_Num_Val(fields[2]);
                switch (calcType)
                {
                    // Type 1 checks only the credit account: a zero account is listed, and a
                    // nonzero one is listed only when it has no lgract record. The break inside
                    // leaves the switch, so a valid account adds nothing.
                    case 1:
                        if (MBString.Str_Num_Val(fields[7]) > 0.0M)
                        {
                            if (!(MiddleMan.GetField(connection, "lgract", "recnum", fields[7], "recnum") == string.Empty))
                            {
                                break;
                            }
                            accountList = accountList + separator + fields[1] + " - " + fields[9];
                            separator = ", ";

                        }    
                        else
                        {
                            accountList = accountList + separator + fields[1] + " - " + fields[9];
                            separator = ", ";
                        }
                        break;
                    // Type 5 skips the account checks but still reaches the subaccount check
                    // below.
                    case 5:
                        break;
                    default:
                        // Columns 3 to 7 are checked in order. An existing account moves on to the
                        // next column, and a zero column 4 is passed over when equipment is
                        // unavailable. The first missing or zero account lists the calculation and
                        // leaves the loop, so each calculation is listed at most once from here.
                        for (int i = 3; i <= 7; i++)
                        {
                            if (MBString.Str_Num_Val(fields[i]) > 0.0M)
                            {
                                if (!(MiddleMan.GetField(connection, "lgract", "recnum", fields[i], "recnum") == string.Empty))
                                {
                                    continue;
                                }
                                accountList = accountList + separator + fields[1] + " - " + fields[9];
                                separator = ", ";
                                break;
                            }
                            else if (i == 4 && !GateKeeper.Is_Equipment_Available())
                            {
                                continue;
                            }
                            else
                            {
                                accountList = accountList + separator + fields[1] + " - " + fields[9];
                                separator = ", ";
                                break;
                            }
                        }
                        break;
                }
                // The subaccount check runs for every calculation type. It applies when the credit
                // account is set, empsub is zero, and that account's subact is positive.
                if (MBString.Str_Num_Val(fields[7]) > 0.0M && MBString.Str_Num_Val(fields[10]) == 0.0M && MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", fields[7], "recnum")) > 0.0M)
                {
                    // A nonzero crdsub must exist in lgrsub under this credit account; a zero
                    // crdsub is listed straight away.
                    if (MBString.Str_Num_Val(fields[8]) > 0.0M)
                    {
                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        dictionary.Add("recnum", fields[8]);
                        dictionary.Add("ctract", fields[7]);
                        if (!MiddleMan.RecordExists(connection, "lgrsub", dictionary))
                        {
                            subaccountList = subaccountList + subSeparator + fields[1] + " - " + fields[9];
                            subSeparator = ", ";
                        }
                    }
                    else
                    {
                        subaccountList = subaccountList + subSeparator + fields[1] + " - " + fields[9];
                        subSeparator = ", ";
                    }
                }
            }
            // Both messages can appear for one run, and either one alone makes the result -1.
            if (accountList.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to complete this process. Ledger accounts on the following payroll calculations are missing or are not valid:\r" + accountList);
                result = -1;
            }
            if (subaccountList.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to complete this process. Subaccounts on the following payroll calculations are missing or are not valid:\r" + subaccountList);
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Checks that the issuer account exists in LgrAct and that the card subaccount exists
        /// under it in lgrsub. The first failure shows a message and returns false. postToArchive
        /// only adds "archive " to the message wording; the caller chooses which connection is
        /// queried.
        /// </summary>
        public static bool CreditCardAccountsExist(Connection connection, decimal issuerAccount, decimal cardSubaccount, bool postToArchive)
        {
            string accountType = string.Empty;
            if (postToArchive)
            {
                accountType = "archive ";
            }
            if (!MiddleMan.RecordExists(connection, "LgrAct", issuerAccount.ToString(), "recnum"))
            {
                MBMessageBox.mbMsgBox("Card issuer account is not valid. Account# " + issuerAccount.ToString() + " does not exist in the " + accountType + "general ledger.");
                return false;
            }
            Dictionary<string, string> keys = new Dictionary<string, string>();
            keys.Add("recnum", cardSubaccount.ToString());
            keys.Add("ctract", issuerAccount.ToString());
            if (!MiddleMan.RecordExists(connection, "lgrsub", keys))
            {
                MBMessageBox.mbMsgBox("Credit card account is not valid. Subaccount# " + cardSubaccount.ToString() + " does not exist in the " + accountType + "general ledger.");
                return false;
            }
            return true;
        }
    }
}
