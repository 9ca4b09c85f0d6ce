/*
 * Text contents with an optional last-modification time, null when not set.
 */
using System;


namespace NorveTor.WebApi.Core.Domain {
  public class Legalese {
    public Nullable<DateTime> LastModification { get; set; }
    public string Contents { get; set; }
  }
}
