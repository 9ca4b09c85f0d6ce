/*
 * Mutable field report header. The constructor takes the record number first and the description
 * second, which differs from the property order, so argument order matters at call sites.
 */
using System;


namespace NorveTor.WebApi.Core.Domain {
  public class FieldReportHeader {
    public string Description { get; set; }
    public ulong RecordNumber { get; set; }
    public Int64 Job { get; set; }
    public DateTime Date { get; set; }
    public Int64 Phase { get; set; }
    public string ReportedBy { get; set; }

    public FieldReportHeader(ulong recordNumber, string description, Int64 jobNum, Int64 phaseNum, string reportedBy, DateTime date) {
      Description = description;
      Job = jobNum;
      RecordNumber = recordNumber;
      Phase = phaseNum;
      ReportedBy = reportedBy;
      Date = date;
    }
  }
}
