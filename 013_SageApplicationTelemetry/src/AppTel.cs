/*
 * Holds the process-wide identity and context attached to every telemetry record, and the single
 * path that turns a Datum into an Application Insights event. The identity properties are fixed
 * when the type initializes, and the static constructor may then replace ProductName from
 * entry-assembly metadata. SendDatum lazily creates one shared TelemetryClient under a lock,
 * stamps its context from the current properties, tracks the event and flushes.
 * WithExceptionSafeThread is the fire-and-forget gate used by the recording methods, and
 * CreateExclusionKey derives per-call-site keys. A second path downloads a signed helper library
 * and calls a named static method in it.
 */
namespace Sage.ApplicationTelemetry
{
  using Microsoft.ApplicationInsights;
  using Microsoft.ApplicationInsights.Extensibility;
  using Newtonsoft.Json;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Threading;
  using System.Threading.Tasks;

  public static partial class AppTel
  {
    #region -- Properties --

    /// <summary>
    /// When this is true, AppTel is capable of sending data
    /// Presently that is if:
    ///   * a system setting has not been defined ("NoAppTel") 
    ///   * if IsParticipant is true
    /// </summary>
    public static bool Enabled
    { 
      get
      {
        return IsParticipant && Sage.Settings.Shared.IsSet( "NoAppTel" ) == false;
      }
    }

    /// <summary>
    /// These initializers run in textual order before the static constructor body. An exception
    /// from any of these lookups escapes type initialization, unlike the metadata lookup below,
    /// which is caught and logged.
    /// </summary>
    public static string ClientId { get; set; } = Sage.Environment.Machine.UUID().ToString();
    public static string CompanyName { get; set; } = string.Empty;
    public static string DatabaseLoginName { get; set; } = string.Empty;
    public static string MachineName { get; } = Sage.Environment.Machine.Name();
    public static string MachineUserName { get; set; } = Sage.Environment.User.GetUserName_EmailFormat();
    public static string MachineUUID { get; } = Sage.Environment.Machine.UUID().ToString();
    public static string OSVersion { get; } = string.Format( "{0} - {1}", Sage.Environment.OSVersion.RealVersion(), Sage.Environment.OSVersion.TerseDescription );
    /// <summary>
    /// A missing registry value (which defaults to UnitedStates) and an explicit UnitedStates both
    /// give US; any other stored value gives CA.
    /// </summary>
    public static string ProductEdition { get; } = Sage.Environment.Registry.GetValue_LocalMachine<string>( @"SOFTWARE\WOW6432Node\Sage\Sage 100 Contractor", "ProductEdition", "UnitedStates" ) == "UnitedStates" ? "US" : "CA";
    public static string ProductName { get; private set; } = Process.GetCurrentProcess().ProcessName;
    public static string SessionId { get; } = Guid.NewGuid().ToString();
    public static string ProductVersion { get; } = FileVersionInfo.GetVersionInfo( Assembly.GetExecutingAssembly().Location ).FileVersion;
    public static bool IsParticipant { get; set; } = true;

    static AppTel()
    {
      try
      {
        // GetEntryAssembly can return null when the process has no managed entry point, hence the
        // null-conditional call and the null check. The first AppTel.ProductName metadata entry
        // wins.
        object[] attributes = Assembly.GetEntryAssembly()?.GetCustomAttributes( typeof( AssemblyMetadataAttribute ), false );
        if ( attributes != null )
        {
          foreach ( object o in attributes )
          {
            var ama = o as AssemblyMetadataAttribute;
            if ( ama != null && ama.Key == "AppTel.ProductName" )
            {
              ProductName = ama.Value;
              break;
            }
          }
        }
      }
      catch ( Exception x )
      {
        Sage.Diagnostics.Log.Exception( x );
      }
    }

    public static void WithExceptionSafeThread( System.Action action, [CallerMemberName] string caller = "" )
    {
      try
      {
        // The setting is read on every call rather than cached, so setting NoAppTel takes effect
        // without a restart.
        if( Sage.Settings.Shared.IsSet( "NoAppTel" ) )
        {
          // Shared setting "NoAppTel" is defined and agreed upon among all Process running on user machine, so entire code stops right here, No AppTel!
          return;
        }

        // caller is usually an exclusion key passed in by the recording methods. When it is
        // omitted, CallerMemberName supplies the calling method's name instead.
        if ( !Excluded( caller ) )
        {
          // The task is neither awaited nor stored, so the caller returns at once, and queued work
          // may run out of order with later calls.
          Task.Run( () => // Path to result
          {
            Sage.Diagnostics.Log.SetCurrentThreadName( "AppTel" );
            try
            {
              action();
            }
            catch
            {
            }
          } );
        }
      }
      catch
      {
        // Catch all for absolutely anything that happens here!
      }
    }
    #endregion

