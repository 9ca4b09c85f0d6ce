using System;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    /// <summary>
    /// Base class for Du/Mgt objects to provide refresh functionality.
    /// </summary>
    public abstract class RefreshableObject
    {
        /// <summary>
        /// Raises RefreshableObjectUpdateEvent for the given refresh message.
        /// </summary>
        protected virtual void UpdateObject(RefreshMessage message)
        {
            // The event is static, so every handler sees updates from every instance, with the
            // sender telling them apart.
            if (RefreshableObjectUpdateEvent != null)
            {
                RefreshableObjectUpdateEvent(this, new RefreshableObjectUpdateEventArgs(message));
            }
        }

        /// <summary>
        /// Static event: handlers stay referenced until removed, which keeps their owners alive.
        /// </summary>
        public static event EventHandler<RefreshableObjectUpdateEventArgs> RefreshableObjectUpdateEvent;
    } // RefreshableObject
} // ZalriRix.Refresh.RefreshManager
