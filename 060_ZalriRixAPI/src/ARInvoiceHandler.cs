using System;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
    internal class ARInvoiceHandler : MBObjStateHandler, GLObjStateHandler
    {
        # region "Constructors"
        public ARInvoiceHandler()
        {
        }
        static ARInvoiceHandler()
        {
            new mbAPIGlobal();
        }
        #endregion

        mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
        mbAPIDataHandler baseDH;
        MBObjStateHandler defHandler;

        public void setbase(mbAPIDataHandler dh)
        {
            // Only the first handler set is kept, and later calls are ignored.
            if (baseDH == null)
                baseDH = dh;
        }
        public void setdef(MBObjStateHandler def)
        {
            if (defHandler == null)
                defHandler = def;
        }

        public int calculateFields(mbAPIErrorHandler eh)
        {
            int calculateFields;
            int I;
            int Bch;
            int BchIdx = 0;
            decimal Amt;
            decimal Tot = 0;
            decimal Bal;
            decimal Ret2 = 0;         // Holdback total
            decimal Pct = 0;          // retention percent
            decimal NontaxPad = 0;    // Non-taxable Total (net); (all arivln.linqty*arivln.linprc where arivln.taxabl="N")
            decimal TaxablePad = 0;   // Taxable Total (net); (all arivln.linqty*arivln.linprc where arivln.taxabl="Y")
            decimal DscAvl;
            decimal RtnAvl = 0;
            decimal ArcNum;
            decimal TaxPad = 0;
            decimal BldAvl = 0;
            decimal TotTax = 0;
            string Tax;
            string AddKey;
            string Sel;
            string refStr;

            decimal gstRate = 0; // GST/HST rate for the job's destination province (set by SetCanadaTaxRatesFromJob)
            decimal pstRate = 0; // PST rate for the job's destination province (set by SetCanadaTaxRatesFromJob)
            decimal hstRate = 0; // HST rate for the job's destination province (set by SetCanadaTaxRatesFromJob)
            bool isPstCompounded = false; // True if PST is compounded on GST, else false (set by SetCanadaTaxRatesFromJob)

            decimal subtotalPad = 0;     // Line total (sum of all arivln.extprc)
            decimal gstsignedPad = 0;    // GST Taxable Amount (sum of all arivln.extprc less holdback where arivln.gstsbj="Y")
            decimal gstPad = 0;           // Total GST
            decimal pstsignedPad = 0;    // PST Taxable Amount (sum of all arivln.extprc less holdback where arivln.pstsbj="Y")
            decimal pstGstPad = 0;       // GST on PST subject lines (sum of all arivln.gstamt where arivln.pstsbj="Y")
            decimal pstPad = 0;           // Total PST
            decimal hstsignedPad = 0;    // HST Taxable Amount (sum of all arivln.extprc less holdback where arivln.hstsbj="Y")
            decimal hstPad = 0;           // Total HST

            calculateFields = 0;

            mbAPIDataHandler cDH = baseDH;

            decimal invAR = MBString.Str_Num_Val(baseDH.GetValue("acrinv.jobnum"));
            string ARidxstr = invAR.ToString();

            decimal discPercOnInvoice = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.GetDBPath(), "ActRec", "dsccnt", ARidxstr, ""));

            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                // Fills GST, PST and HST rates for the job's province, after applying the job's
                // exemptions. Lines then use these rates when their own tax amounts are blank.
                SetCanadaTaxRatesFromJob(invAR, out gstRate, out pstRate, out hstRate, out isPstCompounded);
            }
            else if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {
                if (MBString.Str_Num_Val(cDH.GetValue("acrinv.phsnum")) > 0)
                {
                    string phsStr = cDH.GetValue("acrinv.phsnum");
                    // The phase key is the first space-separated token of phsnum padded to 10,
                    // followed by the job number padded to 10. This must match the jobphs phsidx
                    // layout.
                    ARidxstr = MBString.Str_Pad_Str(MBString.Str_Nxt_Str(1, ref phsStr, " "), " ", 10) + MBString.Str_Pad_Str(ARidxstr, " ", 10);
                    Pct = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "jobphs", "retain", ARidxstr, "phsidx"));
                    // A phase with no retention falls back to the job's retention percent.
                    if (Pct == 0)
                    {
                        Pct = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "ActRec", "retain", invAR.ToString(), "recnum"));
                    }
                }
                else
                {
                    Pct = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "ActRec", "retain", ARidxstr, "recnum"));
                }
            }

            for (I = 1; I <= baseDH.getLinesRowCount("arivln"); I++)
            {
                baseDH.CurrentLine = I;
                if ((baseDH.GetValue("arivln.linqty").Length == 0) && (baseDH.GetValue("arivln.linprc").Length > 0))
                    baseDH.PutValue("arivln.linqty", "1.0000");

                Amt = MBString.Str_Num_Val(baseDH.GetValue("arivln.linqty")) * MBString.Str_Num_Val(baseDH.GetValue("arivln.linprc"));
                // A product under half a cent in magnitude blanks the extended price. Tot then
                // re-reads the formatted value, so the totals use the rounded currency amounts
                // rather than the raw product.
                if (Math.Abs(Amt) > .004m)
                    baseDH.PutValue("arivln.extprc", MBString.Str_Fmt_Cur(Amt));
                else
                    baseDH.PutValue("arivln.extprc", "");
                Tot += MBString.Str_Num_Val(baseDH.GetValue("arivln.extprc"));
                
                if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                {
                    if (baseDH.GetValue("arivln.taxabl").StartsWith("Y"))
                        TaxablePad += MBString.Str_Num_Val(baseDH.GetValue("arivln.extprc"));
                    else
                        NontaxPad += MBString.Str_Num_Val(baseDH.GetValue("arivln.extprc"));
                }
                else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                {
                    decimal lineAmount;     // Line amount before holdback  (holdback amount is stored in arivln.hldamt)
                    decimal holdback;
                    decimal taxableAmount;

                    // Holdback must run first, because the sales-tax step reads arivln.bllamt,
                    // which the holdback step writes.
                    this.CalculateCanadaHoldbackForGridRow(cDH, gstRate, pstRate, hstRate, isPstCompounded);
                    this.CalculateCanadaSalesTaxForGridRow(cDH, gstRate, pstRate, hstRate, isPstCompounded);

                    lineAmount = MBString.Str_Num_Val(baseDH.GetValue("arivln.extprc"));
                    holdback = MBString.Str_Num_Val(baseDH.GetValue("arivln.hldamt"));
                    taxableAmount = lineAmount - holdback;

                    subtotalPad += lineAmount;
                    Ret2 += holdback;
                    if (baseDH.GetValue("arivln.gstsbj").ToUpper() == "Y")
                    {
                        gstsignedPad += taxableAmount;
                    }
                    gstPad += MBString.Str_Num_Val(baseDH.GetValue("arivln.gstamt"));
                    if (baseDH.GetValue("arivln.pstsbj").ToUpper() == "Y")
                    {
                        pstsignedPad += taxableAmount;
                        pstGstPad += MBString.Str_Num_Val(baseDH.GetValue("arivln.gstamt"));
                    }
                    pstPad += MBString.Str_Num_Val(baseDH.GetValue("arivln.pstamt"));
                    if (baseDH.GetValue("arivln.hstsbj").ToUpper() == "Y")
                    {
                        hstsignedPad += taxableAmount;
                    }
                    hstPad += MBString.Str_Num_Val(baseDH.GetValue("arivln.hstamt"));
                }
            }

            // An invoice discount percent on the job takes precedence over any entered discount.
            // It applies to the line total before sales tax is added, so 1000.00 at 2 gives 20.00.
            if (discPercOnInvoice != 0)
                DscAvl = Tot * discPercOnInvoice / 100;
            else
                DscAvl = MBString.Str_Num_Val(baseDH.GetValue("acrinv.dscavl"));

            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {
                // Sales tax is computed only on the taxable line total. It is added to Tot
                // afterwards, so later checks on the US path compare against the taxed total.
                TotTax = mbGlobals.Lgr_Clc_Stx(TaxablePad, invAR, MBString.Str_Num_Val(baseDH.GetValue("acrinv.taxdst")), "3-2", BchIdx, BldAvl, TaxPad, mbGlobals.CmpPer(), mbGlobals.CurrentFiscalYear());
                if (Pct != 0)  // evaluated earlier from job or job/phase
                {
                    // Retention from a percent is rounded to currency by formatting and
                    // re-parsing. For example, 1234.56 at 10 gives 123.46. It is based on the
                    // total before sales tax.
                    RtnAvl = MBString.Str_Num_Val(MBString.Str_Fmt_Cur(Tot * Pct / 100));
                }
                else
                {
                    RtnAvl = MBString.Str_Num_Val(baseDH.GetValue("acrinv.retain"));
                }
                Tot = Tot + TotTax;

            }

            Bal = Tot - RtnAvl;

            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {

                // Status 4 keeps its amount in amtpad/ttlpad and leaves the balance, net, discount
                // and date fields empty. The other statuses do the reverse.
                if (baseDH.GetValue("acrinv.status") == "4")
                {
                    baseDH.PutValue("acrinv.amtpad", MBString.Str_Fmt_Cur(Tot));
                    baseDH.PutValue("acrinv.ttlpad", MBString.Str_Fmt_Cur(Tot));
                    baseDH.PutValue("acrinv.dscavl", "");
                    baseDH.PutValue("acrinv.invdte", "");
                    baseDH.PutValue("acrinv.invbal", "");
                    baseDH.PutValue("acrinv.invnet", "");
                }
                else
                {
                    baseDH.PutValue("acrinv.amtpad", "");
                    baseDH.PutValue("acrinv.ttlpad", "");
                    baseDH.PutValue("acrinv.dscavl", MBString.Str_Fmt_Num(DscAvl));
                    baseDH.PutValue("acrinv.retain", MBString.Str_Fmt_Num(RtnAvl));
                    baseDH.PutValue("acrinv.invbal", MBString.Str_Fmt_Cur(Tot));
                    baseDH.PutValue("acrinv.invnet", MBString.Str_Fmt_Cur(Bal));
                }
                baseDH.PutValue("acrinv.invttl", MBString.Str_Fmt_Cur(Tot));
                baseDH.PutValue("acrinv.dsctkn", "");
                baseDH.PutValue("acrinv.nontax", MBString.Str_Fmt_Num(NontaxPad));
                baseDH.PutValue("acrinv.taxabl", MBString.Str_Fmt_Num(TaxablePad));
                baseDH.PutValue("acrinv.slstax", MBString.Str_Fmt_Num(TotTax));
            }
            else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                // Line taxes are kept to 4 decimals and summed unrounded. The invoice totals round
                // once, half away from zero, so 0.125 becomes 0.13.
                pstPad = Math.Round(pstPad, 2, MidpointRounding.AwayFromZero);
                gstPad = Math.Round(gstPad, 2, MidpointRounding.AwayFromZero);
                hstPad = Math.Round(hstPad, 2, MidpointRounding.AwayFromZero);

                if (baseDH.GetValue("acrinv.status") == "4")
                {
                    baseDH.PutValue("acrinv.dscavl", "");
                    baseDH.PutValue("acrinv.invbal", "");
                    baseDH.PutValue("acrinv.invnet", "");
                    baseDH.PutValue("acrinv.amtpad", MBString.Str_Fmt_Cur(subtotalPad - Ret2 + pstPad + gstPad + hstPad));
                    baseDH.PutValue("acrinv.ttlpad", MBString.Str_Fmt_Cur(subtotalPad - Ret2 + pstPad + gstPad + hstPad));
                }
                else
                {
                    baseDH.PutValue("acrinv.dscavl", MBString.Str_Fmt_Num(DscAvl, 0));
                    baseDH.PutValue("acrinv.invbal", MBString.Str_Fmt_Cur(subtotalPad - Ret2 + pstPad + gstPad + hstPad));
                    baseDH.PutValue("acrinv.invnet", MBString.Str_Fmt_Cur(subtotalPad - Ret2 + pstPad + gstPad + hstPad));
                    baseDH.PutValue("acrinv.amtpad", "");
                    baseDH.PutValue("acrinv.ttlpad", "");
                }
                baseDH.PutValue("acrinv.subttl", MBString.Str_Fmt_Cur(subtotalPad));
                baseDH.PutValue("acrinv.hldamt", MBString.Str_Fmt_Cur(Ret2));
                baseDH.PutValue("acrinv.hldbll", "");
                baseDH.PutValue("acrinv.hldrem", MBString.Str_Fmt_Cur(Ret2));
                baseDH.PutValue("acrinv.gstsbj", MBString.Str_Fmt_Cur(gstsignedPad));
                baseDH.PutValue("acrinv.gstamt", MBString.Str_Fmt_Cur(gstPad));
                if (isPstCompounded)
                {
                    // Under compounding, the PST taxable base also includes the GST on PST-subject
                    // lines, matching how the line PST was computed.
                    baseDH.PutValue("acrinv.pstsbj", MBString.Str_Fmt_Cur(pstsignedPad + pstGstPad));
                }
                else
                {
                    baseDH.PutValue("acrinv.pstsbj", MBString.Str_Fmt_Cur(pstsignedPad));
                }
                baseDH.PutValue("acrinv.pstamt", MBString.Str_Fmt_Cur(pstPad));
                baseDH.PutValue("acrinv.hstsbj", MBString.Str_Fmt_Cur(hstsignedPad));
                baseDH.PutValue("acrinv.hstamt", MBString.Str_Fmt_Cur(hstPad));
                baseDH.PutValue("acrinv.invamt", MBString.Str_Fmt_Cur(subtotalPad - Ret2));
                baseDH.PutValue("acrinv.slstax", MBString.Str_Fmt_Cur(pstPad + gstPad + hstPad));
                baseDH.PutValue("acrinv.invttl", MBString.Str_Fmt_Cur(subtotalPad - Ret2 + pstPad + gstPad + hstPad));
                baseDH.PutValue("acrinv.dsctkn", "");
            }

            baseDH.PutValue("acrinv.actper", mbGlobals.CmpPer().ToString());
            baseDH.PutValue("acrinv.postyr", mbGlobals.CurrentFiscalYear().ToString());

            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {

                // Discount and retention must carry the sign of the invoice, or be zero. Their
                // combined magnitude may not exceed the total, so Tot 100 allows discount 5 with
                // retention 10 but rejects 60 with 50.
                if (Tot > 0)
                {
                    if ((DscAvl < 0) | (RtnAvl < 0))
                    {
                        eh.SetError(14201, "discount or retention inconsistent with invoice balance");
                        return 14201;
                    }
                }
                if (Tot < 0)
                {
                    if ((DscAvl > 0) | (RtnAvl > 0))
                    {
                        eh.SetError(14201, "discount or retention inconsistent with invoice balance");
                        return 14201;
                    }
                }
                ArcNum = Math.Abs(DscAvl + RtnAvl);
                if (ArcNum > Math.Abs(Tot))
                {
                    eh.SetError(14201, "Discount + Retention is larger than invoice Balance");
                    return 14201;
                }
                if (Math.Abs(TotTax) > 0)
                {
                    // ~x is 0 only when x is -1. Any other return from Dbs_Rcd_Ext is therefore
                    // treated as "account not found".
                    if (~mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.GetDBPath(), "LgrAct", mbGlobals.LgrDed(8).ToString(), "recnum") != 0)
                    {
                        eh.SetError(14201, "Posting account " + mbGlobals.LgrDed(8) + " is designated in Ledger Setup but not found in the chart of accounts.");
                        return 14201;
                    }
                    // A non-zero subact on the sales tax account requires a subaccount keyed by
                    // the tax district. The key is the account and the district, each padded to
                    // 10.
                    Bch = (int)MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgract", "subact", mbGlobals.LgrDed(8).ToString(), "recnum"));
                    if (Bch != 0)         // Subact flag
                    {
                        Tax = MBString.Str_Num_Val(baseDH.GetValue("acrinv.taxdst")).ToString();
                        AddKey = MBString.Str_Pad_Str(mbGlobals.LgrDed(8).ToString(), " ", 10) + MBString.Str_Pad_Str(Tax, " ", 10);
                        if (~mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.DtaPth, "lgrsub", AddKey, "actidx") != 0)
                        {
                            eh.SetError(14201, "Sales Tax Subaccount " + Tax.Trim() + " does not exist for controlling account " + mbGlobals.LgrDed(8) + ".");
                            return 14201;
                        }
                    }
                }
            }
            else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                decimal invoiceBalance;
                decimal discountAvailableAmount;

                // These are the values just written above. For status 4 they are blank, so they
                // parse as zero and these sign checks pass.
                invoiceBalance = MBString.Str_Num_Val(baseDH.GetValue("acrinv.invbal"));
                discountAvailableAmount = MBString.Str_Num_Val(baseDH.GetValue("acrinv.dscavl"));

                if (invoiceBalance > 0 && discountAvailableAmount < 0)
                {
                    eh.SetError(14201, "Invalid Discount Available amount.");
                    return 14201;
                }
                else if (invoiceBalance < 0 && discountAvailableAmount > 0)
                {
                    eh.SetError(14201, "Invalid Discount Available amount.");
                    return 14201;
                }

                if (Math.Abs(discountAvailableAmount) > Math.Abs(invoiceBalance))
                {
                    eh.SetError(14201, "Discount Available is larger than invoice Balance.");
                    return 14201;
                }

                decimal holdbackAmount;
                holdbackAmount = MBString.Str_Num_Val(baseDH.GetValue("acrinv.hldamt"));
                if (holdbackAmount != 0)
                {
                    decimal ar_Hld;
                    ar_Hld = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgrset", "ar_hld", "", ""));
                    string accountMsg;
                    accountMsg = string.Empty;
                    if (!VerifyPostingAccount(ar_Hld, 0, "Holdback Due", "holdback amount", string.Empty, out accountMsg))
                    {
                        eh.SetError(14201, accountMsg);
                        return 14201;
                    }
                }

                string actrecstate1;
                actrecstate1 = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "state_", invAR.ToString(), "recnum");
                if (MBString.IsCanadaAddress(actrecstate1))
                {
                    decimal ptclac, gtclac;
                    ptclac = 0;
                    gtclac = 0;

                    string ptclac_gtclac;
                    // Returns two tab-separated fields: the PST collected account first, then the
                    // GST/HST collected account. A province with no row leaves both at 0, which
                    // later fails as undeclared.
                    ptclac_gtclac = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "ca_tax", "ptclac,gtclac", actrecstate1.ToUpper(), "prvabr");
                    if (ptclac_gtclac.Length > 0)
                    {
                        ptclac = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ptclac_gtclac, "\t"));
                        gtclac = MBString.Str_Num_Val(ptclac_gtclac);
                    }

                    decimal supplier_tx;
                    // GST and HST post to one combined account, so either being non-zero requires
                    // that account.
                    supplier_tx = MBString.Str_Num_Val(baseDH.GetValue("acrinv.gstamt")) + MBString.Str_Num_Val(baseDH.GetValue("acrinv.hstamt"));

                    if (pstPad != 0)
                    {
                        string accountMsg;
                        accountMsg = string.Empty;
                        if (!VerifyCanadaSalesTaxPostingAccount(actrecstate1, ptclac, CanadaSalesTaxPostingAccountType.PstCollected, string.Empty, out accountMsg))
                        {
                            eh.SetError(14201, accountMsg);
                            return 14201;
                        }
                    }

                    if (supplier_tx != 0)
                    {
                        string accountMsg;
                        accountMsg = string.Empty;
                        if (!VerifyCanadaSalesTaxPostingAccount(actrecstate1, gtclac, CanadaSalesTaxPostingAccountType.GstHstCollected, string.Empty, out accountMsg))
                        {
                            eh.SetError(14201, accountMsg);
                            return 14201;
                        }
                    }
                }
            }

            // This runs after the edition checks. On the Canada path Tot is the plain line total
            // without tax or holdback.
            if (Math.Abs(Tot) == 0)
            {
                eh.SetError(14201, "Invoice has no amount");
                return 14201;
            }

            refStr = baseDH.GetValue("acrinv.refnum");
            var receivableRef = (mbAPIResultset)null;
            if (refStr.Length > 0)        // also below
            {
                refStr = MBString.Str_Pad_Wrd(refStr.ToUpper(), 15);
                // Must match the query in postCalcs. The reference is upper-cased, padded to 15
                // and has quotes doubled. The literal keeps a trailing space inside the quotes.
                // Only open invoices (status below 4) on the same job qualify.
                Sel = "Select recnum From AcrInv Where JobNum = " + invAR.ToString() + " And UCase$(InvNum) = '" + refStr.Replace("'", "''") + " ' And Status < 4";
                // The referenced invoice must carry an opposite-signed balance at least as large
                // as this one. For Tot = 100 the filter is InvBal < -99.996, so only a balance of
                // about -100 or more negative matches.
                if (Tot > 0)
                    Sel = Sel + " And InvBal < " + (-Tot + .004m).ToString();
                else
                    Sel = Sel + " And InvBal > " + (-Tot - .004m).ToString();

                receivableRef = new mbAPIResultset();
                receivableRef.openSQL(Sel);
                if (receivableRef.RowCount < 1)
                {
                    eh.SetError(14201, "Invalid Referenced Invoice");
                    calculateFields = 14201;
                    receivableRef = null;
                    return calculateFields;
                }
                receivableRef = null;
            }
            return calculateFields;
        }

        public int validateObj(string strVerb, mbAPIErrorHandler eh)
        {
            // The default handler's checks run first, and any error from it is returned unchanged.
            int validateObj = defHandler.validateObj(strVerb, eh);
            if (validateObj != 0)
            {
                return validateObj;
            }
            int Sta;
            Sta = (int)MBString.Str_Num_Val(baseDH.GetValue("acrinv.status"));
            // Only statuses 1 to 3 are accepted through this API.
            if ((Sta < 1) || (Sta > 3))
            {
                eh.SetError(14050, "acrinv.status");
                return 14050;
            }
            if (mbGlobals.CmpPer() == 0)
            {
                eh.SetError(14201, "Period 0 posting not allowed in the API");
                return 14201;
            }

            if (~mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.GetDBPath(), "LgrAct", mbGlobals.LgrDed(1).ToString(), "recnum") != 0)
            {
                eh.SetError(14201, "Posting account " + mbGlobals.LgrDed(1) + " is designated in Ledger Setup but not found in the chart of accounts.");
                return 14201;
            }

            int surtyp;

            surtyp = (int)MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "status", baseDH.GetValue("acrinv.jobnum"), "recnum"));
            // Jobs whose status is 1, 2 or 6 cannot take receivable invoices.
            if ((surtyp == 1) || (surtyp == 2) || (surtyp == 6))
            {
                eh.SetError(14201, "Related Job Status Not Valid For AR Invoice");
                return 14201;

            }
            return validateObj;
        }

        public int validateFields(string strVerb, mbAPIErrorHandler eh)
        {
            decimal Lin;
            decimal Bch;
            int R;
            string msg;
            int Typ;

            // Every line table is walked, but the fields read are always arivln fields on the
            // current row.
            for (int I = 0; I <= baseDH.LinesTableCount - 1; I++)
            {
                for (R = 1; R <= baseDH.get_LinesRowCount(I); R++)
                {
                    baseDH.CurrentLine = R;
                    Lin = MBString.Str_Num_Val(baseDH.GetValue("arivln.lgract"));
                    Bch = MBString.Str_Num_Val(baseDH.GetValue("arivln.subact"));
                    if (mbGlobals.Lgr_Vfy_Act(0, 5, Lin, Bch, R) != 0)
                    {
                        msg = "Invalid Ledger Account/Subaccount" + Lin.ToString() + "/" + Bch.ToString() + " on line " + R.ToString();
                        eh.SetError(14201, msg);
                        return 14201;
                    }
                    Typ = (int)MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.GetDBPath(), "LgrAct", "ActTyp", Lin.ToString(), ""));
                    // Account types 3, 13 and 14 are refused for invoice lines.
                    if ((Typ == 3) || (Typ == 13) || (Typ == 14))
                    {
                        msg = "Invalid Expense Type Ledger Account: " + Lin.ToString() + " on line " + R.ToString();
                        eh.SetError(14201, msg);
                        return 14201;
                    }
                }
            }

            return defHandler.validateFields(strVerb, eh);
        }

        public int postTrans()
        {
            int postTrans;
            int Anc;
            decimal Lin;

            decimal[] LgrAry = new decimal[0];
            decimal[] AmtAry = new decimal[0];
            decimal[] BchAry = new decimal[0];
            decimal[] RtnAry = new decimal[0];
            string[] DesAry = new string[0];
            string Des;

            decimal Bch;
            int Idx = 0;
            int Fnd;
            decimal PstAvl = 0;
            decimal TotTax;
            decimal Ret2;     // Holdback amount
            decimal TrnDct;
            string Tax;
            string TmpTax;
            string AdjStr = string.Empty;

            decimal ar_Hld;          // ar_hld posting account
            decimal pstAmount;       // total PST on invoice
            decimal hstAmount;       // total GST + HST on invoice

            postTrans = 0;
            int igPeriod = mbGlobals.CmpPer();
            int ActPer = mbGlobals.CurrentFiscalYear();

            string StrReportPeriod2 = baseDH.GetValue("acrinv.actper");
            // A stored acrinv.actper overrides the current company period for the posting. This
            // lets a prior period be posted.
            if (StrReportPeriod2.Trim().Length > 0)
            {
                igPeriod = (int)MBString.Str_Num_Val(StrReportPeriod2);
            }

            for (var currentLineIndex = 1; currentLineIndex <= baseDH.getLinesRowCount("arivln"); currentLineIndex++)
            {
                baseDH.CurrentLine = currentLineIndex;
                Des = baseDH.GetValue("arivln.dscrpt");
                Lin = MBString.Str_Num_Val(baseDH.GetValue("arivln.lgract"));
                Bch = MBString.Str_Num_Val(baseDH.GetValue("arivln.subact"));
                TotTax = MBString.Str_Num_Val(baseDH.GetValue("arivln.extprc"));

                // Lines are grouped by account/subaccount pair. A line enters only if it has an
                // account or a non-zero extended price. AmtAry accumulates PstAvl, which stays 0
                // in this method, and RtnAry accumulates the extended price.
                if ((Lin > 0) || (Math.Abs(PstAvl) > 0) || (Math.Abs(TotTax) > 0))
                {
                    Fnd = 0;
                    // Idx 0 means no entry exists yet and -1 means the arrays are started. Slot 0
                    // is never used, so the search and the entries begin at index 1.
                    if (Idx == -1)
                    {
                        for (Anc = 1; Anc <= LgrAry.GetUpperBound(0); Anc++)
                        {
                            if ((LgrAry[Anc] == Lin) && (BchAry[Anc] == Bch))
                            {
                                Fnd = Anc;
                                break;
                            }
                        }
                    }
                    if (Fnd == 0)
                    {
                        if (Idx == 0)
                        {
                            Idx = -1;
                            Fnd = 1;
                        }
                        else
                            Fnd = LgrAry.GetUpperBound(0) + 1;
                        // Each array grows by one slot and keeps its earlier entries. All five
                        // arrays must stay the same length because they are read in parallel.
                        decimal[] LgrAry0 = new decimal[Fnd + 1]; Array.Copy(LgrAry, LgrAry0, Math.Min(LgrAry.Length, LgrAry0.Length)); LgrAry = LgrAry0;
                        decimal[] AmtAry0 = new decimal[Fnd + 1]; Array.Copy(AmtAry, AmtAry0, Math.Min(AmtAry.Length, AmtAry0.Length)); AmtAry = AmtAry0;
                        decimal[] BchAry0 = new decimal[Fnd + 1]; Array.Copy(BchAry, BchAry0, Math.Min(BchAry.Length, BchAry0.Length)); BchAry = BchAry0;
                        decimal[] RtnAry0 = new decimal[Fnd + 1]; Array.Copy(RtnAry, RtnAry0, Math.Min(RtnAry.Length, RtnAry0.Length)); RtnAry = RtnAry0;
                        string[] DesAry0 = new string[Fnd + 1]; Array.Copy(DesAry, DesAry0, Math.Min(DesAry.Length, DesAry0.Length)); DesAry = DesAry0;
                        DesAry[Fnd] = Des;
                        LgrAry[Fnd] = Lin;
                        BchAry[Fnd] = Bch;
                    }
                    else
                        DesAry[Fnd] = "Consolidated";
                    AmtAry[Fnd] = AmtAry[Fnd] + PstAvl;
                    RtnAry[Fnd] = RtnAry[Fnd] + TotTax;
                }
            }
            if (Idx == -1)
            {
                mbGlobals.Lgr_Con_Act(DesAry, LgrAry, BchAry, AmtAry, RtnAry, ref AdjStr);
            }
            string microBuffer = string.Empty;
            string tmpStrDisTrn = AdjStr;

            // Post the holdback to the general ledger.
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                Ret2 = MBString.Str_Num_Val(baseDH.GetValue("acrinv.hldamt"));
                if (Ret2 != 0)
                {
                    ar_Hld = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgrset", "ar_hld", "", ""));
                    // Rows are tab-separated as description, account, subaccount, amount, with a
                    // trailing tab and a carriage return. The holdback row goes directly after the
                    // receivable row.
                    microBuffer = "Holdback\t" + ar_Hld.ToString() + "\t\t" + Ret2.ToString() + "\t\r";
                }
            }

            string _Buffer = "A/R Invoice\t" + mbGlobals.LgrDed(1).ToString() + "\t" + baseDH.GetValue("acrinv.jobnum") + "\t" + baseDH.GetValue("acrinv.invttl") + "\t\r";
            if (microBuffer.Length > 0)
            {
                _Buffer += microBuffer;
            }
            _Buffer += tmpStrDisTrn;

            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {
                if (Math.Abs(MBString.Str_Num_Val(baseDH.GetValue("acrinv.slstax"))) > 0)
                {
                    Bch = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgract", "subact", mbGlobals.LgrDed(8).ToString(), "recnum"));
                    if (Bch != 0)         // Subact flag
                    {
                        Tax = baseDH.GetValue("acrinv.taxdst");
                        TmpTax = MBString.Str_Nxt_Str(1, ref Tax, " ");
                        // Sales tax rows place the amount one column later than the receivable
                        // row. The subaccount is the first space-separated token of taxdst.
                        _Buffer = _Buffer + "Sales Tax\t" + mbGlobals.LgrDed(8).ToString() + "\t" + TmpTax + "\t\t" + baseDH.GetValue("acrinv.slstax") + "\r";
                    }
                    else
                    {
                        _Buffer = _Buffer + "Sales Tax\t" + mbGlobals.LgrDed(8).ToString() + "\t\t\t" + baseDH.GetValue("acrinv.slstax") + "\r";
                    }
                }
            }
            else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                string actrecstate;
                actrecstate = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "state_", MBString.Str_Num_Val(baseDH.GetValue("acrinv.jobnum")).ToString(), "recnum");
                if (MBString.IsCanadaAddress(actrecstate))
                {
                    decimal ptclac, gtclac;
                    ptclac = 0;
                    gtclac = 0;

                    string ptclac_gtclac;
                    ptclac_gtclac = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "ca_tax", "ptclac,gtclac", actrecstate.ToUpper(), "prvabr");
                    if (ptclac_gtclac.Length > 0)
                    {
                        ptclac = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ptclac_gtclac, "\t"));
                        gtclac = MBString.Str_Num_Val(ptclac_gtclac);
                    }

                    pstAmount = MBString.Str_Num_Val(baseDH.GetValue("acrinv.pstamt"));
                    hstAmount = MBString.Str_Num_Val(baseDH.GetValue("acrinv.gstamt")) + MBString.Str_Num_Val(baseDH.GetValue("acrinv.hstamt"));

                    if (pstAmount != 0)
                    {
                        // PST and combined GST/HST each post to the province's accounts from
                        // ca_tax. A zero amount adds no row.
                        _Buffer = _Buffer + "PST Collected\t" + ptclac.ToString() + "\t\t\t" + pstAmount.ToString() + "\r";
                    }

                    if (hstAmount != 0)
                    {
                        _Buffer = _Buffer + "GST/HST Collected\t" + gtclac.ToString() + "\t\t\t" + hstAmount.ToString() + "\r";
                    }
                }
            }

            var TmpAdd = string.Empty;
            TmpAdd = "trnnum\t" + baseDH.GetValue("acrinv.invnum") + "\t";
            TmpAdd = TmpAdd + "trndte\t" + baseDH.GetValue("acrinv.invdte") + "\t";
            TmpAdd = TmpAdd + "dscrpt\t" + baseDH.GetValue("acrinv.dscrpt") + "\t";
            TmpAdd += "status\t1\t";
            TmpAdd += "srcnum\t5\t";
            TmpAdd = TmpAdd + "actprd\t" + igPeriod.ToString() + "\t";     // For prior period #rather than user default
            TmpAdd = TmpAdd + "entdte\t" + mbAPIGlobal.CurDte() + "\t";
            TmpAdd = TmpAdd + "ntetxt\t" + baseDH.GetValue("acrinv.ntetxt") + "\t";
            TmpAdd = TmpAdd + "usrnme\t" + mbAPIGlobal.GetSession().userName + "\t";
            TmpAdd = TmpAdd + "postyr\t" + ActPer.ToString() + "\t";
            decimal TmpIdx = 0;
            // Creating the ledger header fills TmpIdx, which is saved as the invoice's ledger
            // record. The returned key must exist before the detail rows are written against it.
            TrnDct = Convert.ToDecimal(mbAPIdbs.Dbs_Lgr_Rcd(mbAPIGlobal.DtaPth, ref TmpAdd, ref TmpIdx));
            baseDH.PutValue("acrinv.lgrrec", TmpIdx.ToString());
            mbAPIdbs.Dbs_Lgr_Grd(mbAPIGlobal.DtaPth, ref _Buffer, TrnDct, igPeriod, ActPer);
            return postTrans;
        }

        public enumErrorNumber postCalcs()
        {
            decimal Rcd;
            decimal rcdnum;
            decimal Amt;
            string StrSel = "";
            decimal Tot;
            int Upd;
            string refStr;
            enumErrorNumber postCalcs = enumErrorNumber.eSuccess;

            string StrTax = mbGlobals.TaxDetail();
            if (StrTax.Length > 0)
            {
                Rcd = MBString.Str_Num_Val(baseDH.GetValue("acrinv.recnum"));
                if (Rcd > 0)
                {
                    // Tax detail is written only when there is detail and the invoice already has
                    // a record number.
                    mbAPIdbs.Dbs_Upd_Str(mbAPIGlobal.DtaPth, "artxdt", ref StrTax, Rcd, "");
                }
            }

            refStr = baseDH.GetValue("acrinv.refnum");
            var res = (mbAPIResultset)null;
            if (refStr.Length > 0)        // also above
            {
                refStr = MBString.Str_Pad_Wrd(refStr.ToUpper(), 15);
                Amt = MBString.Str_Num_Val(baseDH.GetValue("acrinv.jobnum"));
                Tot = MBString.Str_Num_Val(baseDH.GetValue("acrinv.invttl"));
                // Same filter as in calculateFields, here using the stored invoice total. The
                // first matching row receives the credit.
                StrSel = "Select recnum From AcrInv Where JobNum = " + Amt.ToString() + " And UCase$(InvNum) = '" + refStr.Replace("'", "''") + " ' And Status < 4";
                if (Tot > 0)
                    StrSel = StrSel + " And InvBal < " + (-Tot + .004m).ToString();
                else
                    StrSel = StrSel + " And InvBal > " + (-Tot - .004m).ToString();


                res = new mbAPIResultset();
                res.openSQL(StrSel);
                if (res.RowCount > 0)
                {
                    rcdnum = MBString.Str_Num_Val(res.GetField(1, 1));
                    Rcd = MBString.Str_Num_Val(baseDH.GetValue("acrinv.recnum"));
                    Upd = mbGlobals.CmpPer();
                    if (!mbAPIdbs.Dbs_Apl_Inv(mbAPIGlobal.GetDBPath(), "acrinv", "acrpmt", Rcd, rcdnum, Upd, mbGlobals.CurrentFiscalYear()))
                    {
                        postCalcs = enumErrorNumber.eInternalError;
                    }
                }
                else
                {
                    // A missing referenced invoice at this stage is reported as an internal error,
                    // because calculateFields already required it to exist.
                    postCalcs = enumErrorNumber.eInternalError;
                }
                res = null;
            }
            return postCalcs;
        }

        private void CalculateCanadaSalesTaxForGridRow(mbAPIDataHandler dh, decimal gstRate, decimal pstRate, decimal hstRate, bool isPstCompounded)
        {
            decimal lineReportableSales;
            lineReportableSales = MBString.Str_Num_Val(dh.GetValue("arivln.bllamt"));

            if (lineReportableSales != 0)
            {
                decimal gstCalc;
                decimal pstCalc;
                decimal hstCalc;

                bool gstSigned;
                bool pstSigned;
                bool hstSigned;

                decimal gstAmt;
                decimal pstAmt;
                decimal hstAmt;

                gstCalc = 0;
                pstCalc = 0;
                hstCalc = 0;

                gstSigned = (dh.GetValue("arivln.gstsbj").ToUpper() == "Y");
                pstSigned = (dh.GetValue("arivln.pstsbj").ToUpper() == "Y");
                hstSigned = (dh.GetValue("arivln.hstsbj").ToUpper() == "Y");

                gstAmt = MBString.Str_Num_Val(dh.GetValue("arivln.gstamt"));
                pstAmt = MBString.Str_Num_Val(dh.GetValue("arivln.pstamt"));
                hstAmt = MBString.Str_Num_Val(dh.GetValue("arivln.hstamt"));

                if (gstSigned)
                {
                    gstCalc = lineReportableSales * gstRate / 100m;
                }

                if (pstSigned)
                {
                    if (isPstCompounded)
                    {
                        // With compounding, PST is charged on the line plus its GST. For example,
                        // 100.00 at GST 5 and PST 7 gives (100 + 5) * 7% = 7.35 instead of 7.00.
                        pstCalc = (lineReportableSales + gstCalc) * pstRate / 100m;
                    }
                    else
                    {
                        pstCalc = lineReportableSales * pstRate / 100m;
                    }
                }

                if (hstSigned)
                {
                    hstCalc = lineReportableSales * hstRate / 100m;
                }

                // A non-zero tax amount already on the line is kept. Only zero amounts are
                // replaced by the calculation, which is stored to 4 decimals.
                if (gstSigned && (gstAmt == 0))
                {
                    dh.PutValue("arivln.gstamt", MBString.Str_Fmt_Num(gstCalc, 4));
                }

                if (pstSigned && (pstAmt == 0))
                {
                    dh.PutValue("arivln.pstamt", MBString.Str_Fmt_Num(pstCalc, 4));
                }

                if (hstSigned && (hstAmt == 0))
                {
                    dh.PutValue("arivln.hstamt", MBString.Str_Fmt_Num(hstCalc, 4));
                }
            }
            else
            {
                // A line with no billed amount loses all its subject flags and tax amounts, so the
                // invoice totals skip it.
                dh.PutValue("arivln.gstsbj", "");
                dh.PutValue("arivln.gstamt", "");

                dh.PutValue("arivln.pstsbj", "");
                dh.PutValue("arivln.pstamt", "");

                dh.PutValue("arivln.hstsbj", "");
                dh.PutValue("arivln.hstamt", "");
            }
        }

        private void CalculateCanadaHoldbackForGridRow(mbAPIDataHandler dh, decimal gstRate, decimal pstRate, decimal hstRate, bool isPstCompounded)
        {
            decimal hldrte;
            decimal hldamt;
            decimal extprc;

            decimal hldrteNew = 0;
            decimal hldamtNew = 0;
            decimal bllamtNew;

            extprc = MBString.Str_Num_Val(dh.GetValue("arivln.extprc"));
            if (extprc != 0)
            {
                hldamt = MBString.Str_Num_Val(dh.GetValue("arivln.hldamt"));
                hldrte = MBString.Str_Num_Val(dh.GetValue("arivln.hldrte"));

                if (hldamt == 0 && hldrte > 0)
                {
                    // Holdback from rate: extprc 1000.00 at hldrte 10 gives hldamt 100.00 and
                    // bllamt 900.00.
                    hldamtNew = extprc * hldrte / 100m;
                    dh.PutValue("arivln.hldamt", MBString.Str_Fmt_Cur(hldamtNew));
                }
                else if (hldamt != 0 && hldrte == 0)
                {
                    // Rate from holdback: hldamt 50.00 on extprc 1000.00 gives hldrte 5. A
                    // non-zero extprc is guaranteed by the enclosing test, so the division cannot
                    // fail. When both values are set, or both are zero, neither is changed.
                    hldrteNew = hldamt / extprc * 100;
                    dh.PutValue("arivln.hldrte", MBString.Str_Fmt_Cur(hldrteNew));
                }

                // Only a holdback computed in this call is subtracted. When hldamt was entered and
                // hldrte was derived, hldamtNew stays 0 and bllamt equals extprc.
                bllamtNew = extprc - MBNumber.Rnd_Num(hldamtNew, 2);
                dh.PutValue("arivln.bllamt", MBString.Str_Fmt_Cur(bllamtNew));
            }
            else
            {
                dh.PutValue("arivln.hldrte", string.Empty);
                dh.PutValue("arivln.hldamt", string.Empty);
                dh.PutValue("arivln.bllamt", "0.00");
            }
        }

        private void SetCanadaTaxRatesFromJob(decimal jobId, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            isPstCompounded = false;

            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                string taxRates;
                // Returns three tab-separated fields: the province, the GST exempt flag and the
                // PST exempt flag. A flag counts as exempt only when it equals 1.
                taxRates = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "state_,catxex,pstexm", jobId.ToString(), "recnum");

                string taxTable;
                taxTable = MBString.Str_Nxt_Stx(ref taxRates, "\t");

                bool gstExempt;
                bool pstExempt;
                gstExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxRates, "\t")) == 1;
                pstExempt = MBString.Str_Num_Val(taxRates) == 1;

                if (!gstExempt || !pstExempt)
                {
                    // With no province on the job, all rates stay 0 and compounding stays off.
                    if (taxTable.Length > 0)
                    {
                        DataFunctions.GetCanadaSalesTaxRates(
                            mbAPIGlobal.DtaPth,
                            taxTable,
                            out gstRate,
                            out pstRate,
                            out hstRate,
                            out isPstCompounded);

                        if (pstExempt)
                        {
                            pstRate = 0;
                        }

                        // GST exemption also clears HST. PST exemption clears only PST.
                        if (gstExempt)
                        {
                            gstRate = 0;
                            hstRate = 0;
                        }
                    }
                }
                else
                {
                    gstRate = 0;
                    pstRate = 0;
                    hstRate = 0;
                    isPstCompounded = false;
                }
            }
        }

        public bool publishData()
        {
            return false;
        }

        private static bool VerifyPostingAccount(decimal accountNumber, int requiredSubactValue, string accountDefinition, string accountPostingDescription, string archive, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (CBFunctions.Dbs_Rcd_Ext(mbAPIGlobal.DtaPth, "lgract", accountNumber.ToString(), "recnum") == 0)
            {
                // archive is placed directly before "chart", so a non-empty value needs its own
                // trailing space.
                errorMessage = "Account " + accountNumber.ToString() + " is designated as the " + accountDefinition + " in the General Ledger Setup but does not exist in the " + archive + "chart of accounts.";
                return false;
            }

            // In some instanced the Subact flag can be ignored
            // 0 = Not used
            // 1 = Must use subsidiary
            // 2 = Must use department
            if (requiredSubactValue >= 0 && requiredSubactValue <= 2)
            {
                int actualSubactValue;
                actualSubactValue = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgract", "subact", accountNumber.ToString(), "recnum"));
                if (requiredSubactValue != actualSubactValue)
                {
                    if (requiredSubactValue == 0)
                    {
                        errorMessage = "The posting account specified for " + accountDefinition + " cannot use a subsidiary ledger or departments. ";
                        return false;
                    }
                    else if (requiredSubactValue == 1)
                    {
                        errorMessage = "The posting account specified for " + accountDefinition + " must use a subsidiary ledger. ";
                        return false;
                    }
                    else if (requiredSubactValue == 2)
                    {
                        errorMessage = "The posting account specified for " + accountDefinition + " must use departments. ";
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool VerifyCanadaSalesTaxPostingAccount(string salesTaxProvince, decimal account, CanadaSalesTaxPostingAccountType accountType, string archive, out string errorMessage)
        {
            errorMessage = string.Empty;

            string accountTypeString = string.Empty;
            switch (accountType)
            {
                case CanadaSalesTaxPostingAccountType.PstCollected:
                    accountTypeString = "PST Collected Account";
                    break;

                case CanadaSalesTaxPostingAccountType.GstHstCollected:
                    accountTypeString = "GST/HST Collected Account";
                    break;

                case CanadaSalesTaxPostingAccountType.GstHstPaid:
                    accountTypeString = "GST/HST Paid Account";
                    break;
            }

            // Account 0 means the province has no account set up for this tax type.
            if (account == 0)
            {
                errorMessage = accountTypeString + " for " + salesTaxProvince + " is not declared in the " + archive + "Canada Sales Tax Setup.";
                return false;
            }
            else
            {
                if (CBFunctions.Dbs_Rcd_Ext(mbAPIGlobal.DtaPth, "lgract", account.ToString(), "recnum") == 0)
                {
                    errorMessage = "Account " + account.ToString() + " is designated as the " + accountTypeString + " in the Canada Sales Tax Setup but does not exist in the " + archive + "chart of accounts.";
                    return false;
                }

                int actualSubactValue;
                actualSubactValue = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgract", "subact", account.ToString(), "recnum"));
                // Sales tax accounts must not require a subsidiary ledger or departments.
                if (actualSubactValue > 0)
                {
                    errorMessage = "Posting accounts specified in the Canada Sales Tax Setup cannot use subsidiary ledgers. ";
                    return false;
                }
            }

            return true;
        }

        #region Nested Types

        private enum CanadaSalesTaxPostingAccountType
        {
            PstCollected,

            GstHstCollected,

            GstHstPaid,
        }

        #endregion Nested Types
    }
}
