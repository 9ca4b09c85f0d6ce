/*
 * Configuration reads by key, the auth type, and connection strings chosen by name, which defaults
 * to "Default".
 */
namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IConfiguration
    {
        string Get(string key);
        string GetAuthType();
        string ConnectionString(string name = "Default");
    }
}
