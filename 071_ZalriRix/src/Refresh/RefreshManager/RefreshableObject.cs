/*
 * Base for objects whose changes are announced to the whole process. The event is static, so one
 * handler receives updates from every subclass instance, with the raising object as sender and the
 * message inside the event arguments.
 */
using System;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    public abstract class RefreshableObject
    {
        public static event EventHandler<RefreshableObjectUpdateEventArgs> RefreshableObjectUpdateEvent;
        
        public RefreshableObject()
        {

        }

        /// <summary>
        /// Call this method to generate the update event
        /// </summary>
        protected virtual void UpdateObject(RefreshMessage message)
        {
            if (RefreshableObjectUpdateEvent != null)
            {
                RefreshableObjectUpdateEvent((this), new RefreshableObjectUpdateEventArgs(message));
            }
        }
    }
}
