/*
 * Numeric result codes returned by CFaxServer, with explicit gaps at 10–12 and 19, and the Windows
 * version codes that wndUtil.GetOSVersion maps registry values to.
 */
namespace ZalriRix.FaxServer
{
    #region Faxout Service Return Codes

    public enum enumMBFaxSrv
    {
        eSuccess,
        eNoFaxService,
        eNoModemDetected,
        eDocumentNotFound = 10,
        eInvalidDocType,
        eNoDoc,
        eCannotQDoc = 19
    }

    #endregion Faxout Service Return Codes

    #region Windows Operating Systems

    public enum enumOSVER
    {
        eOSVer_Unknown,
        eOSVer_NT = 4,
        eOSVer_W2K = 5,
        eOSVer_XP = 51
    }

    #endregion Windows Operating Systems
}
