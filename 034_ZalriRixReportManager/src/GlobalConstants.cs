/*
 * Declares the enumerations the report manager uses to classify program alert events, logged
 * events and print jobs; they hold no logic.
 */
namespace ZalriRix.ReportManager
{
    #region -- Global Constants --

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so CustomErrorMsg is 0 and is also
    /// the default value; inserting a member shifts the number of every member after it.
    /// </summary>
    public enum ProgramAlertEventTypes
    {
        CustomErrorMsg,
        CompanyOpenedExclusive,
        InvalidDatabaseConnection,
        NotificationSentToDashboard,
        NotificationSentToEmail,
        NotificationEmailFailed,
        SQLServerVersionNotMinimum,
        CommandLineParseError,
        ProgramVersionMismatch
    }

    /// <summary>
    /// An enumeration of event types defined by our Event applet.
    /// </summary>
    public enum EventTypes
    {
        ProcessStarted,
        ProcessCanceled,
        ProcessCompleted,
        AlertDisabled,
        AlertSnoozed,
        AlertNotDue,
        RecordsFound,
        RecordsNotFound,
        CustomErrorMsg,
        CompanyOpenedExclusive,
        InvalidDatabaseConnection,
        NotificationSentToMyDashboard,
        NotificationMyDashboardFailed,
        NotificationSentToOtherDashboard,
        NotificationOtherDashboardFailed,
        NotificationSentToEmail,
        NotificationEmailFailed,
        SecurityViolation,
        SQLServerVersionNotMinimum,
        CommandLineParseError,
        SQLServerDataUpdateError,
        CompanyNeedsUpgradeScript,
        ProgramVersionMismatch
    }

    /// <summary>
    /// An enumeration of Event types.
    /// </summary>
    public enum Event_Types
    {
        ReportStarted,
        ReportCompleted,
        ReportUserCanceled,
        NoRecordsFound,
        ReportCustomErrorMsg,
        /// <summary>
        /// The same name has a different number in each enum: CompanyOpenedExclusive is 1 in
        /// ProgramAlertEventTypes, 9 in EventTypes and 5 here.
        /// </summary>
        CompanyOpenedExclusive
    }

    /// <summary>
    /// An enumeration of print job types.
    /// </summary>
    public enum PrintJobType
    {
        /// <summary>
        /// Unknown is the first member, so it is the value 0 and is what an unassigned PrintJobType
        /// field holds.
        /// </summary>
        Unknown,
        Standard,
        Grid,
        FormDesign,
        Custom,
        // The kinds the program's report window sets before it prints.
        PrintJobTypeReport,
        PrintJobTypeGraph,
        PrintJobTypeCustomReport,
        PrintJobTypeGrid,
        PrintJobTypeForm,
        StandardCoded,
        StandardCodedBudget,
        LaborPackage,
        SystemReport,
        MultiSelect,
        GLFinancials,
        FormDesignPrint,
        Preview,
        Json
    }
    #endregion
}
