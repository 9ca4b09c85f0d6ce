namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// The first rule a company (database) name breaks, as found by TabPageUtilities.IsValidCompanyName.
    /// </summary>
    internal enum IsValidDatabaseNameResult
    {
        OK,
        ReservedForSql,
        SageAppTel,
        InvalidPathCharacter,
        ContainsApostropheOrBrackets,
        ContainsAccentedLetters,
        EndsWithPeriod
    }
}
