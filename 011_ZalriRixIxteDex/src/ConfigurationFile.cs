/*
 * Writes the INI-style settings file that the forms viewer reads. The constructor needs a path and
 * a company ID. BratalinForm and DataFile must also be set before writing in Normal mode.
 * WriteConfigurationFile first checks that the path can be written and that the required fields
 * are set, then converts the mode and history filter to text. The file is written only after all
 * of these pass, so any failure throws before a line is written.
 */
using System;
using System.IO;

namespace ZalriRix.IxteDex
{
    public class ConfigurationFile
    {
        private string _configFilePath;
        private string _companyID;
        private eOperationMode _operationMode;
        
        public string BratalinForm { get; set; }
        public string DataFile { get; set; }
        public string SourceAppVersion { get; set; }
        public string CompanyDirectory { get; set; }
        public eHistoryFilter HistoryFilter { get; set; }

        /// <summary>
        /// Empty input is rejected with ArgumentOutOfRangeException, not ArgumentNullException.
        /// </summary>
        public ConfigurationFile( string configFilePath, string companyID, eOperationMode operationMode )
        {
            if ( string.IsNullOrEmpty( configFilePath ) )
            {
                throw new ArgumentOutOfRangeException( "configFilePath", "Missing argument: configFilePath may not be null or empty." );
            }

            if ( string.IsNullOrEmpty( companyID ) )
            {
                throw new ArgumentOutOfRangeException( "companyID", "Missing argument: companyID may not be null or empty." );
            }
                        
            _configFilePath = configFilePath;
            _companyID = companyID;
            _operationMode = operationMode;
        }

        /// <summary>
        /// Returns true whenever it finishes; every failure is reported as an exception.
        /// </summary>
        public bool WriteConfigurationFile(bool isCanada)
        {
            // This check deletes any existing file at the path, even if a later check then throws.
            ValidateConfigurationFilePath();
            ValidateBratalinForm();
            ValidateDataFile();
            
            string operationMode = ConvertOperationModeEnum();
            string historyFilter = ConvertHistoryFilterEnum();
                       
            using( StreamWriter writer = new StreamWriter( _configFilePath ) )
            {          
                writer.WriteLine( "[CONFIG]" );
                writer.WriteLine( "Mode=" + operationMode );
                writer.WriteLine( "Form=" + BratalinForm );
                writer.WriteLine( "DataFile=" + DataFile );

                if (isCanada)
                {
                    // For Canada the Company value is capped at 9 characters: a 12-character ID
                    // writes its first 9 here, and the full ID below as NationalIDNumber.
                    if (_companyID.Length > 9)
                    {
                        writer.WriteLine("Company=" + _companyID.Substring(0, 9));
                    }
                    else
                    {
                        writer.WriteLine("Company=" + _companyID);
                    }
                }
                else
                {
                    writer.WriteLine("Company=" + _companyID);
                }
                
                writer.WriteLine( "CompanyDir=" + CompanyDirectory );
                writer.WriteLine( "SourceAppVersion=" + SourceAppVersion);

                if (isCanada)
                {
                    writer.WriteLine("NationalIDNumber=" + _companyID);
                }

                writer.WriteLine( "[HISTORY]" );
                // Payroll writes two lines through its embedded line break; All writes an empty
                // line.
                writer.WriteLine( historyFilter );
                                
                writer.Close();
            }

            return true;
        }

        private void ValidateConfigurationFilePath()
        {
            try
            {
                // Deletes any old file, makes the parent folder, then creates and deletes a test
                // file to prove the path can be written.
                FileInfo file = new FileInfo( _configFilePath );

                if ( file.Exists )
                {
                    file.Delete();
                }

                FileInfo configFile = new FileInfo( _configFilePath );
                DirectoryInfo parentDir = configFile.Directory;
               
                if ( !parentDir.Exists )
                {
                    parentDir.Create();
                }

                FileStream stream = configFile.Create();
                stream.Close();
                configFile.Delete();
            }
            catch( System.Exception ex )
            {
                // Any failure is logged, then raised again as an IOException that names the path.
                Sage.Diagnostics.Log.Exception( ex, "", "" );
                throw new IOException( "Unable to create file " + _configFilePath + "." );
            }
        }

        private void ValidateBratalinForm()
        {
            // History and Register modes need no form or data file.
            if ( _operationMode == eOperationMode.Normal &&
                string.IsNullOrEmpty( this.BratalinForm ) )
            {
                throw new ArgumentOutOfRangeException( "bratalinForm", "Missing argument: bratalinForm is required when operationMode is Normal." );
            }
        }

        private void ValidateDataFile()
        {
            if ( _operationMode == eOperationMode.Normal &&
                string.IsNullOrEmpty( DataFile ) )
            {
                throw new ArgumentOutOfRangeException( "dataFile", "Missing argument: dataFile is required when operationMode is Normal." );
            }
        }

        private string ConvertOperationModeEnum()
        {
            string result = string.Empty;

            switch( _operationMode )
            {
                case eOperationMode.Normal:   result = "Normal"; break;
                case eOperationMode.History:  result = "History"; break;
                case eOperationMode.Register: result = "Register"; break;
                default:
                    // Only the three named modes are accepted; any other cast value throws before
                    // the file is opened.
                    throw new ArgumentOutOfRangeException("mode", "Unrecognized eOperatingMode value.");
            }

            return result;
        }

        private string ConvertHistoryFilterEnum()
        {
            string result = string.Empty;

            switch( HistoryFilter )
            {
                case eHistoryFilter.Payroll: result = "ShowPayroll=Y\r\nShowW2=Y"; break;
                case eHistoryFilter.l099:    result = "Show1099=Y";break;
                case eHistoryFilter.Contractor: result = "ShowContractor=Y"; break;
                case eHistoryFilter.HR: result = "ShowHR=Y";break;
                case eHistoryFilter.All: result = string.Empty; break;
                default:
                    throw new ArgumentOutOfRangeException("filter", "Unrecognized eHistoryFilter value.");
            }

            return result;
        }
    }
}
