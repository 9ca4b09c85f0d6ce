using System.Collections.Generic;

namespace ZalriRix.PathUtilities
{
    /// <summary>
    /// SQL-era report and report form look-ups for a login: the user's folder on the server, then
    /// the open company's folder, then the system folder (reports: system first, as GetReports).
    /// </summary>
    public partial class PathHelper
    {
        /// <summary>
        /// Gets the path of a report form for the login, or an empty string when none is found.
        /// </summary>
        public static string GetReportFormPath(string loginName, string reportFormName)
        {
            if (string.IsNullOrEmpty(reportFormName))
                return string.Empty;

            List<string> forms = GetReportFormsSQL(loginName, reportFormName);
            return forms.Count > 0 ? forms[0] : string.Empty;
        }

        /// <summary>
        /// Gets the path of a report for the login, or an empty string when none is found.
        /// </summary>
        public static string GetReportPath(string loginName, string reportName)
        {
            if (string.IsNullOrEmpty(reportName))
                return string.Empty;

            List<string> reports = GetReportsSQL(loginName, reportName);
            return reports.Count > 0 ? reports[0] : string.Empty;
        }

        /// <summary>
        /// Gets all reports (*.rpf) the login can run.
        /// </summary>
        public static string[] GetReportsAsArray(string loginName)
        {
            return GetReportsSQL(loginName, "*.rpf").ToArray();
        }

        /// <summary>
        /// Gets the report forms matching the pattern that the login can use.
        /// </summary>
        public static string[] GetReportFormsAsArray(string loginName, string searchPattern)
        {
            return GetReportFormsSQL(loginName, searchPattern).ToArray();
        }

        /// <summary>
        /// Gets the reports matching the pattern that the login can run; for the unattached list,
        /// only the custom reports that IsUnattachedReport accepts, without the system reports.
        /// </summary>
        public static string[] GetReportsAsArray(string loginName, string searchPattern, bool isGettingUnattachedReports)
        {
            if (!isGettingUnattachedReports)
                return GetReportsSQL(loginName, searchPattern).ToArray();

            Dictionary<string, string> reports = new Dictionary<string, string>();
            AddFilesFromFolder(reports, UserCustomReportsFolderSQL(loginName), searchPattern, true);
            AddFilesFromFolder(reports, CompanyCustomReportsFolder, searchPattern, true);
            return new List<string>(reports.Values).ToArray();
        }

        private static List<string> GetReportFormsSQL(string loginName, string searchPattern)
        {
            Dictionary<string, string> forms = new Dictionary<string, string>();
            AddFilesFromFolder(forms, UserCustomReportFormsFolderSQL(loginName), searchPattern);
            AddFilesFromFolder(forms, CompanyReportFormsFolder, searchPattern);
            AddFilesFromFolder(forms, SystemReportFormsFolder, searchPattern);
            return new List<string>(forms.Values);
        }

        private static List<string> GetReportsSQL(string loginName, string searchPattern)
        {
            Dictionary<string, string> reports = new Dictionary<string, string>();
            AddFilesFromFolder(reports, SystemReportsFolder, searchPattern);
            AddFilesFromFolder(reports, UserCustomReportsFolderSQL(loginName), searchPattern);
            AddFilesFromFolder(reports, CompanyCustomReportsFolder, searchPattern);
            return new List<string>(reports.Values);
        }
    }
}
