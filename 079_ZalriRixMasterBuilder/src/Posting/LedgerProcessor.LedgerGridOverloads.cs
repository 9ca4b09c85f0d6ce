/*
 * Overloads of the static Lgr_Mak_Grd that fill in default arguments and forward to a wider
 * overload, so callers can leave out the credit card accounts, an invoice to void or the holdback
 * list. The two shortest overloads forward to the overload taking a PayableInvoice and a list.
 * That overload and the ServiceInvoice overload both forward to the overload that takes both
 * invoice types. Every ref argument is passed straight down, so values set further down reach the
 * first caller, and each overload returns the forwarded int unchanged.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessObjects.COA;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.MasterBuilder.Patches;

namespace ZalriRix.MasterBuilder.Posting
{
    partial class LedgerProcessor
    { 
        /// <summary>
        /// Shortest form: both credit card account arguments become zero and the payable invoice is
        /// a newly constructed PayableInvoice.
        /// </summary>
        public static int Lgr_Mak_Grd(int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
		     ref String LgrGrd, MBGrid GridX, ref String Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt, ref decimal curWIPVariance,
			 ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride,
			 decimal curTaxOverride, bool blnOverrideBilling, ref decimal[] ledgerCostByType)
        {
            // A new empty list is made on each call, so nothing carries over between calls and the
            // caller never sees what is put into it.
            System.Collections.Generic.List<string> payableHoldbackBillPST = new System.Collections.Generic.List<string>();
            // The int literals 0, 0 convert to decimal. The PayableInvoice, list and array that
            // follow match only the overload taking payableInvoiceToVoid, so the call resolves
            // there.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
		     ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt, ref curWIPVariance,
			 ref curJobVariance, ref curEqpVariance, curNTaxMarkup, curTaxMarkup, curNTaxOverride,
			 curTaxOverride, blnOverrideBilling, 0, 0, new PayableInvoice(), payableHoldbackBillPST, ref ledgerCostByType);

        }
        /// <summary>
        /// Same as the shortest form but keeps the caller's credit card account values.
        /// </summary>
        public static int Lgr_Mak_Grd(int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
		     ref String LgrGrd, MBGrid GridX, ref String Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt, ref decimal curWIPVariance,
			 ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride,
			 decimal curTaxOverride, bool blnOverrideBilling, decimal creditCardControllingAccount, decimal creditCardSubAccount, ref decimal[] ledgerCostByType)
        {
            // Fresh empty list per call, as in the shortest form.
            System.Collections.Generic.List<string> payableHoldbackBillPST = new System.Collections.Generic.List<string>();
            // Resolves to the payableInvoiceToVoid overload with a newly constructed
            // PayableInvoice, passing the credit card values through unchanged.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
		     ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt, ref curWIPVariance,
			 ref curJobVariance, ref curEqpVariance, curNTaxMarkup, curTaxMarkup, curNTaxOverride,
			 curTaxOverride, blnOverrideBilling, creditCardControllingAccount, creditCardSubAccount, new PayableInvoice(), payableHoldbackBillPST, ref ledgerCostByType);

        }
        /// <summary>
        /// This is the only overload here that passes the caller's own list down rather than a new
        /// one. Because a List is a reference type, any entries put into payableHoldbackBillPST
        /// further down are visible to the caller after return.
        /// </summary>
        public static int Lgr_Mak_Grd(int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
		     ref String LgrGrd, MBGrid GridX, ref String Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt, ref decimal curWIPVariance,
			 ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride,
			 decimal curTaxOverride, bool blnOverrideBilling, decimal creditCardControllingAccount, decimal creditCardSubAccount, PayableInvoice payableInvoiceToVoid, System.Collections.Generic.List<string> payableHoldbackBillPST, ref decimal[] ledgerCostByType)
        {
            // A newly constructed ServiceInvoice fills the service invoice place, which comes
            // after the payable invoice in the argument order.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
		     ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt, ref curWIPVariance,
			 ref curJobVariance, ref curEqpVariance, curNTaxMarkup, curTaxMarkup, curNTaxOverride,
			 curTaxOverride, blnOverrideBilling, creditCardControllingAccount, creditCardSubAccount, payableInvoiceToVoid, new ServiceInvoice(), payableHoldbackBillPST, ref ledgerCostByType);

        }
        /// <summary>
        /// Form for voiding a service invoice: it takes serviceInvoiceToVoid in place of both the
        /// payable invoice and the holdback list.
        /// </summary>
        public static int Lgr_Mak_Grd(int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
		     ref String LgrGrd, MBGrid GridX, ref String Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt, ref decimal curWIPVariance,
            ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride,
            decimal curTaxOverride, bool blnOverrideBilling, decimal creditCardControllingAccount, decimal creditCardSubAccount, ServiceInvoice serviceInvoiceToVoid, ref decimal[] ledgerCostByType)
        {
            System.Collections.Generic.List<string> payableHoldbackBillPST = new System.Collections.Generic.List<string>();
            // A new PayableInvoice fills the payable place, so both invoice arguments reach the
            // wider overload with only the service one coming from the caller.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
		     ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt, ref curWIPVariance,
			 ref curJobVariance, ref curEqpVariance, curNTaxMarkup, curTaxMarkup, curNTaxOverride,
			 curTaxOverride, blnOverrideBilling, creditCardControllingAccount, creditCardSubAccount, new PayableInvoice(), serviceInvoiceToVoid, payableHoldbackBillPST, ref ledgerCostByType);

        }
    }
}
