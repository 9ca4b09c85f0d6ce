/*
 * Request-for-proposal state handler that fills in extended line totals and the header subtotal,
 * tax and total, deferring validation to a default handler. setbase and setdef must be called
 * first. calculateFields reads the rqprln lines and reqprp header through the data handler, and
 * both validation methods return defHandler's result.
 */
namespace ZalriRix.API
{
    using System;
    using ZalriRix.DateUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.StringUtilities;

    internal class RequestForProposalHandler : MBObjStateHandler
    {
        private mbAPIDataHandler baseDH;
        private MBObjStateHandler defHandler;

        static RequestForProposalHandler()
        {
            new mbAPIGlobal();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dh"></param>
        public void setbase(mbAPIDataHandler dh)
        {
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
        public int calculateFields(mbAPIErrorHandler errHandler)
        {
            mbAPIDataHandler dh2 = baseDH;
            int int_ret = 0;
            // A negative index means there is no rqprln table; error 10000 is reported and nothing
            // is written.
            int Lines = dh2.findLineTable("rqprln");
            if (Lines < 0)
            {
                int_ret = 10000;
                errHandler.SetError(int_ret);
                return int_ret;
            }
            decimal val_01_double = new decimal(0);
            decimal val_02_double = new decimal(0);
            int ret_code = 0;
            decimal CPY = 0;
            decimal CBP = 0;
            
            for (int i = 1; i <= dh2.get_LinesRowCount(Lines); i++)
            {
                dh2.CurrentLine = i;
                val_01_double = MBString.Str_Num_Val(dh2.GetValue("rqprln.linqty")) * MBString.Str_Num_Val(dh2.GetValue("rqprln.linprc"));
                // Amounts of magnitude 0.004 or less are stored blank: quantity 3 at price 0.001
                // gives 0.003 and a blank total.
                if (System.Math.Abs(val_01_double) > 0.004M)
                    dh2.PutValue("rqprln.extttl", MBString.Str_Fmt_Cur(val_01_double));
                else
                    dh2.PutValue("rqprln.extttl", "");
            }

            if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
            {
                // Subtotal and tax are written only in the US edition. The tax comes from the
                // subtotal, job and district for the current company period and fiscal year.
                dh2.PutValue("reqprp.subttl", MBString.Str_Fmt_Cur(dh2.GetColumnTotal("rqprln.extttl")));
                if (MBString.Str_Num_Val(dh2.GetValue("reqprp.taxdst")) != 0)
                {
                    val_02_double = mbGlobals.Lgr_Clc_Stx(MBString.Str_Num_Val(dh2.GetValue("reqprp.subttl")), MBString.Str_Num_Val(dh2.GetValue("reqprp.jobnum")), MBString.Str_Num_Val(dh2.GetValue("reqprp.taxdst")), "", ret_code, CPY, CBP, mbGlobals.CmpPer(), mbGlobals.CurrentFiscalYear());
                    dh2.PutValue("reqprp.slstax", MBString.Str_Fmt_Cur(val_02_double));
                }
            }
            // Written in every edition. Outside the US, or without a district, the tax term is 0,
            // so the total is whatever subtotal the header already holds.
            dh2.PutValue("reqprp.reqttl", MBString.Str_Fmt_Cur(val_02_double + MBString.Str_Num_Val(dh2.GetValue("reqprp.subttl"))));
            // Returns 0 whenever the line table exists.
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
            // No request-specific object rules; the default handler decides.
            return defHandler.validateObj(strVerb, eh);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="strVerb"></param>
        /// <param name="eh"></param>
        /// <returns></returns>
        public int validateFields(string strVerb, mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb, eh);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool publishData()
        {
            return false;
        }

    }
}
