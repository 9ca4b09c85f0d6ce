namespace ZalriRix.MasterBuilder.Data
{
    /// <summary>
    /// The values of a field's UsrEdt setting that Dbs_Set_Edt acts on: 0 no restriction from the
    /// user settings, 1 read only, 2 skipped when tabbing.
    /// </summary>
    internal static class fieldEditability
    {
        public const int NoEdit = 0;
        public const int ReadOnly = 1;
        public const int Skip = 2;
    }
}
