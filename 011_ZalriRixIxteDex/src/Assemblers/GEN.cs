using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the General Payroll Withholding API.
    /// </summary>
    public class GENMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eGEN fieldName, string value)
        {
            // The key is taken from the eGEN member name, so it must match one of the non-"Unused"
            // entries in GEN.Definition.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal GEN data definition
    /// </summary>
    internal class GEN
    {
        /// <summary>
        /// Definition of the GEN data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The "Unused" entries hold their places in the record layout but have no eGEN member.
            // Because of this, eGEN numbers do not map to list indexes. For example, EIC is eGEN
            // 10 but sits at index 15. Do not remove them.
            return
                new string[]
                {
                    "GEN",
                    "CheckDate",
                    "GrossPay",
                    "Unused",
                    "NetPay",
                    "SSWages",
                    "SSWithheld",
                    "MedicareWages",
                    "MedicareWithheld",
                    "FedWages",
                    "FedWithheld",
                    "TaxableFUTAWages",
                    "Unused",
                    "Unused",
                    "Unused",
                    "EIC",
                    "SSTips",
                    "FUTALiability",
                    "TotalFUTAWages",
                    "PayPeriodStart",
                    "PayPeriodEnd",
                    "SSEmployerMatch",
                    "MedicareEmployerMatch",
                    "AdditionalMedicareTax",
                    "AdditionalMedicareWages",
                    "EEOHours",
                    "CAEEOHours"
                };
        }
    }
}
