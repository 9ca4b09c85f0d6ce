/*
 * Reads the shared _directDepositChecks collection and returns the value of its last enumerated
 * entry as the most recent check number.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        private static string GetLastPrintedCheckNumber()
        {
            string lastCheckNumber = string.Empty;

            // Each pass overwrites the result, so the final entry wins; an empty collection
            // returns string.Empty.
            foreach (KeyValuePair<decimal, string> entry in _directDepositChecks)
                lastCheckNumber = entry.Value;

            return lastCheckNumber;

        }
      
    }
}
