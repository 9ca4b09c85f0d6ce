/*
 * Declares state shared by all parts of the partial PayrollReports class. It holds public static
 * strings for period, date, tax state and drill report settings, and a fixed message for
 * prior-year runs when payroll has never been closed. It also declares a value-type structure
 * whose string fields carry marshaling layout attributes.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Class Variables


        /// <summary>
        /// These statics start empty and are shared by every PayrollReports instance and any other
        /// caller, so a value set for one report run stays until something overwrites it.
        /// </summary>
        public static string mFirstPeriod = String.Empty;
        public static string mLastPeriod = String.Empty;
        public static string mFirstDate = String.Empty;
        public static string mLastDate = String.Empty;
        public static string mTaxState = String.Empty;
        public static string mDrillReportRPF = String.Empty;

        private static string PriorYearQuaterlyNotClosedMessage = "Unable to run report for the prior year. The prior year is defined when you close the payroll year, but payroll has never been closed." ;
       #endregion
        #region Structures
        /// <summary>
        /// As a struct, each assignment or pass by value copies every field, so changing a copy
        /// leaves the source unchanged.
        /// </summary>
        public struct ClcAry
        {
            public int RecNum;
            /// <summary>
            /// ByValTStr affects only marshaling: the managed string has no length limit, but its
            /// unmanaged copy is a fixed inline buffer of 25 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string ClcNme;
            public decimal DbtAct;
            public decimal DbtShp;
            public decimal DbtOvh;
            public decimal DbtAdm;
            /// <summary>
            /// Same marshaling rule as above, with a fixed inline buffer of 2 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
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
        };
        #endregion
    }
}
