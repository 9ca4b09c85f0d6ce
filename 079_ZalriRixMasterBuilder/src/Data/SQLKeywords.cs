namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// Column names the posting code uses in record lookups and updates, spelled as the company
    /// tables name them.
    /// </summary>
    internal static class SQLKeywords
    {
        public const string RecNum = "recnum";
        public const string acttyp = "acttyp";
        public const string cdenme = "cdenme";
        public const string eqpnme = "eqpnme";
        public const string jobnme = "jobnme";
        public const string lgrRec = "lgrrec";
        public const string phsnme = "phsnme";
        public const string phsnum = "phsnum";
        public const string subact = "subact";
        public const string typnme = "typnme";
    }
}
