using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the ELI API.
    /// </summary>
    public class ELIMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eELI fieldName, string value)
        {
            // The key comes from the eELI member name. Each name must match an entry in
            // ELI.Definition.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal ELI data definition
    /// </summary>
    internal class ELI
    {
        /// <summary>
        /// Definition of the ELI data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The record tag is followed by the fields in eELI order, so each field sits at its
            // enum value plus one. For example, AccountNumber (12) is at index 13.
            return
                new string[]
                {
                    "ELI",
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
                    "AccountNumber",
                    "HoursWorked"
                };
        }
    }
}