    #region -- Send --

    internal static void SendDatum( Datum datum )
    {
      if( Enabled == true )
      {
        try
        {
          // Fixed fields carry an underscore prefix. A datum value with the same key, such as _Id,
          // makes Add below throw, so the record is dropped and logged only under LogAppTel. _When
          // is local 12-hour time: hh with tt gives a time like 03:15:00.000000 PM, and K inside
          // (UTCK) emits the local offset, such as -05:00.
          Dictionary<string, string> keys = new Dictionary<string, string>()
          {
            { "_Id", datum.Id.ToString() },
            { "_When", datum.Moment.ToLocalTime().ToString( "yyyy-MM-dd hh:mm:ss.ffffff tt (UTCK)" ) },
            { "_Type", datum.Type.ToString() },
            { "_Scope", datum.Scope.ToString() },
            { "_ProductEdition", ProductEdition },
            { "_SID", Process.GetCurrentProcess().SessionId.ToString() },
            { "_PID", Process.GetCurrentProcess().Id.ToString() },
            { "_ProductName", ProductName },
            { "_MachineUUID", MachineUUID }
          };
          // Null values are skipped, and the rest go through {0}, so an exception value becomes
          // its ToString text.
          foreach( var kvp in datum.Values )
            if( kvp.Value != null )
              keys.Add( kvp.Key ?? "", string.Format( "{0}", kvp.Value ) );

          // Sends run on parallel tasks, so the lock serializes client creation and the pairing of
          // context assignment with TrackEvent. Without it, one event could go out with another
          // thread's context values.
          lock( ApplicationInsightsClient_Lock )
          {
            {
              // ClientId has a public setter and may have been cleared since initialization, so it
              // is restored from the machine UUID before use.
              if( string.IsNullOrEmpty( ClientId ) )
              {
                ClientId = Sage.Environment.Machine.UUID().ToString();
              }

              // We can't allow anyone else to create this client, or they'll get a clientId != ClientId
              if( ( null == ApplicationInsightsClient ) )
              {
                // The client is created once per process. The dev or production target is chosen
                // from ClientId at this moment and is not revisited if ClientId changes later.
                ApplicationInsightsClient = new TelemetryClient( new Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration()
                {
                  ConnectionString = GetConnectionString( Sage.Environment.Machine.UseInternalTelemetrySite( ClientId ) )
                } );
              }

              if( ( null != ApplicationInsightsClient ) && !string.IsNullOrEmpty( ClientId ) )
              {
                // The context is reassigned on every send because CompanyName, DatabaseLoginName
                // and the other settable properties can change between sends.
                ApplicationInsightsClient.Context.User.AccountId = ClientId; // Account Id		(null)	Used to name customer when customer metadata not defined
                ApplicationInsightsClient.Context.User.Id = CompanyName; // User Id				(null)	Customer Id
                ApplicationInsightsClient.Context.User.AuthenticatedUserId = string.IsNullOrEmpty( DatabaseLoginName ) ? MachineUserName : DatabaseLoginName; // Authenticated User Id Name	(null)	Customer Database Login Name
                ApplicationInsightsClient.Context.Cloud.RoleInstance = MachineName; // Cloud Role Instance	(null)	Machine Name
                ApplicationInsightsClient.Context.User.AuthenticatedUserId = MachineUserName;	//Authenticated User Id	(null)	Machine User Name
                ApplicationInsightsClient.Context.Device.OperatingSystem = OSVersion; // Device Operating Name (null)	Windows Version Real/Terse
                ApplicationInsightsClient.Context.Session.Id = SessionId; // Session Id				(null)	Client App Session Id
                ApplicationInsightsClient.Context.Component.Version = ProductVersion; // Application Version		(null)	Client App Version
                ApplicationInsightsClient.TrackEvent( datum.Table ?? "", keys );
                // Flush runs inside the lock after each event, so concurrent sends wait their
                // turn.
                ApplicationInsightsClient.Flush();
                // The target label calls UseInternalTelemetrySite again rather than reading it
                // from the client.
                if( Sage.Settings.Shared.IsSet( "LogAppTel" ) )
                {
                  Sage.Diagnostics.Log.Detail
                  (
                    "\r\n" +
                    "ApplicationInsights Target=" + ( Sage.Environment.Machine.UseInternalTelemetrySite( ClientId ) ? "Dev" : "Production" ) + "\r\n" + 
                    "\r\n" +
                    "ApplicationInsights Columns=\r\n" +
                    "    ClientId=" + ClientId + "\r\n" +
                    "    CompanyName=" + CompanyName + "\r\n" +
                    "    DatabaseLoginName=" + DatabaseLoginName + "\r\n" +
                    "    MachineName=" + MachineName + "\r\n" +
                    "    MachineUserName=" + MachineUserName + "\r\n" +
                    "    MachineUUID=" + MachineUUID + "\r\n" +
                    "    OSVersion=" + OSVersion + "\r\n" +
                    "    ProductName=" + ProductName + "\r\n" +
                    "    ProductEdition=" + ProductEdition + "\r\n" +
                    "    ProductVersion=" + ProductVersion + "\r\n" + 
                    "    SessionId=" + SessionId + "\r\n" +
                    "\r\n" +
                    Datum.Serialize( datum ),
                    "AppTel", "Recorded"
                  );
                }
              }
            }
          }
        }
        catch( Exception x )
        {
          if( Sage.Settings.Shared.IsSet( "LogAppTel" ) )
          {
            Sage.Diagnostics.Log.Exception( x );
          }
        }
      }
    }

