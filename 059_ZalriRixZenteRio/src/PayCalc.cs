/*
 * Describes one payroll calculation as a fixed-layout struct. It holds the rate and wage cap, the
 * state and locality, a flag for each tax the item is subject to, and its W2 and T4 box settings.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalriRix.ZenteRio
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields in declared order with no padding, so
    /// reordering, adding or resizing a field changes the marshaled record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct PayCalc
    {
        public int RecNum;
        /// <summary>
        /// ByValTStr with SizeConst 25 marshals an inline ANSI buffer whose size includes the
        /// terminator, so at most 24 characters survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public String CalcName;
        public int TaxType;
        public int CalcType;
        public decimal CalcRate;
        public decimal WageMax;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public String TaxState;
        public int TaxLocality;
        public bool SubjectToSocial;
        public bool SubjectToMedicare;
        public bool SubjectToFedTax;	//1040FIT
        public bool SubjectToFuta;
        public bool SubjectToStateTax;	//SWIT
        public bool SubjectToSui;	//SUTA
        public bool SubjectToSdi;
        public bool SubjectToLocalTax;	//LWIT
        public int W2Box;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public String W2BoxCode;
        public int T4Box;
        public bool ExcludeFromT4;
        public int QuebecShareType;		//None,Employee,Employer
        public int BratalinTaxType;		//TaxType (the Enum code in frmPyrSetupCalcs)=26,Other 
        public bool IsBratalinLocalItem;	//None,Virginia PTE Tax
        public int BratalinAccountNumber;
    }
}
