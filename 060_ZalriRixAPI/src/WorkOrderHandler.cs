/*
 * Calculates and validates work-order data (srvinv header, srvlin lines) held in an
 * mbAPIDataHandler, as one MBObjStateHandler that wraps a default handler. setbase and setdef must
 * be called first, because every method reads baseDH and validation ends by handing off to
 * defHandler. calculateFields first recomputes line extensions, taxes, totals, balance and
 * available discount through WorkOrder_Dsp_Ttl. It then assigns order and invoice numbers to new
 * records and rejects deposit edits. validateObj checks the province, the client/location and
 * client/equipment keys, and the job entry before passing on. Each call picks the Canadian or US
 * tax path from Mod_Gate.GetProductEdition.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.API
{
    class WorkOrderHandler : MBObjStateHandler
    {
        /// <summary>
        /// Data handler that every calculation reads and writes; set once by setbase.
        /// </summary>
        private mbAPIDataHandler baseDH;
        /// <summary>
        /// Handler that validateObj and validateFields pass to after their own checks; set once by
        /// setdef.
        /// </summary>
        private MBObjStateHandler defHandler;

        /// <summary>
        /// Runs once, before the first use of this type, and builds an mbAPIGlobal instance that is
        /// not kept.
        /// </summary>
        static WorkOrderHandler()
        {
            new mbAPIGlobal();
        }

        #region MBObjStateHandler Members
        /// <summary>
        /// Only the first non-null handler is kept; later calls leave baseDH unchanged, so an
        /// instance stays bound to one data handler.
        /// </summary>
        public void setbase(mbAPIDataHandler dh)
        {
            if (baseDH == null) baseDH = dh;
        }

        /// <summary>
        /// Same keep-the-first rule as setbase.
        /// </summary>
        public void setdef(MBObjStateHandler def)
        {
            if (defHandler == null) defHandler = def;
        }

        /// <summary>
        /// Returns 0, or eFailedCodedConstraint with a message on errHandler when the deposit field
        /// was edited. Totals and numbers are written before the deposit check, so the data handler
        /// already holds them when the call fails.
        /// </summary>
        public int calculateFields(mbAPIErrorHandler errHandler)
        {
            int i;
            int ret;
            mbAPIDataHandler dh = baseDH;

            // display order total
            WorkOrder_Dsp_Ttl(0);

            // A record number of zero marks a new work order; only then are numbers assigned.
            if (MBString.Str_Num_Val(dh.GetValue("srvinv.recnum")) == 0)
            {
                // Takes the next order number from the database only when the caller left it
                // blank.
                if (dh.GetValue("srvinv.ordnum").Trim().Length == 0)
                    dh.PutValue("srvinv.ordnum", mbAPIdbs.Dbs_Nxt_Fld(mbAPIGlobal.DtaPth, "srvinv.ordnum"));

                // Must follow the order-number step: a blank invoice number copies the order
                // number, which is filled by now.
                if (dh.GetValue("srvinv.invnum").Trim().Length == 0)
                    dh.PutValue("srvinv.invnum", dh.GetValue("srvinv.ordnum"));
            }

            // check for deposits
            ret = 0;
            i = dh.findHdrFld("srvinv.depost");
            // Only the modified flag is tested, not the value, so any edit to the deposit field
            // fails the call.
            if (dh.get_HeaderFieldModified(i))
            {
                ret = (int)enumErrorNumber.eFailedCodedConstraint;
                errHandler.SetError(ret, "Current version of API does not support Deposits on Work Orders");
                return ret;
            }

            // A blank accounting period defaults to the current company period.
            if (dh.GetValue("srvinv.actper").Trim() == "")
                dh.PutValue("srvinv.actper", mbGlobals.CmpPer().ToString());

            return 0;
        }
        #endregion

        /// <summary>
        /// Recomputes each srvlin line's extended quantity and price, then the header's tax, total,
        /// paid, balance and available-discount fields for the active edition. This runs only for
        /// new records (recnum 0) or status above 5; otherwise only invnet is refreshed from the
        /// stored invbal. Returns eInternalError when the srvlin table is missing, else eSuccess.
        /// </summary>
        private enumErrorNumber WorkOrder_Dsp_Ttl(int SrcType)
        {
            mbAPIDataHandler dh = baseDH;
            // computes and displays work order totals
            int err;
            int lngTbl;
            decimal dblTxbPrt = 0;
            decimal dblTxbSrv = 0;
            decimal dblNtxSrv = 0;
            decimal dblStx = 0;
            decimal dblSTaxTax = 0;
            int intExmpt = 0;
            decimal dblTbTax = 0;
            decimal dblLocation = 0;
            decimal dblDscAvl;
            decimal dblRate;
            decimal dblInvBal;
            decimal TempQty;

            decimal dblCls;
            decimal clnrec;
            decimal dblAsmNum;
            // Quantity of the latest assembly line. It starts at 1 on each call and carries over
            // to later lines until another assembly line replaces it.
            decimal dblAsmQty = 1;
            decimal dblAsmPrc;
            decimal dblExtPrc;
            string strAsmChk;
            decimal dblGstRate = 0;
            decimal dblPstRate = 0;
            decimal dblHstRate = 0;
            decimal dblGstSubject = 0;
            decimal dblPstSubject = 0;
            decimal dblGstPstAmount = 0;
            decimal dblHstSubject = 0;
            decimal dblInvoiceAmount = 0;
            decimal dblGstTotal = 0;
            decimal dblPstTotal = 0;
            decimal dblHstTotal = 0;
            bool blnPstCompounded = false;
            //
            // Get stax total and create subtotal of amount subject sales tax
            //
            dblTbTax = MBString.Str_Num_Val(dh.GetValue("srvinv.taxdst"));
            dblCls = MBString.Str_Num_Val(dh.GetValue("srvinv.clnnum"));
            // Client's discount percent for srvinv.dscavl; when it is zero, dscavl is not
            // recomputed, only clamped.
            clnrec = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "reccln", "dscrte", dblCls.ToString(), "recnum"));

            //
            // Clear taxable subtotals and recalculate line items
            //
            if ((MBString.Str_Num_Val(dh.GetValue("srvinv.recnum")) == 0) || (MBString.Str_Num_Val(dh.GetValue("srvinv.status")) > 5))
            {
                // Set live tax rates for new records or opened records not yet paid
                if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                {
                    // If this returns early, for example on a new record with no province, the
                    // rates stay 0 and uncompounded, so the lines are taxed at zero.
                    SetCanadaTaxRatesFromLocationProvince(dblCls, ref dblGstRate, ref dblPstRate, ref dblHstRate, ref blnPstCompounded);
                }

                err = dh.findLineTable("srvlin");
                if (err < 0)
                {
                    // With no line table nothing is written, not even invnet.
                    return enumErrorNumber.eInternalError;
                }

                // loop thru srvlin.. recalculate extended price and labor & parts totals
                for (lngTbl = 1; lngTbl <= dh.get_LinesRowCount(err); lngTbl++)
                {
                    // CurrentLine is 1-based, so the loop runs from 1 to the row count; every
                    // srvlin read below refers to this row.
                    dh.CurrentLine = lngTbl;

                    dblAsmNum = MBString.Str_Num_Val(dh.GetValue("srvlin.asmnum"));
                    strAsmChk = dh.GetValue("srvlin.asmchk");
                    // A nonzero asmnum marks an assembly line. Its own quantity times price is its
                    // extension, and its quantity becomes the multiplier for the L lines that
                    // follow. Example: qty 3 at 10 gives extqty 3 and extprc 30.
                    if (dblAsmNum > 0)
                    {
                        dblAsmQty = MBString.Str_Num_Val(dh.GetValue("srvlin.prtqty"));
                        dblAsmPrc = MBString.Str_Num_Val(dh.GetValue("srvlin.prtprc"));
                        TempQty = dblAsmQty;
                        dblExtPrc = MBNumber.Rnd_Num(dblAsmQty * dblAsmPrc, 2);
                    }
                    else
                    {
                        dblDscAvl = MBString.Str_Num_Val(dh.GetValue("srvlin.prtqty"));
                        switch (strAsmChk)
                        {
                            // L lines scale by the current assembly quantity: continuing the
                            // example, prtqty 2 at price 5 gives extqty 6 and extprc 30.
                            case "L":
                                TempQty = dblDscAvl * dblAsmQty;
                                break;
                            // R lines scale by the previous row's stored extqty, so rows must be
                            // processed in order. With the 6 above, prtqty 0.5 gives 3. On the
                            // first row the factor is 0.
                            case "R":
                                if (lngTbl > 1)
                                {
                                    // Steps back one row to read its extqty, then restores
                                    // CurrentLine before this row's price is read.
                                    dh.CurrentLine = lngTbl - 1;
                                    dblRate = MBString.Str_Num_Val(dh.GetValue("srvlin.extqty"));
                                    dh.CurrentLine = lngTbl;
                                }
                                else
                                {
                                    dblRate = 0;
                                }
                                TempQty = dblDscAvl * dblRate;
                                break;
                            default:
                                TempQty = dblDscAvl;
                                break;

                        }

                        dblRate = MBString.Str_Num_Val(dh.GetValue("srvlin.prtprc"));

                        // Each extension is rounded to two places per line, and the tax sums below
                        // are built from these rounded values.
                        dblExtPrc = MBNumber.Rnd_Num(TempQty * dblRate, 2);
                    }

                    // Quantities smaller than 0.0001 in size are stored blank, and a following R
                    // line then reads that blank extqty.
                    if (Math.Abs((double)TempQty) >= 0.0001)
                    {
                        dh.PutValue("srvlin.extqty", TempQty.ToString("###,###,##0.0000"));
                    }
                    else
                    {
                        dh.PutValue("srvlin.extqty", "");
                    }


                    dh.PutValue("srvlin.extprc", MBString.Str_Fmt_Num(dblExtPrc));
                    //
                    // CANADA Tax
                    //
                    if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                    {
                        // Writes this line's GST/PST/HST amounts before they are summed. A zero
                        // extension clears the row's subject flags and amounts, so the row adds
                        // nothing to the totals.
                        CalculateCanadaSalesTaxForGridRow(dh, dblExtPrc, dblGstRate, dblPstRate, dblHstRate, blnPstCompounded);
                        dblInvoiceAmount = dblInvoiceAmount + dblExtPrc;
                        if ((dh.GetValue("srvlin.gstsbj").ToUpper() == "Y"))
                        {
                            dblGstSubject = dblGstSubject + dblExtPrc;
                        }
                        dblGstTotal = dblGstTotal + MBString.Str_Num_Val(dh.GetValue("srvlin.gstamt"));
                        if ((dh.GetValue("srvlin.pstsbj").ToUpper() == "Y"))
                        {
                            dblPstSubject = dblPstSubject + dblExtPrc;
                            // GST on PST-subject lines is kept apart so that the PST base can
                            // include it when PST is compounded.
                            dblGstPstAmount = dblGstPstAmount + MBString.Str_Num_Val(dh.GetValue("srvlin.gstamt"));
                        }
                        dblPstTotal = dblPstTotal + MBString.Str_Num_Val(dh.GetValue("srvlin.pstamt"));
                        if ((dh.GetValue("srvlin.hstsbj").ToUpper() == "Y"))
                        {
                            dblHstSubject = dblHstSubject + dblExtPrc;
                        }
                        dblHstTotal = dblHstTotal + MBString.Str_Num_Val(dh.GetValue("srvlin.hstamt"));
                    }

                    //
                    // USA Tax
                    //
                    else if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                    {
                        // Collects every line's extension whatever its taxability; this becomes
                        // the pre-tax part of invttl.
                        dblTxbSrv = dblTxbSrv + dblExtPrc;

                        // otherwise if lines state for taxable lines and no srvinv.exmnum, => part taxable
                        if ((dh.GetValue("srvlin.slstax").ToUpper() == "Y"))
                        {
                            // An exemption number on the header overrides the line: the line is
                            // rewritten as non-taxable and counted that way.
                            if (dh.GetValue("srvinv.exmnum").Length > 0)
                            {
                                dh.PutValue("srvlin.slstax", "N");
                                dblNtxSrv = dblNtxSrv + dblExtPrc;
                            }
                            else
                                dblTxbPrt = dblTxbPrt + dblExtPrc;
                        }
                        else
                        {        
                            // already indicated to be non-taxable
                            dblNtxSrv = dblNtxSrv + dblExtPrc;
                        }

                    }
                }

                //
                // USA Tax
                //

                if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                {
                    dblLocation = MBString.Str_Num_Val(dh.GetValue("srvinv.locnum"));

                    // Status 10 or SrcType 10 sets intExmpt to -1 for Lgr_Clc_Stx. calculateFields
                    // passes 0, so on that path only the status decides.
                    if (SrcType == 10 || MBString.Str_Num_Val(dh.GetValue("srvinv.status")) == 10)
                    {
                        intExmpt = -1;
                    }
                    // Only the taxable subtotal is taxed; dblSTaxTax is always 0 here.
                    dblStx = mbGlobals.Lgr_Clc_Stx(dblTxbPrt, dblSTaxTax, dblTbTax, "11-2", intExmpt, dblLocation, dblCls, mbGlobals.CmpPer(), mbGlobals.CurrentFiscalYear());

                    // Tax smaller than half a cent in size is stored blank rather than as zero.
                    if (Math.Abs((double)dblStx) >= 0.005)
                    {
                        dh.PutValue("srvinv.slstax", MBString.Str_Fmt_Cur(dblStx));
                    }
                    else
                    {
                        dh.PutValue("srvinv.slstax", "");
                    }

                    dh.PutValue("srvinv.taxabl", MBString.Str_Fmt_Num(dblTxbPrt));
                    dh.PutValue("srvinv.nontax", MBString.Str_Fmt_Num(dblNtxSrv));
                    dh.PutValue("srvinv.invttl", MBString.Str_Fmt_Num(dblTxbSrv + dblStx));

                    // calculate and display invoice balance
                    dblInvBal = MBString.Str_Num_Val(dh.GetValue("srvinv.dsctkn")) + MBString.Str_Num_Val(dh.GetValue("srvinv.amtpad"));
                    dh.PutValue("srvinv.ttlpad", MBString.Str_Fmt_Num(dblInvBal));
                    // Re-reads invttl as just written. Example: invttl 100, dsctkn 2 and amtpad 50
                    // give ttlpad 52 and invbal 48.
                    dblInvBal = MBString.Str_Num_Val(dh.GetValue("srvinv.invttl")) - dblInvBal;
                    dh.PutValue("srvinv.invbal", MBString.Str_Fmt_Num(dblInvBal));

                    if (clnrec != 0)
                    {
                        // Discount available is clnrec percent of the pre-tax line total, rounded
                        // to two places: 2 percent of 500 gives 10.
                        dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(MBNumber.Rnd_Num(clnrec * (dblNtxSrv + dblTxbPrt) / 100, 2)));
                    }

                    // Limits the discount to the balance. A positive balance caps it from above, a
                    // negative one from below, and a zero balance clears it. This also runs when
                    // clnrec is 0, against whatever dscavl already held.
                    if (dblInvBal > 0)
                    {
                        if (MBString.Str_Num_Val(dh.GetValue("srvinv.dscavl")) > dblInvBal)
                        {
                            dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(dblInvBal));
                        }
                    }
                    else if (dblInvBal < 0)
                    {
                        if (MBString.Str_Num_Val(dh.GetValue("srvinv.dscavl")) < dblInvBal)
                        {
                            dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(dblInvBal));
                        }
                    }
                    else
                    {
                        dh.PutValue("srvinv.dscavl", "");
                    }
                }
                else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                {
                    // Per-line taxes are unrounded, so rounding happens only here, on the totals,
                    // with halves rounded away from zero.
                    dblPstTotal = Math.Round(dblPstTotal, 2, MidpointRounding.AwayFromZero);
                    dblGstTotal = Math.Round(dblGstTotal, 2, MidpointRounding.AwayFromZero);
                    dblHstTotal = Math.Round(dblHstTotal, 2, MidpointRounding.AwayFromZero);

                    dh.PutValue("srvinv.gstsbj", MBString.Str_Fmt_Cur(dblGstSubject));
                    dh.PutValue("srvinv.gstamt", MBString.Str_Fmt_Cur(dblGstTotal));
                    // With compounded PST, the reported PST base is the lines' amounts plus their
                    // GST.
                    if (blnPstCompounded)
                    {
                        dh.PutValue("srvinv.pstsbj", MBString.Str_Fmt_Cur(dblPstSubject + dblGstPstAmount));
                    }
                    else
                    {
                        dh.PutValue("srvinv.pstsbj", MBString.Str_Fmt_Cur(dblPstSubject));
                    }
                    dh.PutValue("srvinv.pstamt", MBString.Str_Fmt_Cur(dblPstTotal));
                    dh.PutValue("srvinv.hstsbj", MBString.Str_Fmt_Cur(dblHstSubject));
                    dh.PutValue("srvinv.hstamt", MBString.Str_Fmt_Cur(dblHstTotal));
                    dh.PutValue("srvinv.invamt", MBString.Str_Fmt_Cur(dblInvoiceAmount));
                    dh.PutValue("srvinv.slstax", MBString.Str_Fmt_Cur(dblPstTotal + dblGstTotal + dblHstTotal));
                    dh.PutValue("srvinv.invttl", MBString.Str_Fmt_Cur(dblInvoiceAmount + dblPstTotal + dblGstTotal + dblHstTotal));

                    // calculate and display invoice balance
                    dblInvBal = MBString.Str_Num_Val(dh.GetValue("srvinv.dsctkn")) + MBString.Str_Num_Val(dh.GetValue("srvinv.amtpad"));
                    dh.PutValue("srvinv.ttlpad", MBString.Str_Fmt_Num(dblInvBal));
                    // Unlike the US path, the balance is built from the local sums rather than by
                    // re-reading invttl.
                    dblInvBal = dblInvoiceAmount + dblPstTotal + dblGstTotal + dblHstTotal - dblInvBal;
                    dh.PutValue("srvinv.invbal", MBString.Str_Fmt_Num(dblInvBal, 0));

                    if (clnrec != 0)
                    {
                        // Here the discount percent applies to the pre-tax invoice amount, with
                        // the same limits below.
                        dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(MBNumber.Rnd_Num(clnrec * (dblInvoiceAmount) / 100, 2), 0));
                    }

                    if (dblInvBal > 0)
                    {
                        if (MBString.Str_Num_Val(dh.GetValue("srvinv.dscavl")) > dblInvBal)
                        {
                            dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(dblInvBal, 0));
                        }
                    }
                    else if (dblInvBal < 0)
                    {
                        if (MBString.Str_Num_Val(dh.GetValue("srvinv.dscavl")) < dblInvBal)
                        {
                            dh.PutValue("srvinv.dscavl", MBString.Str_Fmt_Num(dblInvBal, 0));
                        }
                    }
                    else
                    {
                        dh.PutValue("srvinv.dscavl", "");
                    }
                }
            }

            // Runs on every path that reaches this line, including records that were not
            // recalculated, so invnet mirrors the stored invbal.
            dh.PutValue("srvinv.invnet", MBString.Str_Fmt_Num(MBString.Str_Num_Val(dh.GetValue("srvinv.invbal"))));
            return enumErrorNumber.eSuccess;
        }

        /// <summary>
        /// Checks run in order, and the first failure returns its code with a message on eh. The
        /// checks are: Canadian province present, client/location pair valid when locnum was
        /// edited, a job entered for users under job security, and client/equipment pair valid for
        /// each edited equipment field. Only when all pass does defHandler.validateObj decide.
        /// </summary>
        public int validateObj(string strVerb, mbAPIErrorHandler eh)
        {
            int i;
            int tbl;
            bool fkfound = false;
            // Indexes 1 and 2 carry the key values passed to isValidCompoundFK; index 0 is never
            // set here.
            string[] FK_vals = new string[3];
            string state;

            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                state = baseDH.GetValue("srvinv.state_");
                if (state.Length == 0)
                {
                    eh.SetError((int)enumErrorNumber.eFailedCodedConstraint, "Missing required Province.");
                    return (int)enumErrorNumber.eFailedCodedConstraint;
                }
            }

            // make sure client/location exists
            i = baseDH.findHdrFld("srvinv.locnum");
            // Checked only when the location was edited; changing the client alone does not
            // trigger it.
            if (baseDH.get_HeaderFieldModified(i))
            {
                FK_vals[1] = baseDH.GetValue("srvinv.clnnum");
                FK_vals[2] = baseDH.GetValue("srvinv.locnum");

                fkfound = mbAPIGlobal.isValidCompoundFK("srvloc", FK_vals);
                if (!fkfound)
                {
                    eh.SetError((int)enumErrorNumber.eInvalidForeignKey, "srvinv.clnnum " + FK_vals[1] + " srvinv.locnum " + FK_vals[2]);
                    return (int)enumErrorNumber.eInvalidForeignKey;
                }
            }

            if (DataFunctions.UserSubjectToJobSecurity)
            {
                // Fails only when the job field was edited to a value that reads as zero.
                if ((baseDH.get_HeaderFieldModified(baseDH.findHdrFld("srvinv.jobnum"))) && ((MBString.Str_Num_Val(baseDH.GetValue("srvinv.jobnum"))) == 0))
                {
                    eh.SetError((int)enumErrorNumber.eFailedCodedConstraint, "Missing job entry required for users subject to job security.");
                    return (int)enumErrorNumber.eFailedCodedConstraint;
                }
            }

            i = baseDH.findLineTable("srvlin");
            if (-1 != i)
            {

                // loop thru srvlin.. validate equipment on modified lines
                for (tbl = 0; tbl <= baseDH.get_LinesRowCount(i) - 1; tbl++)
                {
                    // Row indexes here are 0-based while CurrentLine is 1-based, which is why tbl
                    // + 1 is used below.
                    if (baseDH.get_LinesRowModified(i, tbl))
                    {
                        // constraint error 14051 ... validate equipment
                        int j = baseDH.findLinesFld("srvlin", "eqpnum");
                        {
                            // is this field modified?
                            if (baseDH.get_LinesFieldModified(i, tbl, j))
                            {
                                baseDH.CurrentLine = tbl + 1;
                                FK_vals[1] = baseDH.GetValue("srvinv.clnnum");
                                FK_vals[2] = baseDH.GetValue("srvlin.eqpnum");

                                // The equipment must belong to the header's client.
                                fkfound = mbAPIGlobal.isValidCompoundFK("srveqp", FK_vals);
                                if (!fkfound)
                                {
                                    eh.SetError((int)enumErrorNumber.eInvalidForeignKey, "srvinv.clnnum " + FK_vals[1] + " srvlin.eqpnum " + FK_vals[2]);
                                    return (int)enumErrorNumber.eInvalidForeignKey;
                                }
                            }
                        }
                    }
                }
            }

            // check base class for other validation
            return defHandler.validateObj(strVerb, eh);
        }

        /// <summary>
        /// Adds no work-order field checks of its own; the default handler decides.
        /// </summary>
        public int validateFields(string strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb, eh);
        }
        #region Canada Sales Tax
        /// <summary>
        /// Each tax the line is flagged for is amount times rate over 100, left unrounded. Example:
        /// 100 at GST 5 and compounded PST 7 gives GST 5 and PST 105 × 7 / 100 = 7.35; uncompounded
        /// PST would be 7.
        /// </summary>
        private void CalculateCanadaSalesTaxForGridRow(mbAPIDataHandler dh, decimal amountSubjectToTax, decimal gstRate, decimal pstRate, decimal hstRate, bool isPstCompounded)
        {
            if (amountSubjectToTax != 0)
            {
                decimal gstAmount = 0, pstAmount = 0, hstAmount = 0;

                bool gstSubject = dh.GetValue("srvlin.gstsbj").ToUpper() == "Y";
                bool pstSubject = dh.GetValue("srvlin.pstsbj").ToUpper() == "Y";
                bool hstSubject = dh.GetValue("srvlin.hstsbj").ToUpper() == "Y";

                if (gstSubject)
                {
                    gstAmount = amountSubjectToTax * gstRate / 100;
                }
                if (pstSubject)
                {
                    if (isPstCompounded)
                    {
                        pstAmount = (amountSubjectToTax + gstAmount) * pstRate / 100;
                    }
                    else
                    {
                        pstAmount = amountSubjectToTax * pstRate / 100;
                    }
                }
                if (hstSubject)
                {
                    hstAmount = amountSubjectToTax * hstRate / 100;
                }

                dh.PutValue("srvlin.gstamt", MBString.Str_Fmt_Num(gstAmount, 4));
                dh.PutValue("srvlin.pstamt", MBString.Str_Fmt_Num(pstAmount, 4));
                dh.PutValue("srvlin.hstamt", MBString.Str_Fmt_Num(hstAmount, 4));
            }
            else
            {
                // A zero amount clears both flags and amounts, so the line drops out of every
                // subject total.
                dh.PutValue("srvlin.gstsbj", string.Empty);
                dh.PutValue("srvlin.gstamt", string.Empty);
                dh.PutValue("srvlin.pstsbj", string.Empty);
                dh.PutValue("srvlin.pstamt", string.Empty);
                dh.PutValue("srvlin.hstsbj", string.Empty);
                dh.PutValue("srvlin.hstamt", string.Empty);
            }
        }

        //Invoice level rates
        private void SetCanadaTaxRatesFromLocationProvince(decimal clientNumber, ref decimal gstRate, ref decimal pstRate, ref decimal hstRate, ref bool isPstCompounded)
        {
            // Picks rates in this order. A client exempt from both GST and PST gets all zeros. A
            // new record with no province returns with the caller's values untouched. Rates
            // already on the header are reused, with pstcmp 1 meaning compounded. Otherwise the
            // province's rates are looked up and then zeroed according to the exemptions.
            if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                mbAPIDataHandler dh = baseDH;
                bool pstExempt, gstExempt;
                string strAccumulate;

                // Both client fields come back tab-separated. Each Str_Nxt_Stx call takes the next
                // one off strAccumulate, so the reads must follow the field list's order.
                strAccumulate = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "reccln", "catxex,pstexm", clientNumber.ToString(), "recnum");

                // A value of 1 means exempt.
                gstExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAccumulate, "\t")) == 1;
                pstExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strAccumulate, "\t")) == 1;                

                string state;

                state = dh.GetValue("srvinv.state_");

                if (!(gstExempt && pstExempt))
                {
                    if (MBString.Str_Num_Val(dh.GetValue("srvinv.recnum")) == 0 && state.Length == 0)
                    {
                        return;             //don't allow building a body without a province being selected.  
                    }
                    decimal currGstRate = MBString.Str_Num_Val(dh.GetValue("srvinv.gstrte"));
                    decimal currPstRate = MBString.Str_Num_Val(dh.GetValue("srvinv.pstrte"));
                    decimal currHstRate = MBString.Str_Num_Val(dh.GetValue("srvinv.hstrte"));

                    // A nonzero sum means the header already holds rates, and these are used even
                    // if the province has changed since; all-zero stored rates fall through to a
                    // fresh lookup.
                    if ((currGstRate + currPstRate + currHstRate) != 0)
                    {   //we have values in this body.  they may not match the location. 
                        if (MBString.Str_Num_Val(dh.GetValue("srvinv.pstcmp")) == 1)
                        {
                            isPstCompounded = true;
                        }
                        else isPstCompounded = false;

                        gstRate = currGstRate;
                        pstRate = currPstRate;
                        hstRate = currHstRate;
                        return;
                    }

                    DataFunctions.GetCanadaSalesTaxRates(mbAPIGlobal.DtaPth,
                        state, out gstRate, out pstRate, out hstRate, out isPstCompounded);
 
                    if (pstExempt)
                    {
                        pstRate = 0;
                    }
                    // GST exemption also removes HST.
                    if (gstExempt)
                    {
                        gstRate = 0;
                        hstRate = 0;
                    }
                }
                else  // Client is fully exempt. 
                {
                    gstRate = 0;
                    pstRate = 0;
                    hstRate = 0;
                    isPstCompounded = false;
                }
            }

        }
        #endregion



        /// <summary>
        /// Reports success without doing any work.
        /// </summary>
        public bool publishData()
        {
            
            return true; 
        }
    }
}
