using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the ESI API.
    /// </summary>
    public class ESIMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eESI fieldName, string value)
        {
            // The eESI member name becomes the field key.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal ESI data definition
    /// </summary>
    internal class ESI
    {
        /// <summary>
        /// Definition of the ESI data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The record tag is followed by the fields in eESI order, so each field sits at its
            // enum value plus one. For example, ExemptOTWages (16) is at index 17.
            return
                new string[]
                {
                    "ESI",
                    "State",
                    "CheckDate",
                    "PIM_ID",
                    "TotalWagesAndTips",
                    "TaxableWagesAndTips",
                    "Tips",
                    "Amount",
                    "Hours",
                    "Days",
                    "Weeks",
                    "PayPeriodStart",
                    "PayPeriodEnd",
                    "Commissions",
                    "Allowances",
                    "AccountNumber",
                    "HoursWorked",
                    "ExemptOTWages"
                };
        }
    }
}
