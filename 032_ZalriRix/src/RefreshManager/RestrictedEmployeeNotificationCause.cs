namespace ZalriRix.RefreshManager
{
    /// <summary>
    /// Kinds of change to an employee's restriction that are published to other workstations.
    /// </summary>
    public enum RestrictedEmployeeNotificationCause
    {
        Restricted,
        Unrestricted,
        EmployeeAdded,
        EmployeeRemoved,
        Archive
    }
}
