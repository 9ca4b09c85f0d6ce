/*
 * Each method turns one call into a telemetry record and hands it to Transmitter.Send on a
 * background task, so callers never wait and never see an exception. First an exclusion key is
 * fixed: either the one passed in, or one built from the compiler-supplied file, member and line
 * of the call site. WithExceptionSafeThread skips the work when that key is excluded or the
 * NoAppTel setting is present. The Record and Measure helpers build a values dictionary and go
 * through Event, which queues a second task and checks the same key again. State_Sync alone sends
 * on the calling thread.
 */
namespace Sage.ApplicationTelemetry
{
  using Sage.Diagnostics;
  using Sage.Environment;
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;

  public static partial class AppTel
  {
    public static void RecordHelpTopicUsage( int topicId, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        // CreateExclusionKey returns exclusionKey when one is given, else a key built from the
        // call site, so calls on different lines are excluded independently. Passing exk on to
        // Event means Event's own caller info is ignored.
        string exk = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "Topic", topicId.ToString() }
          };
          // Event queues its own task and checks exk again, so one call uses two background tasks.
          Event( Datum.ScopeType.Customer, "HelpTopicUsage", values, exk );
        }, exk );
      }
      catch
      {
        // No risk
      }
    }

    public static void RecordUsage( string item, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string exk = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "Item", item }
          };
          Event( Datum.ScopeType.Customer, "Usage", values, exk );
        }, exk );
      }
      catch
      {
        // No risk
      }
    }

    public static void RecordMenuUsage( int m1, int m2, int m3 )
    {
      try
      {
        // The 00 format pads each part to two digits: 3, 12 and 7 give 03-12-07 and the key
        // RecordMenuUsage:03-12-07, so each menu item can be excluded on its own.
        string menu = string.Format( "{0:00}-{1:00}-{2:00}", m1, m2, m3 );
        string exk = "RecordMenuUsage:" + menu;
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
           { "Menu", menu }
          };
          Event( Datum.ScopeType.Customer, "MenuUsage", values, exk );
        }, exk );
      }
      catch
      {
      }
    }

    public static void RecordReport( string reportNumber )
    {
      string exk = null;
      try
      {
        // The key depends only on the report number, so every call site that runs the same report
        // shares one exclusion key.
        exk = "RecordReport:" + reportNumber;
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "ReportNumber", reportNumber }
          };
          Event( Datum.ScopeType.Customer, "ReportRun", values, exk );
        }, exk );
      }
      catch
      {
      }
    }

    /// <summary>
    /// Takes a duration the caller measured itself and records it in the same Performance table and
    /// fields that MeasurePerformance uses.
    /// </summary>
    public static void RecordPerformance( string name, double totalMilliseconds, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "Action", name },
            { "ElapsedMilliseconds", totalMilliseconds }
          };
          Event( Datum.ScopeType.Customer, "Performance", values, ek );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void MeasurePerformance( string name, Action action, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      // The action runs on the calling thread outside the try, so its exceptions reach the caller
      // and that run is not recorded.
      var started = DateTime.UtcNow;
      action();
      var ended = DateTime.UtcNow;
      // This is a wall-clock UTC difference: a start at 10:00:00.000 and an end at 10:00:01.250
      // record ElapsedMilliseconds 1250.
      TimeSpan elapsed = ended - started;
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "Action", name },
            { "ElapsedMilliseconds",  elapsed.TotalMilliseconds }
          };
          Event( Datum.ScopeType.Customer, "Performance", values, ek );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void MeasurePerUnitPerformance( string name, int unitCount, Action action, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      var started = DateTime.UtcNow;
      action();
      var ended = DateTime.UtcNow;
      TimeSpan elapsed = ended - started;
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          // The elapsed time covers the whole action, not one unit; for example, 500 ms with
          // UnitCount 100 means 5 ms per unit.
          var values = new Dictionary<string, object>
          {
            { "Action", name },
            { "UnitCount", unitCount },
            { "ElapsedMilliseconds", elapsed.TotalMilliseconds }
          };
          Event( Datum.ScopeType.Customer, "Performance", values, ek );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void Event( Datum.ScopeType scope, string table, string column, object value, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        // The Datum is built on the calling thread, so a bad column or duplicate key fails inside
        // this try; only the send runs on the task.
        Datum datum = new Datum( scope, Datum.DatumType.Event, table, column, value, ek );
        WithExceptionSafeThread( () =>
        {
          Transmitter.Send( datum );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void Event( Datum.ScopeType scope, string table, Dictionary<string, object> values, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        // Values is the caller's dictionary, and it receives the _ExclusionKey entry. Passing one
        // dictionary to two calls with a key makes the second Add throw, and the catch swallows
        // that.
        Datum datum = new Datum( scope, Datum.DatumType.Event, table, values, ek );
        WithExceptionSafeThread( () =>
        {
          Transmitter.Send( datum );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void State( Datum.ScopeType scope, string table, string column, object value, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        WithExceptionSafeThread( () =>
        {
          // Unlike the overload above, this builds the Datum inside the task, so constructor
          // failures are swallowed there.
          Transmitter.Send( new Datum( scope, Datum.DatumType.State, table, column, value, ek ) );
        }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void State_Sync( Datum.ScopeType scope, string table, Dictionary<string, object> values, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        // With no task involved, this path skips the NoAppTel check made in
        // WithExceptionSafeThread and returns only after Transmitter.Send has returned.
        if( !Excluded( ek ) )
        {
          Transmitter.Send( new Datum( scope, Datum.DatumType.State, table, values, ek ) );
        }
      }
      catch
      {
        // No risk
      }
    }

    public static void State( Datum.ScopeType scope, string table, Dictionary<string, object> values, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        Datum datum = new Datum( scope, Datum.DatumType.State, table, values, ek );
        WithExceptionSafeThread( () =>
         {
           Transmitter.Send( datum );
         }, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void Exception( Exception x, string exlusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      try
      {
        string ek = CreateExclusionKey( exlusionKey, sourceFilePath, sourceLineNumber, caller );
        // The exception object itself is stored as the value, so the record carries its ToString
        // text (type, message and stack trace) once SendDatum formats it.
        Event( Datum.ScopeType.None, "Exception", "Message", x, ek );
      }
      catch
      {
        // No risk
      }
    }

    public static void RecordCalcError( string info, string exclusionKey = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
      string ek = null;
      try
      {
        ek = CreateExclusionKey( exclusionKey, sourceFilePath, sourceLineNumber, caller );
        // Here the outer task's exclusion check uses the fixed name RecordCalcError, so excluding
        // that name silences every call site. ek is checked again when Event queues its own task.
        WithExceptionSafeThread( () =>
        {
          var values = new Dictionary<string, object>
          {
            { "Info", info }
          };
          Event( Datum.ScopeType.Customer, "CalcError", values, ek );
        }, "RecordCalcError" );
      }
      catch
      {
        // No risk
      }
    }

    public static void Dynamic( string id = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string caller = "" )
    {
    }

    public static void MachineData()
    {
      try
      {
        // This one string serves as both the exclusion key and the WithExceptionSafeThread caller
        // name, so machine data can be excluded per product. The table name appends ProductName
        // with no separator, so a product App gives MachineDataApp.
        string s = "MachineData:" + AppTel.ProductName;
        Datum datum = new Datum( Datum.ScopeType.Machine, Datum.DatumType.State, "MachineData" + AppTel.ProductName, s );
        AppTel.WithExceptionSafeThread( () =>
        {
          // The hardware probes run on the background task, so their cost never falls on the
          // caller, and the datum is complete before Transmitter.Send sees it.
          datum.Values.Add( "RAM_GB", Machine.TotalPhysicalMemoryInGB() );
          datum.Values.Add( "CPU_MHz", Performance.ProcessorSpeedInMHz() );
          datum.Values.Add( "IsVM", Machine.VirtualMachine() );
          datum.Values.Add( "IsDomainController", Machine.IsDomainController() );
          datum.Values.Add( "IsDomainMember", Machine.IsDomainMember() );
          datum.Values.Add( "IsWorkgroup", Machine.IsWorkgroup() );
          datum.Values.Add( "IsSageCloud", Machine.IsSageCloud() );
          datum.Values.Add( "LargestScreenSize", Display.LargestResolution() );
          datum.Values.Add( "SmallestScreenSize", Display.SmallestResolution() );
          Transmitter.Send( datum );
        }, s );
      }
      catch
      {
        // No risk
      }
    }
  }
}
