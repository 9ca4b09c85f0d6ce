/*
 * Event data naming the key of a deleted column; the key can also be changed after construction.
 */
using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{

    public class FieldDeletedEventArgs : EventArgs
    {
        public string ColumnKey { get; set; }

        public FieldDeletedEventArgs(string key)
        {
            ColumnKey = key;
        }

    }

}