    private static bool Excluded(string key)
    {
      return Exclusions.IsExcluded(key);
    }

    private static readonly object ApplicationInsightsClient_Lock = new object();

    private static TelemetryClient ApplicationInsightsClient { get; set; } = null;

    private static string CreateExclusionKey( string exclusionKey, string sourceFilePath, int sourceLineNumber, string caller )
    {
      try
      {
        if( !string.IsNullOrEmpty( exclusionKey ) )
        {
          return exclusionKey;
        }

        // Build a reasonable id from the file path If the sub-folder is unique enough in conjunction with the members class and method name
        string s = CleanSource( sourceFilePath );
        string result = string.Format( "{0}_{1}_{2}", s, caller, sourceLineNumber );
        result = result.Replace( @"\", "_" ).Replace( ".", "_" ).TrimEnd( '_' );
        return result;
      }
      catch
      {
        // No risk!
        return null;
      }
    }

    /// <summary>
    /// Builds the same shape as an exclusion key but ends with id instead of the line number. With
    /// an empty id, TrimEnd drops the trailing underscore, so Sub\Form and Load give Sub_Form_Load.
    /// </summary>
    private static string CreateSignature( string id, string sourceFilePath, int sourceLineNumber, string caller )
    {
      // Build a reasonable id from the file path If the sub-folder is unique enough in conjunction with the members class and method name
      string s = CleanSource( sourceFilePath );
      var result = s + "_" + caller + "_" + id;
      result = result.Replace( @"\", "_" ).Replace( ".", "_" ).TrimEnd( '_' );
      return result;
    }

    private static DynamicFunction ExecuteFromDll( string signature )
    {
      // Download dynamic dll libary
      string dilo = DownloadDynamicLibrary();
      // Returns null when the download or certificate check fails, when the type or method is
      // absent, or when the method returns null.
      if( !string.IsNullOrEmpty( dilo ) )
      {
        // Load Assembly
        Assembly assembly = Assembly.LoadFrom( dilo );
        if( assembly != null )
        {
          // A process named App.Host looks for type App_Host in the dynamic namespace, then for a
          // public static parameterless method named by signature.
          string assemblyName = System.Diagnostics.Process.GetCurrentProcess().ProcessName.Replace( ".", "_" );
          // Get Type '#....'
          var t = assembly?.GetType( "Sage.ApplicationTelemetry_Dynamic." + assemblyName );
          // Invoke Method by signature name, '#....'(), which returns a DynamicFunction
          var x = t?.GetMethod( signature, BindingFlags.Static | BindingFlags.Public )?.Invoke( null, new object[] { } );
          if( x != null )
          {
            // return the value
            var t2 = x as Tuple<string, Dictionary<string, object>>;
            // Item1 must hold scope, kind and table joined by the unit separator, such as
            // Customer, Event and Usage. Enum.Parse accepts names or numbers and throws on
            // anything else. A result of any other type leaves t2 null, and the next line then
            // throws; this method catches neither.
            string[] t2item1 = t2.Item1.Split( new char[] { '\x1f' } ); // \x1f Encodes ASCII Unit Separator #31
            return new DynamicFunction()
            {
              Scope = ( Datum.ScopeType )( Enum.Parse( typeof( Datum.ScopeType ), t2item1[0] ) ),
              Type = ( Datum.DatumType )( Enum.Parse( typeof( Datum.DatumType ), t2item1[1] ) ),
              Table = t2item1[2],
              Payload = t2.Item2
            };
          }
        }
      }
      return null;
    }

    private static string DownloadDynamicLibrary()
    {
      // No thread protection is necessary( already guarded with a Task and Lock )
      string dllPath = "";
      if( !string.IsNullOrEmpty( dllPath ) )
        return dllPath; // done before, no need to do again

      // The library goes to a product-named folder under the user's Documents folder
      // (SpecialFolder.Personal), and CreateDirectory does nothing if that folder already exists.
      var s = Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal ), "Sage 100 Contractor" ); // this is an AppUserData directory
      Directory.CreateDirectory( s );

      dllPath = Path.Combine( s, "ApplicationTelemetry_Dynamic.dll" );

      using( WebClient webClient = new WebClient() )
      {
        webClient.DownloadFile( new Uri( GetURLForAppTelDynDescription() ), dllPath );
      }

      // The path is returned only when AuthenticodeTools.IsTrusted accepts the file and its
      // signing certificate subject equals the running executable's. Otherwise null is returned
      // and the downloaded file stays on disk.
      if( AuthenticodeTools.IsTrusted( dllPath ) )
      {
        // Trust our signature
        var mainEXE = X509Certificate.CreateFromSignedFile( Process.GetCurrentProcess().MainModule.FileName );
        var dynDLL = X509Certificate.CreateFromSignedFile( dllPath );
        if( mainEXE.Subject == dynDLL.Subject )
          return dllPath;
      }
      return null;
    }

