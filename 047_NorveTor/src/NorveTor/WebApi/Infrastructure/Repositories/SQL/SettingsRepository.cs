/*
 * Builds per-user settings for remote time entry. One SQL batch reads user flags from remids and
 * company-wide values from cmpany. The method then works out which dates the user may enter time
 * for and which dates may be submitted. Both lists start from PayPeriodHelper pay dates, are
 * widened into earlier pay dates while the grace period has not run out, and are widened by the
 * client date when it is one day off the server date. Both lists are sorted before the settings
 * are returned in an already-completed task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Helpers;
using ZalriRix.SharedWithWebApi;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class SettingsRepository : RepositoryBase<Settings>, ISettingsRepository
    {
        /// <summary>
        /// No column is offered for ordering, so OrderByColumnNames is empty and its display text
        /// is built from an empty list.
        /// </summary>
        private static readonly string[] orderByColumns = new string[0];
        private static readonly string orderByColumnsDisplay =
            StringLists.CreateCommaSeparatedList(orderByColumns, conjuction: "or");

        public SettingsRepository(IConfiguration configuration) : base(configuration) { }

        public override string[] OrderByColumnNames => orderByColumns;

        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        public Task<Settings> GetSingularAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken = default(CancellationToken))
        {
            var commandParameters = new CommandParameters();
            commandParameters.SetParameter("identity", identity);

            // Each value is a scalar subquery, so the batch yields a single row. ValidPayPeriod is
            // 1 when the employee linked through remids.empnum has a pay-period code from 1 to 4
            // and the matching payprd column is set; otherwise it is 0. ON (1=1) pairs the
            // employee with every payprd row.
            const string sqlCommandText = @"
SELECT
(SELECT [rteeqp] FROM [dbo].[remids] WHERE [authid] = @identity) [EquipmentForRTE],
(SELECT [rtedte] FROM [dbo].[remids] WHERE [authid] = @identity) [TodayYesterdayPayPeriod],
(SELECT [rtemin] FROM [dbo].[cmpany]) [TimeIncrementForRTE],
(SELECT [rtecrt] FROM [dbo].[cmpany]) [CertificationRequired],
(SELECT [rtegrc] FROM [dbo].[cmpany]) [GracePeriodForLateTime],
(SELECT [rtervw] FROM [dbo].[remids] WHERE [authid] = @identity) [CanReviewTime],

(SELECT
	CASE
		WHEN (([dbo].[employ].[payprd] = 1) AND ([wklend] > 0)) THEN CAST(1 as bit)
		WHEN (([dbo].[employ].[payprd] = 2) AND ([biwend] IS NOT NULL)) THEN CAST(1 as bit)
		WHEN (([dbo].[employ].[payprd] = 3) AND ([semi_1] > 0) AND [semi_2] > 0) THEN CAST(1 as bit)
		WHEN (([dbo].[employ].[payprd] = 4) AND ([mthend] > 0)) THEN CAST(1 as bit)
		ELSE CAST(0 as bit)
	END
FROM
	[dbo].[remids]
JOIN
	[dbo].[employ] ON [dbo].[employ].[recnum] = [dbo].[remids].[empnum]
JOIN
	[dbo].[payprd] ON (1=1)
WHERE
	[dbo].[remids].[authid] = @identity) [ValidPayPeriod]
;";
            var task = GetSingularAsync
            (
                selectStatement: sqlCommandText,
                companyName: companyName,
                identity: identity,
                correlationId: correlationId,
                commandParameters: commandParameters,
                readerAction: (reader, columnOrdinals) => CtorSettings(reader, columnOrdinals, cancellationToken),
                cancellationToken: cancellationToken
            );

            var dateTimeNow = DateTime.Now;

            var serverDate = dateTimeNow.Date;
            // The query's result is read through task.Result before any date work, so everything
            // below runs synchronously.
            var settings = task.Result;
            settings.ValidDatesForRTE = new List<DateTime>();

            // Code 1 offers pay dates up to the server date, code 2 offers the client date and the
            // day before, and any other code offers only the client date.
            if (settings.TodayYesterdayPayPeriod == 1)
            {
                var payDates = PayPeriodHelper.GetEmployeePayDates(GetConnectionString(companyName), identity);
                foreach (var employeePayDate in payDates)
                {
                    if (employeePayDate.Date <= serverDate)
                    {
                        settings.ValidDatesForRTE.Add(new DateTime(employeePayDate.Year, employeePayDate.Month, employeePayDate.Day, 0, 0, 0));
                    }
                }
                
                // At least one pay date must fall on or before the server date, otherwise Min
                // throws. Example: the earliest date is day 1 and the grace period is 3, so
                // entryDate is day 4. A client date of day 2 is earlier, so the pay dates returned
                // for day 0 are added as well.
                var minDate = settings.ValidDatesForRTE.Min();
                var entryDate = minDate.AddDays(settings.GracePeriodForLateTime);
                
                if (entryDate > clientDate.Date)
                {
                    var moreDates = PayPeriodHelper.GetEmployeePayDates(GetConnectionString(companyName), identity, minDate.AddDays(-1));
                    foreach (var employeePayDate in moreDates)
                    {
                        settings.ValidDatesForRTE.Add(new DateTime(employeePayDate.Year, employeePayDate.Month, employeePayDate.Day, 0, 0, 0));
                    }
                }
            }
            else if (settings.TodayYesterdayPayPeriod == 2)
            {
                settings.ValidDatesForRTE.Add(new DateTime(clientDate.Year, clientDate.Month, clientDate.Day, 0, 0, 0));
                var clientDateMinusOne = clientDate.AddDays(-1);
                settings.ValidDatesForRTE.Add(new DateTime(clientDateMinusOne.Year, clientDateMinusOne.Month, clientDateMinusOne.Day, 0, 0, 0));
            }
            else
            {
                settings.ValidDatesForRTE.Add(new DateTime(clientDate.Year, clientDate.Month, clientDate.Day, 0, 0, 0));
            }
            
            // This runs before Sort, so a date added for the time-zone difference still ends up in
            // order.
            AdjustDatesForClientTimeZoneDifference(clientDate, serverDate, settings.ValidDatesForRTE);
            settings.ValidDatesForRTE.Sort();

            settings.ValidDatesForSubmit = new List<DateTime>();
            // Submit dates take every returned pay date, without the server-date cap used for
            // entry, and get the same grace-period widening.
            var validSubmitDates = PayPeriodHelper.GetEmployeePayDates(GetConnectionString(companyName), identity);
            foreach (var employeePayDate in validSubmitDates)
            {
                settings.ValidDatesForSubmit.Add(new DateTime(employeePayDate.Year, employeePayDate.Month, employeePayDate.Day, 0, 0, 0));
            }
            var minSubmitDate = settings.ValidDatesForSubmit.Min();
            var entrySubmitDate = minSubmitDate.AddDays(settings.GracePeriodForLateTime);
            if (entrySubmitDate > clientDate.Date)
            {
                var moreDates = PayPeriodHelper.GetEmployeePayDates(GetConnectionString(companyName), identity, minSubmitDate.AddDays(-1));
                foreach (var employeePayDate in moreDates)
                {
                    settings.ValidDatesForSubmit.Add(new DateTime(employeePayDate.Year, employeePayDate.Month, employeePayDate.Day, 0, 0, 0));
                }
            }

            AdjustDatesForClientTimeZoneDifference(clientDate, serverDate, settings.ValidDatesForSubmit);
            settings.ValidDatesForSubmit.Sort();

            return Task.FromResult(settings);
        }

        /// <summary>
        /// Adds the client date when it is exactly one day after or one day before the server date
        /// and is not already listed. Example: server day 10 and client day 11 adds day 11. A match
        /// needs clientDate at midnight, because serverDate is a bare date.
        /// </summary>
        static private void AdjustDatesForClientTimeZoneDifference(DateTime clientDate, DateTime serverDate, List<DateTime> validDates)
        {
            // If the client date is one day ahead of the server date because of a time zone difference,
            bool clientDateIsYesterday = (clientDate == serverDate.AddDays(1));
            // or if the server date is one day ahead of the client date because of a time zone difference,
            if ((clientDate == serverDate.AddDays(-1)) && (!validDates.Contains(clientDate)))
            {
                // -allow that valid date also.
                validDates.Add(clientDate);
            }
            if (clientDateIsYesterday && (!validDates.Contains(clientDate)))
            {
                validDates.Add(clientDate);
            }
        }

        /// <summary>
        /// Maps the single row by column name. The byte flags are true only when they equal 1, the
        /// two count columns are widened to int, and the fourth constructor argument is passed as
        /// null.
        /// </summary>
        async private Task<Settings> CtorSettings(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            var equipmentForRTE = (await reader.GetFieldValueAsync<byte>(columnOrdinals["EquipmentForRTE"], cancellationToken).ConfigureAwait(false)) == 1;
            int todayYesterdayPayPeriod = await reader.GetFieldValueAsync<byte>(columnOrdinals["TodayYesterdayPayPeriod"], cancellationToken).ConfigureAwait(false);
            var timeIncrementForRTE = await reader.GetFieldValueAsync<byte>(columnOrdinals["TimeIncrementForRTE"], cancellationToken).ConfigureAwait(false);
            var certificationRequired = await reader.GetFieldValueAsync<byte>(columnOrdinals["CertificationRequired"], cancellationToken).ConfigureAwait(false) == 1;
            int gracePeriodForLateTime = await reader.GetFieldValueAsync<byte>(columnOrdinals["GracePeriodForLateTime"], cancellationToken).ConfigureAwait(false);
            bool canReviewTime = ((await reader.GetFieldValueAsync<byte>(columnOrdinals["CanReviewTime"], cancellationToken).ConfigureAwait(false)) == 1);
            bool validPayPeriod = await reader.GetFieldValueAsync<bool>(columnOrdinals["ValidPayPeriod"], cancellationToken).ConfigureAwait(false);
            return new Settings(equipmentForRTE, todayYesterdayPayPeriod, timeIncrementForRTE, null, certificationRequired, gracePeriodForLateTime, canReviewTime, validPayPeriod);
        }
    }
}
