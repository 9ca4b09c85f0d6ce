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
            Miscellaneous = 9
        }
    }
}
