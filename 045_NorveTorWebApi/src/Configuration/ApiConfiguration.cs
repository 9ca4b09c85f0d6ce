using NorveTor.WebApi.Core.Interfaces;
using System.Configuration;

namespace NorveTor.WebApi.Configuration
{
  // Adapter for .net's built in configuration settins to fit in Core's IConfiguration interface

  public class ApiConfiguration : IConfiguration
  {

    public string GetAuthType()
    {
      // The auth type is just the AuthType application setting, so it is null when that key is
      // absent.
      return Get("AuthType");
    }

    public string Get(string key)
    {
      return ConfigurationManager.AppSettings[key];
    }

    public string ConnectionString(string name = "Default")
    {
      // An unknown connection string name gives null instead of throwing.
      return ConfigurationManager.ConnectionStrings[name]?.ConnectionString;
    }

  }
}
