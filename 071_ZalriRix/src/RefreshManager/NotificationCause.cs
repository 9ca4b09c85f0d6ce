/*
 * Lists the causes of a refresh as bit flags that can be combined; for example, Add | Delete is 5.
 */
using System;

namespace ZalriRix.RefreshManager
{
    
    [Flags]
    public enum NotificationCause
    {
        Add = 1,
        Change = 2,
        Delete = 4,
        ReOrder = 8,
        RefreshRequired = 16
    }
}
