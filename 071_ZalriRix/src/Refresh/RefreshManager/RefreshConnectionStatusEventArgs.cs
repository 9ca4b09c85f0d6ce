/*
 * Carries the refresh link's new connection state to event handlers: true means connected and
 * false means disconnected.
 */
using System;

namespace ZalriRix.Refresh.RefreshManager
{
    public class RefreshConnectionStatusEventArgs : EventArgs
    {
        private bool _connected;

        public RefreshConnectionStatusEventArgs(bool connected)
        {
            Connected = connected;
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }
    }
}
