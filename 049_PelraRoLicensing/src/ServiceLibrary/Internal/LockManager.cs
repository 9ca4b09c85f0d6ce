using System;
using System.Collections.Generic;
using System.Threading;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    /// <summary>
    /// The data stores a caller may lock; several can be locked in one call.
    /// </summary>
    [Flags]
    internal enum Locks
    {
        SiteInfo = 1,
        CheckOutInfo = 2,
        ServerStatusInfo = 4,
        EventLogEntry = 8,
        ServerProfileData = 16
    }

    /// <summary>
    /// One re-entrant lock per data store. Several locks are always taken in the same order (and
    /// given back in the reverse order), so two callers cannot deadlock on them.
    /// </summary>
    internal static class LockManager
    {
        private static readonly Dictionary<Locks, object> _locks = new Dictionary<Locks, object>
        {
            { Locks.SiteInfo, new object() },
            { Locks.CheckOutInfo, new object() },
            { Locks.ServerStatusInfo, new object() },
            { Locks.EventLogEntry, new object() },
            { Locks.ServerProfileData, new object() }
        };

        public static void Lock(Locks locks)
        {
            foreach (KeyValuePair<Locks, object> entry in _locks)
            {
                if ((locks & entry.Key) != 0)
                    Monitor.Enter(entry.Value);
            }
        }

        public static void Unlock(Locks locks)
        {
            for (int flag = (int)Locks.ServerProfileData; flag > 0; flag >>= 1)
            {
                if (((int)locks & flag) != 0)
                    Monitor.Exit(_locks[(Locks)flag]);
            }
        }
    }
}
