/*
 * Bundles a company's path and drive, login credentials and report record.
 */
namespace ZalriRix.Sara
{
    public struct CompanyUser
    {
        public string strCompanyPath;
        public string strCompanyDrive;
        public string strUserID;
        public string strPassword;
        public string strReportRecord;
    }
}
