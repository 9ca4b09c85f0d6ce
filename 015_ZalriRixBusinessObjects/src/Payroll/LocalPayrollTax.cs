/*
 * Describes a local tax district with resident and non-resident rates, plus an override amount
 * tied to one district and array index whose Balance starts at the full override amount.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class LocalPayrollTax
    {
        /// <summary>
        /// Also the backing value for Locale, so setting either property changes both.
        /// </summary>
        public int DistrictNumber { get; set; }
        /// <summary>The district number under the name the payroll screens use.</summary>
        public int Locale { get { return DistrictNumber; } set { DistrictNumber = value; } }
        public string DistrictName { get; set; }
        public decimal ResidentRate { get; set; }
        public decimal NonResidentRate { get; set; }
        public string TaxState { get; set; }
        public bool HasKickback { get; set; }        
    }

    public class LocalPayrollTaxOverride
    {
        public int ClcPrpArrayIndex { get; set; }        //This is the array index value
        public int DistrictNumber { get; set; }
        public decimal OverrideAmount { get; set; }
        public decimal Balance { get; set; }

        /// <summary>
        /// The only constructor, so every override needs all three values; for example (3, 12, 50)
        /// sets OverrideAmount and Balance both to 50, and Balance can then change while
        /// OverrideAmount keeps the starting figure.
        /// </summary>
        public LocalPayrollTaxOverride(int ClcPrp_Index, int districtNumber, decimal overrideAmount)
        {
            ClcPrpArrayIndex = ClcPrp_Index;
            DistrictNumber = districtNumber;
            OverrideAmount = overrideAmount;
            Balance = overrideAmount;
        }
    }
}
