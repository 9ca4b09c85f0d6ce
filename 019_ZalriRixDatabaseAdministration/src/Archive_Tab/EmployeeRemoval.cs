namespace ZalriRix.DatabaseAdministration.Archive_Tab
{
  /// <summary>
  /// Class structure to hold which employees should be removed and what type of employee removal should occur.
  /// </summary>
  public class EmployeeRemoval
  {
    /// <summary>
    /// The types of employees to remove (or not).
    /// </summary>
    public enum EmployeeStatus : int
    {
      /// <summary>
      /// Values match the status codes stored in employ and are written straight into the removal
      /// SQL.
      /// </summary>
      Quit = 3,
      LaidOff = 4,
      Terminated = 5,
      Deceased = 7,
      Retired = 8,
    }

    /// <summary>
    /// Type of employee status to remove.
    /// </summary>
    public EmployeeStatus Status;

    /// <summary>
    /// True indicates removal of all employees of the specified status.
    /// Also see <see cref="RemoveInactiveOnly"/>.
    /// </summary>
    public bool RemoveAll;

    /// <summary>
    /// True indicates all inctive employees of the specified status.
    /// This value matters only when <see cref="RemoveAll"/> is false.
    /// </summary>
    public bool RemoveInactiveOnly;

    /// <summary>
    /// Constructor for building a single removal row.
    /// </summary>
    /// <param name="status">Employee status for the employees to remove.</param>
    /// <param name="removeAll">True to remove all employees in this status.</param>
    /// <param name="removeInactiveOnly">True to remove only employees in this status who are not active.</param>
    public EmployeeRemoval(EmployeeStatus status, bool removeAll, bool removeInactiveOnly)
    {
      this.Status = status;
      this.RemoveAll = removeAll;
      // RemoveInactiveOnly is left false when RemoveAll is set, so the two never both apply.
      if (!removeAll)
      {
        this.RemoveInactiveOnly = removeInactiveOnly;
      }
    }
  }
}
