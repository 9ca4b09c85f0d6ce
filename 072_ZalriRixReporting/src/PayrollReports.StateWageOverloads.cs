/*
 * Provides two shorter entry points to the state-wage calculation, Ste_Wge, that fill in the
 * arguments most callers do not need. Each builds default values and passes everything on to the
 * next longer overload, which ends at the version that also takes rc and maxDeductible. The first
 * turns off the Canadian taxable-gross path, and its caller never sees the six Canadian amounts.
 * The second fixes rc at 0 and throws away the maxDeductible result.
 */
using System.Windows.Forms;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;


namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Ste_Wge

        /// <summary>
        /// The six employee/employer amounts start at zero and are locals, so whatever the longer
        /// overload writes to them is dropped; passing false selects the non-Canadian taxable
        /// gross.
        /// </summary>
        public static void Ste_Wge(decimal Emp, string Mo1, string Mo2, string Mo3, ref int Mn1, ref int Mn2, ref int Mn3, int Qtr, string FstPrd, ref string LstPrd,
            string FstDte, ref string LstDte, string Txs, ref decimal SteWge, ref decimal SteTax, ref decimal SteSui, ref decimal SteSur,
            ref decimal SteSdi, ref decimal SteSuw, ref decimal SteSdw, decimal SuiMax, decimal SdiMax, ref decimal SuiTwg, string RcdLst, ref int WksWrk)
        {
            decimal employeeEI = 0;
            decimal employerEI = 0;
            decimal employeePPIP = 0;
            decimal employerPPIP = 0;
            decimal employeeQPP = 0;
            decimal employerQPP = 0;

            Ste_Wge(Emp, Mo1, Mo2, Mo3, ref Mn1, ref Mn2, ref Mn3, Qtr, FstPrd, ref LstPrd, FstDte, ref LstDte, Txs, ref SteWge, ref SteTax, ref SteSui, ref SteSur,
                 ref SteSdi, ref SteSuw, ref SteSdw, SuiMax, SdiMax, ref SuiTwg, RcdLst, ref WksWrk, ref employeeEI, ref employerEI, ref employeePPIP, 
                ref employerPPIP, ref employeeQPP, ref employerQPP, false);
        }

        /// <summary>
        /// Keeps every argument from the caller and adds only rc = 0 and a local maxDeductible,
        /// whose result is not returned to the caller.
        /// </summary>
        public static void Ste_Wge(decimal Emp, string Mo1, string Mo2, string Mo3, ref int Mn1, ref int Mn2, ref int Mn3, int Qtr, string FstPrd, ref string LstPrd,
            string FstDte, ref string LstDte, string Txs, ref decimal SteWge, ref decimal SteTax, ref decimal SteSui, ref decimal SteSur,
            ref decimal SteSdi, ref decimal SteSuw, ref decimal SteSdw, decimal SuiMax, decimal SdiMax, ref decimal SuiTwg, string RcdLst, 
            ref int WksWrk, ref decimal provinceEmployeeEI, ref decimal provinceEmployerEI, ref decimal employeePPIP, ref decimal employerPPIP, 
            ref decimal employeeQPP, ref decimal employerQPP, bool useCanadaTaxableGross)
        {
            int rc = 0;
            decimal maxDeductible = 0;
            Ste_Wge(Emp, Mo1, Mo2, Mo3, ref Mn1, ref Mn2, ref Mn3, Qtr, FstPrd, ref LstPrd, FstDte, ref LstDte, Txs, ref SteWge, ref SteTax, ref SteSui, ref SteSur, ref SteSdi, ref SteSuw, 
                ref SteSdw, SuiMax, SdiMax, ref SuiTwg, RcdLst, ref WksWrk, ref provinceEmployeeEI, ref provinceEmployerEI, ref employeePPIP, ref employerPPIP, ref employeeQPP, ref employerQPP, 
                useCanadaTaxableGross, rc, ref maxDeductible);
            return;
        }

        #endregion

    }
}
