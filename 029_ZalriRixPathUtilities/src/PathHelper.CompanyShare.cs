namespace ZalriRix.PathUtilities
{
    public partial class PathHelper
    {
        /// <summary>
        /// UNC path of the open company's file share, set when a company is opened
        /// (MiddleMan.GetCompanyShareName).
        /// </summary>
        public static string CompanyShareName { get; set; } = string.Empty;
    }
}
