namespace NorveTor.SQL
{
    /// <summary>
    /// SQL fragments shared by the query builders.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Appended straight after a column name to compare its text with case.
        /// </summary>
        public const string COLLATE_CASE_SENSITIVE = " COLLATE Latin1_General_CS_AS";

        /// <summary>
        /// Appended straight after a column name to compare its text without case.
        /// </summary>
        public const string COLLATE_CASE_INSENSITIVE = " COLLATE Latin1_General_CI_AS";
    }
}
