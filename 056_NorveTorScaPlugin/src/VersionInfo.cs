/*
 * Reports two versions to the connector: the file version of the assembly that defines
 * IVersionInfo, and the file version of the back-office executable in the programs folder. Each
 * method returns either the version text or an error response with a null result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PelraRo.CloudConnector.Integration.Interfaces;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Shared;
using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin
{
    public class VersionInfo : IVersionInfo
    {
        #region IVersionInfo Implemented Members

        public GetInterfaceVersionResponse GetInterfaceVersion()
        {
            bool _bSuccess = false;
            string _strVersion = "";
            List<string> _lstRetMessages = new List<string>();
            List<ErrorInformation> errors = new List<ErrorInformation>();

            try
            {
                // This reads the version of the interfaces assembly, not of this plugin. A null or
                // empty version counts as failure.
                _strVersion = FileVersionInfo.GetVersionInfo(typeof(IVersionInfo).Assembly.Location).FileVersion;
                if (!String.IsNullOrEmpty(_strVersion))
                {
                    _bSuccess = true;
                }
                else
                {
                    errors.Add(new ErrorInformation("Version information not found for PelraRo.CloudConnector.Integration.Interfaces.", "Version information not found."));
                }
            }
            catch (Exception ex)
            {
                // Exceptions become error entries and messages, prefixed with this method's name.
                Utilities.FormatExceptionText(ex, "GetInterfaceVersion exception: ", ref errors, ref _lstRetMessages);
                _bSuccess = false;
            }

            if (_bSuccess)
            {
                return new GetInterfaceVersionResponse(_lstRetMessages, _strVersion);
            }
            else
            {                
                return new GetInterfaceVersionResponse(errors, null, _lstRetMessages);
            }
        }

        public GetProductVersionResponse GetProductVersion()
        {
            List<string> _lstRetMessages = new List<string>();
            // The executable name is fixed, and only its existence is checked before reading.
            // Whatever FileVersion holds, even null, is returned as the version.
            string _strPath = Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe");
            if (File.Exists(_strPath))
            {
                FileVersionInfo _objFileVersion = FileVersionInfo.GetVersionInfo(_strPath);
                return new GetProductVersionResponse(_lstRetMessages, _objFileVersion.FileVersion);
            }
            else
            {
                List<ErrorInformation> errors = new List<ErrorInformation>();
                // The message includes the full path that was searched, so the missing file can be
                // located.
                string _strMessage = "Unable to determine version of back office product: The file " + _strPath + " could not be found.";
                errors.Add(new ErrorInformation(_strMessage, _strMessage));
                return new GetProductVersionResponse(errors, null, _lstRetMessages);
            }
        }

        #endregion
    }
}
