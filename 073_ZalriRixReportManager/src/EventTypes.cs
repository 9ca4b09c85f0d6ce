/*
 * Declares the numeric codes for report and alert events and for print job kinds. The two event
 * enums number their members differently: CompanyOpenedExclusive is 9 in EventTypes but 5 in
 * Event_Types, and 5 in EventTypes is AlertNotDue. A number taken from one enum therefore names a
 * different member in the other.
 */
namespace ZalriRix.ReportManager
{
    public enum EventTypes
    {
        ProcessStarted = 0,
        ProcessCanceled = 1,
        ProcessCompleted = 2,
        AlertDisabled = 3,
        AlertSnoozed = 4,
        AlertNotDue = 5,
        RecordsFound = 6,
        RecordsNotFound = 7,
        CustomErrorMsg = 8,
        CompanyOpenedExclusive = 9,
        CompanyPathNotFound = 10,
        NotificationSentToMyDashboard = 11,
        NotificationMyDashboardFailed = 12,
        NotificationSentToOtherDashboard = 13,
        NotificationOtherDashboardFailed = 14,
        NotificationSentToEmail = 15,
        NotificationEmailFailed = 16,
        SecurityViolation = 17
    }

    public enum Event_Types
    {
        ReportStarted = 0,
        ReportCompleted = 1,
        ReportUserCanceled = 2,
        NoRecordsFound = 3,
        ReportCustomErrorMsg = 4,
        CompanyOpenedExclusive = 5
    }

    public enum PrintJobType
    {
        Unknown = 0,
        Standard = 1,
        Grid = 2,
        FormDesign = 3,
        Custom = 4
    }
}
