/*
 * Runs one end-to-end time-card flow against SQL Server. It first gives the current Windows login
 * sysadmin and points the WebApiDataSource setting at the server. It then creates a company
 * database and folder, and seeds an employee, a mobile registration keyed by the hashed bearer
 * token, and one card. Finally it reads and posts cards through the API and checks the stored
 * rows. The finally block puts the setting and the login back as they were and drops the database.
 * Send adds the headers every guarded endpoint requires and sets the request's principal directly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Web.Http;
using Admin.Tests;
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.WebApi.Helpers;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The time-card requests behind the licence gate, signed in to SQL Server as the web API signs in (041's
    /// connection string: Windows authentication, through the Kerberos realm .ci/run sets up), on a company made by
    /// the scripts.
    /// </summary>
    [Collection("WebApi")]
    public class TimeCardTests
    {
        /// <summary>
        /// root.Folder is the data folder under which the company's folder is made.
        /// </summary>
        private readonly DataRoot root;
        public TimeCardTests(DataRoot root) { this.root = root; }

        [SqlStubFact]
        public void TimeEntryRequests_ReadTheEmployeesCardSaveANewOneAndRefuseOneWithABadJob()
        {
            // The random suffix keeps this run's company database apart from others.
            string company = "WebApi33_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string login = Environment.UserDomainName + "\\" + Environment.UserName; // the pool's identity, as 019's SetupWebApi makes its login
            string token = Api.BearerToken("pat@example.com");
            // The prior state is recorded so that finally undoes only what this test changed: it
            // drops a login the test created, or removes a sysadmin membership the test granted.
            bool hadLogin, wasSysAdmin = false;
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            {
                hadLogin = server.HasLogin(login);
                if (hadLogin) wasSysAdmin = server.IsLoginSysAdmin(login);
                else server.CreateLogin(login, Server.Authentication.Windows, null);
                // Sysadmin is granted in both branches, and it is a no-op when the login already
                // held it.
                server.AddLoginToSysAdminRole(login);
                // The old value is kept for finally, where null or empty means it was unset.
                string dataSource = Sage.Settings.Shared.GetSetting("WebApiDataSource");
                Sage.Settings.Shared.SetSetting("WebApiDataSource", SqlStub.Address);
                // The company folder is made before the database and the API requests.
                Directory.CreateDirectory(Path.Combine(root.Folder, "Company", company));
                try
                {
                    long card;
                    using (var database = Server_Extensions.CreateNewRalviZoDatabase(server, company, false, LocalizedVersion.UnitedStates))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("INSERT INTO [dbo].[employ] ([recnum], [fstnme], [lstnme], [fullst]) VALUES (7, N'Pat', N'Lee', N'Lee, Pat')");
                        // Only the hash of the token is stored, so the API must hash the incoming
                        // token the same way to find employee 7.
                        command.SetParameter("@authid", BearerToken.GetHashedAuthId(token)); // the mobile user 7-2-3 registers
                        command.ExecuteNonQuery("INSERT INTO [dbo].[remids] ([recnum], [empnum], [remtme], [authid], [e_mail]) VALUES (1, 7, 1, @authid, N'pat@example.com')");
                        command.ExecuteNonQuery("INSERT INTO [dbo].[emptme] ([paydte], [empnum], [ttlhrs], [subdte], [submby], [ntetxt]) VALUES ('2026-12-07', 7, 6.5, '2026-12-07', N'pat@example.com', N'Framing')");
                        // recnum is assigned by the database, and the table is new, so MAX is the
                        // card just inserted.
                        card = Convert.ToInt64(command.ExecuteScalar("SELECT MAX([recnum]) FROM [dbo].[emptme]"));
                    }

                    // The API starts only after the data exists, and it is disposed before the
                    // rows are checked.
                    using (var api = Api.Start(behindTheLicenceGate: true))
                    {
                        // The card's recnum is the last segment of the path.
                        var read = Send(api, HttpMethod.Get, "api/timecard/timeentry/" + card, company, token, null);
                        Assert.True(read.StatusCode == HttpStatusCode.OK, Api.Text(read));
                        // The stored ntetxt and ttlhrs come back as the JSON properties Notes and
                        // TotalHours.
                        Assert.Contains("\"Notes\":\"Framing\"", Api.Text(read));
                        Assert.Contains("\"TotalHours\":6.5", Api.Text(read));

                        // This card has no JobId, and each card gets its own CombGUID.
                        var saved = Send(api, HttpMethod.Post, "api/timecard/timeentry", company, token,
                                         "{\"CombGUID\":\"" + Guid.NewGuid() + "\",\"Date\":\"2026-12-08T00:00:00\",\"TotalHours\":8,\"Notes\":\"Roofing\"}");
                        Assert.True(saved.StatusCode == HttpStatusCode.OK, Api.Text(saved));

                        // A job id outside the record range is refused, and the card is not saved.
                        var refused = Send(api, HttpMethod.Post, "api/timecard/timeentry", company, token,
                                           "{\"CombGUID\":\"" + Guid.NewGuid() + "\",\"Date\":\"2026-12-09T00:00:00\",\"TotalHours\":4,\"Notes\":\"Siding\",\"JobId\":0}");
                        // Only the body is checked: Success is false and feedback code 1203
                        // appears, whatever the status.
                        Assert.Contains("\"Success\":false", Api.Text(refused));
                        Assert.Contains("1203", Api.Text(refused));
                    }

                    using (var database = server.GetDatabase(company))
                    using (var connection = database.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        // The saved card belongs to employee 7 with 8 hours, and its submitter is
                        // the principal's name.
                        Assert.Equal(8m, Convert.ToDecimal(command.ExecuteScalar("SELECT [ttlhrs] FROM [dbo].[emptme] WHERE [empnum] = 7 AND [ntetxt] = N'Roofing' AND [submby] = N'pat@example.com'")));
                        // No Siding row proves the refused card was not written.
                        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[emptme] WHERE [ntetxt] = N'Siding'")));
                    }
                }
                finally
                {
                    // An empty or missing old value is cleared rather than set back to an empty
                    // string.
                    if (string.IsNullOrEmpty(dataSource)) Sage.Settings.Shared.ClearSetting("WebApiDataSource");
                    else Sage.Settings.Shared.SetSetting("WebApiDataSource", dataSource);
                    // Pooled connections to the company database would block DROP DATABASE.
                    System.Data.SqlClient.SqlConnection.ClearAllPools();
                    using (var master = server.GetMasterDatabase())
                    using (var connection = master.CreateConnection())
                    using (var command = connection.CreateCommand())
                    {
                        command.ExecuteNonQuery("DROP DATABASE [" + company + "]");
                        // A login that existed before is kept, and only a sysadmin membership this
                        // test added is removed.
                        if (!hadLogin) command.ExecuteNonQuery("DROP LOGIN [" + login + "]");
                        else if (!wasSysAdmin) command.ExecuteNonQuery("ALTER SERVER ROLE [sysadmin] DROP MEMBER [" + login + "]");
                    }
                }
            }
        }

        /// <summary>A request from a mobile user whose token the host has checked (the request's principal).</summary>
        private static HttpResponseMessage Send(HttpServer api, HttpMethod method, string path, string company, string token, string json)
        {
            // The host name is never resolved, because HttpClient hands the request straight to
            // the in-process server.
            var request = new HttpRequestMessage(method, "http://" + Environment.MachineName + "/" + path);
            // Every call gets a fresh correlation GUID, protocol version "1", and the company and
            // token given.
            foreach (var (name, value) in new[] { ("ApiKey", Api.Key), ("ProtocolVersion", "1"), ("CorrelationId", Guid.NewGuid().ToString()), ("CompanyName", company), ("Authorization", token) })
                request.Headers.TryAddWithoutValidation(name, value);
            if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            // This is the principal the host would attach after checking the token, with the
            // registered e-mail as its name. IncludeErrorDetail puts exception details into error
            // bodies, which the assertions print.
            request.Properties[System.Web.Http.Hosting.HttpPropertyKeys.RequestContextKey] =
                new System.Web.Http.Controllers.HttpRequestContext { IncludeErrorDetail = true, Principal = new GenericPrincipal(new GenericIdentity("pat@example.com", "Bearer"), null) };
            // Passing false means disposing the client leaves the HttpServer running for later
            // requests.
            using (var client = new HttpClient(api, false))
                return client.SendAsync(request).GetAwaiter().GetResult();
        }
    }
}
