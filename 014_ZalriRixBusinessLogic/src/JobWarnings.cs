using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{

    #region JobWarnings
    public class JobWarnings
    {

        #region Enumerators

        /// <summary>Message type for job warnings.</summary>
        public enum WarningMessageType
        {
            /// <summary>No Message should be displayed.</summary>
            NoMessage = 0,
            /// <summary>Warning. The user should be able to continue.</summary>
            Warning = 1,
            /// <summary>Error. The user should not proceed.</summary>
            Error = 2,
            // Names the screens use for the same settings.
            None = NoMessage,
            WarnAndRespond = Warning, ShowWarningMessage = Warning, SingleWarning = Warning, DisplayOnly = Warning,
            DontAllow = Error, StopWarningMessage = Error, NoSave = Error, BlockSave = Error, Stop = Error, MustBeZeroOrPositive = Error
        }

        /// <summary>Message tolerance type for job warnings.</summary>
        public enum WarningToleranceType
        {
            /// <summary>No Selection.</summary>
            NoSelection = -1,
            /// <summary>No tolerance.</summary>
            NoTolerance = 0,
            /// <summary>Flat amount tolerance.</summary>
            FlatAmount = 1,
            /// <summary>Percentage amount tolerance</summary>
            Percent = 2,
            /// <summary>Percentage amount not to exceed tolerance.</summary>
            PercentNotToExceed = 3,
            // Names the screens use for the same settings.
            None = NoSelection, NoWarning = NoSelection,
            Zero = NoTolerance, DisplayOnly = NoTolerance, DollarAmount = NoTolerance,
            Fixed = FlatAmount, Amount = FlatAmount, AmountOnly = FlatAmount, ToleranceAmount = FlatAmount, DollarPercent = FlatAmount,
            Percentage = Percent, PercentOnly = Percent, TolerancePercent = Percent,
            FixedOrPercentage = PercentNotToExceed, AmountOrPercent = PercentNotToExceed, PercentOrAmount = PercentNotToExceed,
            TolerancePercentOrDollars = PercentNotToExceed, Capped = PercentNotToExceed
        }

        /// <summary>Supported transaction types.</summary>
        public enum TransactionType
        {
            /// <summary>Undefined transaction type.</summary>
            Undefined,
            /// <summary>Purchase Order.</summary>
            PurchaseOrder,
            /// <summary>Subcontract.</summary>
            Subcontract,
            /// <summary>Invoiced Purchase Order.</summary>
            InvoicedPurchaseOrder,
            /// <summary>Invoiced Subcontract.</summary>
            InvoicedSubcontract,
            /// <summary>Job Cost.</summary>
            JobCost,
            // Names the screens use for the same transactions.
            PurchaseOrders = PurchaseOrder,
            SubContract = Subcontract,
            AccountsPayableVendor = InvoicedPurchaseOrder, PurchaseOrderCommitments = InvoicedPurchaseOrder,
            Payables = InvoicedSubcontract, Invoice = InvoicedSubcontract, SubcontractCommitments = InvoicedSubcontract,
            JobCosting = JobCost, CustomCashMemo = JobCost
        }

        #endregion

        #region Variables

        /// <summary>Vendor Over PO setting from Contractor Preferences.</summary>
        public static string VendorOverPOSetting = string.Empty;

        #endregion


        #region Methods

        /// <summary>Gets the Over Budget settings for a job.</summary>
        /// <param name="connection">Connection object for database access.</param>
        /// <param name="transactionType">The type of transaction.</param>
        /// <param name="warningMessageType">Can have values of 0-2. The type of message to be displayed (No Message, Warning, or Error).</param>
        /// <param name="warningToleranceType">Can have values of -1 to 3. The type of warning tolerance to use (no selection, no tolerance, flat amount, percentage, or percentage not to be exceeded).</param>
        /// <param name="toleranceAmount">Tolerance amount that is allowed before a message is displayed.</param>
        /// <param name="tolerancePercent">Tolerance percent that is allowed before a message is displayed.</param>
        /// <param name="toleranceNotToExceed">Maximum amount to exceed the budget by before a message is displayed.</param>
        public static void GetOverBudgetSetting(NorveTor.SQL.Connection connection, TransactionType transactionType, ref WarningMessageType warningMessageType, ref WarningToleranceType warningToleranceType, ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed)
        {
            // Vendor 0 skips the vendor-level lookup, so only the company-wide setting for the
            // transaction type is read.
            decimal vendor = 0;
            GetOverBudgetSetting(connection, transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed, vendor);
        }

        /// <summary>Gets the Over Budget settings for a job.</summary>
        /// <param name="transaction">Transaction object for database access.</param>
        /// <param name="transactionType">The type of transaction.</param>
        /// <param name="warningMessageType">Can have values of 0-2. The type of message to be displayed (No Message, Warning, or Error).</param>
        /// <param name="warningToleranceType">Can have values of -1 to 3. The type of warning tolerance to use (no selection, no tolerance, flat amount, percentage, or percentage not to be exceeded).</param>
        /// <param name="toleranceAmount">Tolerance amount that is allowed before a message is displayed.</param>
        /// <param name="tolerancePercent">Tolerance percent that is allowed before a message is displayed.</param>
        /// <param name="toleranceNotToExceed">Maximum amount to exceed the budget by before a message is displayed.</param>
        public static void GetOverBudgetSetting(NorveTor.SQL.Transaction transaction, TransactionType transactionType, ref WarningMessageType warningMessageType, ref WarningToleranceType warningToleranceType, ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed)
        {
            // Vendor 0 skips the vendor-level lookup, so only the company-wide setting for the
            // transaction type is read.
            decimal vendor = 0;
            GetOverBudgetSetting(transaction, transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed, vendor);
        }

        /// <summary>Gets the Over Budget settings for a job.</summary>
        /// <param name="connection">Connection object for database access.</param>
        /// <param name="transactionType">The type of transaction.</param>
        /// <param name="warningMessageType">Can have values of 0-2. The type of message to be displayed (No Message, Warning, or Error).</param>
        /// <param name="warningToleranceType">Can have values of -1 to 3. The type of warning tolerance to use (no selection, no tolerance, flat amount, percentage, or percentage not to be exceeded).</param>
        /// <param name="toleranceAmount">Tolerance amount that is allowed before a message is displayed.</param>
        /// <param name="tolerancePercent">Tolerance percent that is allowed before a message is displayed.</param>
        /// <param name="toleranceNotToExceed">Maximum amount to exceed the budget by before a message is displayed.</param>
        /// <param name="vendor">The vendor, if any.</param>
        public static void GetOverBudgetSetting(NorveTor.SQL.Connection connection, TransactionType transactionType, ref WarningMessageType warningMessageType, ref WarningToleranceType warningToleranceType,
                                                ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed, decimal vendor)
        {
            // The read runs in its own transaction that is committed once the settings are filled
            // in.
            using (Transaction transaction = connection.BeginTransaction())
            {
                GetOverBudgetSetting(transaction, transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed, vendor);
                transaction.Commit();
            }
        }

        /// <summary>Gets the Over Budget settings for a job.</summary>
        /// <param name="transaction">Transaction object for database access.</param>
        /// <param name="transactionType">The type of transaction.</param>
        /// <param name="warningMessageType">Can have values of 0-2. The type of message to be displayed (No Message, Warning, or Error).</param>
        /// <param name="warningToleranceType">Can have values of -1 to 3. The type of warning tolerance to use (no selection, no tolerance, flat amount, percentage, or percentage not to be exceeded).</param>
        /// <param name="toleranceAmount">Tolerance amount that is allowed before a message is displayed.</param>
        /// <param name="tolerancePercent">Tolerance percent that is allowed before a message is displayed.</param>
        /// <param name="toleranceNotToExceed">Maximum amount to exceed the budget by before a message is displayed.</param>
        /// <param name="vendor">The vendor, if any.</param>
        public static void GetOverBudgetSetting(NorveTor.SQL.Transaction transaction, TransactionType transactionType, ref WarningMessageType warningMessageType, ref WarningToleranceType warningToleranceType,
                                                ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed, decimal vendor)
        {
            string key = string.Empty;
            string messageInfo = string.Empty;

            // A vendor-level over-PO setting only applies to invoiced purchase orders with a
            // vendor record number above zero. If the vendor field read has no tab in it, the
            // company-wide setting below is used instead.
            if ((transactionType == TransactionType.InvoicedPurchaseOrder) && vendor > 0)
            {
                string data = MiddleMan.GetField(transaction, "actpay", "pomesg,toltyp,tolamt,tolprc,tolexc", vendor.ToString(), "recnum");
                // The five fields come back tab-separated; without a tab the record was not found
                // or held a single field, so the vendor values are not parsed.
                if (MBString.Str_Not_Ins(0, data, "\t"))
                {
                    warningMessageType = (WarningMessageType)(int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t")));
                    // The vendor record stores the tolerance type one higher than
                    // WarningToleranceType, so 1 is subtracted here; a stored 0 becomes
                    // NoSelection (-1) and a stored 3 becomes Percent (2). The company-wide
                    // setting read below is cast without this shift.
                    warningToleranceType = (WarningToleranceType)((int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"))) - 1);
                    toleranceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
                    tolerancePercent = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
                    toleranceNotToExceed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
                    // Returning here keeps the company-wide setting from overwriting the vendor
                    // values just read.
                    return;
                }
            }

            // Undefined falls through with an empty key, which after padding is looked up like any
            // other key.
            switch (transactionType)
            {
                case TransactionType.PurchaseOrder:
                    key = "PURCHASEORDEROVERBUDGETWARNING";
                    break;
                case TransactionType.Subcontract:
                    key = "SUBCONTRACTOVERBUDGETWARNING";
                    break;
                case TransactionType.InvoicedPurchaseOrder:
                    key = "INVOICEOVERPURCHASEORDER";
                    break;
                case TransactionType.InvoicedSubcontract:
                    key = "INVOICEOVERSUBCONTRACT";
                    break;
                case TransactionType.JobCost:
                    key = "JOBCOSTOVERBUDGET";
                    break;
                default:
                    break;
            }

            // The setting name is padded to 150 characters and upper-cased to match how dtanme is
            // stored; a shorter or lower-case key would not match any row.
            key = MBString.Str_Pad_Wrd(key, 150, false).ToUpper();
            messageInfo = MiddleMan.GetField(transaction, "mscdta", "dtalin", key, "dtanme");
            // When no setting row exists, only the message and tolerance types are reset; the
            // three tolerance amounts keep whatever the caller passed in.
            if (messageInfo == "")
            {
                warningMessageType = WarningMessageType.NoMessage;
                warningToleranceType = WarningToleranceType.NoSelection;
                return;
            }

            // The company-wide setting is a comma-separated list in the order message type,
            // tolerance type, amount, percent, not-to-exceed, for example "1,2,0,10,0" gives
            // Warning with a 10 percent tolerance.
            warningMessageType = (WarningMessageType)(int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref messageInfo, ",")));
            warningToleranceType = (WarningToleranceType)(int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref messageInfo, ",")));
            toleranceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref messageInfo, ","));
            tolerancePercent = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref messageInfo, ","));
            toleranceNotToExceed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref messageInfo, ","));
        }

        /// <summary>Computes the sum of the budget total for the item in question.</summary>
        /// <param name="connection">DB Connection object.</param>
        /// <param name="job">BDGLIN.RECNUM.</param>
        /// <param name="phase">BDGLIN.PHSNUM.</param>
        /// <param name="costCode">BDGLIN.CSTCDE.</param>
        /// <param name="costType">BDGLIN.CSTTYP.</param>
        /// <returns>Budget amount if it exists.  0 if no budget exists for the job/phase/cc/ct in question.</returns>
        public static decimal BudgetTotal(NorveTor.SQL.Connection connection, decimal job, decimal phase, decimal costCode, int costType)
        {
            string fieldName = String.Empty;
            string recordData = String.Empty;

            // Cost types 1 to 9 each map to their own budget column in bdglin; any other cost type
            // has no budget and returns 0 without querying.
            switch (costType)
            {
                case 1: { fieldName = "matbdg"; }
                    break;
                case 2: { fieldName = "labbdg"; }
                    break;
                case 3: { fieldName = "eqpbdg"; }
                    break;
                case 4: { fieldName = "subbdg"; }
                    break;
                case 5: { fieldName = "othbdg"; }
                    break;
                case 6: { fieldName = "usrcs6"; }
                    break;
                case 7: { fieldName = "usrcs7"; }
                    break;
                case 8: { fieldName = "usrcs8"; }
                    break;
                case 9: { fieldName = "usrcs9"; }
                    break;
                default:
                    return 0;
            }

            // Only job, phase and cost code are filtered, because the cost type picks the column
            // rather than a row.
            string sqlStatement = "Select " + fieldName
                                + " From bdglin where bdglin.recnum = " + job.ToString()
                                + " And bdglin.phsnum = " + phase.ToString()
                                + " And bdglin.cstcde = " + costCode.ToString();

            RowData row = MiddleMan.ReadData(connection, sqlStatement);
            List<string> costInfo = row.GetFieldData();
            // Only the first matching budget line is used. Index 1 is read because the converted
            // array is indexed from 1 for the first selected column.
            if (costInfo.Count > 0)
            {
                string[] theCollectionData = MBString.ConvertToStringArray(costInfo[0]);
                // Index 1 holds the selected budget column.
                return MBString.Str_Num_Val(theCollectionData[1]);
            }
            return 0;
        }

        /// <summary>Computes the sum of the approved and pending change order totals for the item in question.</summary>
        /// <param name="transaction">DB Transaction Object.</param>
        /// <param name="job">PRMCHG.JOBNUM.</param>
        /// <param name="phase">PRMCHG.PHSNUM.</param>
        /// <param name="costCode">SBCGLN.CSTCDE.</param>
        /// <param name="costType">SBCGLN.CSTTYP.</param>
        /// <returns></returns>
        public static decimal ChangeTotal(NorveTor.SQL.Transaction transaction, decimal job, decimal phase, decimal costCode, decimal costType)
        {
            string sqlStatement = string.Empty;
            string costColumn = string.Empty;
            decimal changeTotal = 0.0M;

            string[] dataItems = new string[2];
            costColumn = "sbcgln.bdgprc";

            // Only change orders with status 1 are summed, joined from the change-order lines to
            // their header by record number.
            sqlStatement = "Select " + costColumn
                            + " From sbcgln,prmchg,sbcgln inner join prmchg"
                            + " on sbcgln.recnum = prmchg.recnum"

                            + " where prmchg.jobnum = " + job.ToString()
                            + " And prmchg.phsnum = " + phase.ToString()
                            + " And prmchg.status = 1"
                            + " And sbcgln.cstcde = " + costCode.ToString()
                            + " And sbcgln.csttyp = " + costType.ToString();

            RowData costData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> costInfo = costData.GetFieldData();
            // Each row adds its budget price; with no rows the total stays 0.
            foreach (string costValue in costInfo)
            {
                dataItems = MBString.ConvertToStringArray(costValue);
                changeTotal = changeTotal + MBString.Str_Num_Val(dataItems[1]);
            }
            return changeTotal;
        }

        /// <summary>Computes the sum of the approved and pending change order totals for the item in question.</summary>
        /// <param name="connection">DB Connection Object.</param>
        /// <param name="Jbn">PRMCHG.JOBNUM.</param>
        /// <param name="Phs">PRMCHG.PHSNUM.</param>
        /// <param name="Cde">SBCGLN.CSTCDE.</param>
        /// <param name="CstTy">SBCGLN.CSTTYP.</param>
        /// <returns></returns>
        public static decimal ChangeTotal(NorveTor.SQL.Connection connection, decimal Jbn, decimal Phs, decimal Cde, decimal CstTy)
        {
            decimal retVal = 0;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                retVal = ChangeTotal(transaction, Jbn, Phs, Cde, CstTy);
                transaction.Commit();
            }
            return retVal;
        }

        /// <summary>Computes the sum of the cost total for the item in question.</summary>
        /// <param name="connection">DB Connection Object</param>
        /// <param name="job">JOBCST.JOBNUM.</param>
        /// <param name="phase">JOBCST.PHSNUM.</param> 
        /// <param name="costCode">JOBCST.CSTCDE.</param> 
        /// <param name="costType">JOBCST.CSTTYP.</param> 
        /// <returns></returns>
        public static decimal CostTotal(NorveTor.SQL.Connection connection, decimal job, decimal phase, decimal costCode, int costType)
        {
            return CostTotal(connection, job, phase, costCode, costType, 0);
        }

        /// <summary>Computes the sum of the cost total for the item in question.</summary>
        /// <param name="connection">DB Connection Object</param>
        /// <param name="job">JOBCST.JOBNUM.</param>
        /// <param name="phase">JOBCST.PHSNUM.</param> 
        /// <param name="costCode">JOBCST.CSTCDE.</param> 
        /// <param name="costType">JOBCST.CSTTYP.</param> 
        /// <param name="jobCostLedgerRef">JOBCST.LGRREC. Used to exclude the current JobCost Ledger record from the calculation.</param>
        /// <returns></returns>
        public static decimal CostTotal(NorveTor.SQL.Connection connection, decimal job, decimal phase, decimal costCode, int costType, decimal jobCostLedgerRef)
        {
            decimal retVal = 0;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                retVal = CostTotal(transaction, job, phase, costCode, costType, jobCostLedgerRef);
                transaction.Commit();
            }
            return retVal;
        }

        /// <summary>Computes the sum of the cost total for the item in question.</summary>
        /// <param name="transaction">DB Transaction Object.</param>
        /// <param name="job">JOBCST.JOBNUM.</param>
        /// <param name="phase">JOBCST.PHSNUM.</param>
        /// <param name="costCode">JOBCST.CSTCDE.</param>
        /// <param name="costType">JOBCST.CSTTYP.</param>
        /// <param name="jobCostLedgerRef">JOBCST.LGRREC. Used to exclude the current JobCost Ledger record from the calculation.</param>
        public static decimal CostTotal(NorveTor.SQL.Transaction transaction, decimal job, decimal phase, decimal costCode, int costType, decimal jobCostLedgerRef)
        {
            decimal costTotal = 0;
            string cstAmt = "jobcst.cstamt";

            string exclusion = string.Empty;
            // A ledger reference of 0 or less means nothing is excluded; a positive value leaves
            // out that ledger record so a record being edited is not counted twice.
            if (jobCostLedgerRef > 0)
            {
                exclusion = " And jobcst.lgrrec <> " + jobCostLedgerRef.ToString();
            }

            // Only job cost rows with status 1 are summed.
            string sqlStatement = "Select " + cstAmt 
                        + " From jobcst where jobnum = " + job.ToString() 
                        + " And phsnum = " + phase.ToString() 
                        + " And status = 1" 
                        + " And cstcde = " + costCode.ToString() 
                        + " And csttyp = " + costType.ToString() 
                        + exclusion;

            string[] dataItems = new string[2];
            RowData costData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> costInfo = costData.GetFieldData();
            foreach (string costValue in costInfo)
            {
                dataItems = MBString.ConvertToStringArray(costValue);
                costTotal = costTotal + MBString.Str_Num_Val(dataItems[1]);
            }
            return costTotal;
        }

        /// <summary>Computes the sum of the purchase order totals for the item in question.</summary>
        /// <param name="connection">DB Connection Object.</param>
        /// <param name="job">PCOLN.JOBNUM</param>
        /// <param name="phase">PCOLN.PHSNUM</param>
        /// <param name="costCode">PCORLN.CSTCDE</param>
        /// <param name="costType">PCORLN.CSTTYP</param>
        /// <param name="existingPORecord">PCOLN.RECNUM Used to exclude the current purchase order from the calculation.</param>
        public static decimal PurchaseOrderTotal(NorveTor.SQL.Connection connection, decimal job, decimal phase, decimal costCode, int costType, decimal existingPORecord)
        {
            decimal retVal = 0;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                retVal = PurchaseOrderTotal(transaction, job, phase, costCode, costType, existingPORecord);
                transaction.Commit();
            }
            return retVal;
        }

        /// <summary>Computes the sum of the purchase order totals for the item in question.</summary>
        /// <param name="transaction">DB Transaction Object.</param>
        /// <param name="job">PCOLN.JOBNUM</param>
        /// <param name="phase">PCOLN.PHSNUM</param>
        /// <param name="costCode">PCORLN.CSTCDE</param>
        /// <param name="costType">PCORLN.CSTTYP</param>
        /// <param name="existingPORecord">PCOLN.RECNUM Used to exclude the current purchase order from the calculation.</param>
        public static decimal PurchaseOrderTotal(NorveTor.SQL.Transaction transaction, decimal job, decimal phase, decimal costCode, int costType, decimal existingPORecord)
        {
            decimal quantity = 0.0M;
            decimal sales_tax = 0.0M;
            decimal total_amount = 0.0M;
            decimal po_total = 0.0M;

            string sqlStatement = string.Empty;

            string fields = "pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,"
                            + "pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum,pcorln.taxabl";

            // A positive record number leaves that purchase order out, so the one being edited is
            // not counted against itself; headers with status 5 or more are never included.
            if (existingPORecord > 0)
            {
                sqlStatement = "Select " + fields + " from pcorln,pchord,pcorln"
                + " Inner Join pchord On pchord.recnum = pcorln.recnum"
                + " Where pchord.recnum <> " + existingPORecord.ToString()
                + " And pchord.jobnum = " + job.ToString()
                + " And pchord.phsnum = " + phase.ToString()
                + " And pcorln.cstcde = " + costCode.ToString()
                + " And pcorln.csttyp = " + costType.ToString()
                + " And pchord.status < 5";
            }
            else
            {
                sqlStatement = "Select " + fields + " from pcorln,pchord,pcorln"
                + " Inner Join pchord On pchord.recnum = pcorln.recnum"
                + " Where pchord.jobnum = " + job.ToString()
                + " And pchord.phsnum = " + phase.ToString()
                + " And pcorln.cstcde = " + costCode.ToString()
                + " And pcorln.csttyp = " + costType.ToString()
                + " And pchord.status < 5";
            }

            string[] purchaseOrderData = new string[11];
            RowData costData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> costInfo = costData.GetFieldData();
            foreach (string costValue in costInfo)
            {
                purchaseOrderData = MBString.ConvertToStringArray(costValue);

                // Open quantity is the ordered quantity less the received and canceled quantities
                // (array indexes 1 to 3), for example 10 ordered, 4 received and 1 canceled leaves
                // 5 open.
                quantity = MBString.Str_Num_Val(purchaseOrderData[1]) - MBString.Str_Num_Val(purchaseOrderData[2]) - MBString.Str_Num_Val(purchaseOrderData[3]);
                
                if (quantity != 0) //if the quantity is 0, then it was either received or canceled
                {
                    // Only the open quantity is priced, so 5 open at a line price of 20 adds 100
                    // before tax.
                    total_amount = quantity * MBString.Str_Num_Val(purchaseOrderData[4]);
                    po_total += total_amount;

                    // A prdedt value of 1 marks a US company and uses district sales tax; any
                    // other value takes the Canadian branch. The setting is read again for every
                    // line.
                    if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "prdedt", "", "")) == 1)  //US Company
                    {
                        decimal taxDistrictID = MBString.Str_Num_Val(purchaseOrderData[6]);
                        bool taxable = purchaseOrderData[10].ToUpper() == "Y";

                        // US tax is added only when the header has a tax district and the line is
                        // flagged taxable.
                        if ((taxDistrictID > 0) && taxable)
                        {
                            sales_tax = CalculateSalesTax(transaction, taxDistrictID, total_amount);
                            po_total += sales_tax;
                        }
                    }
                    else // Canada
                    {
                        bool isGstTaxable = purchaseOrderData[7].ToUpper() == "Y";
                        bool isPstTaxable = purchaseOrderData[8].ToUpper() == "Y";

                        // Only PST is added to the commitment; GST is added only when it forms
                        // part of a compounded PST base, and lines not subject to PST add no tax.
                        if (isPstTaxable)
                        {
                            decimal vendorRecordId = MBString.Str_Num_Val(purchaseOrderData[9]);
                            decimal gstRate;
                            decimal pstRate1;
                            decimal pstRate2;
                            bool isPstCompounded;
                            bool invalidVendor;

                            CanadaSalesTax.GetVendorCanadaSalesTaxRates(transaction, vendorRecordId, out gstRate, out pstRate1, out pstRate2, out isPstCompounded, out invalidVendor);

                            // If the vendor's rates cannot be read, no PST is added and the line
                            // counts at its pre-tax amount.
                            if (!invalidVendor)
                            {
                                // Only the first PST rate is used.
                                decimal pstAmount = CalculateCanadaPST(total_amount, isGstTaxable, isPstTaxable, isPstCompounded, gstRate, pstRate1);  // PST ON the PO
                                po_total += pstAmount;
                            }
                        }
                    }
                }
            }
            return po_total;
        }

        /// <summary>Computes the sum of the subcontract totals for the item in question.</summary>
        /// <param name="connection">DB Connection Object.</param>
        /// <param name="job">SBCNLN.JOBNUM</param>
        /// <param name="phase">SBCNLN.PHSNUM</param>
        /// <param name="costCode">SBCNLN.CSTCDE</param>
        /// <param name="costType">SBCNLN.CSTTYP</param>
        /// <param name="existingSubcontractRecord">SBCNLN.RECNUM Used to exclude the current subcontract from the calculation.</param>
        public static decimal SubcontractTotal(NorveTor.SQL.Connection connection, decimal job, decimal phase, decimal costCode, int costType, decimal existingSubcontractRecord)
        {
            decimal retVal = 0;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                retVal = SubcontractTotal(transaction, job, phase, costCode, costType, existingSubcontractRecord);
                transaction.Commit();
            }
            return retVal;
        }

        /// <summary>Computes the sum of the subcontract totals for the item in question.</summary>
        /// <param name="transaction">DB Transaction Object.</param>
        /// <param name="job">SBCNLN.JOBNUM</param>
        /// <param name="phase">SBCNLN.PHSNUM</param>
        /// <param name="costCode">SBCNLN.CSTCDE</param>
        /// <param name="costType">SBCNLN.CSTTYP</param>
        /// <param name="existingSubcontractRecord">SBCNLN.RECNUM Used to exclude the current subcontract from the calculation.</param>
        public static decimal SubcontractTotal(NorveTor.SQL.Transaction transaction, decimal job, decimal phase, decimal costCode, int costType, decimal existingSubcontractRecord)
        {
            string fields = string.Empty;
            string sqlStatement = string.Empty;

            decimal subcontractTotal = 0;

            fields = "sbcnln.remain,sbcnln.gstsbj,sbcnln.pstsbj,subcon.vndnum";

            // A positive record number leaves that subcontract out so the one being edited is not
            // counted against itself; subcontracts with status 2 are never included.
            if (existingSubcontractRecord > 0)
            {
                sqlStatement = "Select " + fields + " from sbcnln,subcon,sbcnln"
                + " Inner Join subcon On subcon.recnum = sbcnln.recnum"
                + " Where subcon.recnum <> " + existingSubcontractRecord.ToString()
                + " And subcon.jobnum = " + job.ToString()
                + " And subcon.phsnum = " + phase.ToString()
                + " And subcon.status <> 2 "
                + " And sbcnln.cstcde = " + costCode.ToString()
                + " And sbcnln.csttyp = " + costType.ToString();
            }
            else
            {
                sqlStatement = "Select " + fields + " from sbcnln,subcon,sbcnln"
                + " Inner Join subcon On subcon.recnum = sbcnln.recnum"
                + " Where subcon.jobnum = " + job.ToString()
                + " And subcon.phsnum = " + phase.ToString()
                + " And subcon.status <> 2 "
                + " And sbcnln.cstcde = " + costCode.ToString()
                + " And sbcnln.csttyp = " + costType.ToString();
            }

            string[] subContractData = new string[5];
            RowData costData = MiddleMan.ReadData(transaction, sqlStatement);
            List<string> costInfo = costData.GetFieldData();
            foreach (string costValue in costInfo)
            {
                subContractData = MBString.ConvertToStringArray(costValue);   //SBCNLN.Remain, SBCNLN.GstSbj, SBCNLN.PstSbj, SUBCON.VNDNUM

                // The remaining amount, not the full contract amount, is what counts as the open
                // commitment.
                subcontractTotal = subcontractTotal + MBString.Str_Num_Val(subContractData[1]);

                // Here only a prdedt value of 2 takes the Canadian branch, and no US sales tax is
                // added to subcontracts.
                if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "prdedt", "", "")) == 2)  //Canada Company
                {
                    bool isGstTaxable = subContractData[2].ToUpper() == "Y";
                    bool isPstTaxable = subContractData[3].ToUpper() == "Y";

                    if (isPstTaxable)
                    {
                        decimal vendorRecordId = MBString.Str_Num_Val(subContractData[4]);
                        decimal gstRate;
                        decimal pstRate1;
                        decimal pstRate2;
                        bool isPstCompounded;
                        bool invalidVendor;

                        CanadaSalesTax.GetVendorCanadaSalesTaxRates(transaction, vendorRecordId, out gstRate, out pstRate1, out pstRate2, out isPstCompounded, out invalidVendor);

                        if (!invalidVendor)
                        {
                            // PST is worked out on the remaining amount using the vendor's first
                            // PST rate.
                            decimal pstAmount = CalculateCanadaPST(MBString.Str_Num_Val(subContractData[1]), isGstTaxable, isPstTaxable, isPstCompounded, gstRate, pstRate1);
                            subcontractTotal += pstAmount;
                        }
                    }
                }
            }
            return subcontractTotal;
        }

        /// <summary>Calculates Sales tax for a given tax district on an amount.</summary>
        /// <param name="connection">The active database connection.</param>
        /// <param name="taxDistrict">The record ID of the working tax district.</param>
        /// <param name="taxableAmount">The amount that should be taxed.</param>
        /// <returns>The amount of sales tax to be charged for the provided tax information.</returns>
        public static decimal CalculateSalesTax(NorveTor.SQL.Connection connection, decimal taxDistrict, decimal taxableAmount)
        {
            decimal retVal = 0;
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                retVal = CalculateSalesTax(transaction, taxDistrict, taxableAmount);
                transaction.Commit();
            }
            return retVal;
        }

        /// <summary>Calculates Sales tax for a given tax district on an amount.</summary>
        /// <param name="transaction">The active database transaction/</param>
        /// <param name="taxDistrict">The record ID of the working tax district.</param>
        /// <param name="taxableAmount">The amount that should be taxed.</param>
        /// <returns>The amount of sales tax to be charged for the provided tax information.</returns>
        public static decimal CalculateSalesTax(NorveTor.SQL.Transaction transaction, decimal taxDistrict, decimal taxableAmount)
        {
            decimal reVal = 0;
            // A district of 0 or less, or a zero amount, returns 0 without reading any tax
            // records.
            if ((taxDistrict > 0) && (taxableAmount != 0))
            {
                string taxEntities = MiddleMan.GetField(transaction, "taxdst", "entty1,entty2,entty3,entty4,entty5", taxDistrict.ToString(), "recnum");

                string taxEntityId;
                decimal taxRate;
                decimal taxRateTotal = 0;

                // Each tab-separated entity's first tax rate is added up until the list is empty,
                // so a district with entities at 6 and 1.5 gives 7.5 percent.
                while (taxEntities.Length > 0)
                {
                    taxEntityId = MBString.Str_Nxt_Str(1, ref taxEntities, "\t");
                    taxRate = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "taxent", "taxrt1", taxEntityId, "recnum"));
                    taxRateTotal += taxRate;
                }

                // The rates are percents and the result is not rounded, so 200 at 7.5 percent
                // gives 15.
                reVal = (taxableAmount * taxRateTotal) / 100;
            }
            return reVal;
        }

        /// <summary>Calculates the Canada PST Amount for the given vendor on the taxable amount provided.</summary>
        /// <param name="taxableAmount">The Amount that is subject to taxation.</param>
        /// <param name="isGstTaxable">A bool indicating whether or not the taxable Amount is subject to GST taxes.</param>
        /// <param name="isPstTaxable">A bool indicating whether or not the taxable Amount is subject to Canada PST taxes.</param>
        /// <param name="isPstCompounded">A bool indicating whether Canada PST is charged on the amount including GST.</param>
        /// <param name="gstRate">The GST rate for the vendor record.</param>
        /// <param name="pstRate">The PST rate for the vendor record.</param>
        public static decimal CalculateCanadaPST(decimal taxableAmount, bool isGstTaxable, bool isPstTaxable, bool isPstCompounded, decimal gstRate, decimal pstRate)
        {
            decimal retVal = 0;
            decimal gst = 0;

            // A zero amount returns 0 and a non-PST amount also returns 0; GST itself is never
            // returned.
            if (taxableAmount != 0)
            {
                if (isGstTaxable)
                {
                    // GST is only worked out to form the compounded PST base, rounded to cents
                    // with halves away from zero.
                    gst = Math.Round(taxableAmount * gstRate / 100, 2, MidpointRounding.AwayFromZero);
                }

                if (isPstTaxable)
                {
                    if (isPstCompounded)
                    {
                        // Compounded PST is charged on the amount plus GST, for example 100 with 5
                        // percent GST and 7 percent PST gives 7.35 instead of 7.00.
                        retVal = Math.Round((taxableAmount + gst) * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        retVal = Math.Round(taxableAmount * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            return retVal;
        }

        /// <summary>Checks the over budget settings to determine if the over budget logic requires checking.</summary>
        /// <param name="connection">DB Connection Object.</param>
        public static bool VerifyOverBudgetOnSave(NorveTor.SQL.Connection connection, TransactionType transactionType)
        {
            JobWarnings.WarningMessageType warningMessageType = JobWarnings.WarningMessageType.NoMessage;
            JobWarnings.WarningToleranceType warningToleranceType = JobWarnings.WarningToleranceType.NoSelection;
            decimal toleranceAmount = 0M;
            decimal tolerancePercent = 0M;
            decimal toleranceNotToExceed = 0M;

            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                // No vendor is passed, so only the company-wide setting for the transaction type
                // is consulted.
                JobWarnings.GetOverBudgetSetting(transaction, transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed);
                transaction.Commit();
            }

            // Only Warning and Error require an over-budget check; NoMessage, or a missing
            // setting, skips it.
            if ((warningMessageType == JobWarnings.WarningMessageType.Warning) || (warningMessageType == JobWarnings.WarningMessageType.Error))
            {
                return true;
            }
            return false;
        }

        /// <summary>Validates a budget exists and booleans are set.</summary>
        /// <param name="connection">DB Connection Object.</param>
        /// <param name="transactionType">PCO or POL</param>
        /// <param name="job">BDGLIN.RECNUM.</param>
        /// <param name="phase">BDGLIN.PHSNUM.</param>
        /// <returns>True or False.</returns>
        public static bool BudgetExistsAndWarningIsSet(NorveTor.SQL.Connection connection, TransactionType transactionType, decimal job, decimal phase)
        {
            // The budget lookup is only run when the warning setting asks for a check, so a job
            // with no warning set returns false even if it has a budget.
            if (JobWarnings.VerifyOverBudgetOnSave(connection, transactionType))
            {
                Dictionary<string, string> fieldData = new Dictionary<string, string>();
                fieldData.Add("recnum", job.ToString());
                fieldData.Add("phsnum", phase.ToString());
                // A budget is taken to exist when any bdglin row matches the job and phase,
                // regardless of cost code or type.
                return MiddleMan.RecordExists(connection, "bdglin", fieldData);
            }

            return false;
        }

        /// <summary>
        /// Returns the sysjob value of the job's status record, or 0 when the job or its status is
        /// not found.
        /// </summary>
        public static int GetJobSystemStatus(NorveTor.SQL.Connection connection, decimal job)
        {
            int statusType = 0;

            string sqlStatement = "Select jobsts.sysjob From actrec,jobsts,actrec"
                        + " inner join jobsts on actrec.status = jobsts.recnum"
                        + " where actrec.recnum = " + job.ToString();

            RowData row = connection.ReadData(sqlStatement);
            List<string> costInfo = row.GetFieldData();
            string[] data = new string[2];
            if (costInfo.Count > 0)
            {
                data = MBString.ConvertToStringArray(costInfo[0]);
                // Index 1 holds sysjob, the only selected column.
                statusType = (int)MBString.Str_Num_Val(data[1]);
            }

            return statusType;
        }

        #endregion
    }
    #endregion
}
