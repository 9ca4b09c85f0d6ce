/*
 * Gives static access to ledger, tax and fiscal-period values through one shared clsLgrDedProxy.
 * Each accessor creates the proxy on first use and then forwards the call to it. mbGlobalReset
 * drops the proxy, so the next accessor call builds a new one.
 */
using System.Windows.Forms;

namespace ZalriRix.API
{
    internal class mbGlobals
    {
        /// <summary>
        /// Null until the first accessor call, and again after mbGlobalReset.
        /// </summary>
        private static clsLgrDedProxy ldh = null;

        static mbGlobals()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        public static string CrtLnf = string.Empty;

        /// <summary>
        /// Clears the shared proxy and always returns false.
        /// </summary>
        public static bool mbGlobalReset()
        {
            //
            //  Forecing re create on next eference
            //
            ldh = null;
            return false;
        }


        public static decimal LgrDed(int index)
        {
            ldhCreateIfNeeded();
            return ldh.getLgrDed(index);
        }

        public static int CmpPer()
        {
            ldhCreateIfNeeded();
            return ldh.getCmpPer();
        }

        public static int CurrentFiscalYear()
        {
            ldhCreateIfNeeded();
            return ldh.getCurrentFiscalYear();
        }

        public static string FscYrd()
        {
            ldhCreateIfNeeded();
            // The fiscal year value from the proxy is returned as text.
            return ldh.getFscYrd().ToString();
        }

        public static int VfyPrd()
        {
            ldhCreateIfNeeded();
            return ldh.getVfyPrd();
        }

        public static string TaxDetail()
        {
            ldhCreateIfNeeded();
            return ldh.getTaxDtl();
        }

        public static decimal Lgr_Clc_Stx(decimal Taxable, decimal Job, decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc, decimal Clnt, int PrdSet, int postingYear)
        {
            ldhCreateIfNeeded();
            return ldh.Lgr_Clc_Stx_Ex(Taxable, Job, TxDst, CallForm, SrvCntr, SrvLc, Clnt, PrdSet, postingYear);
        }

        public static bool Lgr_Con_Act(string[] LinDsc, decimal[] LgrAct, decimal[] LgrSub, decimal[] LgrDbt, decimal[] LgrCrd, ref string LgrGrd)
        {
            ldhCreateIfNeeded();
            return ldh.Lgr_Con_Act_Ex(LinDsc, LgrAct, LgrSub, LgrDbt, LgrCrd, ref LgrGrd);
        }

        public static int Lgr_Vfy_Act(int PstArc, int Opr, decimal Act, decimal Sba, int Lnm)
        {
            ldhCreateIfNeeded();
            return ldh.Lgr_Vfy_Act_Ex(PstArc, Opr, Act, Sba, Lnm);
        }


        /// <summary>
        /// Creates the proxy only when none exists, so every accessor after the first reuses it. It
        /// always returns false.
        /// </summary>
        private static bool ldhCreateIfNeeded()
        {
            if (ldh == null)
            {
                ldh = new clsLgrDedProxy();
            }
            return false;
        }
    }
}
