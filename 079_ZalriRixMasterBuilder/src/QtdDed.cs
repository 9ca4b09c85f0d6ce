/*
 * Flat value struct whose RecNum is decimal, unlike the int RecNum in ClcAry. DedRte is its only
 * double, so arithmetic mixing it with the decimal members needs an explicit cast.
 */
namespace ZalriRix.MasterBuilder
{
    public struct QtdDed
    {
        public decimal RecNum;
        public int ClcNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Active;
        public double DedRte;
        public decimal DedMax;
        public int MrtSts;
        public int Allows;
        public int AddAll;
        public int TblNum;
        public decimal AddSte;
        public decimal Offset;
        public int Td1Cde;
        public decimal OthCrd;
        public int DsblDp;
        public decimal FstQtr;
        public decimal ScdQtr;
        public decimal ThdQtr;
        public decimal FthQtr;
    }
}
