/*
 * Declares three value structs whose numeric members are all 32-bit ints. PrinterDefaults is in
 * the root namespace, while DEVNAMES and DEVMODE sit under Reporting, so callers need the matching
 * using directive.
 */
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder
{
    public struct PrinterDefaults
    {
        /// <summary>
        /// pDatatype has no MarshalAs attribute, so it is not an inline buffer and has no fixed
        /// width.
        /// </summary>
        public string pDatatype;
        public int pDevMode;
        public int DesiredAccess;
    }
}

namespace ZalriRix.MasterBuilder.Reporting
{
    public struct DEVNAMES
    {
        public int wDriverOffset;
        public int wDeviceOffset;
        public int wOutputOffset;
        public int wDefault;
        /// <summary>
        /// extra follows the four ints as a 100-character inline buffer, keeping at most 99
        /// characters plus the terminator when marshalled.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 100)]
        public string extra;
    }
    public struct DEVMODE
    {
        /// <summary>
        /// dmDeviceName and dmFormName each take 32-character inline buffers; a longer value is cut
        /// to 31 characters plus the terminator when marshalled.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName ;
        public int    dmSpecVersion ;
        public int    dmDriverVersion ;
        public int    dmSize ;
        public int    dmDriverExtra ;
        public int     dmFields ;
        public int    dmOrientation ;
        public int    dmPaperSize ;
        public int    dmPaperLength ;
        public int    dmPaperWidth ;
        public int    dmScale ;
        public int    dmCopies ;
        public int    dmDefaultSource ;
        public int    dmPrintQuality ;
        public int    dmColor ;
        public int    dmDuplex ;
        public int    dmYResolution ;
        public int    dmTTOption ;
        public int    dmCollate ;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
        public string    dmFormName ;
        public int dmUnusedPadding;
        public int    dmBitsPerPel ;
        public int    dmPelsWidth ;
        public int    dmPelsHeight ;
        public int    dmDisplayFlags ;
        public int dmDisplayFrequency;

    }
}
