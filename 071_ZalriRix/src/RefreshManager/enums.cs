/*
 * Two enumerations with no explicit values, so members number from zero in declaration order.
 * Inserting or reordering a member renumbers every member after it.
 */
namespace ZalriRix.RefreshManager
{
    public enum NotificationCause
    {
        UpdateWorkOrder,
        NewWorkOrder,
        DeleteWorkOrder,
        AssignWorkOrder,
        UnassignWorkOrder,
        PriorityChanged,
        UpdateTimeOff,
        NewTimeOff,
        DeleteTimeOff,
        GlobalRefresh,
        /// <summary>
        /// None is not first, so its value is 10, and the default value of this enum is
        /// UpdateWorkOrder.
        /// </summary>
        None,
        Saved,
        Updated,
        Deleted,
        WorkOrderDeleted
    }

    public enum DispatchBoardRefreshArea
    {
        All,
        UnassignedListRefreshOnly,
        MainBoardRefreshOnly,
        /// <summary>
        /// None is 3 here, and the default value is All.
        /// </summary>
        None,
        Unassigned,
        Appointment,
        Message,
        ServiceWorkOrders,
        Unscheduling
    }
}
