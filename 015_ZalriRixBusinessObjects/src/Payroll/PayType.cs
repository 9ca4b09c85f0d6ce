namespace ZalriRix.BusinessObjects.Payroll
{
    /// <summary>
    /// Pay type definition linked to a system pay type.
    /// </summary>
    public class PayType
    {
        public int RecordNumber { get; set; }
        public string TypeName { get; set; }
        public string ShortName { get; set; }
        public string AbbreviatedName { get; set; }
        public int SystemPayType { get; set; }
        /// <summary>
        /// Flags the default pay type for its system pay type; this class does not check that only
        /// one is set.
        /// </summary>
        public bool IsDefaultForSystempayType { get; set; }
        public bool IsSubjectToTimeOffAccrual { get; set; }

        /// <summary>
        /// The system pay types (paytyp.systyp) that custom pay types are linked to.
        /// </summary>
        public enum SystemPayTypes
        {
            Regular = 1,
            OverTime = 2,
            PremiumTime = 3,
            Sick = 4,
            Vacation = 5,
            Holiday = 6,
            Piecework = 7,
            PerDiem = 8,
            Miscellaneous = 9,
            // The export codes the Alaska certified payroll report (033 Rpt05010651) prints by:
            // hourly types REG, OTE, DTE (regular, overtime, premium) and ONE, OTN, DDD (sick,
            // vacation, holiday) go on its hours line; DDN and IDD (per diem, miscellaneous) are
            // flat amounts on its amount line, as the older copy (072) printed the same types.
            REG = Regular,
            OTE = OverTime,
            DTE = PremiumTime,
            ONE = Sick,
            OTN = Vacation,
            DDD = Holiday,
            DDN = PerDiem,
            IDD = Miscellaneous
        }
    }
}
