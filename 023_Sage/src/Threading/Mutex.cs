using System.Threading;

namespace Sage.Threading
{
    /// <summary>
    /// Mutex helpers.
    /// </summary>
    public static class Mutex
    {
        /// <summary>
        /// Waits for the mutex. A mutex abandoned by a process that ended is acquired too.
        /// </summary>
        public static bool Acquire(System.Threading.Mutex mutex, int millisecondsTimeout = Timeout.Infinite)
        {
            try
            {
                return mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
    }
}
