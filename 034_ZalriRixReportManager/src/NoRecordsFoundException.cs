using System;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Thrown by a report when its selection finds no records to print.
    /// </summary>
    public class NoRecordsFoundException : Exception
    {
        public NoRecordsFoundException() : base("No records found.")
        {
        }
    }
}
