/*
 * Computes an uppercase hex SHA-256 digest of a string's UTF-8 bytes. In builds with DEBUG
 * defined, the conditional override replaces the digest with the clear text.
 */
namespace Sage.ApplicationTelemetry
{
  using System.Diagnostics;
  using System.Linq;
  using System.Text;

  public static class Anonymizer
  {
    public static string Anonymize( this string clear )
    {
      string cypher = Hash_SHA256( clear );
      DebugOnlyOverride( ref cypher, ref clear );
      return cypher;
    }
    private static string Hash_SHA256( this string text )
    {
      using( var sha256 = new System.Security.Cryptography.SHA256Managed() )
      {
        StringBuilder hash = new StringBuilder();
        byte[] hashBytes = sha256.ComputeHash( Encoding.UTF8.GetBytes( text ), 0, Encoding.UTF8.GetByteCount( text ) );
        foreach( byte c in hashBytes )
          hash.Append( c.ToString( "X1" ) );

        return hash.ToString();
      }
    }
    [Conditional("DEBUG")]
    static void DebugOnlyOverride(ref string cypher, ref string clear)
    {
      cypher = clear;
    }
  }
}
