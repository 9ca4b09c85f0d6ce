/*
 * Builds and checks the ledger distribution for one posting. Lgr_Mak_Grd reads every row of an
 * MBGrid using the column names listed in the grid's Tag and turns each row into a line of
 * description, account, subaccount, debit and credit. It returns those lines in LgrGrd as
 * tab-separated fields, with each row ending in a carriage return. The operation code Opr decides
 * how columns map to debits and credits, which rows are merged by account and subaccount, and
 * which lines are added after the row loop from the owning form's Text1 text boxes: receivable,
 * payable, tax, holdback, cash, cost of goods and inventory. Along the way it runs account, part,
 * serial-number and cost-type checks and totals work-in-process, job and equipment costs into the
 * ref outputs. A failed check shows a message or focuses the grid and returns -1; a full pass
 * returns 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Posting
{
	internal partial class LedgerProcessor
    {

        // lgr_Mak_Grd
        public static int Lgr_Mak_Grd(int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst, ref string LgrGrd, MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt, ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride, decimal curTaxOverride, bool blnOverrideBilling, decimal creditCardControllingAccount, decimal creditCardSubAccount, PayableInvoice payableInvoiceToVoid, ServiceInvoice serviceInvoiceToVoid, List<string> payableHoldbackBillPST, ref decimal[] ledgerCostByType)
        {
            // This function tests to see if a ledger transaction is out of balance or if accounts are valid
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string archiveText = "";
                string userDefined = "";
                string settingName;
                string settingValue = "";
                string tableName;
                // Running sums of the debit and credit of every counted grid row, taken before any
                // Rvers swap. The payable holdback lines also add to totalDebits. The cash check
                // and deposit cases use these sums as their offsetting amount, and the journal
                // cases compare them to test balance.
                decimal totalDebits = 0m;
                decimal totalCredits = 0m;
                decimal swap;
                // Collects, for bill-type operations (11, 13, 26), the difference between what a
                // negative-quantity inventory row was billed at and its line cost. A non-zero
                // total becomes an "Inventory Offset" line on the account that Lgr_Inv_Method
                // returned in inventoryOffsetAccount.
                decimal inventoryOffset = 0m;
                // Passed by ref to Lgr_Vfy_Prt on every quantity row, so it carries a running
                // value across rows. After the loop it drives the "Inventory Allocation" line for
                // Opr 23 and the cost-of-goods lines for Opr 22.
                decimal inventoryCostTotal = 0m;
                // For invoices (Opr 22), the sum of each row's lineInventoryCost. The
                // cost-of-goods step adds it to Cst and compares it with inventoryCostTotal to
                // move the WIP or job variance.
                decimal invoiceCostOfGoods = 0m;
                // Filled by ref from Lgr_Vfy_Srv_Sub_Accnts when the taxable or non-taxable markup
                // accounts are checked. They become the subaccount field of the markup and
                // override lines.
                decimal taxableSubaccount = 0m;
                decimal nonTaxableSubaccount = 0m;
                decimal amount = 0m;
                int lineCount = 0;
                // 0 until the first consolidated row has been stored, then -1. While it is 0 the
                // consolidated arrays are still null, so both the index search and the final
                // Lgr_Con_Act call are skipped.
                int consolidating = 0;
                int consolidatedIndex;
                // Parallel arrays for consolidated lines, indexed from 1 and grown by
                // Array.Resize; slot 0 is never filled. A given index holds the same account and
                // subaccount pair in every array.
                decimal[] consolidatedAccounts = null;
                decimal[] consolidatedSubaccounts = null;
                decimal[] consolidatedDebits = null;
                decimal[] consolidatedCredits = null;
                string[] consolidatedDescriptions = null;
                // One-element arrays handed by ref to Lgr_Vfy_Prt with each quantity row. This
                // method only passes them on and does not read them itself.
                var partAccounts = new decimal[1];
                var partSubaccounts = new decimal[1];
                var partAmounts = new decimal[1];
                // Set by GL.Lgr_Inv_Method through its ref argument. It is the account used for
                // "Inventory Offset" lines, and if it parses to 0 while an offset exists, the
                // posting is refused.
                string inventoryOffsetAccount = "";

                // current line values
                string description = "";
                decimal account = 0m;
                decimal subaccount = 0m;
                decimal debit = 0m;
                decimal credit = 0m;
                int accountType = 0;
                int costType = 0;
                decimal partNumber = 0m;
                string serialNumber = "";
                decimal quantity = 0m;
                decimal unitPrice = 0m;
                decimal toLocation = 0m;
                decimal fromLocation = 0m;
                decimal lineCost = 0m;
                decimal lineInventoryCost = 0m;

                // The cost totals, LgrGrd and Igd start from zero or empty on every call. The
                // variance refs (curWIPVariance, curJobVariance, curEqpVariance) are not reset
                // here and accumulate onto whatever the caller passed in.
                LgrGrd = "";
                Cst = 0m;
                Abc = 0m;
                Eqc = 0m;
                Abe = 0m;
                Igd = "";
                WIPCst = 0m;
                // lgac holds an optional holdback line and lgrgrd a saved copy of the
                // distribution. Together they let the invoice cases rebuild LgrGrd with the
                // receivable line at the top, the holdback next, then the grid lines.
                string lgac = "";
                string lgrgrd = LgrGrd;

                // archiveText is spliced into the "not found in the ... chart of accounts"
                // messages. With a non-zero PstArc they read "archive chart of accounts";
                // otherwise they read "chart of accounts".
                if (PstArc != 0)
                {
                    archiveText = "archive ";
                }

                // Sized to GridX.Cols so that entries 1 to Cols-1 line up with grid column
                // indexes. Index 0 stays null, and grid column 0 is never read by the row loop.
                var colName = new string[GridX.Cols - 1 + 1];

                // The Tag text is a comma-separated list. Each Str_Nxt_Str call takes the next
                // entry off strcol by ref, and a second call splits that entry at "." with
                // colName[i] passed by ref. The row loop then compares colName against bare column
                // names such as dbtamt or prtnum.
                var strcol = GridX.Tag.ToString();
                for (int i = 1; i <= GridX.Cols - 1; i++)
                {
                    colName[i] = MBString.Str_Nxt_Str(1, ref strcol, ",");
                    tableName = MBString.Str_Nxt_Str(1, ref colName[i], ".");
                }

                // Only invoices (22) and warehouse allocation (23) read a stock-verification
                // setting. The setting name is padded to 150 characters and upper-cased before it
                // is looked up in MscTbl, so it matches that table's key form. Every other Opr
                // leaves settingValue empty.
                switch (Opr)
                {
                    case 22:
                        {
                            // Invoice (act flag based)
                            settingName = "VerifyStock";
                            settingName = MBString.Str_Pad_Wrd(settingName, 150, false).ToUpper();
                            settingValue = MiddleMan.GetField(connection, "MscTbl", "DtaLin", settingName, "dtanme");
                            break;
                        }

                    case 23:
                        {
                            // Allocate Inventory (act flag based)
                            settingName = "VfyAlcStk";
                            settingName = MBString.Str_Pad_Wrd(settingName, 150, false).ToUpper();
                            settingValue = MiddleMan.GetField(connection, "MscTbl", "DtaLin", settingName, "dtanme");
                            break;
                        }
                }

                // act is true only when the stored text equals "TRUE" ignoring case. It is false
                // for every Opr other than 22 and 23, and it is handed to Lgr_Vfy_Prt with each
                // quantity row.
                bool act = settingValue.ToUpper() == "TRUE";

                // verfify act stock
                int inventoryMethod = GL.Lgr_Inv_Method(connection, ref inventoryOffsetAccount);
                if (!Lgr_Part_Qty_Validation(connection, Opr, GridX, PstArc != 0, colName, inventoryMethod, payableInvoiceToVoid, serviceInvoiceToVoid))
                {
                    return -1;
                }

                // Fetches the owning form's Text1 text-box array by reflection. The indexes used
                // below are fixed positions on that form, and the same index means different
                // fields under different Opr values. For example, box 25 is the total for A/R and
                // A/P in the Standard edition, while box 43 is the service invoice total.
                var vbxTextBox = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(GridX.FindForm(), "Text1");
                // When the Canada edition has no QST-paid account for this tax code, pstamt
                // columns are folded into the row's debit and unit price. When such an account
                // exists, pstamt is ignored here.
                var canadaQstAccount = CanadaTaxCodeHasQSTPaidAccount(connection, Opr, vbxTextBox);
                var accountList = GetCanadaSalesTaxPaidAccounts();
                var serialNumberErrorList = new List<string>();
                // A fresh array replaces whatever the caller passed, so the ref output always has
                // ten slots. A row's costType is used directly as the index and must fall between
                // 0 and 9, or the indexing throws IndexOutOfRangeException.
                ledgerCostByType = new decimal[10];  // ledger cost by category type
                // Accounts that carried a non-zero WIP or job amount while their cost type was 0.
                // The list is later passed to BlockedAccountUnassignedCostType with the per-type
                // totals.
                var canadaAccountSaved = new List<decimal>();

                // Rows run from 1 to the last filled row reported by GridManager.Fnd_Lst, so row 0
                // is never parsed. Each row is read in full, then counted, checked, consolidated
                // or written, and finally totaled.
                for (int row = 1; row <= GridManager.Fnd_Lst(GridX); row++)
                {
                    // Each value is cleared at the top of every row, so a column this grid lacks
                    // leaves it at zero or empty instead of carrying over from the previous row.
                    // userDefined is the exception: it is not cleared and keeps the last usrdf1
                    // text seen.
                    description = "";
                    account = 0m;
                    subaccount = 0m;
                    debit = 0m;
                    credit = 0m;
                    accountType = 0;
                    costType = 0;
                    partNumber = 0m;
                    serialNumber = "";
                    quantity = 0m;
                    unitPrice = 0m;
                    toLocation = 0m;
                    fromLocation = 0m;
                    lineCost = 0m;
                    lineInventoryCost = 0m;
                    // Columns are read left to right, and a later column overwrites an earlier one
                    // that sets the same variable. The pstamt and invloc branches read quantity,
                    // so they see a quantity only if the quantity column comes before them in the
                    // Tag order.
                    for (int i = 1; i <= GridX.Cols - 1; i++)
                    {
                        if (colName[i] == "dscrpt" || colName[i] == "prtdsc" || colName[i] == "dsc666")
                        {
                            description = GridX.get_TextMatrix(row, i);
                        }
                        else if (colName[i] == "usrdf1")
                        {
                            userDefined = GridX.get_TextMatrix(row, i);
                        }

                        else if (colName[i] == "lgract" || colName[i] == "actnum" || colName[i] == "dbtact")
                        {
                            // The account number's ledger record supplies acttyp and csttyp as one
                            // tab-separated string. Each Str_Nxt_Stx peels off one field.
                            // accountType values 3, 13 and 14 select the WIP, job and equipment
                            // totals below, and costType picks the ledgerCostByType slot.
                            account = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                            var accountData = MiddleMan.GetField(connection, "LgrAct", "acttyp,csttyp", account.ToString(), "recnum");
                            accountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountData, "\t"));
                            costType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountData, "\t"));
                        }
                        else if (colName[i] == "subact" || colName[i] == "dbtsub" || colName[i] == "lgrsub")
                        {
                            subaccount = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "dbtamt")
                        {
                            debit = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "crdamt")
                        {
                            credit = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "extprc")
                        {
                            // On sales-style grids the extended price (extprc) is stored as a
                            // credit, while extended or invoice totals (extttl, invttl) are stored
                            // as a debit. If a grid has both dbtamt/crdamt and these columns,
                            // whichever appears later in the Tag wins.
                            credit = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "extttl" || colName[i] == "invttl")
                        {
                            debit = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }

                        else if (colName[i] == "pstamt")
                        {
                            // PST goes into cost only in the Canada edition without a QST-paid
                            // account. For A/P invoices (11) it applies only when there are no
                            // holdback PST entries, because those entries are posted as their own
                            // lines after the loop; for 12, 13 and 26 it always applies. The
                            // amount is added to debit, and when quantity is already known its
                            // per-unit share is added to unitPrice. Example: pstamt 14 with
                            // quantity 7 adds 14 to debit and 2 to unitPrice.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada && !canadaQstAccount)
                            {
                                if (Opr == 11 && payableHoldbackBillPST.Count == 0)
                                {
                                    debit = debit + MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                    if (quantity != 0m)
                                    {
                                        unitPrice = unitPrice + MBString.Str_Num_Val(GridX.get_TextMatrix(row, i)) / quantity;
                                    }
                                }
                                if (Opr == 12 || Opr == 13 || Opr == 26)
                                {
                                    debit = debit + MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                    if (quantity != 0m)
                                    {
                                        unitPrice = unitPrice + MBString.Str_Num_Val(GridX.get_TextMatrix(row, i)) / quantity;
                                    }
                                }
                            }
                        }
                        else if (colName[i] == "prtnum" || colName[i] == "tkfprt")
                        {
                            partNumber = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "invloc")
                        {
                            // The stock-location column means a different direction per operation.
                            // Transfers (24, 25) ignore it. Bills (11, 13, 26) treat it as the
                            // destination for positive quantity and the source for negative
                            // quantity. Invoices (22) do the reverse. Allocation (23) always
                            // treats it as the source.
                            switch (Opr)
                            {
                                case 24:
                                case 25:
                                    {
                                        // Transfer
                                        break;
                                    }

                                case 11:
                                case 13:
                                case 26:
                                    {
                                        // Bill
                                        switch (quantity)
                                        {
                                            // Example: a bill row with quantity -3 and location 4
                                            // sets fromLocation to 4, as when goods are returned
                                            // out of stock. The same row with quantity 3 sets
                                            // toLocation to 4.
                                            case var @case when @case < 0:
                                                {
                                                    fromLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                                    break;
                                                }

                                            default:
                                                {
                                                    toLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                                    break;
                                                }
                                        }

                                        break;
                                    }

                                case 22:
                                    {
                                        // Invoice
                                        switch (quantity)
                                        {
                                            case var case1 when case1 < 0:
                                                {
                                                    toLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                                    break;
                                                }

                                            default:
                                                {
                                                    fromLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                                    break;
                                                }
                                        }

                                        break;
                                    }

                                case 23:
                                    {
                                        // alc
                                        fromLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                                        break;
                                    }
                            }
                        }
                        else if (colName[i] == "dstloc")
                        {
                            toLocation = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "serial" || colName[i] == "sernum")
                        {
                            serialNumber = GridX.get_TextMatrix(row, i);
                        }
                        else if (colName[i] == "linqty" || colName[i] == "extqty" || colName[i] == "invqty")
                        {
                            // quantity feeds the pstamt unit-price share, the invloc direction,
                            // the part check, the serial-uniqueness test and the credit-memo
                            // offset. Any non-zero value sends the row through Lgr_Vfy_Prt for the
                            // operations listed below.
                            quantity = MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                        else if (colName[i] == "linprc" || colName[i] == "invcst" || colName[i] == "prtprc")
                        {
                            // Price columns are added together rather than assigned, so a pstamt
                            // share added earlier in the same row, or a second price column, both
                            // stay in unitPrice.
                            unitPrice = unitPrice + MBString.Str_Num_Val(GridX.get_TextMatrix(row, i));
                        }
                    }

                    // For allocation rows that name a part, a row with both a source and a
                    // destination is a bin transfer and carries no amount. A row with only a
                    // destination moves its amount from debit to credit. The amounts are set again
                    // from lineCost further down.
                    if (Opr == 23 && partNumber > 0m)
                    {
                        if (fromLocation > 0m && toLocation > 0m)
                        {
                            // must be bin tranfer(but only send one value)
                            debit = 0m;
                            credit = 0m;
                        }
                        else
                        {
                            if (toLocation > 0m)
                            {
                                credit = debit;
                                debit = 0m;
                            }
                        }
                    }

                    // A row counts when it has an account, any non-zero amount, or, for
                    // allocation, a part number. Rows that fail this test add nothing to the
                    // totals, get no checks and produce no line.
                    if (account > 0m || Math.Abs(debit) > 0m || Math.Abs(credit) > 0m || Opr == 23 && partNumber > 0m)
                    {
                        lineCount = lineCount + 1;
                        totalDebits += debit;
                        totalCredits += credit;
                        // Only amounts of more than 0.004 in either column trigger account
                        // verification, so a row whose amounts are all within half a cent of zero
                        // skips it. A caller passing a non-zero NoVfy skips verification entirely.
                        // On failure the grid gets focus and -1 is returned.
                        if (Math.Abs(debit) > 0.004m || Math.Abs(credit) > 0.004m)
                        {
                            if (NoVfy == 0)
                            {
                                if (GL.Lgr_Vfy_Act(connection, LedgerProps.LgrDed, Opr, account, subaccount, row) != 0)
                                {
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                            }
                        }

                        // Rows with a quantity on bills, invoices, allocations and credit-card
                        // payables are checked as parts. Other operations carry the quantity but
                        // skip this block.
                        if (quantity != 0m)
                        {
                            // check and add qty is present
                            switch (Opr)
                            {
                                case 11:
                                case 13:
                                case 22:
                                case 23:
                                case 26:
                                    {
                                        var aa = "";
                                        // Besides returning non-zero on failure, Lgr_Vfy_Prt
                                        // receives quantity, serialNumber, Igd, lineCost,
                                        // lineInventoryCost, inventoryCostTotal, the part arrays,
                                        // dblArcInv and dblInvAmt by ref. The values it leaves in
                                        // lineCost, lineInventoryCost and inventoryCostTotal are
                                        // what the consolidation, variance and cost-of-goods steps
                                        // below read.
                                        if (GL.Lgr_Vfy_Prt(connection, false, LedgerProps.LgrDed, Opr, Rvers, partNumber, account, fromLocation, toLocation, ref quantity, ref serialNumber, ref Igd, row, unitPrice, ref lineCost, ref lineInventoryCost, ref inventoryCostTotal, act, ref partAccounts, ref partSubaccounts, ref partAmounts, inventoryMethod, ref dblArcInv, ref dblInvAmt, out aa) != 0)
                                        {
                                            FormManager.Frm_Set_Fcs(GridX);
                                            return -1;
                                        }

                                        // Serial uniqueness is only tested for stock coming in: no
                                        // source, a destination, a part, a serial, positive
                                        // quantity, and not an invoice. serialNumberErrorList is
                                        // shared across rows and passed by ref, so serials
                                        // repeated within the grid can be compared; lineCount
                                        // identifies the line being checked.
                                        if (fromLocation == 0m && toLocation > 0m && partNumber > 0m && serialNumber.Length > 0 && Opr != 22 && quantity > 0m)
                                        {
                                            var serialNumberError = "";
                                            if (!GL.Lgr_Vfy_Is_Unique_Serial_Number(false, out serialNumberError, lineCount, partNumber, serialNumber, ref serialNumberErrorList))
                                            {
                                                FormManager.Frm_Set_Fcs(GridX);
                                                return -1;
                                            }
                                        }

                                        break;
                                    }

                                default:
                                    {
                                        break;
                                    }
                            }
                        }

                        // A reversing post (Rvers -1) swaps debit and credit after the checks and
                        // after the row has been added to totalDebits and totalCredits. Those two
                        // totals therefore stay in grid orientation, while the written lines and
                        // cost totals are reversed.
                        if (Rvers == -1)
                        {
                            // reverse debit and credit
                            swap = debit;
                            debit = credit;
                            credit = swap;
                        }
                        // -----------------------------
                        // Consolidate Lines
                        switch (Opr)
                        {
                            // These operations merge rows into one line per account and subaccount
                            // before output. Every other operation writes each row straight into
                            // LgrGrd.
                            case 5:
                            case 6:
                            case 11:
                            case 12:
                            case 13:
                            case 22:
                            case 23:
                            case 26:
                                switch (Opr)
                                {
                                    // For allocation, a source-only row is debited and a
                                    // destination-only row is credited at lineCost from
                                    // Lgr_Vfy_Prt. A row with both locations keeps the zero
                                    // amounts set earlier.
                                    case 23:
                                        if (fromLocation > 0m && toLocation == 0m)
                                            debit = lineCost;
                                        if (toLocation > 0m && fromLocation == 0m)
                                            credit = lineCost;

                                        break;

                                    case 11:
                                    case 13:
                                    case 26:
                                        // On a bill-type credit memo posted to the inventory
                                        // account, the line is reset to cost and the difference
                                        // goes to inventoryOffset. Example: debit -100 with
                                        // lineCost -90 makes debit -90 and adds -10 to the offset.
                                        // That later becomes a credit of 10 on the offset account.
                                        if (account == LedgerProps.LgrDed[3] && quantity < 0m)
                                        {
                                            // To inventory and quantity is -'ve(credit memo)
                                            inventoryOffset += debit - lineCost;
                                            debit = lineCost;
                                        }

                                        break;
                                    case 22:
                                        // Invoices keep the grid amounts on the line and only
                                        // collect the inventory cost for the cost-of-goods step.
                                        invoiceCostOfGoods += lineInventoryCost;

                                        break;
                                }

                                // A linear search over slots 1 to the upper bound finds an
                                // existing line with the same account and subaccount.
                                // consolidatedIndex stays 0 when nothing matches or when no line
                                // has been stored yet.
                                consolidatedIndex = 0;
                                if (consolidating == -1)
                                {
                                    int index = 1;
                                    while (index <= consolidatedAccounts.GetUpperBound(0))
                                    {
                                        if (consolidatedAccounts[index] == account && consolidatedSubaccounts[index] == subaccount)
                                        {
                                            consolidatedIndex = index;
                                            break;
                                        }
                                        index += 1;
                                    }
                                }
                                // A new pair grows all five arrays by one. Example: rows on
                                // 5000/0, 5100/0 and 5000/0 create slot 1 (arrays of length 2),
                                // then slot 2 (length 3). The third row reuses slot 1 and its
                                // amounts are added to it.
                                if (consolidatedIndex == 0)
                                {
                                    if (consolidating == 0)
                                    {
                                        consolidating = -1;
                                        consolidatedIndex = 1;

                                    }
                                    else
                                    {
                                        consolidatedIndex = consolidatedAccounts.GetUpperBound(0) + 1;

                                    }

                                    Array.Resize<decimal>(ref consolidatedAccounts, consolidatedIndex + 1);
                                    Array.Resize<decimal>(ref consolidatedDebits, consolidatedIndex + 1);
                                    Array.Resize<decimal>(ref consolidatedSubaccounts, consolidatedIndex + 1);
                                    Array.Resize<decimal>(ref consolidatedCredits, consolidatedIndex + 1);
                                    Array.Resize<string>(ref consolidatedDescriptions, consolidatedIndex + 1);
                                    consolidatedDescriptions[consolidatedIndex] = description;
                                    consolidatedAccounts[consolidatedIndex] = account;
                                    consolidatedSubaccounts[consolidatedIndex] = subaccount;

                                }
                                else
                                {
                                    // When a second row lands on a line, that line's text becomes
                                    // "Consolidated" and the first row's description is dropped.
                                    consolidatedDescriptions[consolidatedIndex] = "Consolidated";

                                }

                                // Debits and credits are summed separately, so a merged line can
                                // carry both columns at once.
                                consolidatedDebits[consolidatedIndex] += debit;
                                consolidatedCredits[consolidatedIndex] += credit;
                                break;

                            default:
                                {
                                    switch (Opr)
                                    {
                                        // For operation 28 only rows with a non-zero debit are
                                        // written, although every counted row still adds to the
                                        // totals. The cash line added at the end balances against
                                        // totalDebits.
                                        case 28:
                                            {

                                                if (Math.Abs(debit) > 0m)
                                                {
                                                    LgrGrd += description + "\t" + account + "\t" + subaccount + "\t" + debit + "\t" + credit + "\t" + userDefined + "\r";

                                                }
                                                break;
                                            }

                                        default:
                                            {
                                                // Cash checks (1) keep only the debit side of each
                                                // row and deposits (2) keep only the credit side.
                                                // The single cash line added at the end supplies the
                                                // other side.
                                                if (Opr == 1)
                                                    credit = 0m;
                                                if (Opr == 2)
                                                    debit = 0m;
                                                LgrGrd += description + "\t" + account + "\t" + subaccount + "\t" + debit + "\t" + credit + "\t" + userDefined + "\r";

                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        // separated for posting
                        // -----------------------------------
                        if (lineInventoryCost != 0m && Opr != 22)
                        {
                            // After the line has been written, rows with an inventory cost from
                            // Lgr_Vfy_Prt, other than invoices, have their amount replaced by that
                            // cost for the totals below. A source-only row becomes a debit and a
                            // destination-only row a credit. The line in LgrGrd keeps the earlier
                            // amount.
                            if (fromLocation > 0m && toLocation == 0m)
                                debit = lineInventoryCost;
                            if (toLocation > 0m && fromLocation == 0m)
                                credit = lineInventoryCost;

                        }
                        // ------------------------------
                        switch (accountType)
                        {
                            // Cst is the net cost (debit minus credit), while Abc adds the
                            // absolute size of both columns. Example: debit 200 then credit 50 on
                            // WIP rows gives Cst 150 and Abc 250.
                            case 3:
                                {
                                    // Work In Process. total Cst, Abc
                                    Cst = Cst + debit - credit;
                                    Abc = Abc + Math.Abs(debit) + Math.Abs(credit);
                                    WIPCst = WIPCst + debit - credit;
                                    // The variance moves by the gap between the row's line cost
                                    // and its inventory cost. Example: lineCost 100 with inventory
                                    // cost 95 lowers curWIPVariance by 5.
                                    curWIPVariance = curWIPVariance - lineCost + lineInventoryCost;
                                    // Net WIP cost is grouped by the account's cost type so that
                                    // BlockedAccountUnassignedCostType can inspect each category.
                                    ledgerCostByType[costType] = ledgerCostByType[costType] + (debit - credit);  // total up balance sheet accounts by category
                                    // Each account is recorded once, and only when it moved money
                                    // while having no cost type (0).
                                    if (costType == 0 && (debit != 0 || credit != 0) && !canadaAccountSaved.Contains(account))
                                    {
                                        canadaAccountSaved.Add(account);
                                    }

                                    break;
                                }

                            case 13:
                                {
                                    // Job Costing. total Cst, Abc
                                    Cst = Cst + debit - credit;
                                    Abc = Abc + Math.Abs(debit) + Math.Abs(credit);
                                    curJobVariance = curJobVariance - lineCost + lineInventoryCost;
                                    ledgerCostByType[costType] = ledgerCostByType[costType] + (debit - credit);
                                    if (costType == 0 && (debit != 0 || credit != 0) && !canadaAccountSaved.Contains(account))
                                    {
                                        canadaAccountSaved.Add(account);
                                    }

                                    break;
                                }

                            case 14:
                                {
                                    // Equipment Costing. total Cst, Abc
                                    Eqc = Eqc + debit - credit;
                                    // Equipment accounts feed Eqc and Abe instead of Cst and Abc,
                                    // and they do not touch ledgerCostByType or
                                    // canadaAccountSaved.
                                    Abe = Abe + Math.Abs(debit) + Math.Abs(credit);
                                    curEqpVariance = curEqpVariance - lineCost + lineInventoryCost;
                                    break;
                                }
                        }
                        // ------------------------------
                    }
                }

                // Once all rows are read, the consolidated arrays are passed with LgrGrd by ref to
                // Lgr_Con_Act. This happens only if at least one row was stored; an empty grid
                // leaves LgrGrd as it was.
                switch (Opr)
                {
                    case 5:
                    case 6:
                    case 11:
                    case 12:
                    case 13:
                    case 22:
                    case 23:
                    case 26:
                        {
                            // consolidated verfy
                            if (consolidating == -1)
                                Lgr_Con_Act(consolidatedDescriptions, consolidatedAccounts, consolidatedSubaccounts, consolidatedDebits, consolidatedCredits, ref LgrGrd);
                            break;
                        }
                }

                // ------------------------------------------------------
                // payable holdbacks taxes.
                // To record as debit as CURRENCY AND LOCAL CURRENCY is the same in this case.
                if (payableHoldbackBillPST.Count > 0)
                {
                    // Each holdback PST entry is a tab-separated string. Its first field is
                    // discarded, then debit, account and subaccount are read, and the remaining
                    // leading field is appended to the description. The lines are built separately
                    // and placed ahead of the grid lines.
                    var payableHoldbackTaxString = "";
                    foreach (var holdbackTax in payableHoldbackBillPST)
                    {
                        var holdbackLine = holdbackTax;

                        // setup line
                        MBString.Str_Nxt_Stx(ref holdbackLine, "\t");            // throw out locked flag
                        debit = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref holdbackLine, "\t"));
                        account = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref holdbackLine, "\t"));
                        subaccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref holdbackLine, "\t"));

                        // A non-empty box 61 labels each line "RITC for INV# " instead of "PST for
                        // INV# ".
                        if (vbxTextBox[61].Text.Length > 0)
                        {
                            description = "RITC for INV# ";
                        }
                        else
                        {
                            description = "PST for INV# ";
                        }

                        description += MBString.Str_Nxt_Stx(ref holdbackLine, "\t");

                        var accountData = MiddleMan.GetField(connection, "LgrAct", "acttyp,csttyp", account.ToString(), "recnum");
                        var holdbackAccountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountData, "\t"));
                        costType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref accountData, "\t"));

                        // Holdback amounts are debits only, so the cost totals add the debit
                        // without subtracting a credit. The account's type is looked up the same
                        // way as for grid rows. The variance terms reuse lineCost and
                        // lineInventoryCost as left by the last grid row.
                        switch (holdbackAccountType)
                        {
                            case 3:
                                {
                                    // Work In Process. total Cst, Abc
                                    Cst = Cst + debit;
                                    Abc = Abc + Math.Abs(debit);
                                    WIPCst = WIPCst + debit;
                                    curWIPVariance = curWIPVariance - lineCost + lineInventoryCost;
                                    ledgerCostByType[costType] = ledgerCostByType[costType] + debit;
                                    if (costType == 0 && debit != 0 && !canadaAccountSaved.Contains(account))
                                    {
                                        canadaAccountSaved.Add(account);
                                    }

                                    break;
                                }

                            case 13:
                                {
                                    // Job Costing. total Cst, Abc
                                    Cst = Cst + debit;
                                    Abc = Abc + Math.Abs(debit);
                                    ledgerCostByType[costType] = ledgerCostByType[costType] + debit;
                                    if (costType == 0 && debit != 0 && !canadaAccountSaved.Contains(account))
                                    {
                                        canadaAccountSaved.Add(account);
                                    }

                                    break;
                                }

                            case 14:
                                {
                                    // Equipment Costing. total Cst, Abc
                                    Eqc = Eqc + debit;
                                    Abe = Abe + Math.Abs(debit);
                                    break;
                                }
                        }

                        totalDebits += debit;
                        // The credit field is left empty. The debit also joins totalDebits, and
                        // all holdback lines end up at the top of LgrGrd.
                        payableHoldbackTaxString += description + "\t" + account + "\t" + subaccount + "\t" + debit + "\t\t\r";
                    }
                    // add holdback in
                    LgrGrd = payableHoldbackTaxString + LgrGrd;
                }
                // ------------------------------------------------------

                // ---------- total ledger cost, but only for work types
                switch (Opr)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 11:
                    case 12:
                    case 13:
                    case 23:
                    case 26:
                        // For these work operations, a true result from
                        // BlockedAccountUnassignedCostType, given the per-type totals and the
                        // cost-type-0 accounts, stops the posting with -1. Invoices (22) and
                        // operation 28 are not checked here.
                        if (BlockedAccountUnassignedCostType(connection, ledgerCostByType, canadaAccountSaved))
                        {
                            return -1;
                        }

                        break;
                }
                // ---------- 

                switch (Opr)
                {
                    // The cash line goes to the account typed in box 10, with no subaccount and a
                    // credit equal to all row debits. It is added after the row lines and is
                    // labelled "Cash Cheque" in the Canada edition.
                    case 1:
                    case 28:
                        {
                            // Cash Check
                            var cashDescription = "Cash Check";
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                cashDescription = "Cash Cheque";
                            LgrGrd = LgrGrd + cashDescription + "\t" + MBString.Str_Num_Val(vbxTextBox[10].Text) + "\t\t\t" + totalDebits + "\r";
                            break;
                        }

                    // The deposit line is a debit of all row credits on the account in box 10, and
                    // it is placed before the row lines.
                    case 2:
                        {
                            // Cash Deposit
                            LgrGrd = "Deposit\t" + MBString.Str_Num_Val(vbxTextBox[10].Text) + "\t\t" + totalCredits + "\t\r" + LgrGrd;
                            break;
                        }

                    // Decimal comparison is exact, so general journals are refused on any
                    // difference at all, even 0.01.
                    case 3:
                        {
                            // GeneralJournal
                            if (totalDebits != totalCredits)
                            {
                                MBMessageBox.mbMsgBox("Total Debits <> Total Credits");
                                return -1;
                            }

                            break;
                        }

                    // General corrections follow the same exact balance rule as general journals.
                    case 4:
                        {
                            // General Correction
                            if (totalDebits != totalCredits)
                            {
                                MBMessageBox.mbMsgBox("Total Debits <> Total Credits");
                                return -1;
                            }

                            break;
                        }

                    // The receivable posting account must exist in the chart of accounts before
                    // anything is added. The grid lines already built are saved in lgrgrd so the
                    // A/R line can go first.
                    case 5:
                        {
                            // Customer Invoice
                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[1].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[1].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            lgac = "";
                            lgrgrd = LgrGrd;
                            // The invoice total comes from box 25 in the Standard edition and box
                            // 55 in the Canada edition. Under any other edition amount stays 0.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[25].Text);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[55].Text);
                                var holdbackAmount = MBString.Str_Num_Val(vbxTextBox[42].Text);
                                // Canada only. A non-zero holdback in box 42 needs a valid
                                // holdback-due account from lgrset.ar_hld and becomes a debit line
                                // right after the A/R line.
                                if (holdbackAmount != 0)
                                {
                                    // Holdback line item
                                    var holdbackControllingAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));
                                    if (!GL.VerifyPostingAccount(connection, holdbackControllingAccount, 0, "Holdback Due", "holdback amount"))
                                    {
                                        return -1;
                                    }
                                    lgac = "Holdback\t" + holdbackControllingAccount + "\t\t" + holdbackAmount + "\t\r";
                                }

                            }
                            // The A/R line debits the receivable account, using the customer
                            // number from box 3 as the subaccount. The order that results is A/R
                            // line, optional holdback, then the grid lines.
                            LgrGrd = "A/R Invoice\t" + LedgerProps.LgrDed[1] + "\t" + MBString.Str_Num_Val(vbxTextBox[3].Text) + "\t" + amount + "\t\r";
                            if (lgac.Length > 0)
                            {
                                LgrGrd += lgac;

                            }
                            LgrGrd += lgrgrd;
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                // Sales Tax
                                if (Math.Abs(MBString.Str_Num_Val(vbxTextBox[21].Text)) > 0m)
                                {
                                    // Standard edition. Sales tax from box 21, if non-zero, is
                                    // credited to the sales-tax posting account, which must exist.
                                    if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[8].ToString(), "recnum"))
                                    {
                                        MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[8].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                        return -1;
                                    }

                                    // When the sales-tax account uses subaccounts, the tax
                                    // district from box 9 becomes the subaccount. The district is
                                    // created on the fly if it does not yet exist under that
                                    // account, and a failure to add it aborts.
                                    var hasSubaccounts = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[8].ToString(), "recnum"));
                                    if (hasSubaccounts != 0)
                                    {
                                        // verification of and add tax district
                                        var taxDistrictText = vbxTextBox[9].Text;
                                        // Box 9 holds the district number, a space, then the name.
                                        // The number is taken up to the first space and the name
                                        // is the remainder from its third character on. That
                                        // remainder must be at least two characters long, or
                                        // Substring throws.
                                        var taxDistrictNumber = MBString.Str_Nxt_Str(1, ref taxDistrictText, " ");
                                        var taxDistrictName = taxDistrictText.Substring(2);
                                        var currSubaccountNumberAndTaxCode = new Dictionary<string, string> { { "recnum", taxDistrictNumber }, { "ctract", LedgerProps.LgrDed[8].ToString() } };
                                        if (!MiddleMan.RecordExists(connection, "lgrsub", currSubaccountNumberAndTaxCode))
                                            if (!AddTaxDistrictSubaccount(taxDistrictNumber, taxDistrictName, LedgerProps.LgrDed[8].ToString()))
                                            {
                                                return -1;
                                            }
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t" + taxDistrictNumber + "\t\t" + MBString.Str_Num_Val(vbxTextBox[21].Text) + "\r";

                                    }
                                    else
                                    {
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[21].Text) + "\r";

                                    }

                                }
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Verify account but do not write debit record. Line item 
                                var state = MiddleMan.GetField(connection, "actrec", "state_", MBString.Str_Num_Val(vbxTextBox[3].Text).ToString(), "recnum");
                                // Canada edition. Collected-tax lines are written only when the
                                // customer's stored province is Canadian. Otherwise no tax lines
                                // are added at all.
                                if (MBString.IsCanadaAddress(state))
                                {
                                    var pstCollectedAccount = 0m;
                                    var gstHstCollectedAccount = 0m;
                                    var primaryTaxCode = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, state);
                                    // The province's primary tax code supplies the PST and GST/HST
                                    // collected accounts as two tab-separated fields. If no record
                                    // is found, both accounts stay 0 and the verification below
                                    // decides.
                                    var currTaxCode = MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", primaryTaxCode.ToString(), "recnum");
                                    if (currTaxCode.Length > 0)
                                    {
                                        pstCollectedAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxCode, "\t"));
                                        gstHstCollectedAccount = MBString.Str_Num_Val(currTaxCode);
                                    }

                                    var pstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[46].Text);
                                    // GST/HST collected is the sum of two boxes (48 and 51 here).
                                    // Each non-zero amount needs its account verified before any
                                    // tax line is added, so a failed check returns -1 with no tax
                                    // lines written.
                                    var gstHstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[48].Text) + MBString.Str_Num_Val(vbxTextBox[51].Text);
                                    if (pstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, pstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxPayableCollected))
                                    {
                                        return -1;
                                    }

                                    if (gstHstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, gstHstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaFederalTaxPayableCollected))
                                    {
                                        return -1;
                                    }

                                    if (pstCollectedAmount != 0)
                                    {
                                        // For Quebec the provincial line is labelled "QST
                                        // Collected"; every other province uses "PST Collected".
                                        // Both are credits with no subaccount.
                                        if (state == "QC")
                                            LgrGrd += "QST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                        else
                                            LgrGrd += "PST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                    }

                                    if (gstHstCollectedAmount != 0)
                                    {
                                        LgrGrd += "GST/HST Collected\t" + gstHstCollectedAccount + "\t\t\t" + gstHstCollectedAmount + "\r";
                                    }

                                }

                            }
                            break;
                        }

                    // Recurring invoices follow the same layout as customer invoices. The total
                    // always comes from box 25, the holdback from box 41, and GST/HST collected
                    // from boxes 47 and 48.
                    case 6:
                        {
                            // Recurring Invoice
                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[1].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[1].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            lgac = "";
                            lgrgrd = LgrGrd;
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                var holdback = MBString.Str_Num_Val(vbxTextBox[41].Text);
                                if (holdback != 0)
                                {
                                    //  Holdback line item
                                    var holdbackControllingAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));
                                    if (!GL.VerifyPostingAccount(connection, holdbackControllingAccount, 0, "Holdback Due", "holdback amount"))
                                    {
                                        return -1;
                                    }
                                    lgac = "Holdback\t" + holdbackControllingAccount + "\t\t" + holdback + "\t\r";

                                }

                            }
                            LgrGrd = "Recurring A/R\t" + LedgerProps.LgrDed[1] + "\t" + MBString.Str_Num_Val(vbxTextBox[3].Text) + "\t" + MBString.Str_Num_Val(vbxTextBox[25].Text) + "\t\r";
                            if (lgac.Length > 0)
                            {
                                LgrGrd += lgac;

                            }
                            LgrGrd += lgrgrd;
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                // Sales Tax
                                if (Math.Abs(MBString.Str_Num_Val(vbxTextBox[21].Text)) > 0m)
                                {
                                    if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[8].ToString(), "recnum"))
                                    {
                                        MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[8].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                        return -1;
                                    }

                                    var hasSubaccounts = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[8].ToString(), "recnum"));
                                    if (hasSubaccounts != 0)
                                    {
                                        // verification of and add tax district
                                        var taxDistrictText = vbxTextBox[9].Text;
                                        var taxDistrictNumber = MBString.Str_Nxt_Str(1, ref taxDistrictText, " ");
                                        var taxDistrictName = taxDistrictText.Substring(2);
                                        var currSubaccountNumberAndTaxCode = new Dictionary<string, string> { { "recnum", taxDistrictNumber }, { "ctract", LedgerProps.LgrDed[8].ToString() } };
                                        if (!MiddleMan.RecordExists(connection, "lgrsub", currSubaccountNumberAndTaxCode))
                                            if (!AddTaxDistrictSubaccount(taxDistrictNumber, taxDistrictName, LedgerProps.LgrDed[8].ToString()))
                                            {
                                                return -1;
                                            }
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t" + taxDistrictNumber + "\t\t" + MBString.Str_Num_Val(vbxTextBox[21].Text) + "\r";

                                    }
                                    else
                                    {
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[21].Text) + "\r";

                                    }

                                }
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Verify account but do not write debit record. Line item 
                                var state = MiddleMan.GetField(connection, "actrec", "state_", MBString.Str_Num_Val(vbxTextBox[3].Text).ToString(), "recnum");
                                if (MBString.IsCanadaAddress(state))
                                {
                                    var pstCollectedAccount = 0m;
                                    var gstHstCollectedAccount = 0m;
                                    var primaryTaxCode = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, state);
                                    var currTaxCode = MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", primaryTaxCode.ToString(), "recnum");
                                    if (currTaxCode.Length > 0)
                                    {
                                        pstCollectedAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxCode, "\t"));
                                        gstHstCollectedAccount = MBString.Str_Num_Val(currTaxCode);
                                    }

                                    var pstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[46].Text);
                                    var gstHstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[47].Text) + MBString.Str_Num_Val(vbxTextBox[48].Text);
                                    if (pstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, pstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxPayableCollected))
                                    {
                                        return -1;
                                    }
                                    if (gstHstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, gstHstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaFederalTaxPayableCollected))
                                    {
                                        return -1;
                                    }

                                    if (pstCollectedAmount != 0)
                                    {
                                        if (state == "QC")
                                            LgrGrd += "QST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                        else
                                            LgrGrd += "PST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                    }

                                    if (gstHstCollectedAmount != 0)
                                    {
                                        LgrGrd += "GST/HST Collected\t" + gstHstCollectedAccount + "\t\t\t" + gstHstCollectedAmount + "\r";
                                    }

                                }

                            }
                            break;
                        }

                    case 11:
                        {
                            // Accounts payable invoice

                            var isVoid = payableInvoiceToVoid != null && payableInvoiceToVoid.RecordNumber > 0;
                            // A payable invoice counts as a void when a payable invoice to void
                            // with a positive record number is passed. In that case two further
                            // amounts are subtracted from the total: boxes 24 and 26 in Standard,
                            // boxes 49 and 50 in Canada.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[25].Text);
                                if (isVoid)
                                {
                                    amount -= MBString.Str_Num_Val(vbxTextBox[24].Text);
                                    amount -= MBString.Str_Num_Val(vbxTextBox[26].Text);
                                }

                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[58].Text);
                                if (isVoid)
                                {
                                    amount -= MBString.Str_Num_Val(vbxTextBox[49].Text);
                                    amount -= MBString.Str_Num_Val(vbxTextBox[50].Text);
                                }

                            }

                            // The payable posting account must exist before any payable lines are
                            // added.
                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[6].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[6].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            // The credit-memo gap gathered in the row loop is posted to the offset
                            // account. A positive sum is a debit and a negative sum a credit of
                            // its absolute value, and a missing offset account refuses the save.
                            if (inventoryOffset != 0m)
                            {
                                // inventory offset
                                if (MBString.Str_Num_Val(inventoryOffsetAccount) == 0m)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing posting account.\n\nSolution: Add Offset Account on the Inventory tab in option 1-8.");
                                    return -1;
                                }

                                if (inventoryOffset > 0m)
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t" + inventoryOffset + "\t\r";
                                }
                                else
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t\t" + Math.Abs(inventoryOffset) + "\r";
                                }
                            }
                            // Canada edition. GST/HST paid (boxes 46 and 47) and QST paid (box 62)
                            // use the tax code in box 60. That record supplies the province, the
                            // GST/HST paid account, the RITC account and the QST paid account, in
                            // that order.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                decimal gstHstPaidAccount = 0m;
                                decimal qstPaidAccount = 0m;
                                decimal ritcAccount = 0m;
                                var gstHstAmount = MBString.Str_Num_Val(vbxTextBox[46].Text) + MBString.Str_Num_Val(vbxTextBox[47].Text);
                                var qstAmount = MBString.Str_Num_Val(vbxTextBox[62].Text);
                                if (gstHstAmount != 0 || qstAmount != 0)
                                {
                                    var province = "";
                                    var taxAccounts = "";
                                    var taxCode = (int)MBString.Str_Num_Val(vbxTextBox[60].Text);
                                    taxAccounts = MiddleMan.GetField(connection, "ca_tax", "prvabr,gtpdac,ritcac,qtpdac", taxCode.ToString(), "recnum");
                                    province = MBString.Str_Nxt_Stx(ref taxAccounts, "\t").ToUpper();
                                    gstHstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));
                                    ritcAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));
                                    qstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));
                                    if (gstHstAmount != 0)
                                    {
                                        // The GST/HST paid account read from the tax code is
                                        // replaced by the one found by looking up the province
                                        // abbreviation. That replacement account is the one
                                        // verified and debited.
                                        gstHstPaidAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "ca_tax", "gtpdac", province.ToUpper(), "prvabr"));
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, province, gstHstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaTaxReceivablePaid, false, taxCode))
                                        {
                                            return -1;
                                        }

                                        LgrGrd += "GST/HST Paid\t" + gstHstPaidAccount + "\t\t" + gstHstAmount + "\t\r";
                                        // A non-zero RITC amount in box 61 adds a credit on the
                                        // RITC account after the GST/HST paid debit, once that
                                        // account has been verified.
                                        if (MBString.Str_Num_Val(vbxTextBox[61].Text) != 0)
                                        {
                                            // RITC
                                            if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, province, ritcAccount, GL.CanadaSalesTaxPostingAccountType.Ritc, false, taxCode))
                                            {
                                                return -1;
                                            }

                                            LgrGrd += "RITC\t" + ritcAccount + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[61].Text) + "\r";
                                        }

                                    }
                                    // A QST line is added only when the tax code names a QST paid
                                    // account. With no such account a QST amount is left off the
                                    // payable lines.
                                    if (qstAmount != 0 && qstPaidAccount > 0)
                                    {
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, province, qstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxReceivablePaid, false, taxCode))
                                        {
                                            return -1;
                                        }
                                        LgrGrd += "QST Paid\t" + qstPaidAccount + "\t\t" + qstAmount + "\t\r";

                                    }

                                }

                            }
                            // The payable line credits the payable account, using the vendor
                            // number from box 5 as the subaccount, for the total worked out above.
                            LgrGrd = LgrGrd + "A/P Invoice\t" + LedgerProps.LgrDed[6] + "\t" + MBString.Str_Num_Val(vbxTextBox[5].Text) + "\t\t" + amount + "\r";
                            // A holdback in box 42 is credited to the holdback-payable account
                            // from lgrset.ap_hld, after that account has been verified.
                            var holdAmount = MBString.Str_Num_Val(vbxTextBox[42].Text);
                            if (holdAmount != 0)
                            {
                                var holdControllingAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ap_hld", "", ""));
                                if (!GL.VerifyPostingAccount(connection, holdControllingAccount, 0, "Holdback Payable", "holdback amount"))
                                {
                                    return -1;
                                }

                                LgrGrd += "Holdback\t" + holdControllingAccount + "\t\t\t" + holdAmount + "\r";
                            }

                            // A workers comp deduction in box 14 is credited to its own posting
                            // account, which must exist.
                            if (Math.Abs(MBString.Str_Num_Val(vbxTextBox[14].Text)) > 0)
                            {
                                if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[21].ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[21].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                    return -1;
                                }

                                LgrGrd += "Workers Comp Deduction\t" + LedgerProps.LgrDed[21] + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[14].Text) + "\r";
                            }

                            break;
                        }

                    // Recurring payables take the total from box 25 (Standard) or box 51 (Canada).
                    // They add no inventory offset and no RITC line.
                    case 12:
                        {
                            // Recurring accounts payable invoice
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[25].Text);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[51].Text);
                            }

                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[6].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[6].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                var gstHstPaidAccount = 0m;
                                var qstPaidAccount = 0m;
                                var gstHstAmount = MBString.Str_Num_Val(vbxTextBox[41].Text) + MBString.Str_Num_Val(vbxTextBox[47].Text);
                                var qstAmount = MBString.Str_Num_Val(vbxTextBox[44].Text);
                                // Canada edition. The tax code comes from box 52, GST/HST from
                                // boxes 41 and 47, and QST from box 44. An empty province is
                                // passed to verification, which therefore relies on the tax code
                                // alone.
                                var taxCode = (int)MBString.Str_Num_Val(vbxTextBox[52].Text);
                                if (gstHstAmount != 0 || qstAmount != 0)
                                {
                                    var currTaxCode = MiddleMan.GetField(connection, "ca_tax", "gtpdac,qtpdac", taxCode.ToString(), "recnum");
                                    gstHstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxCode, "\t")); // GST/HST account
                                    qstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxCode, "\t")); // QST account
                                    if (gstHstAmount != 0)
                                    {
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, "", gstHstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaTaxReceivablePaid, false, taxCode))
                                        {
                                            return -1;
                                        }

                                        LgrGrd = LgrGrd + "GST/HST Paid\t" + gstHstPaidAccount + "\t\t" + gstHstAmount + "\t\r";
                                    }

                                    if (qstAmount != 0 && qstPaidAccount > 0)
                                    {
                                        if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, "", qstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxReceivablePaid, false, taxCode))
                                        {
                                            return -1;
                                        }
                                        LgrGrd = LgrGrd + "QST Paid\t" + qstPaidAccount + "\t\t" + qstAmount + "\t\r";

                                    }

                                }

                            }
                            // The recurring payable credit uses the vendor in box 5 as the
                            // subaccount. A holdback in box 43 adds a holdback-payable credit
                            // after it.
                            LgrGrd = LgrGrd + "Recurring A/P\t" + LedgerProps.LgrDed[6] + "\t" + MBString.Str_Num_Val(vbxTextBox[5].Text) + "\t\t" + amount + "\r";
                            var holdAmount = MBString.Str_Num_Val(vbxTextBox[43].Text);
                            if (holdAmount != 0)
                            {
                                var holdControllingAccount = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ap_hld", "", ""));
                                if (!GL.VerifyPostingAccount(connection, holdControllingAccount, 0, "Holdback Payable", "holdback amount"))
                                {
                                    return -1;
                                }
                                LgrGrd += "Holdback\t" + holdControllingAccount + "\t\t\t" + holdAmount + "\r";

                            }

                            break;
                        }

                    // PO receipts take the total from box 25 (Standard) or box 35 (Canada). The
                    // payable account is checked and any inventory offset is posted the same way
                    // as for payable invoices.
                    case 13:
                        {
                            // Purchase order receipt
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[25].Text);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[35].Text);
                            }

                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[6].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[6].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            if (inventoryOffset != 0m)
                            {
                                // inventory offset
                                if (MBString.Str_Num_Val(inventoryOffsetAccount) == 0m)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing posting account.\n\nSolution: Add Offset Account on the Inventory tab in option 1-8.");
                                    return -1;
                                }

                                if (inventoryOffset > 0m)
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t" + inventoryOffset + "\t\r";
                                }
                                else
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t\t" + Math.Abs(inventoryOffset) + "\r";
                                }
                            }
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                decimal gstHstPaidAccount = 0m;
                                decimal ritcAccount = 0m;
                                decimal qstPaidAccount = 0m;
                                var gstHstAmount = MBString.Str_Num_Val(vbxTextBox[34].Text);
                                var qstAmount = MBString.Str_Num_Val(vbxTextBox[37].Text);
                                if (gstHstAmount != 0 || qstAmount != 0)
                                {
                                    // Canada edition. GST/HST (box 34) or QST (box 37) is accepted
                                    // only for a vendor whose stored province is Canadian. The
                                    // accounts come from the vendor's tax code, and RITC (box 36)
                                    // adds a credit after the GST/HST paid debit.
                                    var state = MiddleMan.GetField(connection, "actpay", "state_", MBString.Str_Num_Val(vbxTextBox[5].Text).ToString(), "recnum");
                                    if (MBString.IsCanadaAddress(state))
                                    {
                                        var currTaxCode = CanadaSalesTax.GetVendorTaxCode(connection, MBString.Str_Num_Val(vbxTextBox[5].Text));
                                        var currTaxKeys = MiddleMan.GetField(connection, "ca_tax", "gtpdac,ritcac,qtpdac", currTaxCode.ToString(), "recnum");
                                        gstHstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeys, "\t"));
                                        ritcAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeys, "\t"));
                                        qstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeys, "\t"));
                                        if (gstHstAmount != 0)
                                        {
                                            if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, state, gstHstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaTaxReceivablePaid))
                                            {
                                                return -1;
                                            }

                                            LgrGrd += "GST/HST Paid\t" + gstHstPaidAccount + "\t\t" + gstHstAmount + "\t\r";
                                            if (MBString.Str_Num_Val(vbxTextBox[36].Text) != 0)
                                            {
                                                // RITC
                                                if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, state, ritcAccount, GL.CanadaSalesTaxPostingAccountType.Ritc))
                                                {
                                                    return -1;
                                                }

                                                LgrGrd += "RITC\t" + ritcAccount + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[36].Text) + "\r";
                                            }

                                        }

                                        if (qstAmount != 0 && qstPaidAccount > 0)
                                        {
                                            if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, state, qstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxReceivablePaid))
                                            {
                                                return -1;
                                            }

                                            LgrGrd += "QST Paid\t" + qstPaidAccount + "\t\t" + qstAmount + "\t\r";

                                        }

                                    }
                                    else
                                    {
                                        // Any tax amount on a receipt from a vendor without a
                                        // Canadian address stops the posting.
                                        MBMessageBox.mbMsgBox("Unable to continue. GST/HST amounts can only be calculated for vendors that have a Canadian address.");
                                        return -1;
                                    }

                                }

                            }
                            // The receipt's payable line is a credit to the payable account with
                            // the vendor subaccount, added after any tax lines.
                            LgrGrd = LgrGrd + "PO Receipt\t" + LedgerProps.LgrDed[6] + "\t" + MBString.Str_Num_Val(vbxTextBox[5].Text) + "\t\t" + amount + "\r";
                            break;
                        }

                    // The invoice type comes from the first ServInvComb box. Its setup supplies,
                    // in order, department, cash account, discount-given account, cost-of-goods
                    // account, and the taxable and non-taxable income accounts.
                    case 22:
                        {
                            // Invoices
                            var ServInvComb = TypeResolver.GetReflectedFieldFromForm<VbxComboBox[]>(GridX.FindForm(), "ServInvComb");
                            decimal invoiceType = MBString.Str_Num_Val(ServInvComb[0].Text);

                            var rs = MiddleMan.GetField(connection, "srvtyp", "dptmnt,cshact,dscgvn,invexp,taxinc,ntxinc", invoiceType.ToString(), "recnum");
                            decimal svcDepartment = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            decimal svcCashAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            decimal svcDiscountGiven = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            decimal svcInvExp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            decimal svcTaxInc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            decimal svcNonTaxInc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rs, "\t"));
                            // When service is available, the service receivable account must be
                            // set in ledger setup and exist in the chart of accounts. Either
                            // failure stops the posting with a message.
                            if (GateKeeper.Is_Service_Available() && (LedgerProps.LgrDed[2] == 0))
                            {
                                MBMessageBox.mbMsgBox("The posting account for Service Receivables has not been designated in the ledger setup." + "\n\nSolution: In option 1-7 Ledger Accounts, create a Service Receivables controlling account in the Current Assets account range." + " Then in option 1-8 General Ledger Setup, enter that account number in the Service Receivable " + "field in the Controlling Accounts section.");
                                return -1;
                            }

                            if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[2].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[2].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            // are savings entered on the markup screen ?
                            if (((curNTaxMarkup != 0m) || (curTaxMarkup != 0m)) | blnOverrideBilling)
                            {
                                // Markup or override amounts require their income accounts and
                                // department subaccounts to verify first. Taxable and non-taxable
                                // sides are each checked only if that side has a markup or an
                                // override amount.
                                if (curTaxMarkup != 0m || curTaxOverride != 0m)
                                {
                                    // verfify service accounts
                                    if (!Lgr_Vfy_Srv_Accnts(connection, svcTaxInc, invoiceType, true, PstArc))
                                    {
                                        return -1;
                                    }

                                    if (!Lgr_Vfy_Srv_Sub_Accnts(connection, svcTaxInc, svcDepartment, invoiceType, ref taxableSubaccount, true, PstArc))
                                    {
                                        return -1;
                                    }

                                }

                                if (curNTaxMarkup != 0m || curNTaxOverride != 0m)
                                {
                                    // verfify service accounts
                                    if (!Lgr_Vfy_Srv_Accnts(connection, svcNonTaxInc, invoiceType, false, PstArc))
                                    {
                                        return -1;
                                    }

                                    if (!Lgr_Vfy_Srv_Sub_Accnts(connection, svcNonTaxInc, svcDepartment, invoiceType, ref nonTaxableSubaccount, false, PstArc))
                                    {
                                        return -1;
                                    }

                                }

                                // Override billing throws away every grid line and cost total
                                // built so far, including the per-type totals and the cost-type-0
                                // account list. Only the override lines and the costs
                                // Lgr_Service_Costs adds for them remain.
                                if (blnOverrideBilling)
                                {
                                    // reset accounts
                                    LgrGrd = "";
                                    Cst = 0m;
                                    Abc = 0m;
                                    Eqc = 0m;
                                    Abe = 0m;
                                    WIPCst = 0m;
                                    curWIPVariance = 0m;
                                    curJobVariance = 0m;
                                    ledgerCostByType = new decimal[10];  // ledger cost by category type
                                    canadaAccountSaved = new List<decimal>();
                                    if (curTaxOverride != 0m)
                                    {
                                        // Each override is credited to its income account and
                                        // department subaccount. Its cost is added through
                                        // Lgr_Service_Costs into the same ref totals.
                                        LgrGrd = "Taxable Override\t" + svcTaxInc + "\t" + taxableSubaccount + "\t\t" + curTaxOverride + "\r";
                                        // cost
                                        Lgr_Service_Costs(connection, svcTaxInc, curTaxOverride, ref Cst, ref Abc, ref WIPCst, ref Eqc, ref Abe);

                                    }
                                    if (curNTaxOverride != 0m)
                                    {
                                        LgrGrd = LgrGrd + "Non-Taxable Override\t" + svcNonTaxInc + "\t" + nonTaxableSubaccount + "\t\t" + curNTaxOverride + "\r";
                                        // cost
                                        Lgr_Service_Costs(connection, svcNonTaxInc, curNTaxOverride, ref Cst, ref Abc, ref WIPCst, ref Eqc, ref Abe);

                                    }
                                }
                                else
                                {
                                    // Without override billing, the markup adjustments are added
                                    // after the grid lines as credits to the income accounts, and
                                    // their costs are added the same way.
                                    if (curTaxMarkup != 0m)
                                    {
                                        LgrGrd = LgrGrd + "Taxable Markup Adjustment\t" + svcTaxInc + "\t" + taxableSubaccount + "\t\t" + curTaxMarkup + "\r";
                                        // cost
                                        Lgr_Service_Costs(connection, svcTaxInc, curTaxMarkup, ref Cst, ref Abc, ref WIPCst, ref Eqc, ref Abe);

                                    }
                                    if (curNTaxMarkup != 0m)
                                    {
                                        LgrGrd = LgrGrd + "Non-Taxable Markup Adjustment\t" + svcNonTaxInc + "\t" + nonTaxableSubaccount + "\t\t" + curNTaxMarkup + "\r";
                                        // cost
                                        Lgr_Service_Costs(connection, svcNonTaxInc, curNTaxMarkup, ref Cst, ref Abc, ref WIPCst, ref Eqc, ref Abe);

                                    }

                                }

                                // With markups or overrides, the service receivable debit from box
                                // 43 is placed first, but only when that amount is non-zero.
                                if (MBString.Str_Num_Val(vbxTextBox[43].Text) != 0)
                                {
                                    LgrGrd = "Service Invoice\t" + LedgerProps.LgrDed[2] + "\t" + MBString.Str_Num_Val(vbxTextBox[4].Text) + "\t" + MBString.Str_Num_Val(vbxTextBox[43].Text) + "\t\r" + LgrGrd;
                                }
                            }
                            else
                            {
                                // Without markups, the receivable debit is box 43 (Standard) or
                                // box 118 (Canada), uses the customer number in box 4 as its
                                // subaccount, and goes at the top.
                                if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                                {
                                    amount = MBString.Str_Num_Val(vbxTextBox[43].Text);
                                }
                                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    amount = MBString.Str_Num_Val(vbxTextBox[118].Text);
                                }

                                LgrGrd = "Service Invoice\t" + LedgerProps.LgrDed[2] + "\t" + MBString.Str_Num_Val(vbxTextBox[4].Text) + "\t" + amount + "\t\r" + LgrGrd;

                            }
                            // jobs/invoices
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                // Sales Tax
                                var salesTax = MBString.Str_Num_Val(vbxTextBox[53].Text);
                                // Standard edition. Sales tax from box 53 follows the same
                                // district rule as customer invoices, using box 74 as the district
                                // source.
                                if (Math.Abs(salesTax) > 0m)
                                {
                                    if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[8].ToString(), "recnum"))
                                    {
                                        MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[8].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the chart of accounts!");
                                        return -1;
                                    }

                                    var hasSubaccounts = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[8].ToString(), "recnum"));
                                    if (hasSubaccounts != 0)
                                    {
                                        // verification of and add tax district
                                        var taxDistrictText = vbxTextBox[74].Text;
                                        var taxDistrictNumber = MBString.Str_Nxt_Str(1, ref taxDistrictText, " ");
                                        var taxDistrictName = taxDistrictText.Substring(2);
                                        var currTaxNumAndCode = new Dictionary<string, string> { { "recnum", taxDistrictNumber }, { "ctract", LedgerProps.LgrDed[8].ToString() } };
                                        if (!MiddleMan.RecordExists(connection, "lgrsub", currTaxNumAndCode))
                                            if (!AddTaxDistrictSubaccount(taxDistrictNumber, taxDistrictName, LedgerProps.LgrDed[8].ToString()))
                                            {
                                                return -1;
                                            }
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t" + taxDistrictNumber + "\t\t" + salesTax + "\r";

                                    }
                                    else
                                    {
                                        LgrGrd = LgrGrd + "Sales Tax\t" + LedgerProps.LgrDed[8] + "\t\t\t" + salesTax + "\r";

                                    }

                                }
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Canada edition. The province is read from box 56 on the form
                                // rather than from the customer record. PST collected is box 109
                                // and GST/HST collected is boxes 105 plus 113.
                                var state = vbxTextBox[56].Text;
                                // Verify account but do not write debit record. Line item 
                                if (MBString.IsCanadaAddress(state))
                                {
                                    var pstCollectedAccount = 0m;
                                    var gstHstCollectedAccount = 0m;
                                    var primaryTaxCode = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, state);
                                    var currTaxCode = MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", primaryTaxCode.ToString(), "recnum");
                                    if (currTaxCode.Length > 0)
                                    {
                                        pstCollectedAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxCode, "\t"));
                                        gstHstCollectedAccount = MBString.Str_Num_Val(currTaxCode);
                                    }

                                    var pstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[109].Text);
                                    var gstHstCollectedAmount = MBString.Str_Num_Val(vbxTextBox[105].Text) + MBString.Str_Num_Val(vbxTextBox[113].Text);
                                    if (pstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, pstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxPayableCollected))
                                    {
                                        return -1;
                                    }
                                    if (gstHstCollectedAmount != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, state, gstHstCollectedAccount, GL.CanadaSalesTaxPostingAccountType.CanadaFederalTaxPayableCollected))
                                    {
                                        return -1;
                                    }

                                    if (pstCollectedAmount != 0)
                                    {
                                        if (state == "QC")
                                            LgrGrd += "QST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                        else
                                            LgrGrd += "PST Collected\t" + pstCollectedAccount + "\t\t\t" + pstCollectedAmount + "\r";
                                    }

                                    if (gstHstCollectedAmount != 0)
                                    {
                                        LgrGrd += "GST/HST Collected\t" + gstHstCollectedAccount + "\t\t\t" + gstHstCollectedAmount + "\r";
                                    }

                                }

                            }
                            // Cash received in box 45 needs the invoice type's cash account to be
                            // set, to exist and to be active. It then posts a debit to cash and an
                            // equal credit to the service receivable on the customer's subaccount.
                            var cashReceived = MBString.Str_Num_Val(vbxTextBox[45].Text);
                            if (Math.Abs(cashReceived) > 0m)
                            {
                                // cash account
                                if (svcCashAccount == 0m)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing 'Cash Account' on invoice " + "type setup.");
                                    return -1;
                                }

                                if (!MiddleMan.RecordExists(connection, "LgrAct", svcCashAccount.ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Ledger account number " + svcCashAccount.ToString().Trim() + " on invoice" + " type setup is not valid.");
                                    return -1;
                                }

                                if (MiddleMan.RecordIsInactive(connection, "lgract", svcCashAccount.ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Cash Account number " + svcCashAccount.ToString().Trim() + " on invoice" + " type setup is inactive.");
                                    return -1;
                                }

                                decimal debitAccount = svcCashAccount;
                                decimal debitSubaccount = 0m;
                                decimal creditAccount = LedgerProps.LgrDed[2];
                                decimal creditSubaccount = MBString.Str_Num_Val(vbxTextBox[4].Text);
                                LgrGrd = LgrGrd + "Cash\t" + debitAccount + "\t" + debitSubaccount + "\t" + cashReceived + "\t\r";
                                LgrGrd = LgrGrd + "Cash\t" + creditAccount + "\t" + creditSubaccount + "\t\t" + cashReceived + "\r";
                            }

                            // jobs/invoices
                            if (Math.Abs(inventoryCostTotal) > 0m)
                            {
                                // cost of goods
                                if (svcInvExp == 0m)
                                {
                                    MBMessageBox.mbMsgBox("Missing Cost of Goods account on setup for Invoice Type " + invoiceType.ToString().Trim() + ".");
                                    return -1;
                                }

                                if (!MiddleMan.RecordExists(connection, "LgrAct", svcInvExp.ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Cost of Goods account on setup for Invoice Type " + invoiceType.ToString().Trim() + " is not valid.");
                                    return -1;
                                }

                                if (MiddleMan.RecordIsInactive(connection, "lgract", svcInvExp.ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Cost of Goods account on setup for Invoice Type " + invoiceType.ToString().Trim() + " is inactive.");
                                    return -1;
                                }

                                // A non-zero inventory cost moves stock value into cost of goods
                                // once the invoice type's cost-of-goods account is set, exists and
                                // is active.
                                decimal debitAccount = svcInvExp;
                                decimal debitSubaccount;

                                // If the cost-of-goods account uses subaccounts, the invoice
                                // type's department becomes the subaccount. It must be set and
                                // must not be inactive; an account without subaccounts posts to
                                // subaccount 0.
                                var hasSubaccounts = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", debitAccount.ToString(), "recnum"));
                                if (hasSubaccounts > 0)
                                {
                                    // department
                                    if (svcDepartment != 0m)
                                    {

                                        var departmentData = new Dictionary<string, string> { { "recnum", svcDepartment.ToString() }, { "ctract", debitAccount.ToString() } };
                                        if (MiddleMan.RecordIsInactive(connection, "lgrsub", departmentData))
                                        {
                                            MBMessageBox.mbMsgBox("Department " + svcDepartment.ToString() + " is inactive on setup for Invoice Type " + invoiceType.ToString() + ". A valid department is required for the designated Cost of Goods account.");
                                            return -1;
                                        }
                                        debitSubaccount = svcDepartment;
                                    }
                                    else
                                    {
                                        MBMessageBox.mbMsgBox("Missing Department on setup for Invoice Type " + invoiceType.ToString().Trim() + ". A valid department is required for the designated Cost of Goods account.");
                                        return -1;
                                    }

                                }
                                else
                                {
                                    debitSubaccount = 0m;
                                }

                                if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[3].ToString(), "recnum"))
                                {
                                    MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[3].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the chart of accounts!");
                                    return -1;
                                }

                                decimal creditAccount = LedgerProps.LgrDed[3];
                                decimal creditSubaccount = 0m;
                                // The cost-of-goods account is debited and the inventory posting
                                // account credited for the same inventoryCostTotal, so these two
                                // lines always balance each other.
                                LgrGrd = LgrGrd + "Inventory\t" + debitAccount + "\t" + debitSubaccount + "\t" + inventoryCostTotal + "\t\r";
                                LgrGrd = LgrGrd + "Inventory\t" + creditAccount + "\t" + creditSubaccount + "\t\t" + inventoryCostTotal + "\r";

                                // int.Parse throws on an empty or non-numeric result, so the
                                // cost-of-goods account must carry a numeric acttyp.
                                var costOfGoodsType = int.Parse(MiddleMan.GetField(connection, "lgract", "acttyp", svcInvExp.ToString(), "recnum"));
                                switch (costOfGoodsType)
                                {
                                    case 3:
                                        {
                                            // Work In Process. total Cost
                                            Cst = Cst + invoiceCostOfGoods;
                                            // Abc is replaced by the absolute value of Cst here
                                            // rather than added to. The variance moves by the gap
                                            // between the running inventory cost and the summed
                                            // line inventory costs.
                                            Abc = Math.Abs(Cst);
                                            curWIPVariance = curWIPVariance - inventoryCostTotal + invoiceCostOfGoods;
                                            break;
                                        }

                                    case 13:
                                        {
                                            // Job Costing. total Cost, Abc
                                            Cst = Cst + invoiceCostOfGoods;
                                            Abc = Math.Abs(Cst);
                                            curJobVariance = curJobVariance - inventoryCostTotal + invoiceCostOfGoods;
                                            break;
                                        }

                                    case 14:
                                        {
                                            // Equipment
                                            MBMessageBox.mbMsgBox("Unable to post. 'Cost of Goods' account cannot be in the Equipment/Shop Expense range.");
                                            // A cost-of-goods account in the equipment range (type
                                            // 14) refuses the posting.
                                            return -1;
                                        }
                                }
                            }

                            break;
                        }

                    case 23:
                        {
                            // Warehouse Allocation
                            if (inventoryCostTotal > 0m)
                            {
                                // A positive allocation cost is debited to the inventory account
                                // at the top of the lines. A negative cost is credited by its
                                // absolute value at the bottom, and a zero total adds nothing.
                                LgrGrd = "Inventory Allocation\t" + LedgerProps.LgrDed[3] + "\t\t" + inventoryCostTotal + "\r" + LgrGrd;
                            }
                            else if (inventoryCostTotal < 0m)
                            {
                                LgrGrd = LgrGrd + "Inventory Allocation\t" + LedgerProps.LgrDed[3] + "\t\t\t" + Math.Abs(inventoryCostTotal) + "\r";
                            }

                            break;
                        }

                    case 26:
                        {
                            // Payable Invoice From Credit Card
                            if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
                            {
                                // Credit-card payables take the total from box 25 (Standard) or
                                // box 44 (Canada). The payable account is only checked when a
                                // vendor number in box 5 is given.
                                amount = MBString.Str_Num_Val(vbxTextBox[25].Text);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                amount = MBString.Str_Num_Val(vbxTextBox[44].Text);
                            }

                            if ((MBString.Str_Num_Val(vbxTextBox[5].Text) > 0) && !MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[6].ToString(), "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[6].ToString().Trim() + " is designated in " + "Ledger Setup but not found in the " + archiveText + "chart of accounts!");
                                return -1;
                            }

                            if (inventoryOffset != 0m)
                            {
                                // inventory offset
                                if (MBString.Str_Num_Val(inventoryOffsetAccount) == 0m)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing posting account.\n\nSolution: Add Offset Account on the Inventory tab in option 1-8.");
                                    return -1;
                                }

                                if (inventoryOffset > 0m)
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t" + inventoryOffset + "\t\r";
                                }
                                else
                                {
                                    LgrGrd += "Inventory Offset\t" + inventoryOffsetAccount + "\t\t\t" + Math.Abs(inventoryOffset) + "\r";
                                }
                            }
                            // With a vendor or a tax code (box 45), Canada taxes are added:
                            // GST/HST from boxes 41 and 43, QST from box 42, RITC from box 46. QST
                            // is only considered inside the block that runs when GST/HST is
                            // non-zero.
                            if (MBString.Str_Num_Val(vbxTextBox[5].Text) > 0 || vbxTextBox[45].Text.Length > 0)
                            {
                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    decimal gstHstPaidAccount = 0m;
                                    decimal ritcAccount = 0m;
                                    decimal qstPaidAccount = 0m;
                                    var gstHstAmount = MBString.Str_Num_Val(vbxTextBox[41].Text) + MBString.Str_Num_Val(vbxTextBox[43].Text);
                                    var qstAmount = MBString.Str_Num_Val(vbxTextBox[42].Text);
                                    if (gstHstAmount != 0)
                                    {
                                        var currTaxCode = (int)MBString.Str_Num_Val(vbxTextBox[45].Text);
                                        var currTaxKeyString = MiddleMan.GetField(connection, "ca_tax", "gtpdac,ritcac,qtpdac", currTaxCode.ToString(), "recnum");
                                        gstHstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeyString, "\t")); // GST/HST account
                                        ritcAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeyString, "\t")); // RITC account
                                        qstPaidAccount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currTaxKeyString, "\t")); // QST account
                                        if (gstHstAmount != 0)
                                        {
                                            if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, "", gstHstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaTaxReceivablePaid, false, currTaxCode))
                                            {
                                                return -1;
                                            }

                                            LgrGrd += "GST/HST Paid\t" + gstHstPaidAccount + "\t\t" + gstHstAmount + "\t\r";
                                            if (MBString.Str_Num_Val(vbxTextBox[46].Text) != 0)
                                            {
                                                // RITC
                                                if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, "", ritcAccount, GL.CanadaSalesTaxPostingAccountType.Ritc, false, currTaxCode))
                                                {
                                                    return -1;
                                                }

                                                LgrGrd += "RITC\t" + ritcAccount + "\t\t\t" + MBString.Str_Num_Val(vbxTextBox[46].Text) + "\r";
                                            }

                                        }

                                        if (qstAmount != 0 && qstPaidAccount > 0)
                                        {
                                            if (!GL.VerifyCanadaSalesTaxPostingAccount(connection, "", qstPaidAccount, GL.CanadaSalesTaxPostingAccountType.CanadaProvincialTaxReceivablePaid, false, currTaxCode))
                                            {
                                                return -1;
                                            }

                                            LgrGrd += "QST Paid\t" + qstPaidAccount + "\t\t" + qstAmount + "\t\r";

                                        }

                                    }

                                }
                                // A vendor in box 5 turns the total into a payable credit on that
                                // vendor. Without one, it becomes a credit to the credit card's
                                // controlling account and subaccount.
                                if (MBString.Str_Num_Val(vbxTextBox[5].Text) > 0)
                                {
                                    LgrGrd = LgrGrd + "A/P Invoice\t" + LedgerProps.LgrDed[6] + "\t" + MBString.Str_Num_Val(vbxTextBox[5].Text) + "\t\t" + amount + "\r";
                                }
                                else
                                {
                                    LgrGrd = LgrGrd + "Credit Card Charge\t" + creditCardControllingAccount + "\t" + creditCardSubAccount + "\t\t" + amount + "\r";
                                }

                            }
                            else
                            {
                                // With neither a vendor nor a tax code, any Canada GST/HST amount
                                // stops the posting. Otherwise the total is credited to the credit
                                // card account.
                                if ((GateKeeper.GetProductEdition() == ProductEdition.Canada) && (MBString.Str_Num_Val(vbxTextBox[41].Text) + MBString.Str_Num_Val(vbxTextBox[43].Text)) != 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to continue. GST/HST amounts can only be entered when a Canadian province is entered or when the vendor has a Canadian address.");
                                    return -1;
                                }

                                LgrGrd = LgrGrd + "Credit Card Charge\t" + creditCardControllingAccount + "\t" + creditCardSubAccount + "\t\t" + amount + "\r";
                            }

                            break;
                        }
                }

                // Every check passed. LgrGrd holds the finished line list and the ref totals hold
                // the cost figures, and disposing the using block closes the connection here and
                // on every earlier return.
                return 0;
            }
        }
    }

}
