/*
 * Declares the integer codes QueryManager works with: kinds of 1099 and T5018 forms, how a vendor
 * is classed for each form, and US and Canadian payroll tax kinds.
 */
using System.Windows.Forms;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Named with a leading underscore because a C# identifier cannot begin with a digit.
        /// </summary>
        public enum _1099Form : int
        {
            NEC = 0,
            INT = 1,
            MISC = 2,
            T5018 = 3,
            DIV = 4,
            TIN_VERIFY = 5
        }
        public enum SMB1099Type : int
        {
            Undetermined = 0,
            NonemployeeCompensation = 1,
            Rent = 2,
            Attorney = 3,
            Interest = 4,
            Medical = 5,
            Dividend = 6,
            No1099 = 7
        }
        public enum SMBT5018Type : int
        {
            Undetermined = 0,
            Individual = 1,
            Business = 2,
            NoT5018 = 3
        }
        /// <summary>
        /// Private, so only QueryManager's own code can use it; every member has a fixed explicit
        /// value.
        /// </summary>
        private enum TaxType : int
        {
            Social = 0,
            Medicare = 1,
            Federal = 2,
            FUTA = 3,
            State = 4,
            SUI = 5,
            SDI = 6,
            PFML = 7,
            Local = 8,
            Canada_CPP = 9,
            Canada_EI = 10,
            Canada_Federal = 11,
            Canada_Provincial = 12,
            Canada_EI_Quebec = 13,
            Canada_QPP = 14,
            Canada_PPIP = 15
        };
    }
}
