/*
 * Starts the API in-process with Api.Start and sends requests with Api.Get, which takes header
 * name-value pairs after the path. Each test supplies some headers and omits or spoils one. The
 * refusal is then checked by HTTP status and by the feedback codes parsed from the body. Codes is
 * the shared parser for those bodies.
 */
using System;
using System.Linq;
using System.Net;
using NorveTor.SharedBetweenClientAndServer_v1;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// Requests through the API's own pipeline: routes, Unity-built controllers, and the filters that
    /// guard every endpoint.
    /// </summary>
    [Collection("WebApi")]
    public class PipelineTests
    {
        /// <summary>
        /// The body is a JSON string, so its quotes are trimmed first; otherwise the first line
        /// would start with a quote and its code would be missed.
        /// </summary>
        private static int[] Codes(string text) => FeedbackCode.GetCodesFromString(text.Trim('"')).Select(c => c.Number).ToArray();

        [Fact]
        public void WithoutTheApiLicenceNoEndpointAnswers()
        {
            // No licence service answers here, so the licence filter refuses before the controller runs.
            using (var server = Api.Start(behindTheLicenceGate: false))
            {
                // Only a non-success status is asserted here, not a particular code.
                var response = Api.Get(server, "api/ping");
                Assert.False(response.IsSuccessStatusCode);
            }
        }

        [Fact]
        public void PingAnswers()
        {
            using (var server = Api.Start(behindTheLicenceGate: true))
                Assert.Equal(HttpStatusCode.OK, Api.Get(server, "api/ping").StatusCode);
        }

        [Fact]
        public void ProtocolVersionGivesTheServersVersion()
        {
            using (var server = Api.Start(behindTheLicenceGate: true))
            {
                // This route succeeds with no ProtocolVersion header, while api/job/timeentry
                // without one is refused with 998.
                var response = Api.Get(server, "api/protocolversion", "ApiKey", Api.Key);
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal(NorveTor.WebApi.ProtocolVersion.CurrentServerVersion.ToString(), Api.Text(response));
            }
        }

        [Fact]
        public void ApiKeyIsRequiredAndChecked()
        {
            using (var server = Api.Start(behindTheLicenceGate: true))
            {
                // A missing key gives 2004, and a wrong key gives 2003; both come with 403.
                var missing = Api.Get(server, "api/job/timeentry", "ProtocolVersion", "1");
                var wrong = Api.Get(server, "api/job/timeentry", "ApiKey", "not-the-key", "ProtocolVersion", "1");

                Assert.Equal(HttpStatusCode.Forbidden, missing.StatusCode);
                Assert.Equal(new[] { 2004 }, Codes(Api.Text(missing)));
                Assert.Equal(HttpStatusCode.Forbidden, wrong.StatusCode);
                Assert.Equal(new[] { 2003 }, Codes(Api.Text(wrong)));
            }
        }

        [Fact]
        public void ClientMustSpeakTheServersProtocolVersion()
        {
            using (var server = Api.Start(behindTheLicenceGate: true))
            {
                var missing = Api.Get(server, "api/job/timeentry", "ApiKey", Api.Key);
                // "7" does not match the server's "1", and the message quotes both versions.
                var newer = Api.Get(server, "api/job/timeentry", "ApiKey", Api.Key, "ProtocolVersion", "7");

                Assert.Equal(HttpStatusCode.Forbidden, missing.StatusCode);
                // A missing version header gives 998, and a mismatched one gives 999.
                Assert.Equal(new[] { 998 }, Codes(Api.Text(missing)));
                Assert.Equal(HttpStatusCode.Forbidden, newer.StatusCode);
                string text = Api.Text(newer);
                Assert.Equal(new[] { 999 }, Codes(text));
                Assert.Contains("“1”", text);
                Assert.Contains("“7”", text);
            }
        }

        [Fact]
        public void AdministrationSelfTestIsRecognised()
        {
            // Database Administration calls api/test on this machine with the token "TestAPI" and
            // takes feedback code 2011 as "the API is up". (A company with no folder here: for one
            // with a folder the maintenance check first tries its database.)
            using (var server = Api.Start(behindTheLicenceGate: true))
            {
                // A fresh GUID passes the correlation check, so the refusal comes from the token,
                // and no ProtocolVersion header is needed for this route.
                var response = Api.Get(server, "api/test", "ApiKey", Api.Key, "CorrelationId", Guid.NewGuid().ToString(),
                                       "CompanyName", "Elsewhere", "Authorization", "TestAPI");

                // The body is used as the failure message, so a different status shows the
                // server's text.
                Assert.True(response.StatusCode == HttpStatusCode.Forbidden, Api.Text(response));
                Assert.Equal(new[] { 2011 }, Codes(Api.Text(response)));
            }
        }

        [Fact]
        public void RequestsNeedACorrelationIdAndASignedInUser()
        {
            using (var server = Api.Start(behindTheLicenceGate: true))
            {
                // "x" is not a GUID, which gives 1202. The same request with a GUID gets past that
                // check and is refused with 2006 instead.
                var noCorrelation = Api.Get(server, "api/job/timeentry", "ApiKey", Api.Key, "ProtocolVersion", "1", "CorrelationId", "x",
                                            "CompanyName", "Elsewhere", "Authorization", Api.BearerToken("someone"));
                var notSignedIn = Api.Get(server, "api/job/timeentry", "ApiKey", Api.Key, "ProtocolVersion", "1", "CorrelationId", Guid.NewGuid().ToString(),
                                          "CompanyName", "Elsewhere", "Authorization", Api.BearerToken("someone"));

                Assert.Equal(HttpStatusCode.Forbidden, noCorrelation.StatusCode);
                Assert.Equal(new[] { 1202 }, Codes(Api.Text(noCorrelation)));
                Assert.Equal(HttpStatusCode.Forbidden, notSignedIn.StatusCode);
                Assert.Equal(new[] { 2006 }, Codes(Api.Text(notSignedIn)));
            }
        }
    }
}
