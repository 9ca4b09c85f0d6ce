/*
 * Purchase order state handler that recomputes line and header money fields and validates orders
 * before they are saved. The host supplies a data handler through setbase and a default handler
 * through setdef. Both must be set before calculateFields or validateObj runs, because those
 * methods read baseDH, and validateObj and validateFields forward to defHandler. calculateFields
 * walks the pcorln lines to roll received, current, cancelled and open values up into pchord, then
 * applies US district tax or Canadian GST, PST and HST depending on the edition. validateObj
 * checks header and line rules, then compares committed job cost against the job budget through
 * the over-budget helpers, returning the first error it finds.
 */
namespace ZalriRix.API
{
    using System;
    using System.Collections.Generic;
    using ZalriRix.API;
    using ZalriRix.DateUtilities;
    using ZalriRix.DB;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.StringUtilities;

    /// <summary>
    /// Every read and write goes through the shared data handler, and calculateFields, validateObj
    /// and the over-budget helpers move its CurrentLine, leaving it on the last row they visited.
    /// </summary>
    internal class PurchaseOrderhandler : MBObjStateHandler
    {
        /// <summary>
        /// Data handler holding the pchord header and pcorln line values being edited; every method
        /// here reads and writes order data only through it.
        /// </summary>
        private mbAPIDataHandler baseDH;
        /// <summary>
        /// Fallback handler whose result validateFields always returns, and validateObj returns
        /// once its own checks pass.
        /// </summary>
        private MBObjStateHandler defHandler;

