using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the CSP API.
    /// </summary>
    public class CSPMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eCSP fieldName, string value)
        {
            // The eCSP member name is the field key, so renaming a member changes the field it
            // writes to.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal CSP data definition
    /// </summary>
    internal class CSP
    {
        /// <summary>
        /// Definition of the CSP data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The record tag comes first, and the five eCSP fields follow in the same order as
            // their enum values.
            return
                new string[]
                {
                    "CSP",
                    "State",
                    "CheckDate",
                    "PIM_ID",
                    "Payment",
                    "PaymentDate"
                };
        }
    }
}
