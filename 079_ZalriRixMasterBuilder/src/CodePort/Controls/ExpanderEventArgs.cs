/*
 * Event data that carries one column number, settable after construction.
 */
using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class ExpanderEventArgs : EventArgs
    {
        public int Column { get; set; }

        public ExpanderEventArgs(int column)
        { Column = column; }
    }
}
