/*
 * Builds the caller's time-off settings. It reads one row combining company-wide flags and labels
 * from cmpany with the caller's sick and vacation balances, and CtorTimeOffSettings maps that row
 * by column alias. The query runs through the base class under EXECUTE AS USER for the identity,
 * and the method blocks on its result. It then collects the employee's pay dates up to the
 * server's local today, possibly adds the client's date, sorts the list, and takes the earliest
 * date as PayPeriodStart. Only the flags, labels and balances come from SQL; PayPeriodStart is
 * computed here in code.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Infrastructure.Services;
using NorveTor.SharedWithWebApi.SqlHelpers.SqlParameters;
using ZalriRix.SharedWithWebApi;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class TimeOffSettingsRepository : RepositoryBase<TimeOffSettings>, ITimeOffSettingsRepository
    {
        /// <summary>
        /// No column is offered for ordering; the display text is derived once from the empty
        /// array.
        /// </summary>
        private static readonly string[] orderByColumns = new string[]
        {
        };

        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, conjuction: "or");

        public TimeOffSettingsRepository(IConfiguration configuration) : base(configuration)
        {
        }

        #region Overrides of RepositoryBase<TimeOffSettings>

        public override string[] OrderByColumnNames => orderByColumns;

        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        #endregion

        public Task<TimeOffSettings> GetSingularAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken = default(CancellationToken))
        {
            CommandParameters cp = new CommandParameters();
            cp.SetParameter("identity", identity);
            TimeOffSettings result = GetSingularAsync<TimeOffSettings>(
@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

SELECT
    [rteato] [AllowTimeOff],
	[rtesto] [SickSupported],
	[rteslb] [SickLabel],
	[rtevto] [VacationSupported],
	[rtevlb] [VacationLabel],
	[rtehto] [HolidaySupported],
	[rtehlb] [HolidayLabel],
	[rtebal] [BalancesSupported],
	(SELECT [dbo].[employ].[accsck] FROM [dbo].[employ] JOIN [dbo].[remids] ON [dbo].[remids].[empnum] = [dbo].[employ].[recnum] WHERE [dbo].[remids].[authid] = @identity) [SickBalance],
	(SELECT [dbo].[employ].[accvac] FROM [dbo].[employ] JOIN [dbo].[remids] ON [dbo].[remids].[empnum] = [dbo].[employ].[recnum] WHERE [dbo].[remids].[authid] = @identity) [VacationBalance]
FROM [dbo].[cmpany];", 
                companyName, identity, correlationId, cp,
                (reader, columnOrdinals) => CtorTimeOffSettings(reader, columnOrdinals, cancellationToken), cancellationToken
            ).Result;

            // Server-local date at midnight; it is both the cutoff for pay dates and the reference
            // for the client-date comparison.
            DateTime currentDate = DateTime.Now.Date;

            List<DateTime> validDates = new List<DateTime>();
            foreach(DateTime  d in PayPeriodHelper.GetEmployeePayDates(GetConnectionString(companyName), identity))
            {
                if (d.Date <= currentDate)
                {
                    // Rebuilding the value at midnight drops any time part, so Contains and the
                    // sort compare calendar days only.
                    validDates.Add(
                        new DateTime(d.Year, d.Month, d.Day, 0, 0, 0, DateTimeKind.Unspecified)
                    );
                }
            }
            // With a server date D, a client date of D-1 or D+1 is appended when it is missing.
            // D+1 therefore enters even though it lies past the cutoff.
            AdjustDatesForClientTimeZoneDifference(clientDate, currentDate, validDates);
            validDates.Sort();

            // Falls back to the current server time, including its time part, when no pay date
            // qualifies.
            result.PayPeriodStart = DateTime.Now;
            if (validDates.Count > 0)
            {
                // After the ascending sort, index 0 is the earliest qualifying date.
                result.PayPeriodStart = validDates[0];
                
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// DateTime equality compares ticks, so a clientDate carrying a time of day never equals
        /// serverDate±1 and nothing is added. The two branches can't both fire, because clientDate
        /// can't equal both days.
        /// </summary>
        private static void AdjustDatesForClientTimeZoneDifference(DateTime clientDate, DateTime serverDate, List<DateTime> validDates)
        {
            bool clientDateIsAheadOfServer = clientDate == serverDate.AddDays(1);
            if (clientDate == serverDate.AddDays(-1))
            {
                // add client date to valid dates if it's a day behind of server and not already in list
                if (!validDates.Contains(clientDate))
                {
                    validDates.Add(clientDate);
                }
            }
            if (clientDateIsAheadOfServer)
            {
                // add client date to valid dates if it's a day ahead of server and not already in list
                if (!validDates.Contains(clientDate))
                {
                    validDates.Add(clientDate);
                }
            }
        }

        /// <summary>
        /// Each field is looked up by its SQL alias through columnOrdinals. Flag columns are read
        /// as byte and become true only when equal to 1, so a stored 2 reads as false; balances are
        /// read as decimal.
        /// </summary>
        private async Task<TimeOffSettings> CtorTimeOffSettings(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            return new TimeOffSettings(
                allowTimeOff: await reader.GetFieldValueAsync<byte>(columnOrdinals["AllowTimeOff"], cancellationToken).ConfigureAwait(false) == 1,
                sickSupported: await reader.GetFieldValueAsync<byte>(columnOrdinals["SickSupported"], cancellationToken).ConfigureAwait(false) == 1,
                sickLabel: await reader.GetFieldValueAsync<string>(columnOrdinals["SickLabel"], cancellationToken).ConfigureAwait(false),
                vacationSupport: await reader.GetFieldValueAsync<byte>(columnOrdinals["VacationSupported"], cancellationToken).ConfigureAwait(false) == 1,
                vacationLabel: await reader.GetFieldValueAsync<string>(columnOrdinals["VacationLabel"], cancellationToken).ConfigureAwait(false),
                holidaySupported: await reader.GetFieldValueAsync<byte>(columnOrdinals["HolidaySupported"], cancellationToken).ConfigureAwait(false) == 1,
                holidayLabel: await reader.GetFieldValueAsync<string>(columnOrdinals["HolidayLabel"], cancellationToken).ConfigureAwait(false),
                balancesSupported: await reader.GetFieldValueAsync<byte>(columnOrdinals["BalancesSupported"], cancellationToken).ConfigureAwait(false) == 1,
                sickBalance: await reader.GetFieldValueAsync<decimal>(columnOrdinals["SickBalance"], cancellationToken).ConfigureAwait(false),
                vacationBalance: await reader.GetFieldValueAsync<decimal>(columnOrdinals["VacationBalance"], cancellationToken).ConfigureAwait(false)
            );
        }
    }
}
