/*
 * Carries the scope, kind, table name and payload that ExecuteFromDll parses out of a dynamically
 * loaded method's result.
 */
namespace Sage.ApplicationTelemetry
{
  using System;
  using System.Collections.Generic;

  public class DynamicFunction
  {
    public Datum.ScopeType Scope { get; set; }

    public Datum.DatumType Type { get; set; }

    public string Table { get; set; } = string.Empty;

    public Dictionary<string, object> Payload = new Dictionary<string, object>();
  }
}
