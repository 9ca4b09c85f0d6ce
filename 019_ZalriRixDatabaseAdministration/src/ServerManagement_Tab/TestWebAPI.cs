/*
 * Sends HTTP GET requests to a web API and deserializes the JSON response into a requested type.
 * GetAsync gets a response from GetRequestAsync, reads the whole body as ASCII text and passes it
 * to Json.NET. GetRequestAsync builds the URL and headers from a Parameters object. Test.GetAsync
 * is the one concrete call; it asks the api/test route for a bool. Each Parameters instance gets
 * its own correlation id from NewCombGuid, a random GUID whose last six bytes carry the current
 * UTC day count and time of day.
 */
using Newtonsoft.Json;
using Sage.Diagnostics;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab;

public static class TestWebAPI
{
    internal static async Task<T> GetAsync<T>(Parameters parameters, string route)
    {
        using (new ScopeLogger("Trace"))
        using (WebResponse webResponse = await GetRequestAsync(parameters, route).ConfigureAwait(false))
        using (Stream webStream = webResponse.GetResponseStream())
        using (StreamReader responseReader = new StreamReader(webStream, Encoding.ASCII))
        {
            // Encoding.ASCII turns any byte above 127 into '?', so non-ASCII text in the body does
            // not survive.
            var data = await responseReader.ReadToEndAsync().ConfigureAwait(false);
            // For T = bool, a body of "true" gives true. A body of "null" gives the default for
            // value types or null for reference types.
            return JsonConvert.DeserializeObject<T>(data);
        }
    }

    private static async Task<WebResponse> GetRequestAsync(Parameters parameters, string route)
    {
        using (new ScopeLogger("Trace"))
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format("{0}://{1}:{2}/{3}",
                    parameters.Protocol,
                    parameters.Host,
                    parameters.Port,
                    route));

            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers["CompanyName"] = parameters.CompanyName;
            httpWebRequest.Headers["CorrelationId"] = parameters.CorrelationId.ToString();
            httpWebRequest.Headers["Authorization"] = parameters.Authorization;
            httpWebRequest.Headers["ApiKey"] = parameters.ApiKey;
            httpWebRequest.Headers["Email"] = parameters.Email;
            // GetResponseAsync throws a WebException for non-success status codes, so callers see
            // an exception rather than an error body.
            var result = await httpWebRequest.GetResponseAsync().ConfigureAwait(false);
            return result;
        }
    }

    public class Parameters
    {
        public string Protocol { get; set; } = "http";
        public string Host { get; set; }
        public ushort Port { get; set; } = 8080;
        public string CompanyName { get; set; }
        /// <summary>
        /// The initializer runs once per instance, so each Parameters object carries a different id
        /// unless the caller sets one.
        /// </summary>
        public Guid CorrelationId { get; set; } = NewCombGuid();

        public string Authorization { get; set; }
        public string ApiKey { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Ticks of the base date; subtracting them from the current ticks gives elapsed time, and
        /// its Days part is the day count.
        /// </summary>
        static readonly long BaseDateTicks = new DateTime(1900, 1, 1).Ticks;
        public static Guid NewCombGuid()
        {
            using (new ScopeLogger("Trace"))
            {
                try
                {
                    var guidArray = Guid.NewGuid().ToByteArray();
                    var now = DateTime.UtcNow;
                    var days = new TimeSpan(now.Ticks - BaseDateTicks);
                    var timeOfDay = now.TimeOfDay;

                    // Trace: 45,000 days is 0xAFC8. The int's little-endian bytes C8 AF 00 00 are
                    // reversed to 00 00 AF C8. For noon, 43,200,000 ms is 0x02932E00, and the
                    // eight long bytes reversed end in 02 93 2E 00.
                    var daysArray = BitConverter.GetBytes(days.Days);
                    var millisecondsArray = BitConverter.GetBytes((long)timeOfDay.TotalMilliseconds);

                    Array.Reverse(daysArray);
                    Array.Reverse(millisecondsArray);

                    // After the reversal both arrays are big-endian. The last two day bytes go to
                    // GUID bytes 10–11 and the last four millisecond bytes to bytes 12–15. A day
                    // holds at most 86,399,999 ms, which fits in those four bytes.
                    Array.Copy(daysArray, daysArray.Length - 2, guidArray, guidArray.Length - 6, 2);
                    Array.Copy(millisecondsArray, millisecondsArray.Length - 4, guidArray, guidArray.Length - 4, 4);

                    return new Guid(guidArray);
                }
                catch (Exception ex)
                {
                    // If anything fails, the error is logged and a plain random GUID is returned,
                    // so a Parameters object always gets an id.
                    Log.Exception(ex);
                    // fall back - new GUID
                    return Guid.NewGuid();
                }
            }
        }
    }

    public static class Test
    {
        public static Task<bool> GetAsync(Parameters paramaters)
        {
            // The route is expected to return a JSON boolean body. Other content makes
            // deserialization throw.
            return GetAsync<bool>(paramaters, "api/test");
        }
    }
}
