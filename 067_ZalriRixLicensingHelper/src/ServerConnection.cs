using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.NetworkInformation;
using PelraRo.Licensing.Proxy;
using Microsoft.Win32;
using PelraRo.HostingFramework.Proxy.Advanced;
using PelraRo.Licensing.UI;
using System.IO;
using System.Reflection;

namespace ZalriRix.LicensingHelper
{
  /// <summary>
  /// Checks for connection with the license service running on the license server.
  /// </summary>
  public static class ServerConnection
  {
    #region Constants
    /// <summary>
    /// Registry key under the current user that is shared with the licensing UI and holds the
    /// checked-out-license flag.
    /// </summary>
    private const string _registrySubKeyPath =
          @"SOFTWARE\Sage\Sage Master Builder\LicenseServerRegistry";
    #endregion

    #region Fields
    private static int _defaultServicePortNumber;
    #endregion

    #region Properties

    internal static string GetRegistrySubKeyPath()
    {
      return _registrySubKeyPath;
    }
    #endregion
    #region Public Methods

    /// <summary>
    /// Checks for connection with the license service running on the license server.
    /// </summary>
    /// <param name="winHandle">window handle</param>
    /// <returns>true if license server is established, false otherwise</returns>
    public static bool IsLicenseServerEstablished(IntPtr winHandle)
    {
      // A new registration object is built on every call, so the registry is read fresh each time.
      bool retValue = false;
      LicenseServerRegistration registration = new LicenseServerRegistration(
            new LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), new LicensingHelpHandler(DisplayHelp)));
      retValue = registration.IsServerEstablished(winHandle);
      registration = null;
      return retValue;
    }

    public static bool ChangeServer(IntPtr winHandle)
    {
      bool retValue = false;
      LicenseServerRegistration registration = new LicenseServerRegistration(
            new LicenseServerRegistrationParams(_registrySubKeyPath, GetDefaultServicePortNumber(), new LicensingHelpHandler(DisplayHelp)));

      retValue = registration.ChangeServer(winHandle);
      registration = null;

      return retValue;
    }

    /// <summary>
    /// Gets the default port number for the license service from the hosting service instance config file.
    /// </summary>
    public static int GetDefaultServicePortNumber()
    {
      // Zero means not yet resolved; the result is cached for the life of the process, so later
      // edits to the config file are not seen.
      if (_defaultServicePortNumber == 0)
      {
        // Fallback used when the config file is missing or has no StartingPort element.
        int portNumber = 48750;
        string dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        string instanceFileName = "PelraRo.HostingFramework.Service-InstanceConfig.xml";
        string instanceFilePath = Path.Combine(dirPath,
                                  instanceFileName);
        if (File.Exists(instanceFilePath))
        {
          // Reads the config file that sits next to this assembly. Only the first StartingPort
          // element counts, and non-integer content throws out of this method.
          System.Xml.XmlReader instanceFileReader = System.Xml.XmlReader.Create(instanceFilePath);
          while (instanceFileReader.Read())
          {
            if (instanceFileReader.NodeType == System.Xml.XmlNodeType.Element &&
                  instanceFileReader.Name == "StartingPort")
            {
              portNumber = instanceFileReader.ReadElementContentAsInt();
              break;
            }
          }
          // Reached only when reading succeeds; an exception while parsing skips this Close.
          instanceFileReader.Close();
          instanceFileReader = null;
        }
        _defaultServicePortNumber = portNumber;
      }
      return _defaultServicePortNumber;
    }

    /// <summary>
    /// Whether a checked out license is being used there is no license server connection
    /// </summary>
    public static bool HasCheckedOutLicense
    {
      get
      {
        // Absent key, or any value other than "true" in any letter case, means no checked-out
        // license.
        RegistryKey proKey = Registry.CurrentUser.OpenSubKey(_registrySubKeyPath);
        return (proKey != null &&
          proKey.GetValue("HasCheckedOutLicense", "false").ToString().ToUpper() == "TRUE");
      }
      set
      {
        // Creates the key if it does not exist. The bool is stored as its string form, which the
        // getter compares without regard to case.
        RegistryKey proKey = Registry.CurrentUser.CreateSubKey(_registrySubKeyPath);
        if (proKey != null)
          proKey.SetValue("HasCheckedOutLicense", value);
      }
    } 

    #endregion

    #region Private Methods

    /// <summary>
    /// Display the help topic that corresponds to the context
    /// </summary>
    /// <param name="sender">Object that triggered the request for help.</param>
    /// <param name="eventArgs">EventArgs indicating the context under which help was requested.</param>
    internal static void DisplayHelp(Object sender, LicensingHelpEventArgs eventArgs)
    {
      int helpTopicId = 0;

      // Contexts not listed leave the id at zero, so no help is shown for them.
      switch (eventArgs.Context)
      {
        case LicensingHelpContext.General:
        case LicensingHelpContext.NetworkServerLocation: // Specify Server Location (Network Server option)
          helpTopicId = 200;
          break;
        case LicensingHelpContext.PerUserServerLocation:  // Specify License Server Location (Per User Server option)
          helpTopicId = 201;
          break;
        case LicensingHelpContext.LicenseServerEditor:  // License Server Editor
          helpTopicId = 202;
          break;
        case LicensingHelpContext.SageLicenseService:  // Changing to a different server
          helpTopicId = 203;
          break;
      }

      // If the help topic id has been set, display the help
      if (helpTopicId > 0)
      {
        HelpViewer.ShowHelp(helpTopicId);
      }  
    } 
    #endregion
  }
}
