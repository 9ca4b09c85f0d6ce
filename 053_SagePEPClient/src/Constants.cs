/*
 * Holds the GUID strings and the ProgID that identify the client's COM interface, class and types.
 * ComVisible(false) keeps this holder class itself hidden from COM.
 */
using System.Runtime.InteropServices;

namespace Sage.PEP.Client
{
    /// <summary>
    /// COM identifiers used by the client.
    /// </summary>
    [ComVisible(false)]
    public class Constants
    {
        public const string IPEPClient_GUID = "7BC529B5-7172-4c07-AEB4-0D8B77EAB761";
        public const string PEPClient_GUID = "40B7F11B-13D3-4bcc-8153-27091FE554A4";
        public const string UploadResponse_GUID = "F02CCC57-8A2D-4b44-8050-0F853FEC7452";
        public const string PEPCOMErrorCode_GUID = "E87FC546-D610-4370-B011-7712CAA8CFA7";
        public const string PEPTransCountType_GUID = "9B7F0E2B-DE41-4B58-8327-2B81858BB2DA";
        /// <summary>
        /// ProgID by which COM callers create the client class.
        /// </summary>
        public const string PEPClient_PROGID = "Sage.PEP.Client.PEPClient";
    }
}
