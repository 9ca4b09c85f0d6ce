/*
 * Computes job-cost budget figures and reads over-budget warning settings for purchase orders,
 * subcontracts, invoices and job cost. GetOverBudgetSetting returns a warning level and tolerance
 * values, taken from a vendor record for invoiced purchase orders or else from a shared settings
 * row keyed by transaction type. VerifyOverBudgetOnSave reduces that setting to a yes or no. The
 * total methods each run one query through CBFunctions for a job, phase, cost code and cost type,
 * then read or sum values starting at slot 1 of the result array. They close each query on the
 * handle it was opened with, and the purchase order and subcontract totals add tax through
 * CalculateSalesTax or CalculateCanadaPST.
 */
using System;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.CodeBase;
using ZalriRix.FileUtilities;

namespace ZalriRix.DB
{
    /// <summary>
    /// Every member is static, so the class is used without an instance.
    /// </summary>
    public class JobWarnings
    {
        /// <summary>
        /// The numeric values matter: GetOverBudgetSetting casts stored numbers straight to this
        /// type, and VerifyOverBudgetOnSave returns true only for 1 and 2.
        /// </summary>
        public enum WarningMessageType
        {
            NoMessage = 0,
            Warning = 1,
            Error = 2,
        }
        /// <summary>
        /// Shared settings rows store these values as they are, but the vendor record in actpay
        /// stores them one higher. GetOverBudgetSetting therefore subtracts 1 on that path, so a
        /// stored 0 becomes NoSelection and a stored 2 becomes FlatAmount.
        /// </summary>
        public enum WarningToleranceType
        {
            NoSelection = -1,
            NoTolerance = 0,
            FlatAmount = 1,
            Percent = 2,
            PercentNotToExceed = 3,
        }
        /// <summary>
        /// Every value except Undefined maps to one setting name in GetOverBudgetSetting; Undefined
        /// maps to none.
        /// </summary>
        public enum TransactionType
        {
            Undefined = 0,
            PurchaseOrder = 1,
            Subcontract = 2,
            InvoicedPurchaseOrder = 3,
            InvoicedSubcontract = 4,
            JobCost = 5,
        }

        public static string VendorOverPOSetting = String.Empty;

        /// <summary>
        /// Passes a vendor of 0, which skips the vendor lookup, so only the shared setting for the
        /// transaction type is read.
        /// </summary>
        public static void GetOverBudgetSetting(JobWarnings.TransactionType transactionType, ref JobWarnings.WarningMessageType warningMessageType, ref JobWarnings.WarningToleranceType warningToleranceType, ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed)
        {
            decimal vendor = 0;
            JobWarnings.GetOverBudgetSetting(transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed, vendor);
        }

