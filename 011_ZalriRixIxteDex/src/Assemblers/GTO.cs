using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the General Tax Withholding API.
    /// </summary>
    public class GTOMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eGTO fieldName, string value)
        {
            // The key is the eGTO member name, so it must match an entry in GTO.Definition.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal GTO data definition
    /// </summary>
    internal class GTO
    {
        /// <summary>
        /// Definition of the GTO data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The "Unused" slots, including the one directly after the tag, keep the record
            // positions and have no eGTO member. For example, CheckDate is eGTO 0 but sits at
            // index 2.
            return
                new string[]
                {
                    "GTO",
                    "Unused",
                    "CheckDate",
                    "GrossPay",
                    "NetPay",
                    "Unused",
                    "SSWages",
                    "SSLiability",
                    "MedicareWages",
                    "MedicareLiability",
                    "FedWages",
                    "FedWithholdingLiability",
                    "TaxableFUTAWages",
                    "FUTALiability",
                    "Unused",
                    "Unused",
                    "Unused",
                    "Unused",
                    "EIC",
                    "SSTips",
                    "TotalFUTAWages",
                    "PayPeriodStart",
                    "PayPeriodEnd",
                    "Unused",
                    "Unused",
                    "Unused",
                    "NineFortyDeposit",
                    "NineFortyOneDeposit",
                    "NineFortyThreeDeposit",
                    "NineFortyFiveDeposit",
                    "SSEmployerMatch",
                    "MedicareEmployerMatch",
                    "AdditionalMedicareTax",
                    "AdditionalMedicareWages"
                };
        }
    }
}
