/*
 * Holds one record as a flat value struct. It has an int RecNum, decimal amounts, and a long run
 * of int codes and flags. Only ClcNme and TaxSte carry a marshalled size. With no StructLayout
 * attribute, the default sequential layout applies, so the order of the members in source is their
 * order in unmanaged memory.
 */
namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// Payroll Master Table Manager API (Calc Table), Database API, Structure
    /// </summary>
    public struct ClcAry
    {
        public int RecNum;
        /// <summary>
        /// ClcNme marshals as a 25-character inline buffer that keeps at most 24 characters plus
        /// the terminator, so a 30-character name loses its last 6.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
        public string ClcNme;
        public decimal DftRte;
        public decimal DftMax;
        public decimal DbtAct;
        public decimal DbtShp;
        public decimal DbtOvh;
        public decimal DbtAdm;
        public decimal CrdAct;
        public decimal CrdSub;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string TaxSte;
        public int TaxLoc;
        public int TaxTyp;
        public int ClcTyp;
        public int ClcMth;
        public int BsdDed;
        public int MaxTyp;
        public int UniNum;
        public int BnfTyp;
        public int SscTax;
        public int MedElnetia;
        public int FedTax;
        public int FtaTax;
        public int SteTax;
        public int SteUnp;
        public int SteDsb;
        public int WkrCmp;
        public int LibIns;
        public int LocTax;
        public int BenOvr;
        public int DspChk;
        public int EmpSub;
        public decimal ExmDol;
        public decimal AddExm;
        public int DspInc;
        public int ShrTyp;
        public int ExDfrl;
    }
}
