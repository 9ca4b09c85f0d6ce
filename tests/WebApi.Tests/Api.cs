using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using NorveTor.WebApi;
using NorveTor.WebApi.Attributes;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The server's data root (shared setting DataDirectoryRootOnServer) pointed at a temporary
    /// folder holding the company "Acme" for the tests, and put back afterwards.
    /// </summary>
    public sealed class DataRoot : IDisposable
    {
        private const string Setting = "DataDirectoryRootOnServer";
        private readonly bool wasSet = Sage.Settings.Shared.IsSet(Setting);
        private readonly string before = Sage.Settings.Shared.GetSetting(Setting);
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "WebApi.Tests." + Guid.NewGuid().ToString("N"));

        public DataRoot()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "Company", "Acme"));
            Sage.Settings.Shared.SetSetting(Setting, Folder);
        }

        public void Dispose()
        {
            if (wasSet) Sage.Settings.Shared.SetSetting(Setting, before);
            else Sage.Settings.Shared.ClearSetting(Setting);
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("WebApi")]
    public class WebApiCollection : ICollectionFixture<DataRoot> { }

    /// <summary>
    /// The API as the host starts it (WebApiConfig.Register), in memory. Requests go to this
    /// machine by name, as the administration tool's self-test sends them.
    /// </summary>
    internal static class Api
    {
        public const string Key = "API_KEY_PLACEHOLDER";

        public static HttpServer Start(bool behindTheLicenceGate)
        {
            var config = new HttpConfiguration { IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always };
            WebApiConfig.Register(config);
            if (behindTheLicenceGate)
            {
                foreach (var gate in config.Filters.Where(f => f.Instance is LicenseAttribute).ToList())
                    config.Filters.Remove(gate.Instance);
            }
            config.EnsureInitialized();
            return new HttpServer(config);
        }

        public static HttpResponseMessage Get(HttpServer server, string path, params string[] headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://" + Environment.MachineName + "/" + path);
            for (int i = 0; i + 1 < headers.Length; i += 2)
                request.Headers.TryAddWithoutValidation(headers[i], headers[i + 1]);
            using (var client = new HttpClient(server, false))
                return client.SendAsync(request).GetAwaiter().GetResult();
        }

        public static string Text(HttpResponseMessage response) =>
            response.Content == null ? "" : response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

        /// <summary>An unsigned token whose subject is the given user id.</summary>
        public static string BearerToken(string subject)
        {
            string Part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return "Bearer " + Part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Part("{\"sub\":\"" + subject + "\"}") + ".";
        }
    }
}
