/*
 * Runs invite-token checks against the database picked for a company by GetConnectionString. Each
 * method packs authid and the token into a CommandParameters set, passes SQL text to
 * UsingTextCommand, and reads one scalar in the callback after BindParameters has bound those
 * values. The two remids checks run inside an explicit transaction, so reading and claiming the
 * invite happen as one unit, and they finish with SELECT @result. That makes the bool cast in
 * their callbacks always receive a value.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Infrastructure.Services;
using NorveTor.SharedWithWebApi.SqlHelpers.SqlParameters;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class RSVPRepository : RepositoryBase<RSVP>, IRSVPRepository
	{
        /// <summary>
        /// No column is offered for ordering, and the display text is built once, from this empty
        /// array.
        /// </summary>
        private static readonly string[] orderByColumns = new string[]
        {
        };

        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, conjuction: "or");

        public RSVPRepository(IConfiguration configuration) : base(configuration)
        {
        }

        #region Overrides of RepositoryBase<RSVP>

        public override string[] OrderByColumnNames => orderByColumns;

        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        #endregion

        /// <summary>
        /// Returns true when a remids row has disabl = 0 and a non-empty invtkn equal to the token.
        /// Unlike AcceptOneAsync, this check does not look at invexp, so an expired invite still
        /// reports enabled.
        /// </summary>
        public async Task<bool> CheckEnabledAsync(RSVP rsvp, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            CommandParameters cp = new CommandParameters();
            cp.SetParameter("authid", authid);
            cp.SetParameter("InviteToken", rsvp.InviteToken);

            await UsingTextCommand(GetConnectionString(companyName),
            @"
BEGIN TRANSACTION;
	DECLARE @result bit = 0;

    IF (EXISTS(SELECT * FROM [dbo].[remids] WHERE ([disabl] = 0) AND [invtkn] != N'' AND [invtkn] = @InviteToken))
    BEGIN
        SET @result = 1;
    END

	SELECT @result [Result];

COMMIT TRANSACTION;
",
                correlationId, cancellationToken,
                async (command) => { BindParameters(command, cp); result = (bool)(await (command.ExecuteScalarAsync())); }
            ).ConfigureAwait(false);

            return result;
        }

        public async Task<bool> AcceptOneAsync(RSVP rsvp, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            CommandParameters cp = new CommandParameters();
            cp.SetParameter("authid", authid);
            cp.SetParameter("InviteToken", rsvp.InviteToken);

            await UsingTextCommand(GetConnectionString(companyName),
            @"
BEGIN TRANSACTION;
	DECLARE @result bit = 0;

	UPDATE [dbo].[remids] SET
        [authid] = @authid
    WHERE
        ([disabl] = 0)
        AND ([invtkn] != N'')
        AND ([invtkn] = @InviteToken)
        AND (GETUTCDATE() <= [invexp])
        AND (([authid] = N'') OR ([authid] = @authid));
	
    IF (@@ROWCOUNT = 1) SET @result = 1;

    IF (@result = 0)
    BEGIN
        IF (EXISTS(SELECT * FROM [dbo].[remids] WHERE ([disabl] = 0) AND [invtkn] != N'' AND [invtkn] = @InviteToken AND [authid] != N'' AND [authid] = @authid))
        BEGIN
            SET @result = 1;
        END
    END

	SELECT @result [Result];

COMMIT TRANSACTION;
",
                correlationId, cancellationToken,
                async (command) => { BindParameters(command, cp); result = (bool)(await (command.ExecuteScalarAsync())); }
            ).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Picks a CASE branch by employ.payprd, and each value from 1 to 4 requires its own
        /// settings columns. For example, payprd = 3 with semi_1 = 15 but semi_2 = 0 yields 0, and
        /// a payprd outside 1–4 also yields 0.
        /// </summary>
        public async Task<bool> CheckSettingsAsync(RSVP rsvp, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            CommandParameters cp = new CommandParameters();
            cp.SetParameter("authid", authid);
            cp.SetParameter("InviteToken", rsvp.InviteToken);

            // The unconditioned join to payprd assumes it holds one row. When no row matches the
            // token, ExecuteScalarAsync returns null and the result is false.
            await UsingTextCommand(GetConnectionString(companyName),
            @"
SELECT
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
	[dbo].[remids].[invtkn] = @InviteToken
;",
                correlationId, cancellationToken,
                async (command) => { BindParameters(command, cp); result = (await (command.ExecuteScalarAsync())) as bool? ?? false; }
            ).ConfigureAwait(false);

            return result;
        }
    }
}
