/*
 * Event data holding a RENBERENEntity and a Cancel flag, both plain read-write properties over
 * private fields.
 */
using System;
using NorveTor.ApiInterface;

namespace NorveTor.ActPlugin
{
    public class RENBERENEntityCancelEventArgs : EventArgs
    {
        private RENBERENEntity _entity;
        private bool _cancel;

        public RENBERENEntity Entity { get => _entity; set => _entity = value; }
        public bool Cancel { get => _cancel; set => _cancel = value; }
    }
}
