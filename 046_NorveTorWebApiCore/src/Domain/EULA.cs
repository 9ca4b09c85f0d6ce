/*
 * Mutable holder pairing agreement contents with a checksum string.
 */
namespace NorveTor.WebApi.Core.Domain {
  public class EULA {
    public string Checksum { get; set; }
    public string Contents { get; set; }
  }
}
