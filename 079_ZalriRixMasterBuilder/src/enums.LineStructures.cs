/*
 * Declares three flat value structs for line records. TcdLin mixes int, decimal and string
 * members, while TrdSrv and TrdSrv2 hold only strings, each marshalled as a fixed-width inline
 * character buffer. None has a StructLayout attribute, so the default sequential layout applies
 * and source order is the order of the members in unmanaged memory. TrdSrv and TrdSrv2 share
 * several member names but differ in widths and order, so a value of one cannot be read as the
 * other.
 */
using ZalriRix.ReportManager;
using Sage.StringUtils;

namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// TCD, Database API, Structure
    /// </summary>
    /// <remarks>Transaction detail line structure</remarks>
    public struct TcdLin
    {
        /// <summary>
        /// Only DteWrk and CrtFid have a fixed marshalled width in TcdLin; Dscrpt, WrkOrd and
        /// NteTxt are strings with no MarshalAs size.
        /// </summary>
        public int RecNum;
        public int LinNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)]
        public string DteWrk;
        public string Dscrpt;
        public string WrkOrd;
        /// <summary>
        /// JobNum, EqpNum, PhsNum and CstCde are decimal. An int compared with them is converted to
        /// decimal implicitly, and assigning one to an int needs an explicit cast that drops any
        /// fraction, so (int)12.75m gives 12.
        /// </summary>
        public decimal JobNum;
        public decimal EqpNum;
        public int LocTax;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string CrtFid;
        public decimal PhsNum;
        public decimal CstCde;
        public int PayTyp;
        public int SystemPayType;
        public decimal PayGrp;
        public decimal PayRte;
        public decimal HrsWrk;
        public decimal PceRte;
        public decimal Pieces;
        public decimal CmpCde;
        public decimal dptmnt;
        public decimal JobCst;
        public decimal CmpSub;
        public decimal BenSub;
        public string NteTxt;
    }

    /// <summary>
    /// TRD, Database API, Structure
    /// </summary>
    /// <remarks>Trade Services Set Line Structure</remarks>
    public struct TrdSrv
    {
        /// <summary>
        /// Every TrdSrv member is a fixed inline buffer, and the SizeConst values add up to 128
        /// characters. A buffer of size n keeps n-1 characters plus the terminator, so PrtNum keeps
        /// at most 10.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 11)]
        public string PrtNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string CmdCde;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)]
        public string SonNum;
        /// <summary>
        /// Spc001 through Spc011 take part in the layout like any data member, so removing or
        /// resizing one shifts the offset of every later member.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc001;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string ChgSym;
        /// <summary>
        /// PRTNME begins 21 characters in (11+4+3+2+1) and is 35 wide, so the next member starts at
        /// 56.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 35)]
        public string PRTNME;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Spc002;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string PrtWgt;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string Spc003;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string CshDsc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc004;
        /// <summary>
        /// Qty002, Qty003 and the members ending in Prc are strings, so any numeric use must parse
        /// them first, and a value wider than its buffer is cut when marshalled.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Qty002;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc005;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Qty003;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc006;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string UntMsr;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc007;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string LstPrc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc008;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl1Prc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc009;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl2Prc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc010;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl3Prc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Spc011;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string CstPrc;
        /// <summary>
        /// DlrVal is the last buffer, starting at 120 and ending at the 128-character total.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 8)]
        public string DlrVal;
    }

    /// <summary>
    /// TRD, Database API, Structure
    /// </summary>
    /// <remarks>Trade Services Set Line Structure</remarks>
    public struct TrdSrv2
    {
        /// <summary>
        /// Unlike TrdSrv, TrdSrv2 has no Spc members and no SonNum, PrtWgt, CshDsc, LstPrc, CstPrc
        /// or DlrVal. It adds Vendor, CatNum, DstCst and PictRef, and its buffers total 119
        /// characters.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 11)]
        public string PrtNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string CmdCde;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string ChgSym;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Vendor;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 24)]
        public string CatNum;
        /// <summary>
        /// Here PRTNME starts at 50 (11+4+1+10+24) and is only 30 wide. A 34-character name that
        /// fits TrdSrv's 35-wide PRTNME keeps just 29 characters in this one.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 30)]
        public string PRTNME;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Qty002;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
        public string Qty003;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2)]
        public string UntMsr;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string DstCst;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl1Prc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl2Prc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string Cl3Prc;
        /// <summary>
        /// PictRef is the last buffer, filling characters 114 to 118 of the 119.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 5)]
        public string PictRef;
    }// TrdSrv2
}