        /// <summary>
        /// Constructs an mbAPIGlobal once, before this class is first used, and discards it, so
        /// only the constructor's side effects matter.
        /// </summary>
        static PurchaseOrderhandler()
        {
            new mbAPIGlobal();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dh"></param>
        public void setbase(mbAPIDataHandler dh)
        {
            // Only the first non-null handler is kept; later calls are ignored, so the handler
            // cannot be swapped once set.
            if (baseDH == null)
            {
                baseDH = dh;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="def"></param>
        public void setdef(MBObjStateHandler def)
        {
            // Same set-once rule as setbase: a later call cannot replace the default handler.
            if (defHandler == null)
            {
                defHandler = def;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="errHandler"></param>
        /// <returns></returns>
        public  int calculateFields(mbAPIErrorHandler errHandler)
        {
            mbAPIDataHandler dh2 = baseDH;
            int int_ret = 0;
            // findLineTable gives a negative index when there is no pcorln table; the method then
            // reports error 10000 and writes nothing.
            int Lines = dh2.findLineTable("pcorln");
            if (Lines<0)
            {
                int_ret = 10000;
                errHandler.SetError(int_ret);
                return int_ret;
            }
            string str_DtaPth = mbAPIGlobal.GetDBPath();
            // Running header totals over all lines: received value, current value, cancelled value
            // and open balance, each a sum of per-line amounts rounded to cents.
            decimal rcvD = 0;
            decimal curR = 0;
            decimal canR = 0;
            decimal balanceD = 0;
            decimal taxnt = 0;
            decimal ordT = 0;
            string Pcorln = string.Empty;
            string str_Fld = string.Empty;
            decimal taxpr = new decimal(0);
            // Canadian tax accumulators; they and the rates below stay zero unless the Canada
            // branch loads the rates.
            decimal totTax = 0;
            decimal gst = 0;
            decimal pst = 0;
            decimal hst = 0;
            decimal tempCanR = 0;
            decimal currGSTRate = 0;
            decimal currPSTRate = 0;
            decimal currHSTRate = 0;
            bool hasQSTPaid = false;

            // Rates come from the order's vendor and are percentages, divided by 100 where
            // applied; hasQSTPaid decides whether PST is charged on top of GST.
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                decimal recordNumber = MBString.Str_Num_Val(dh2.GetValue("pchord.vndnum"));
                DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, recordNumber, out currGSTRate, out currPSTRate, out currHSTRate, out hasQSTPaid);
            }
            
            // Rows are 1-based; setting CurrentLine makes each pcorln GetValue and PutValue
            // address that row.
            for (int i = 1; i <= dh2.get_LinesRowCount(Lines); i++)
            {
                dh2.CurrentLine = i;
                // Each product is rounded to two places before being added, so the totals are sums
                // of rounded line amounts. Example: linprc 2.50, linqty 10, rcvdte 4 and cancel 1
                // give received 10.00 and cancelled 2.50.
                rcvD = rcvD + MBNumber.Rnd_Num((MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc")) * MBString.Str_Num_Val(dh2.GetValue("pcorln.rcvdte"))), 2);
                curR = curR + MBNumber.Rnd_Num((MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc")) * MBString.Str_Num_Val(dh2.GetValue("pcorln.currnt"))), 2);
                canR = canR + MBNumber.Rnd_Num((MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc")) * MBString.Str_Num_Val(dh2.GetValue("pcorln.cancel"))), 2);
                // Open balance is ordered minus received minus cancelled quantity, times price:
                // (10 - 4 - 1) x 2.50 = 12.50 in the example. It goes negative when more is
                // received or cancelled than ordered.
                balanceD = balanceD + MBNumber.Rnd_Num(((MBString.Str_Num_Val(dh2.GetValue("pcorln.linqty")) - MBString.Str_Num_Val(dh2.GetValue("pcorln.rcvdte")) - MBString.Str_Num_Val(dh2.GetValue("pcorln.cancel"))) * MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc"))), 2);
                // The extended total is the full ordered amount before cancellations, 25.00 in the
                // example. A magnitude of 0.004 or less is stored blank and gets no tax, so it
                // adds nothing to the column total used for the subtotal.
                taxnt = MBString.Str_Num_Val(dh2.GetValue("pcorln.linqty")) * MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc"));
                //deal with rounding here...
                if (System.Math.Abs(taxnt) > 0.004M)
                {
                    dh2.PutValue("pcorln.extttl", MBString.Str_Fmt_Cur(taxnt));
                    if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                    {
                        bool gstTaxable = dh2.GetValue("pcorln.gstsbj").ToUpper() == "Y";
                        bool pstTaxable = dh2.GetValue("pcorln.pstsbj").ToUpper() == "Y";
                        bool hstTaxable = dh2.GetValue("pcorln.hstsbj").ToUpper() == "Y";
                        // Tax is charged on the ordered amount less the line's cancelled value,
                        // rounded as canR is; the example's net is 25.00 - 2.50 = 22.50.
                        tempCanR = MBNumber.Rnd_Num((MBString.Str_Num_Val(dh2.GetValue("pcorln.linprc")) * MBString.Str_Num_Val(dh2.GetValue("pcorln.cancel"))), 2);
                        decimal netAmount = taxnt - tempCanR;
                        decimal theGst = 0;
                        if (gstTaxable)
                        {

                            // Rounding is half away from zero, to cents, per line. At 5% GST the
                            // example gives 22.50 x 0.05 = 1.125, which is stored as 1.13.
                            theGst = Math.Round(netAmount * (currGSTRate / 100), 2, MidpointRounding.AwayFromZero);
                            gst += theGst;
                        }
                        if (pstTaxable)
                        {
                            // With hasQSTPaid, the PST base includes this line's GST: at 7%,
                            // (22.50 + 1.13) x 0.07 = 1.6541 gives 1.65, whereas 22.50 x 0.07 =
                            // 1.575 gives 1.58 without it. theGst is zero when the line is not
                            // GST-taxable.
                            if (hasQSTPaid)
                            {
                                pst += Math.Round((netAmount + theGst) * (currPSTRate / 100), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                pst += Math.Round(netAmount * (currPSTRate / 100), 2, MidpointRounding.AwayFromZero);
                            }
                        }
                        if (hstTaxable)
                        {
                            // HST is computed on the net amount alone, whatever the GST and PST
                            // flags are.
                            hst += Math.Round(netAmount * (currHSTRate / 100), 2, MidpointRounding.AwayFromZero);
                        }
                    }
                }
                else
                    dh2.PutValue("pcorln.extttl", "");
            }
            // These header totals are overwritten on every run, so manual edits to them do not
            // survive a recalculation.
            dh2.PutValue("pchord.rcvdte", MBString.Str_Fmt_Cur(rcvD));
            dh2.PutValue("pchord.currnt", MBString.Str_Fmt_Cur(curR));
            dh2.PutValue("pchord.cancel", MBString.Str_Fmt_Cur(canR));
            dh2.PutValue("pchord.pchbal", MBString.Str_Fmt_Cur(balanceD));
            // Only the stored balance is clamped to 0.00; balanceD is not used again afterward.
            if (balanceD < 0)
                dh2.PutValue("pchord.pchbal", "0.00");

            // The subtotal is the column total of the extended totals just written, less all
            // cancelled value, so blank lines count as zero. The example gives 25.00 - 2.50 =
            // 22.50.
            dh2.PutValue("pchord.subttl", MBString.Str_Fmt_Cur(dh2.GetColumnTotal("pcorln.extttl") - canR));
            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {
                //No proration. Just calculate and use the Calculated Tax as the Total Tax
                if (dh2.GetValue("pchord.taxdst") != "")
                {
                    // Fetches the district's five tax-entity references as one tab-separated
                    // string, looked up by the district's record number.
                    Pcorln = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "taxdst", "entty1,entty2,entty3,entty4,entty5", MBString.Str_Num_Val(dh2.GetValue("pchord.taxdst")).ToString(), "recnum");
                    totTax = new decimal(0);
                    // Pcorln is passed to Str_Nxt_Str by reference, and the loop ends only when it
                    // is empty, so each pass takes one entity key off it and adds that entity's
                    // taxrt1 percentage to totTax.
                    while (Pcorln.Length > 0)
                    {
                        str_Fld = MBString.Str_Nxt_Str(1, ref Pcorln, "\t");
                        taxpr = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "taxent", "taxrt1", str_Fld, "recnum"));
                        totTax += taxpr;
                    }
                    // The summed percentage is applied once to the subtotal with no per-line
                    // proration: a 200.00 subtotal with entity rates 5 and 2.5 gives 200.00 x 7.5
                    // / 100 = 15.00.
                    ordT = MBString.Str_Num_Val(dh2.GetValue("pchord.subttl")) * totTax / 100;
                    dh2.PutValue("pchord.slstax", MBString.Str_Fmt_Cur(ordT));
                }
                else
                    dh2.PutValue("pchord.slstax", "");
                // Without a district ordT is still 0, so the order total equals the subtotal.
                dh2.PutValue("pchord.pchttl", MBString.Str_Fmt_Cur(ordT + MBString.Str_Num_Val(dh2.GetValue("pchord.subttl"))));
                // An order whose number is zero gets the next value from the numbering field; this
                // happens only in the US branch.
                if (MBString.Str_Num_Val(dh2.GetValue("pchord.ordnum")) == 0)

                    dh2.PutValue("pchord.ordnum", mbAPIdbs.Dbs_Nxt_Fld(mbAPIGlobal.DtaPth, "pchord.ordnum"));
            }
            else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                dh2.PutValue("pchord.gstamt", MBString.Str_Fmt_Cur(gst));
                dh2.PutValue("pchord.pstamt", MBString.Str_Fmt_Cur(pst));
                dh2.PutValue("pchord.hstamt", MBString.Str_Fmt_Cur(hst));
                // slstax holds GST plus HST only; PST reaches the order total and expcst instead.
                dh2.PutValue("pchord.slstax", MBString.Str_Fmt_Cur(gst + hst));
                dh2.PutValue("pchord.pchttl", MBString.Str_Fmt_Cur(gst + hst + pst + MBString.Str_Num_Val(dh2.GetValue("pchord.subttl"))));
                // Expected cost is the subtotal plus PST, leaving out GST and HST.
                dh2.PutValue("pchord.expcst", MBString.Str_Fmt_Cur(pst + MBString.Str_Num_Val(dh2.GetValue("pchord.subttl"))));
            }
            dh2 = null;
            // Returns 0 whenever the line table exists; the missing table is the only error
            // reported here.
            return 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strVerb"></param>
        /// <param name="eh"></param>
        /// <returns></returns>
        public int validateObj(string strVerb, mbAPIErrorHandler eh)
        {
            mbAPIDataHandler dh2 = baseDH;
            int int_ret = 0;
            // Checks run only for Mod and Add; any other verb goes straight to the default
            // handler. The first failing check sets the error on eh and returns at once, skipping
            // later checks and default validation.
            if ((strVerb == "Mod") || (strVerb == "Add") ) 
            {
                // The status rule below fires only when the issue date or batch changed in this
                // save.
                if(dh2.get_HeaderFieldModified(dh2.findHdrFld("pchord.issdat")) || dh2.get_HeaderFieldModified(dh2.findHdrFld("pchord.issbch")))
                {
                    // The status tested here is read from pchord. Issue date and batch
                    // may be set only when that value is 1 (Open); clearing both (a retract) is
                    // allowed at any status.
                    if (MBString.Str_Num_Val(dh2.GetValue("pchord.status")) != 1 && MBString.Str_Num_Val(dh2.GetValue("pchord.issbch")) > 0)
                    {
                        int_ret = 14201;
                        eh.SetError(int_ret, "Cannot set Issue Date and Batch unless PO Status is Open");
                        return int_ret;                     
                    }
                }           
                // The number is checked only when it changed. It is padded to 15 characters and
                // upper-cased before the lookup, and a -1 result from Dbs_Rcd_Ext is treated as an
                // existing order.
                if((dh2.get_HeaderFieldModified(dh2.findHdrFld("pchord.ordnum"))) && (mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.DtaPth, "pchord", MBString.Str_Pad_Wrd(dh2.GetValue("pchord.ordnum"), 15).ToUpper(), "ordnum")) == -1)
                {
                    int_ret = 14201;
                    eh.SetError(int_ret, "Purchase Order number already exists");
                    return int_ret;
                }
                // The braced block belongs to the inner if: a nonzero job number is required only
                // for users under job security, and only when the job field changed.
                if((DataFunctions.UserSubjectToJobSecurity) && (dh2.get_HeaderFieldModified(dh2.findHdrFld("pchord.jobnum"))))
                    if (MBString.Str_Num_Val(dh2.GetValue("pchord.jobnum")) == 0)
                {
                    int_ret = 14201;
                    eh.SetError(int_ret, "Missing job entry required for users subject to job security.");
                    return int_ret;
                }                    
                // Lines are checked in order, and the first failing line ends validation.
                int Lines = dh2.findLineTable("pcorln");
                for (int i = 1; i <= dh2.get_LinesRowCount(Lines); i++)
                {
                    dh2.CurrentLine = i;
                    decimal tmpPrtNum = MBString.Str_Num_Val(dh2.GetValue("pcorln.prtnum"));
                    // Quantity is cast to an integer, so 1.5 counts as 1 and does not trigger the
                    // serialized-part test.
                    int tmpQty = (int)MBString.Str_Num_Val(dh2.GetValue("pcorln.linqty"));
                    decimal tmpInvLoc = MBString.Str_Num_Val(dh2.GetValue("pcorln.invloc"));
                    decimal tmpLgrAct = MBString.Str_Num_Val(dh2.GetValue("pcorln.lgract"));
                    if (tmpQty > 1)
                    {
                        // A nonzero serinv on the part record marks the part as serialized, and
                        // such parts are accepted only at quantity 1.
                        int intTmpSerInv = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "tkfprt", "serinv", tmpPrtNum.ToString(), "recnum"));
                        if (intTmpSerInv != 0)
                        {
                            int_ret = 14201;
                            eh.SetError(int_ret, "Serialized parts must have a quantity of 1.");
                            return int_ret;
                        }
                    }
                    // LgrDed(3) is the account the error text calls the Inventory Account: any
                    // line with an inventory location must post to it.
                    if (tmpInvLoc != 0 && tmpLgrAct != mbGlobals.LgrDed(3))
                    {
                        int_ret = 14201;
                        eh.SetError(int_ret, "Account must be Inventory Account when an Inventory Location is specified");
                        return int_ret;
                    }
                    // The converse rule: posting to that account needs a location and a part whose
                    // stkitm is nonzero. The tmpLgrAct > 0 test keeps lines with no account out of
                    // it.
                    if (tmpLgrAct == mbGlobals.LgrDed(3) && tmpLgrAct > 0)
                    {
                        if (tmpInvLoc == 0)
                        {
                            int_ret = 14201;
                            eh.SetError(int_ret, "Inventory Location is required if Inventory Account specified");
                            return int_ret;
                        }
                        if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "tkfprt", "stkitm", tmpPrtNum.ToString(), "recnum")) == 0)
                        {
                            int_ret = 14201;
                            eh.SetError(int_ret, "Parts posting to the Inventory ledger account must be marked as a stock item in option 9-2.");
                            return int_ret;
                        }
                    }
                }
                //Only care about Over Budget when adding a new PO or over budget tolerances were met on the original PO
                bool validateExistingPOOverBudget = false;
                // For Mod, the budget check runs only when ValidateExistingPOOverBudget reports a
                // change that can raise cost; Add always runs it.
                if (strVerb == "Mod")
                {
                    validateExistingPOOverBudget = ValidateExistingPOOverBudget(dh2);
                }
                if (strVerb == "Add" || validateExistingPOOverBudget)
                {
                    decimal failedCostCode = 0;
                    int failedCostType = 0;
                    decimal totalAmount = 0;
                    decimal totalBudget = 0;
                    decimal totalTolerance = 0;
                    if (PurchaseOrderOverBudget(dh2, ref failedCostCode, ref failedCostType, ref totalAmount, ref totalBudget, ref totalTolerance))
                    {
                        //Exceeds Over Budget Validation
                        decimal overBudget = totalAmount - totalBudget;
                        // The message reports the first failing cost code and type. Example:
                        // 11,000.00 against a budget of 10,000.00 with a 500.00 tolerance shows
                        // Over Tolerance 500.00. Under NoTolerance the tolerance stays 0, so the
                        // whole excess is shown.
                        string errMessage = "Job: " + dh2.GetValue("pchord.jobnum") + ", Phase: " + MBString.Str_Num_Val(dh2.GetValue("pchord.phsnum")).ToString();
                        errMessage = errMessage + ", Cost Code: " + failedCostCode.ToString() + ", Cost Type: " + failedCostType.ToString();
                        errMessage = errMessage + ", Actual + Committed Cost: " + MBString.Str_Fmt_Cur(totalAmount);
                        errMessage = errMessage + ", Budget + Changes: " + MBString.Str_Fmt_Cur(totalBudget);
                        errMessage = errMessage + ", Tolerance Amount: " + MBString.Str_Fmt_Cur(totalTolerance);
                        errMessage = errMessage + ", Over Tolerance: " + MBString.Str_Fmt_Cur(overBudget - totalTolerance);
                        int_ret = 14054;
                        eh.SetError(int_ret, errMessage);
                        return int_ret; 
                    }
                }
            }
            // Reached for other verbs and when every check above passes, so the default handler's
            // result is the final one.
            return defHandler.validateObj(strVerb, eh);
        }
        #region PO Over Budget

        /// <summary>
        /// Returns true when, for some cost code and type on this order, actual plus committed cost
        /// plus this order's open amount exceeds budget plus changes by more than the tolerance.
        /// The ref values are filled for each group examined and mean something only when true is
        /// returned; totalTolerance is set only in the flat and percent cases.
        /// </summary>
        private bool PurchaseOrderOverBudget(mbAPIDataHandler dh, ref decimal failedCostCode, ref int failedCostType, ref decimal totalAmount, ref decimal totalBudget, ref decimal totalTolerance)
        {
            int intLines = dh.findLineTable("pcorln");
            decimal currJobNum = MBString.Str_Num_Val(dh.GetValue("pchord.jobnum"));
            decimal poRecordNumber = MBString.Str_Num_Val(dh.GetValue("pchord.recnum"));
            int poStatus = (int)MBString.Str_Num_Val(dh.GetValue("pchord.status"));
            decimal currGSTRate = 0;
            decimal currPSTRate = 0;
            decimal currHSTRate = 0;
            bool hasQSTPaid = false;
            bool hasHarmonizedPST = false;
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                decimal recordNumber = MBString.Str_Num_Val(dh.GetValue("pchord.vndnum"));
                // Vendor rates and flags feed the PST added per line below; in the US edition they
                // stay zero.
                DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, recordNumber, out currGSTRate, out currPSTRate, out currHSTRate, out hasQSTPaid, out hasHarmonizedPST);
            }

            //Only calc for new or open POs with a Job#.
            if (currJobNum > 0 && poStatus < 5)
            {
                // The purchase-order setting supplies the warning type and how tolerance is
                // measured; only an Error setting lets this method fail.
                JobWarnings.WarningMessageType warnType = new JobWarnings.WarningMessageType();
                JobWarnings.WarningToleranceType warnTolType = JobWarnings.WarningToleranceType.NoSelection;
                decimal warnTolerance = new decimal(0);
                decimal warnTolerancePercent = new decimal(0);
                decimal warnToleranceMax = new decimal(0);
                JobWarnings.GetOverBudgetSetting(JobWarnings.TransactionType.PurchaseOrder, ref warnType, ref warnTolType, ref warnTolerance, ref warnTolerancePercent, ref warnToleranceMax);
                
                //A budget is required; check to see if any Cost Code / Cost Type combos exceed the budget.
                if (warnType == JobWarnings.WarningMessageType.Error)
                {
                    decimal phaseNum = MBString.Str_Num_Val(dh.GetValue("pchord.phsnum"));
                    decimal taxDistrict = MBString.Str_Num_Val(dh.GetValue("pchord.taxdst"));
                    // usedLines lists rows already counted into a cost code and type group, so
                    // each group is evaluated once, starting at its first row.
                    List<int> usedLines = new List<int>();
                    //Need to use a loop to add up all the totals for a specific cost Code / Cost type
                    for (int pcorlnLine = 1; pcorlnLine <= dh.get_LinesRowCount(intLines); pcorlnLine++)
                    {
                        if (!usedLines.Contains(pcorlnLine))
                        {
                            usedLines.Add(pcorlnLine);
                            dh.CurrentLine = pcorlnLine;
                            decimal currCodeCode = MBString.Str_Num_Val(dh.GetValue("pcorln.cstcde"));
                            int currCostType = (int)MBString.Str_Num_Val(dh.GetValue("pcorln.csttyp"));
                            // Rows with no cost code or no cost type are ignored.
                            if (currCodeCode > 0 && currCostType > 0)
                            {
                                decimal budget = JobWarnings.BudgetTotal(currJobNum, phaseNum, currCodeCode, currCostType);
                                decimal changes = JobWarnings.ChangeTotal(currJobNum, phaseNum, currCodeCode, currCostType);
                                //Only check for totals with a budget.
                                if (budget + changes > 0)
                                {
                                    //Get the subtotals from other places that can affect costs
                                    decimal orderCost = JobWarnings.CostTotal(currJobNum, phaseNum, currCodeCode, currCostType);
                                    // Totals already on record for the same job, phase, code and
                                    // type. The purchase-order total is given this order's record
                                    // number, and the current lines are added separately below.
                                    decimal purchaseOrder = JobWarnings.PurchaseOrderTotal(currJobNum, phaseNum, currCodeCode, currCostType, poRecordNumber);
                                    decimal subcontract = JobWarnings.SubcontractTotal(currJobNum, phaseNum, currCodeCode, currCostType, new decimal(0));
                                    //Grab 'this' PO first
                                    decimal currPOtotal = 0;
                                    // Scans from the group's first row to the end and adds each
                                    // row with the same code and type, the first row included.
                                    // Only a positive open quantity (ordered minus received minus
                                    // cancelled) counts, at line price.
                                    for (int i = pcorlnLine; i <= dh.get_LinesRowCount(intLines);i++)
                                    {
                                        dh.CurrentLine = i;
                                        decimal tempCodeCode = MBString.Str_Num_Val(dh.GetValue("pcorln.cstcde"));
                                        int tempCostType = (int) MBString.Str_Num_Val(dh.GetValue("pcorln.csttyp"));
                                        if(tempCodeCode == currCodeCode && tempCostType == currCostType)
                                        {
                                            usedLines.Add(i);
                                            decimal tempQty = MBString.Str_Num_Val(dh.GetValue("pcorln.linqty")) -
                                                              MBString.Str_Num_Val(dh.GetValue("pcorln.rcvdte")) -
                                                              MBString.Str_Num_Val(dh.GetValue("pcorln.cancel"));
                                            if (tempQty > 0)
                                            {
                                                decimal tempLineAmount = tempQty *
                                                                         MBString.Str_Num_Val(
                                                                             dh.GetValue("pcorln.linprc"));
                                                currPOtotal = currPOtotal + tempLineAmount;
                                                if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                                                {
                                                    //calculate Pst on line amount
                                                    if (!hasHarmonizedPST)
                                                    {
                                                        // Unless the vendor has harmonized PST, the line's
                                                        // PST from CalculateCanadaPST is added as part of
                                                        // cost.
                                                        decimal tempPSTAmount = JobWarnings.CalculateCanadaPST(tempLineAmount,
                                                                            dh.GetValue("pcorln.gstsbj").ToUpper() == "Y",
                                                                            dh.GetValue("pcorln.pstsbj").ToUpper() == "Y",
                                                                            hasQSTPaid, currGSTRate, currPSTRate);
                                                        currPOtotal = currPOtotal + tempPSTAmount;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    //Calculate Sales Tax total
                                    if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                                    {
                                        // US sales tax is applied once to the group total when the
                                        // order has a tax district.
                                        if (taxDistrict > 0)
                                        {
                                            decimal salesTax = JobWarnings.CalculateSalesTax(taxDistrict,
                                                                                                         currPOtotal);
                                            currPOtotal = currPOtotal + salesTax;
                                        }
                                    }
                                    //make a total:
                                    decimal budgetAndChanges = budget + changes;
                                    decimal committedAndSpent = orderCost + purchaseOrder + subcontract;
                                    // overBudget is the room left before this order. Subtracting
                                    // currPOtotal gives the room after it, which is negative when
                                    // over budget.
                                    decimal overBudget = budgetAndChanges - committedAndSpent; //This would be negative if overbudget
                                    //Now that all the needed totals have been retrieved check exceed condition based on tolerance.
                                    failedCostCode = currCodeCode;
                                    failedCostType = currCostType;
                                    totalAmount = orderCost + purchaseOrder + subcontract + currPOtotal;
                                    totalBudget = budget + changes;
                                    // Example: budget 10,000.00, other costs 9,000.00 and this
                                    // order 2,000.00 leave -1,000.00. NoSelection passes and
                                    // NoTolerance fails. FlatAmount fails when the flat tolerance
                                    // is below 1,000.00. Percent at 5% fails against 500.00.
                                    // PercentNotToExceed with a 300.00 cap uses the smaller 300.00
                                    // and fails.
                                    switch (warnTolType)
                                    {
                                        case JobWarnings.WarningToleranceType.NoSelection:
                                            break;
                                        case JobWarnings.WarningToleranceType.NoTolerance:
                                            if (overBudget - currPOtotal < 0)
                                            {
                                                return true;
                                            }
                                            break;
                                        case JobWarnings.WarningToleranceType.FlatAmount:
                                            if (overBudget - currPOtotal < 0)
                                            {
                                                decimal absOverBudget = Math.Abs(overBudget - currPOtotal);
                                                if (absOverBudget > warnTolerance)
                                                {
                                                    totalTolerance = warnTolerance;
                                                    return true;
                                                }
                                            }
                                            break;
                                        case JobWarnings.WarningToleranceType.Percent:
                                            if (overBudget - currPOtotal < 0)
                                            {
                                                decimal absOverBudget = Math.Abs(overBudget - currPOtotal);
                                                // Percent tolerance is taken from budget plus
                                                // changes and rounded to cents.
                                                decimal percentTolerance = MBNumber.Rnd_Num((warnTolerancePercent / 100 * budgetAndChanges), 2);
                                                if (absOverBudget > percentTolerance)
                                                {
                                                    totalTolerance = percentTolerance;
                                                    return true;
                                                }
                                            }
                                            break;
                                        case JobWarnings.WarningToleranceType.PercentNotToExceed:
                                            if (overBudget - currPOtotal < 0)
                                            {
                                                decimal absOverBudget = Math.Abs(overBudget - currPOtotal);
                                                decimal percentTolerance = MBNumber.Rnd_Num((warnTolerancePercent / 100 * budgetAndChanges), 2);
                                                decimal maxTolerance = new decimal(0);
                                                // The smaller of the percent amount and the cap is
                                                // used; when they are equal the cap is taken, which
                                                // is the same value.
                                                if (percentTolerance < warnToleranceMax)
                                                {
                                                    maxTolerance = percentTolerance;
                                                }
                                                else
                                                {
                                                    maxTolerance = warnToleranceMax;
                                                }
                                                if (absOverBudget > maxTolerance)
                                                {
                                                     totalTolerance = maxTolerance;
                                                    return true;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Also reached when the job number is zero, the status is 5 or more, or the setting is
            // not Error.
            return false;
        }
        /// <summary>
        /// existing records being modified
        /// Need to Calc everything based on invoice vs system totals
        /// 1. check header fields associated with calculation of sales tax
        /// 2. check lines fields associated with calculation of job cost calculation
        /// 3. if none of the fields are changed, skip...any other fields do not need to be checked.
        /// </summary>
        /// <param name="dh"></param>
        /// <returns></returns>
        private bool ValidateExistingPOOverBudget(mbAPIDataHandler dh)
        {
            // Applies the same job, status and Error-setting conditions as PurchaseOrderOverBudget
            // before looking at changes. Only then does a true result send a Mod through the full
            // budget check.
            decimal currGSTRate = 0;
            decimal currPSTRate = 0;
            decimal currHSTRate = 0;
            bool hasQSTPaid = false;
            bool hasHarmonizedPST = false;
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                decimal recordNumber = MBString.Str_Num_Val(dh.GetValue("pchord.vndnum"));
                DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, recordNumber, out currGSTRate, out currPSTRate, out currHSTRate, out hasQSTPaid, out hasHarmonizedPST);
            }
            int poStatus = (int)MBString.Str_Num_Val(dh.GetValue("pchord.status"));
            decimal currJobNum = MBString.Str_Num_Val(dh.GetValue("pchord.jobnum"));
            int lines = dh.findLineTable("pcorln");
            if (currJobNum > new decimal(0) && poStatus < 5)
            {
                JobWarnings.WarningMessageType warnType = new JobWarnings.WarningMessageType();
                JobWarnings.WarningToleranceType warnTolType = JobWarnings.WarningToleranceType.NoSelection;
                decimal warnTolerance = new decimal(0);
                decimal warnTolerancePercent = new decimal(0);
                decimal warnToleranceMax = new decimal(0);
                JobWarnings.GetOverBudgetSetting(JobWarnings.TransactionType.PurchaseOrder, ref warnType, ref warnTolType, ref warnTolerance, ref warnTolerancePercent, ref warnToleranceMax);
                
                if (warnType == JobWarnings.WarningMessageType.Error)
                {
                    // These header fields change which budget applies or what tax is added, so any
                    // change to them forces the full check without comparing amounts.
                    bool validationRequired = dh.get_HeaderFieldModified(dh.findHdrFld("pchord.jobnum"))
                                  || dh.get_HeaderFieldModified(dh.findHdrFld("pchord.phsnum"))
                                  || dh.get_HeaderFieldModified(dh.findHdrFld("pchord.taxdst"));
                    if (validationRequired)
                    {
                        return true;
                    }
                    // With no changed line, the order is not rechecked against the budget.
                    if (dh.get_LinesModified(lines))
                    {
                        decimal recordNumber = MBString.Str_Num_Val(dh.GetValue("pchord.recnum"));
                        decimal taxDistrict = MBString.Str_Num_Val(dh.GetValue("pchord.taxdst"));
                        //Need to use a loop to add up all the totals for a specific cost Code / Cost type
                        List<int> usedLines = new List<int>();
                        for (int pcorlnLine = 1; pcorlnLine <= dh.get_LinesRowCount(lines); pcorlnLine++)
                        {
                            if (!usedLines.Contains(pcorlnLine))
                            {
                                usedLines.Add(pcorlnLine);
                                dh.CurrentLine = pcorlnLine;
                                decimal currCodeCode = MBString.Str_Num_Val(dh.GetValue("pcorln.cstcde"));
                                int currCostType = (int)MBString.Str_Num_Val(dh.GetValue("pcorln.csttyp"));
                                if (currCodeCode > 0 && currCostType > 0)
                                {
                                    // Groups rows by code and type as PurchaseOrderOverBudget
                                    // does, but adds tax per line, matching how ExistingPOAmount
                                    // totals the stored rows so that both sides are computed
                                    // alike.
                                    decimal currLinesTotalAmount = 0;
                                    for (int i = pcorlnLine; i <= dh.get_LinesRowCount(lines); i++)
                                    {
                                        dh.CurrentLine = i;
                                        decimal tempCodeCode = MBString.Str_Num_Val(dh.GetValue("pcorln.cstcde"));
                                        int tempCostType = (int)MBString.Str_Num_Val(dh.GetValue("pcorln.csttyp"));
                                        if (tempCodeCode == currCodeCode && tempCostType == currCostType)
                                        {
                                            usedLines.Add(i);
                                            decimal tempQty = MBString.Str_Num_Val(dh.GetValue("pcorln.linqty")) -
                                                              MBString.Str_Num_Val(dh.GetValue("pcorln.rcvdte")) -
                                                              MBString.Str_Num_Val(dh.GetValue("pcorln.cancel"));
                                            if (tempQty > new decimal(0))
                                            {
                                                decimal tempLineAmount = tempQty *
                                                                         MBString.Str_Num_Val(
                                                                             dh.GetValue("pcorln.linprc"));
                                                currLinesTotalAmount = currLinesTotalAmount + tempLineAmount;
                                                if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                                                {
                                                    //calculate Sales Tax on line amount 
                                                    if (taxDistrict > 0)
                                                    {
                                                        decimal salesTax = JobWarnings.CalculateSalesTax(taxDistrict,
                                                                                                         tempLineAmount);
                                                        currLinesTotalAmount = currLinesTotalAmount + salesTax;
                                                    }
                                                }
                                                else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                                                {
                                                    if (!hasHarmonizedPST)
                                                    {
                                                        decimal tempPSTAmount = JobWarnings.CalculateCanadaPST(tempLineAmount,
                                                                                dh.GetValue("pcorln.gstsbj").ToUpper() == "Y",
                                                                                dh.GetValue("pcorln.pstsbj").ToUpper() == "Y",
                                                                                hasQSTPaid, currGSTRate, currPSTRate);
                                                        currLinesTotalAmount = currLinesTotalAmount + tempPSTAmount;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Compares the edited group with the same group as stored for
                                    // this record; only an increase triggers the full check.
                                    // Stored 1,000.00 against edited 1,200.00 returns true, while
                                    // 800.00 does not.
                                    decimal existingTotalAmount = ExistingPOAmount(recordNumber, currCodeCode, currCostType, taxDistrict, hasQSTPaid, currGSTRate, currPSTRate, hasHarmonizedPST);
                                    if (currLinesTotalAmount > existingTotalAmount)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Totals the open amount for one cost code and type from this order's stored database
        /// rows, with tax added line by line, so unsaved edits are not seen. Arguments are
        /// positional: the caller passes its QST-paid flag fifth, which goes to CalculateCanadaPST,
        /// and its harmonized-PST flag last, which skips PST when true.
        /// </summary>
        private decimal ExistingPOAmount(decimal recordNumber, decimal costCode, int costType, decimal taxDistrict, bool isPstCompounded, decimal gstRate, decimal pstRate, bool taxCodeHasQSTPaid)
        {
            decimal totalPOs = new decimal(0);
            string db_statement = string.Empty;
            int rt_code = 0;
            int rt_status = 0;
            int rt_cols = 0;
            string str_DB_Eng = string.Empty;
            int[] ch_rt_code = new int[2];
            // Row values come back in this array from index 1, so the six selected columns sit at
            // indexes 1 to 6 in select order.
            string[] PCORLN_FldNames = new string[7]; 
            string[] PCORLN_NULL_ARR = new string[2];
            
            db_statement = "Select pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pcorln.gstsbj,pcorln.pstsbj From pcorln Where pcorln.recnum = " + recordNumber.ToString() + " And pcorln.cstcde = " + costCode.ToString() + " and pcorln.csttyp = " + costType.ToString();
            rt_code = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, db_statement, PCORLN_FldNames, ref str_DB_Eng, ref rt_cols, ref ch_rt_code, ref PCORLN_NULL_ARR, ref rt_status);
            // The loop treats a zero return code as no row loaded; each pass handles the row
            // already in PCORLN_FldNames before fetching the next.
            while (rt_code != 0)
            {
                // Index 1 is linqty, 2 rcvdte, 3 cancel, 4 linprc, 5 gstsbj and 6 pstsbj, so this
                // is the open quantity.
                decimal tempQty = MBString.Str_Num_Val(PCORLN_FldNames[1]) - MBString.Str_Num_Val(PCORLN_FldNames[2]) - MBString.Str_Num_Val(PCORLN_FldNames[3]);
                if (tempQty > 0)
                {
                    decimal tempLineAmount = tempQty * MBString.Str_Num_Val(PCORLN_FldNames[4]);
                    totalPOs = totalPOs + tempLineAmount;
                    if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                    {
                        //calculate Sales Tax on line amount
                        if (taxDistrict > 0)
                        {
                            decimal salesTax = JobWarnings.CalculateSalesTax(taxDistrict,
                                                                             tempLineAmount);
                            totalPOs = totalPOs + salesTax;
                        }
                    }
                    else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada && !taxCodeHasQSTPaid)
                    {
                        decimal tempPSTAmount = JobWarnings.CalculateCanadaPST(tempLineAmount, PCORLN_FldNames[5].ToUpper() == "Y", PCORLN_FldNames[6].ToUpper() == "Y", isPstCompounded, gstRate, pstRate);
                        totalPOs = totalPOs + tempPSTAmount;
                    }
               
                }
                rt_code = CBFunctions.Dbs_Nxt_Qry(0, PCORLN_FldNames, str_DB_Eng, rt_cols, ch_rt_code, PCORLN_NULL_ARR);
            }
            // The query is closed after the loop, and its return code is not checked.
            rt_code = CBFunctions.Dbs_Cls_Qry(ref rt_cols, PCORLN_NULL_ARR);
            return totalPOs;
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strVerb"></param>
        /// <param name="eh"></param>
        /// <returns></returns>
        public int validateFields(string strVerb, mbAPIErrorHandler eh)
        {
            // No purchase-order field checks of its own; the default handler decides.
            return defHandler.validateFields( strVerb, eh);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool publishData()
        {
            // Always reports that nothing was published.
            return false;
        }
    }
}