        /// <summary>
        /// Fills the ref arguments with the warning level and tolerance values. For an invoiced
        /// purchase order with a positive vendor number, the vendor's own values in actpay take
        /// precedence; otherwise the shared mscdta row for the transaction type is used. When no
        /// shared row exists, only the message and tolerance type are reset, and the three
        /// tolerance numbers keep whatever the caller passed in.
        /// </summary>
        public static void GetOverBudgetSetting(JobWarnings.TransactionType transactionType, ref JobWarnings.WarningMessageType warningMessageType, ref JobWarnings.WarningToleranceType warningToleranceType, ref decimal toleranceAmount, ref decimal tolerancePercent, ref decimal toleranceNotToExceed, decimal vendor)
        {
            string whichSetting;
            string msgDataLine;

            if (transactionType == JobWarnings.TransactionType.InvoicedPurchaseOrder && vendor > 0)
            {
                // Requests five fields of the vendor record, which come back tab-separated in the
                // order listed; the parsing below depends on that order.
                msgDataLine = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "pomesg,toltyp,tolamt,tolprc,tolexc", vendor.ToString(), "recnum");
                // If this tab check on the returned line fails, the vendor branch is left and the
                // code falls through to the shared setting below.
                if (MBString.Str_Not_Ins(0, msgDataLine, "\t"))
                {
                    // Successive Str_Nxt_Stx calls on the same ref string yield successive fields,
                    // so these five lines must stay in the column order of the request above.
                    warningMessageType = (JobWarnings.WarningMessageType)((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, "\t")));
                    // The vendor record holds the tolerance type one higher than the enum, hence
                    // the -1; for example, a stored 3 gives Percent (2).
                    warningToleranceType = (JobWarnings.WarningToleranceType)((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, "\t")) - 1);
                    toleranceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, "\t"));
                    tolerancePercent = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, "\t"));
                    toleranceNotToExceed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, "\t"));
                    // Returning here keeps the shared setting from overwriting the vendor values.
                    return;
                }
            }

            // Starts empty, so Undefined or any unlisted value leaves no setting name.
            whichSetting = String.Empty;
            switch (transactionType)
            {
                case JobWarnings.TransactionType.PurchaseOrder:
                    whichSetting = "PURCHASEORDEROVERBUDGETWARNING";
                    break;
                case JobWarnings.TransactionType.Subcontract:
                    whichSetting = "SUBCONTRACTOVERBUDGETWARNING";
                    break;
                case JobWarnings.TransactionType.InvoicedPurchaseOrder:
                    whichSetting = "INVOICEOVERPURCHASEORDER";
                    break;
                case JobWarnings.TransactionType.InvoicedSubcontract:
                    whichSetting = "INVOICEOVERSUBCONTRACT";
                    break;
                case JobWarnings.TransactionType.JobCost:
                    whichSetting = "JOBCOSTOVERBUDGET";
                    break;
                default:
                    break;
            }
            // The setting name is padded to a width of 30 and upper-cased to form the mscdta
            // lookup key.
            whichSetting = MBString.Str_Pad_Wrd(whichSetting, 30, false).ToUpper();
            msgDataLine = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "mscdta", "DtaLin", whichSetting, "");

            // An empty line means no setting row was found, which yields no warning and no
            // tolerance choice.
            if (msgDataLine == "")
            {
                warningMessageType = JobWarnings.WarningMessageType.NoMessage;
                warningToleranceType = JobWarnings.WarningToleranceType.NoSelection;
            }
            else
            {
                // The shared row is comma-separated in the same order as the vendor fields. Its
                // tolerance type is stored without the offset of one, so it is cast directly.
                warningMessageType = (JobWarnings.WarningMessageType)((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, ",")));
                warningToleranceType = (JobWarnings.WarningToleranceType)((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, ",")));
                toleranceAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, ","));
                tolerancePercent = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, ","));
                toleranceNotToExceed = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref msgDataLine, ","));
            }
        }

        /// <summary>
        /// Returns one budget column of the bdglin row for the job, phase and cost code, where
        /// costType 1 to 9 picks the column: 1 matbdg, 2 labbdg, 3 eqpbdg, 4 subbdg, 5 othbdg, and
        /// 6 to 9 usrcs6 to usrcs9. Any other costType runs no query and returns 0, and so does a
        /// missing row.
        /// </summary>
        public static decimal BudgetTotal(decimal job, decimal phase, decimal costCode, int costType)
        {
            int retCode = 0;
            int numFields = 0;
            int dbsqlConnection = 0;
            int dbsqlHandle = 0;
            string sqlString = String.Empty;
            string sqlTables = String.Empty;
            string[] outSelectedFields = new string[2];
            string[] fieldHandle = new string[4];
            int[] fieldType = new int[4];
            decimal totalAmount = 0;

            switch (costType)
            {
                case 1:
                    // The key values are concatenated into the SQL text as decimal strings.
                    sqlString = "Select matbdg From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    // The query returns -1 when a row was found; only then is the value read. The
                    // query is closed either way.
                    if (retCode == -1)
                    {
                        // Only slot 1 is read: the selected column arrives at index 1, and slot 0
                        // is not used here.
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    // Closing uses the handle set by Dbs_Opn_Qry and runs whether or not a row was
                    // found.
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 2:
                    sqlString = "Select labbdg From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 3:
                    sqlString = "Select eqpbdg From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 4:
                    sqlString = "Select subbdg From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 5:
                    sqlString = "Select othbdg From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 6:
                    sqlString = "Select usrcs6 From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[4];
                    fieldType = new int[4];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 7:
                    sqlString = "Select usrcs7 From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    // Reuses the arrays created at the top of the method, which have the same
                    // sizes as those built in cases 1 to 6.
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 8:
                    sqlString = "Select usrcs8 From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[2];
                    fieldType = new int[2];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;

                case 9:
                    sqlString = "Select usrcs9 From bdglin where bdglin.recnum = " + job.ToString() + " And bdglin.phsnum = " + phase.ToString() + " And bdglin.cstcde = " + costCode.ToString();
                    outSelectedFields = new string[2];
                    fieldHandle = new string[2];
                    fieldType = new int[2];
                    retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
                    if (retCode == -1)
                    {
                        totalAmount = MBString.Str_Num_Val(outSelectedFields[1]);
                    }
                    retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
                    break;
            }
            return totalAmount;
        }

        /// <summary>
        /// Adds up sbcgln.bdgprc over every change line whose prmchg header matches the job and
        /// phase with status 1 and whose line matches the cost code and cost type. Here costType is
        /// a decimal, unlike in the other totals. No matching rows gives 0.
        /// </summary>
        public static decimal ChangeTotal(decimal job, decimal phase, decimal costCode, decimal costType)
        {
            int retCode = 0;
            int numFields = 0;
            int dbsqlConnection = 0;
            int dbsqlHandle = 0;
            string sqlString = String.Empty;
            string sqlTables = String.Empty;
            decimal totalAmount = 0;

            // sqlTables holds the column list, and the same string is handed to Dbs_Opn_Qry and
            // then to each Dbs_Nxt_Qry.
            sqlTables = "sbcgln.bdgprc";
            sqlString = "Select " + sqlTables + " From sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum where prmchg.jobnum = " + job.ToString() + " And prmchg.phsnum = " + phase.ToString() + " And prmchg.status = 1 And sbcgln.cstcde = " + costCode.ToString() + " And sbcgln.csttyp = " + costType.ToString();
            string[] outSelectedFields = new string[2];
            string[] fieldHandle = new string[3];
            int[] fieldType = new int[3];
            retCode = CBFunctions.Dbs_Opn_Qry(dbsqlConnection, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
            // A nonzero result means a row is in outSelectedFields. Each pass adds slot 1 and
            // fetches the next row, and the loop ends when a call returns 0.
            while (retCode != 0)
            {
                totalAmount = totalAmount + MBString.Str_Num_Val(outSelectedFields[1]);
                retCode = CBFunctions.Dbs_Nxt_Qry(0, outSelectedFields, sqlTables, dbsqlHandle, fieldType, fieldHandle);
            }
            // Closes the query after the last row, including when none were found.
            retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);
            return totalAmount;
        }

        /// <summary>
        /// A ledger reference of 0 adds no exclusion filter, so every matching status 1 amount is
        /// summed.
        /// </summary>
        public static decimal CostTotal(decimal job, decimal phase, decimal costCode, int costType)
        {
            return JobWarnings.CostTotal(job, phase, costCode, costType, 0);
        }

        /// <summary>
        /// Adds up jobcst.cstamt over rows with status 1 that match the job, phase, cost code and
        /// cost type.
        /// </summary>
        public static decimal CostTotal(decimal job, decimal phase, decimal costCode, int costType, decimal jobCostLedgerRef)
        {
            string sqlTables = "jobcst.cstamt";
            int numFields = 0;
            int dbsqlHandle = 0;
            string sqlString = String.Empty;
            string where = String.Empty;

            // A positive ledger reference leaves that one ledger record out of the sum. For
            // example, with 500 and 200 posted and the 200 on ledger record 7, passing 7 gives
            // 500.
            if (jobCostLedgerRef > 0)
            {
                where = " And jobcst.lgrrec <> " + jobCostLedgerRef.ToString();
            }

            sqlString = "Select " + sqlTables + " From jobcst where jobnum = " + job.ToString() + " And phsnum = " + phase.ToString() + " And status = 1 And cstcde = " + costCode.ToString() + " And csttyp = " + costType.ToString() + where;
            string[] outSelectedFields = new string[2];
            string[] fieldHandle = new string[2];
            int[] fieldType = new int[4];
            // Connection 0 is passed directly; rows are then summed from slot 1 as in ChangeTotal.
            int retCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref sqlTables, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
            decimal totalAmount = 0;
            while (retCode != 0)
            {
                totalAmount = totalAmount + MBString.Str_Num_Val(outSelectedFields[1]);
                retCode = CBFunctions.Dbs_Nxt_Qry(0, outSelectedFields, sqlTables, dbsqlHandle, fieldType, fieldHandle);
            }
            retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);

            return totalAmount;
        }

        /// <summary>
        /// Sums the amount still open on purchase order lines for the job, phase, cost code and
        /// cost type across orders with status below 5, plus tax. When existingPORecord is
        /// positive, that order is left out.
        /// </summary>
        public static decimal PurchaseOrderTotal(decimal job, decimal phase, decimal costCode, int costType, decimal existingPORecord)
        {
            int retCode = 0;
            int numFields = 0;
            int dbsqlHandle = 0;
            string sqlString = String.Empty;
            string columns = String.Empty;
            string[] outSelectedFields;
            string[] fieldHandle = new string[3];
            int[] fieldType = new int[3];
            decimal purchaseOrderLineTotal = 0;
            decimal purchaseOrderTotal = 0;
            decimal salesTax = 0;

            // The columns fill slots 1 to 9 of outSelectedFields in this order: linqty, rcvdte,
            // cancel, linprc, pchord.recnum, taxdst, gstsbj, pstsbj, vndnum. The array of 10
            // leaves slot 0 unused.
            columns = "pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum";
            // A positive existingPORecord adds a filter that leaves out that one order.
            if (existingPORecord > 0)
            {
                sqlString = "Select " + columns + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum " +
                    "Where pchord.recnum <> " + existingPORecord.ToString() + " And pchord.jobnum = " + job.ToString() + " And pchord.phsnum = " + phase.ToString() + " And pcorln.cstcde = " + costCode.ToString() + " And pcorln.csttyp = " + costType.ToString() + " And pchord.status < 5";
            }
            else
            {
                sqlString = "Select " + columns + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum " +
                    "Where pchord.jobnum = " + job.ToString() + " And pchord.phsnum = " + phase.ToString() + " And pcorln.cstcde = " + costCode.ToString() + " And pcorln.csttyp = " + costType.ToString() + " And pchord.status < 5";
            }
            outSelectedFields = new string[10];
            fieldHandle = new string[3];
            fieldType = new int[3];
            retCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref columns, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
            while (retCode != 0)
            {
                // Subtracts slots 2 and 3 from slot 1; for example, linqty 10, rcvdte 4 and cancel
                // 1 leave 5.
                purchaseOrderLineTotal = MBString.Str_Num_Val(outSelectedFields[1]) - MBString.Str_Num_Val(outSelectedFields[2]) - MBString.Str_Num_Val(outSelectedFields[3]);
                // A line with zero or a negative result adds nothing, neither amount nor tax.
                if (purchaseOrderLineTotal > 0)
                {
                    // At this point salesTax holds the extended amount, the result above times
                    // linprc (for example, 5 × 20 = 100), which is added to the total.
                    salesTax = purchaseOrderLineTotal * MBString.Str_Num_Val(outSelectedFields[4]);
                    purchaseOrderTotal += salesTax;

                    // IsCanadaDateFormat chooses the tax scheme: district sales tax when false,
                    // Canadian PST when true.
                    if (!DataFunctions.IsCanadaDateFormat())
                    {
                        decimal taxDistrict = MBString.Str_Num_Val(outSelectedFields[6]);
                        if (taxDistrict > 0)
                        {
                            // Tax is charged on the extended amount; with district rates summing
                            // to 7, the 100 above adds 7, for 107 in all.
                            salesTax = CalculateSalesTax(taxDistrict, salesTax);
                            purchaseOrderTotal = purchaseOrderTotal + salesTax;
                        }
                    }
                    else
                    {
                        bool isGstTaxable = outSelectedFields[7].ToUpper() == "Y";
                        bool isPstTaxable = outSelectedFields[8].ToUpper() == "Y";
                        // Only PST is added to the total, and only when the line is PST-taxable;
                        // GST counts only as part of the base when PST is compounded.
                        if (isPstTaxable)
                        {
                            decimal vendorNumber = MBString.Str_Num_Val(outSelectedFields[9]);
                            decimal gstRate = 0;
                            decimal pstRate = 0;
                            decimal hstRate = 0;
                            bool isPstCompounded = false;
                            bool isTaxableExempt = false;

                            // Rates are looked up for each line from the vendor in slot 9.
                            DataFunctions.GetVendorCanadaSalesTaxRates(DataFunctions.GetDataPath(), vendorNumber, out gstRate, out pstRate, out hstRate, out isPstCompounded, out isTaxableExempt);
                            // An exempt vendor adds no PST.
                            if (!isTaxableExempt)
                            {
                                decimal PST = JobWarnings.CalculateCanadaPST(salesTax, isGstTaxable, isPstTaxable, isPstCompounded, gstRate, pstRate);
                                purchaseOrderTotal = purchaseOrderTotal + PST;
                            }
                        }
                    }
                }
                // Fetches the next row into the same array; a return of 0 ends the loop.
                retCode = CBFunctions.Dbs_Nxt_Qry(0, outSelectedFields, columns, dbsqlHandle, fieldType, fieldHandle);
            }
            retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);

            return purchaseOrderTotal;
        }

        /// <summary>
        /// Sums sbcnln.remain for lines on subcontracts that match the job, phase, cost code and
        /// cost type and whose status is not 2, leaving out existingSubcontractRecord when it is
        /// positive. Under the Canadian scheme, PST on each line's remaining amount is added as
        /// well. Unlike in the purchase order total, zero and negative amounts are summed as they
        /// are.
        /// </summary>
        public static decimal SubcontractTotal(decimal job, decimal phase, decimal costCode, int costType, decimal existingSubcontractRecord)
        {
            string sqlString = String.Empty;
            string columns = String.Empty;
            int dbsqlHandle = 0;
            int numFields = 0;
            int retCode = 0;
            decimal subcontractTotal = 0;

            // The columns fill slots 1 to 4 as remain, gstsbj, pstsbj and vndnum, and the array of
            // 5 leaves slot 0 unused.
            columns = "sbcnln.remain,sbcnln.gstsbj,sbcnln.pstsbj,subcon.vndnum";
            if (existingSubcontractRecord > 0)
            {
                sqlString = "Select " + columns + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum " +
                    "Where subcon.recnum <> " + existingSubcontractRecord.ToString() + " And subcon.jobnum = " + job.ToString() + " And subcon.phsnum = " + phase.ToString() + " And subcon.status <> 2  And sbcnln.cstcde = " + costCode.ToString() + " And sbcnln.csttyp = " + costType.ToString();
            }
            else
            {
                sqlString = "Select " + columns + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum " +
                  "Where subcon.jobnum = " + job.ToString() + " And subcon.phsnum = " + phase.ToString() + " And subcon.status <> 2  And sbcnln.cstcde = " + costCode.ToString() + " And sbcnln.csttyp = " + costType.ToString();
            }
            int[] fieldType = new int[3];
            string[] outSelectedFields = new string[5];
            string[] fieldHandle = new string[3];
            retCode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlString, outSelectedFields, ref columns, ref dbsqlHandle, ref fieldType, ref fieldHandle, ref numFields);
            while (retCode != 0)
            {
                subcontractTotal += MBString.Str_Num_Val(outSelectedFields[1]);

                // Outside the Canadian scheme no tax is added here, only the remaining amounts.
                if (DataFunctions.IsCanadaDateFormat())
                {
                    bool isGstTaxable = outSelectedFields[2].ToUpper() == "Y";
                    bool isPstTaxable = outSelectedFields[3].ToUpper() == "Y";

                    if (isPstTaxable)
                    {
                        decimal vendorNumber = MBString.Str_Num_Val(outSelectedFields[4]);
                        decimal gstRate = 0;
                        decimal pstRate = 0;
                        decimal hstRate = 0;
                        bool isPstCompounded = false;
                        bool isTaxableExempt = false;

                        DataFunctions.GetVendorCanadaSalesTaxRates(DataFunctions.GetDataPath(), vendorNumber, out gstRate, out pstRate, out hstRate, out isPstCompounded, out isTaxableExempt);
                        if (!isTaxableExempt)
                        {
                            // PST is charged on the line's remain value read again from slot 1;
                            // for example, 1000 at 7% PST, not compounded, adds 70.00.
                            decimal PST = JobWarnings.CalculateCanadaPST(MBString.Str_Num_Val(outSelectedFields[1]), isGstTaxable, isPstTaxable, isPstCompounded, gstRate, pstRate);
                            subcontractTotal = subcontractTotal + PST;
                        }
                    }
                }
                retCode = CBFunctions.Dbs_Nxt_Qry(0, outSelectedFields, columns, dbsqlHandle, fieldType, fieldHandle);
            }
            retCode = CBFunctions.Dbs_Cls_Qry(ref dbsqlHandle, fieldHandle);

            return subcontractTotal;
        }

        /// <summary>
        /// Returns taxableAmount times the summed rates of the district's tax entities, divided by
        /// 100, without rounding. For rates of 4 and 2.5 and an amount of 200, the result is 200 ×
        /// 6.5 / 100 = 13. A district of 0 or less, or an amount of 0, returns 0 without any
        /// lookup.
        /// </summary>
        public static decimal CalculateSalesTax(decimal taxDistrict, decimal taxableAmount)
        {
            decimal totalTaxesDue = 0;
            if (taxDistrict > 0 && taxableAmount != 0)
            {
                // Up to five entity IDs come back tab-separated in one string.
                string taxDistrictEntityIDsString = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "taxdst", "entty1,entty2,entty3,entty4,entty5", taxDistrict.ToString(), "recnum");
                decimal totalTaxRate = 0;
                // Each pass takes the next ID off the string and adds that entity's taxrt1 rate,
                // and the loop stops once the string is empty.
                while (taxDistrictEntityIDsString.Length > 0)
                {
                    string taxEntityID = MBString.Str_Nxt_Str(1, ref taxDistrictEntityIDsString, "\t");
                    decimal taxRate = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "taxent", "taxrt1", taxEntityID, "recnum"));
                    totalTaxRate += taxRate;
                }
                totalTaxesDue = ((taxableAmount * totalTaxRate) / 100);
            }
            return totalTaxesDue;
        }

        /// <summary>
        /// Returns only PST, rounded to cents with midpoints rounded away from zero. When
        /// compounded, PST is charged on the amount plus GST: 100 at 5% GST and 7% PST gives 105 ×
        /// 7 / 100 = 7.35, against 7.00 uncompounded. GST counts only when isGstTaxable, so without
        /// it compounding changes nothing. A zero amount or a line that is not PST-taxable returns
        /// 0.
        /// </summary>
        public static decimal CalculateCanadaPST(decimal taxableAmount, bool isGstTaxable, bool isPstTaxable, bool isPstCompounded, decimal gstRate, decimal pstRate)
        {
            decimal PST = 0;
            decimal GST = 0;

            if (taxableAmount != 0)
            {
                if (isGstTaxable)
                {
                    GST = Math.Round((taxableAmount * gstRate / 100), 2, MidpointRounding.AwayFromZero);
                }

                if (isPstTaxable)
                {
                    if (isPstCompounded)
                    {
                        PST = Math.Round(((taxableAmount + GST) * pstRate / 100), 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        PST = Math.Round((taxableAmount * pstRate / 100), 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            return PST;
        }

        /// <summary>
        /// Returns true when the shared setting for the transaction type is Warning or Error, and
        /// false for NoMessage, a missing row or any other value. It calls the overload without a
        /// vendor, so per-vendor settings for invoiced purchase orders are not consulted.
        /// </summary>
        public static bool VerifyOverBudgetOnSave(JobWarnings.TransactionType transactionType)
        {
            JobWarnings.WarningMessageType warningMessageType = JobWarnings.WarningMessageType.NoMessage;
            JobWarnings.WarningToleranceType warningToleranceType = JobWarnings.WarningToleranceType.NoSelection;
            decimal toleranceAmount = 0;
            decimal tolerancePercent = 0;
            decimal toleranceNotToExceed = 0;
            JobWarnings.GetOverBudgetSetting(transactionType, ref warningMessageType, ref warningToleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed);
            if (warningMessageType == JobWarnings.WarningMessageType.Warning || warningMessageType == JobWarnings.WarningMessageType.Error)
                return true;
            else
                return false;
        }
    }
}
