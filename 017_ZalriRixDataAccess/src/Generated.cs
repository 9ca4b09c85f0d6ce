namespace ZalriRix.DataAccess.Generated
{
    /// <summary>
    /// Names of the vendor certificate table (vndcrt) and its columns.
    /// </summary>
    public static class vndcrt
    {
        public const string TABLE_NAME = "vndcrt";
        public const string recnum_FIELD = "recnum";
        public const string jobnum_FIELD = "jobnum";
        public const string dscrpt_FIELD = "dscrpt";
        public const string dtercv_FIELD = "dtercv";
        public const string expdte_FIELD = "expdte";
        public const string cntwrn_FIELD = "cntwrn";
        public const string stppay_FIELD = "stppay";
        public const string ntetxt_FIELD = "ntetxt";

        /// <summary>Warn when expired: "Y" or "N".</summary>
        public static class cntwrn
        {
            public static class ValuesType
            {
                public const string Y = "Y";
                public const string N = "N";
            }
        }

        /// <summary>Stop payment when expired: "Y" or "N".</summary>
        public static class stppay
        {
            public static class ValuesType
            {
                public const string Y = "Y";
                public const string N = "N";
            }
        }
    }

    /// <summary>
    /// Names of the client table (actrec) and the columns callers use.
    /// </summary>
    public static class actrec
    {
        public const string TABLE_NAME = "actrec";
        public const string recnum_FIELD = "recnum";
        public const string inactv_FIELD = "inactv";
    }
}
