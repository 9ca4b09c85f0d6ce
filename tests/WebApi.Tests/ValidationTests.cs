/*
 * Builds a JobController by hand, with real job and identity services over a fresh
 * ApiConfiguration, and calls its time-entry job list with chosen headers, page size and sort
 * field. The controller's non-public constructor is found by reflection and must be its only one,
 * because Single throws otherwise. Each test reads the ResultModel out of the Ok result. It then
 * checks that several failing checks come back together. Feedback code numbers are sorted before
 * comparing, so the order in which the controller adds them does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Results;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Configuration;
using NorveTor.WebApi.Controllers;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Services;
using NorveTor.WebApi.Core.Telemetry;
using NorveTor.WebApi.Helpers;
using NorveTor.WebApi.Infrastructure.Repositories.SQL;
using NorveTor.WebApi.Infrastructure.Services;
using NorveTor.WebApi.Models;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The job list's parameter checks, as the controller reports them: checks that fail stop the
    /// call before the database, and every message comes back with its feedback code.
    /// </summary>
    [Collection("WebApi")]
    public class ValidationTests
    {
        /// <summary>
        /// Failing checks are expected to come back inside an Ok result: the cast at the end throws
        /// InvalidCastException for any other result type, so each test reads failure from Success
        /// rather than from the HTTP status.
        /// </summary>
        private static ResultModel<IEnumerable<JobModel>> JobsForTimeEntry(string company, string authorization, long take, string sortField)
        {
            var configuration = new ApiConfiguration();
            var jobService = new JobService(new JobRepository(configuration), configuration);
            var identityService = new IdentityService(new IdentityRepository(configuration));
            var constructor = typeof(JobController).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
            var controller = (JobController)constructor.Invoke(new object[] { jobService, identityService, UnityHelper.PreUnityLogger, new NoOpTelemetryClient(), configuration });

            // TryAddWithoutValidation keeps malformed values such as "not a token" exactly as
            // given, so the controller's own checks see them instead of header parsing rejecting
            // them first.
            var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/job/timeentry");
            request.Headers.TryAddWithoutValidation("CompanyName", company);
            request.Headers.TryAddWithoutValidation("CorrelationId", Guid.NewGuid().ToString());
            request.Headers.TryAddWithoutValidation("Authorization", authorization);
            controller.Request = request;
            controller.Configuration = new HttpConfiguration();

            // Page 0 is passed in every call, and the async action is awaited synchronously so the
            // helper can stay a plain method.
            var result = controller.GetTimeEntryAsync(0, take, sortField).GetAwaiter().GetResult();
            return ((OkNegotiatedContentResult<ResultModel<IEnumerable<JobModel>>>)result).Content;
        }

        [Fact]
        public void UnknownCompanyAndUserAreBothReported()
        {
            // A bad company and a bad token at once must give both 1104 and 1205, so one failing
            // check never hides the other; the company's name must appear in curly quotes in some
            // error.
            var result = JobsForTimeEntry("NoSuchCompany", "not a token", 10, "Id");

            Assert.False(result.Success);
            Assert.Null(result.Response);
            Assert.Equal(new[] { 1104, 1205 }, result.FeedbackCodes.Select(c => c.Number).OrderBy(n => n).ToArray());
            Assert.Contains(result.Errors, e => e.Contains("“NoSuchCompany”"));
        }

        [Fact]
        public void BadPageAndSortFieldAreBothReported()
        {
            // Api.BearerToken gives a token for a user, so only take 0 and the unknown sort field
            // fail, with 1101 and 1103.
            var result = JobsForTimeEntry("Acme", Api.BearerToken("someone"), 0, "Colour");

            Assert.False(result.Success);
            Assert.Null(result.Response);
            Assert.Equal(new[] { 1101, 1103 }, result.FeedbackCodes.Select(c => c.Number).OrderBy(n => n).ToArray());
            // Every message starts with its code number, which is how Single picks out each one;
            // the sort message quotes the bad field and lists the allowed ones, and the page
            // message mentions 1000.
            string sortMessage = result.Errors.Single(e => e.StartsWith("1103"));
            Assert.Contains("“Colour”", sortMessage);
            Assert.Contains("“Id” or “Name”", sortMessage);
            Assert.Contains("1000", result.Errors.Single(e => e.StartsWith("1101")));
        }
    }
}
