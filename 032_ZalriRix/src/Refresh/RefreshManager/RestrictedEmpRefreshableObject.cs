/*
 * Carries restricted employee refresh messages to listeners: UpdateObject wraps the message in the
 * event args class below and raises a static event, so a handler attached once receives updates
 * from every instance and subclass. Nothing is raised while no handler is attached.
 */
using System;
using ZalriRix.RefreshManager;

namespace ZalriRix.Refresh.RefreshManager
{
    public class RestrictedEmployeeRefreshableObjectUpdateEventArgs : EventArgs
    {
        RestrictedEmployeeRefreshMessage _Empmessage;
        public RestrictedEmployeeRefreshableObjectUpdateEventArgs(RestrictedEmployeeRefreshMessage _Empmessage)
        {
            // A null message is stored as given and reaches handlers unchanged.
            EmployeeMessage = _Empmessage;
        }//RestrictedEmployeeRefreshableObjectUpdateEventArgs

        public RestrictedEmployeeRefreshMessage EmployeeMessage
        {
            get { return _Empmessage; }
            set { _Empmessage = value; }
        }
    }//RestrictedEmployeeRefreshableObjectUpdateEventArgs

    public abstract class RestrictedEmpRefreshableObject
    {
        public static event EventHandler<RestrictedEmployeeRefreshableObjectUpdateEventArgs> RestrictedEmployeeRefreshableObjectUpdateEvent;

        protected virtual void UpdateObject(RestrictedEmployeeRefreshMessage message)
        {
            if (RestrictedEmployeeRefreshableObjectUpdateEvent != null)
            {
                // The raising instance is passed as sender.
                RestrictedEmployeeRefreshableObjectUpdateEvent(this, new RestrictedEmployeeRefreshableObjectUpdateEventArgs(message));
            }
        }//UpdateObject

    }//RestrictedEmpRefreshableObject
}//ZalriRix.Refresh.RefreshManager
