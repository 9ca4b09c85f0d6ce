using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A field report header as the API gives it.
    /// </summary>
    public class FieldReportHeaderModel
    {
        public ulong RecordNumber { get; set; }
        public string Description { get; set; }
        public long Job { get; set; }
        public long Phase { get; set; }
        public string ReportedBy { get; set; }
        public DateTime Date { get; set; }
    }
}
