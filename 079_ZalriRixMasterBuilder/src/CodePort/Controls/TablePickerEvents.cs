/*
 * Argument types for the table picker's events. Only TableSelectedEventArgs carries data; the
 * other four are empty markers.
 */
using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class TableSelectedEventArgs : EventArgs
    {
        public string TableText { get; set; }
        /// <summary>
        /// Empty when the pick came from the flat list.
        /// </summary>
        public string TableName {get; set;}

        public TableSelectedEventArgs(string tableText, string tableName)
        {
            this.TableText = tableText;
            this.TableName = tableName;
        }
    }
    public class InvalidTableSelectedEventArgs : EventArgs
    {
        public InvalidTableSelectedEventArgs()
        {
        }
    }
    public class ListAllCheckChangedEventArgs : EventArgs
    {
        public ListAllCheckChangedEventArgs()
        {
        }
    }
    public class ReturnKeyKeyDownEventArgs : EventArgs
    {
        public ReturnKeyKeyDownEventArgs()
        {
        }
    }
    public class DoubleClickListEventArgs : EventArgs
    {
        public DoubleClickListEventArgs()
        {
        }
    }

}
