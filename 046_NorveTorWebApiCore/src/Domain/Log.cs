/*
 * Immutable log entry holding a type, a data string and a numeric When value; the debugger shows
 * it as "Type - Data".
 */
using System.Diagnostics;


namespace NorveTor.WebApi.Core.Domain {
  [DebuggerDisplay("{Type} - {Data}")]
  public class Log {

    public Log(long when, string type, string data) {
      When = when;
      Type = type;
      Data = data;
    }

    //--- Properties
    public long When { get; }
    public string Type { get; }
    public string Data { get; }
  }
}
