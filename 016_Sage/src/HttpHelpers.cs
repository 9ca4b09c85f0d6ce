/*
 * Extension methods that send requests through an HttpClient, block until each response arrives,
 * and log the method and URI of each request. Request bodies come from JSONPayload, which
 * serializes an object with Json.NET into UTF-8 application/json content. A response can then be
 * passed to HandleHttpSuccess, which logs the body and can deserialize it to T. It can instead go
 * to HandleHttpError, which logs the status and body and returns the body text.
 */
using Newtonsoft.Json;
using Sage.Diagnostics;
using System;
using System.Diagnostics.Contracts;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;

namespace Sage
{
    static class HttpHelpers
    {
        internal static void HandleHttpSuccess(this System.Net.Http.HttpResponseMessage response)
        {
            // Reading .Result blocks the calling thread until the whole body is read; the body is
            // only logged here, not returned.
            var body = response.Content.ReadAsStringAsync().Result;
            Log.Diagnostic($"body={body}");
        }

        internal static T HandleHttpSuccess<T>(this System.Net.Http.HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Log.Diagnostic($"body={body}");
            // Json.NET maps the body onto T; a malformed body makes this throw, but only after the
            // raw text has been logged above.
            return JsonConvert.DeserializeObject<T>(body);
        }

        internal static string HandleHttpError(this HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;

            // Logs both the status name and its number, e.g. NotFound (404).
            Log.Error($"response.StatusCode = {response.StatusCode} ({(int)response.StatusCode})");
            Log.Error(body);
            // The body also goes to standard error, so it reaches a console user as well as the
            // log.
            Console.Error.WriteLine(body);
            return body;
        }

        internal static StringContent JSONPayload<T>(T item)
        {
            var content = JsonConvert.SerializeObject(item);
            Log.Diagnostic("payload = " + content);
            // The full serialized payload was logged at diagnostic level before it is wrapped
            // here.
            return new StringContent(content, Encoding.UTF8, "application/json");
        }

        internal static HttpResponseMessage Post<T>(this HttpClient client, string uri, T item)
        {
            Log.Diagnostic("POST " + uri);
            // .Result blocks until the response is received.
            return client.PostAsync(uri, JSONPayload(item)).Result;
        }

        internal static HttpResponseMessage Post<T>(this HttpClient client, string uri)
        {
            Log.Diagnostic("POST " + uri);
            // T cannot be inferred from these arguments, so this call binds to the non-generic
            // overload below, which sends a POST with no body.
            return Post(client, uri);
        }

        internal static HttpResponseMessage Put<T>(this HttpClient client, string uri, T item)
        {
            Log.Diagnostic("Put " + uri);
            return client.PutAsync(uri, JSONPayload(item)).Result;
        }

        internal static HttpResponseMessage Get(this HttpClient client, string uri)
        {
            Log.Diagnostic("GET " + uri);
            return client.GetAsync(uri).Result;
        }

        internal static HttpResponseMessage Patch(this HttpClient client, string uri)
        {
            Log.Diagnostic("PATCH " + uri);
            using (var request = new HttpRequestMessage(new HttpMethod("PATCH"), uri))
            {
                // The using block disposes the request only after .Result has returned the
                // response, so the send has finished before disposal.
                return client.SendAsync(request).Result;
            }
        }

        internal static HttpResponseMessage Patch<T>(this HttpClient client, string uri, T item)
        {
            Log.Diagnostic("PATCH " + uri);
            using (var request = new HttpRequestMessage(new HttpMethod("PATCH"), uri))
            {
                request.Content = JSONPayload(item);
                return client.SendAsync(request).Result;
            }
        }

        internal static HttpResponseMessage Post(this HttpClient client, string uri)
        {
            Log.Diagnostic("POST " + uri);
            using (var request = new HttpRequestMessage(new HttpMethod("POST"), uri))
            {
                return client.SendAsync(request).Result;
            }
        }

        internal static HttpResponseMessage Delete(this HttpClient client, string uri)
        {
            Log.Diagnostic("DELETE " + uri);
            return client.DeleteAsync(uri).Result;
        }

        internal static HttpResponseMessage Delete<T>(this HttpClient client, string uri, T item)
        {
            Log.Diagnostic("DELETE " + uri);
            using (var request = new HttpRequestMessage(new HttpMethod("DELETE"), uri))
            {
                // DeleteAsync takes no content argument, so a DELETE that carries a JSON body is
                // built by hand and sent with SendAsync.
                request.Content = JSONPayload(item);
                return client.SendAsync(request).Result;
            }
        }

    }
}
