/*
 * Holds an invite token string, which the debugger display also shows.
 */
using System.Diagnostics;


namespace NorveTor.WebApi.Core.Domain {
  [DebuggerDisplay("InviteToken: {InviteToken}")]
  public class RSVP {
    public string InviteToken { get; set; }
  }
}
