/*
 * Collects every place one variable name was reported, each stored as tab-separated bid item,
 * phase and row; the constructor records the first place and AddLocation appends the rest.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Takeoffs
{
    public class TakeoffError
    {
        internal string varName { get; set; }

        internal List<string> locations { get; set; }

        public TakeoffError(string variableName, int row, decimal bidItem, decimal phase)
        {
            locations = new List<string>();
            varName = variableName;
            AddLocation(row, bidItem, phase);
        }

        public void AddLocation(int row, decimal bidItem, decimal phase)
        {
            locations.Add(bidItem.ToString() + "\t" + phase.ToString() + "\t" + row.ToString());
        }
    }
}
