using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the State Income Tax API.
    /// </summary>
    public class CSIMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eCSI fieldName, string value)
        {
            // The key is the eCSI member name, so it has to match an entry in CSI.Definition
            // exactly.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal CSI data definition
    /// </summary>
    internal class CSI
    {
        /// <summary>
        /// Definition of the CSI data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The "Unused" entry keeps its slot in the record, but eCSI has no member for it.
            // Because of that, enum numbers from TotalWagesAndTips onward do not equal list
            // positions minus one.
            return
                new string[]
                {
                    "CSI",
                    "State",
                    "CheckDate",
                    "PIM_ID",
                    "Unused",
                    "TotalWagesAndTips",
                    "TaxableWagesAndTips",
                    "Tips",
                    "Amount",
                    "Rate",
                    "Hours",
                    "Days",
                    "Weeks",
                    "PayPeriodStart",
                    "PayPeriodEnd"
                };
        }
    }
}
