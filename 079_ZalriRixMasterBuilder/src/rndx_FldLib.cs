/*
 * Holds strTblFld in a 13-character inline buffer (12 characters plus terminator) and two strings
 * with no fixed width.
 */
namespace ZalriRix.MasterBuilder
{
    public struct rndx_FldLib
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 13)]
        public string strTblFld;
        public string strFieldList;
        public string strFieldValue;
    }
}