    /// <summary>
    /// Sourcecode of object, remove character from begining to first folder separator and removes .cs
    /// </summary>
    /// <param name="s">Source file path</param>
    /// <returns></returns>
    private static string CleanSource( string s )
    {
      try
      {
        // Two GetDirectoryName calls find the prefix to cut, which keeps the last folder and the
        // file name: C:\src\Proj\Sub\Form.cs yields Sub\Form. Replace removes every .cs in the
        // path, not just the extension.
        string prefix = Path.GetDirectoryName( Path.GetDirectoryName( s ) );
        string result = s.Replace( prefix, "" ).Replace( ".cs", "" ); // removes .cs
        result = result.Trim( new char[] { '\\' } ); // needed for /////\\\\\ situations
        return result;
      }
      catch
      {
        // The fallback replaces the whole path with nothing, so the result is an empty string.
        string result = s.Replace( s, "" ).Replace( ".cs", "" ); // removes .cs
        result = result.Trim( new char[] { '\\' } ); // needed for /////\\\\\ situations 
        return result;
      }
    }

    /// <summary>
    /// Because of Conditional, calls to this overload compile only when DEBUG is defined; it then
    /// overwrites result with a fixed local build path.
    /// </summary>
    [Conditional( "DEBUG" )]
    private static void DownloadDynamicLibrary( ref string result )
    {
      result = @"S:\sage-100-contractor\Library Sets\SMB\ApplicationTelemetry_Dynamic\bin\Debug\ApplicationTelemetry_Dynamic.dll"; // Requires you to build the assembly!
    }

    private static string GetURLForAppTelDynDescription()
    {
      string settingName = "AppTelDynamicURI";
      // An application setting named AppTelDynamicURI overrides the built-in download address.
      if( Sage.Settings.Application.IsSet( settingName ) )
        return Sage.Settings.Application.GetSetting( settingName );
      return "https://downloads.example/apptel/ApplicationTelemetry_Dynamic.dll";
    }

    private static string GetConnectionString( bool dev )
    {
      // A shared ApplicationInsightsConnectionString setting overrides both built-in strings,
      // whatever dev is.
      if( Sage.Settings.Shared.IsSet( "ApplicationInsightsConnectionString" ) )
      {
        return Sage.Settings.Shared.GetSetting( "ApplicationInsightsConnectionString" );
      }

      string result = "InstrumentationKey=YOUR_PRODUCTION_INSTRUMENTATION_KEY;IngestionEndpoint=https://centralus-2.in.applicationinsights.azure.com/;LiveEndpoint=https://centralus.livediagnostics.monitor.azure.com/;ApplicationId=YOUR_PRODUCTION_APPLICATION_ID";
      // dev comes from UseInternalTelemetrySite(ClientId) and selects the second built-in target.
      if( dev )
      {
        result = "InstrumentationKey=YOUR_DEV_INSTRUMENTATION_KEY;IngestionEndpoint=https://westus-0.in.applicationinsights.azure.com/;LiveEndpoint=https://westus.livediagnostics.monitor.azure.com/;ApplicationId=YOUR_DEV_APPLICATION_ID";
      }
      return result;
    }
    #endregion
  } // AppTel
} // Sage.ApplicationTelemetry
