namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// How a list view column's text is compared when the column is sorted; stored in the column's Tag.
    /// </summary>
    public enum ColumnDataType
    {
        String,
        Number,
        Version,
        DateTime
    }
}
