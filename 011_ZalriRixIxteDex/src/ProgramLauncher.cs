using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Starts the BratalinForms.exe program found in a given folder, passing a vendor code and, for
    /// viewing, a config file path and an optional key. The constructor stores the folder and
    /// vendor code after checking that neither is empty. Each launch first checks that the exe
    /// exists and builds its own argument string. Viewing and updating return as soon as the
    /// process starts; the update check alone waits for the process and maps its exit code to a
    /// result.
    /// </summary>
    public class ProgramLauncher
    {
        private string _bratalinLocation;
        private string _vendorCode;

        /// <summary>
        /// Set before LaunchFormsViewer; when empty, the "/key" argument is left out.
        /// </summary>
        public string Key { get; set; }

        public ProgramLauncher( string bratalinLocation, string vendorCode )
        {
            if ( string.IsNullOrEmpty( bratalinLocation ) )
            {
                throw new ArgumentOutOfRangeException( "bratalinLocation", "Missing argument: bratalinLocation may not be null or empty." );
            }

            if ( string.IsNullOrEmpty( vendorCode ) )
            {
                throw new ArgumentOutOfRangeException( "vendorCode", "Missing argument: vendorCode may not be null or empty." );
            }
            
            _bratalinLocation = bratalinLocation;
            _vendorCode = vendorCode;
        }

        public bool LaunchFormsViewer( string configurationFile )
        {
            if ( string.IsNullOrEmpty( configurationFile ) )
            {
                throw new ArgumentOutOfRangeException( "configurationFile", "Missing argument: configurationFile may not be null or empty." );
            }

            // ValidateExecutablePath throws FileNotFoundException when the exe is missing, so a
            // false return only means Start returned false.
            string executablePath = Path.Combine( _bratalinLocation, "BratalinForms.exe" );
            ValidateExecutablePath( executablePath );

            StringBuilder args = new StringBuilder();
            args.Append( "/v " + _vendorCode + " " );
            // Quotes are removed from the path so it stays within one quoted argument; the result
            // looks like /v CODE /cfg "path" .
            args.Append( "/cfg \"" + configurationFile.Replace( "\"", string.Empty ) + "\" " );

            if ( !string.IsNullOrEmpty(Key) )
                args.Append("/key " + Key);
            
            using( Process launcher = new Process() )
            {
                launcher.StartInfo.FileName = executablePath;
                launcher.StartInfo.Arguments = args.ToString();

                // Does not wait; disposing the Process object leaves the started program running.
                if ( launcher.Start() )
                {
                    return true;
                }
            }

            return false;
        }

        public eUpdateCheckResult CheckForUpdates()
        {
            string executablePath = Path.Combine( _bratalinLocation, "BratalinForms.exe" );
            ValidateExecutablePath( executablePath );

            StringBuilder args = new StringBuilder();
            args.Append( "/v " + _vendorCode + " " );
            args.Append( "/update check " );
           
            using(Process launcher = new Process())
            {
                launcher.StartInfo.FileName = executablePath;
                launcher.StartInfo.Arguments = args.ToString();

                if ( launcher.Start() )
                {
                    // Blocks until the program exits, then casts its exit code directly to the
                    // enum.
                    launcher.WaitForExit();                   
                    return (eUpdateCheckResult)launcher.ExitCode;
                }
            }

            // Reached only when Start returns false.
            return eUpdateCheckResult.Failure;
        }

        public bool LaunchUpdater()
        {
            string executablePath = Path.Combine( _bratalinLocation, "BratalinForms.exe" );
            ValidateExecutablePath( executablePath );
            
            StringBuilder args = new StringBuilder();
            args.Append( "/v " + _vendorCode + " " );
            args.Append( "/update" );

            using( Process launcher = new Process() )
            {
                launcher.StartInfo.FileName = executablePath;
                launcher.StartInfo.Arguments = args.ToString();

                if ( launcher.Start() )
                {
                    return true;
                }
            }

            return false;
        }

        private void ValidateExecutablePath( string executablePath )
        {
            if ( !File.Exists( executablePath ) )
            {
                throw new FileNotFoundException( "BratalinForms.exe not found in " + _bratalinLocation + " folder." );
            }
        }

        private void ValidateConfigurationFileExists( string configurationFilePath )
        {
            if ( !File.Exists( configurationFilePath ) )
            {
                throw new FileNotFoundException( "Specified configuration file (" + configurationFilePath + ") not found." );
            }
        }
    }
}
