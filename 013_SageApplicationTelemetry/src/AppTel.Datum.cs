/*
 * Datum is one telemetry record: a kind (state or event), a scope, a table name and a bag of named
 * values. Each one is stamped at construction with a process-wide sequence number, the UTC time
 * and a machine id. Every constructor stores a non-empty exclusion key as the _ExclusionKey value.
 * ToString renders the record for the diagnostic log through Serialize.
 */
namespace Sage.ApplicationTelemetry
{
  using System.Collections.Generic;
  using System.Threading;

  public class Datum
  {
    #region -- Nested Enumerations --

    public enum DatumType
    {
      State = 0,
      Event = 1
    }

    public enum ScopeType
    {
      None = 0,
      Customer = 1,
      Machine = 2,
      User = 3,
      Internal = 4
    }
    #endregion

    #region -- Properties --

    /// <summary>
    /// Interlocked.Increment keeps ids unique and increasing across threads in one process, and the
    /// first Datum gets 1. Initializers run before each constructor body, so every constructor gets
    /// these stamps.
    /// </summary>
    public long Id { get; set; } = Interlocked.Increment( ref _Id );

    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

    public System.DateTime Moment { get; private set; } = System.DateTime.UtcNow;

    public string CustomerId { get; set; } = string.Empty;

    public string MachineId { get; private set; } = MachineInformation.Id;

    public Datum( Datum.ScopeType scope, Datum.DatumType action, string table, string exclusionKey )
    {
      Scope = scope;
      Type = action;
      Table = table;
      if( !string.IsNullOrEmpty( exclusionKey ) )
      {
        Values.Add( "_ExclusionKey", exclusionKey );
      }
    }

    public Datum( Datum.ScopeType scope, Datum.DatumType action, string table, Dictionary<string, object> values, string exclusionKey )
    {
      Scope = scope;
      Type = action;
      Table = table;
      // The caller's dictionary becomes Values itself, so the key added below shows up in it. A
      // dictionary that already holds _ExclusionKey makes Add throw, and a null one throws when a
      // key is given.
      Values = values;
      if( !string.IsNullOrEmpty( exclusionKey ) )
      {
        Values.Add( "_ExclusionKey", exclusionKey );
      }
    }

    public Datum( Datum.ScopeType scope, Datum.DatumType action, string table, string column, object value, string exclusionKey )
    {
      Scope = scope;
      Type = action;
      Table = table;
      // Add throws on a null column, and a column named _ExclusionKey collides with the key added
      // next.
      Values.Add( column, value );
      if( !string.IsNullOrEmpty( exclusionKey ) )
      {
        Values.Add( "_ExclusionKey", exclusionKey );
      }
    }

    public Datum.ScopeType Scope { get; private set; }

    public Datum.DatumType Type { get; protected set; }

    public string Table { get; protected set; }


    private Datum()
    {
      // required
    }
    #endregion

    #region -- Private Members --

    private static long _Id = 0;

    #endregion

    #region -- Overrides --

    public override string ToString()
    {
      List<string> result = new List<string>();
      foreach( var kvp in Values )
      {
        // Null values are left out of the text. Other entries print like Topic(System.String)= 12.
        if( null != kvp.Value )
        {
          result.Add( string.Format( "{0}({1})= {2}", kvp.Key, kvp.Value.GetType(), kvp.Value ) );
        }
      }
      return string.Format( "Moment= {0}\n  Type= {1}\n Scope= {2}\n Table= {3}\nValues= \n\t{4}", Moment, Type, Scope, Table, string.Join( "\n\t", result ) );
    }
    #endregion

    #region -- System Members --

    public static string Serialize( Datum datum )
    {
      return datum.ToString();
    }
    #endregion
  } // Datum
}
