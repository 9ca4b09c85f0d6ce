/*
 * Declares six alert event kinds as a plain enum, numbered from zero in listed order.
 */
namespace ZalriRix.ReportManager
{
    public enum ProgramAlertEventTypes
    {
        #region enum values
        /// <summary>
        /// Reordering or inserting members shifts the numbers of those after them.
        /// </summary>
        CustomErrorMsg,
        CompanyOpenedExclusive,
        CompanyPathNotFound,
        NotificationSentToDashboard,
        NotificationSentToEmail,
        NotificationEmailFailed
        #endregion
    }
}
