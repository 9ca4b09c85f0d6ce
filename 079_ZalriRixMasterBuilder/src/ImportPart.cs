/*
 * Flat struct of import field attributes: three fixed-width strings, int and bool members, two
 * decimal values and an unsized strFldDsc string.
 */
namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// Import field description, Structure
    /// </summary>
    public struct ImportPart
    {
        /// <summary>
        /// strFldNme and strTblNme each marshal into 6-character buffers, so a name longer than 5
        /// characters is cut when the struct is marshalled.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string strFldNme;
        public int intFldNum;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
        public string strFldTyp;
        public int intFldLen;
        public int intFldDec;
        public bool blnFldReq;
        public decimal curLowVal;
        public decimal curHghVal;
        public string strFldDsc;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 6)]
        public string strTblNme;
        public bool blnGrdShw;
    }
}
