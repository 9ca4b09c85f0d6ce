/*
 * Represents an exported entry by phase, vendor, amount and date, and orders such entries
 * numerically. Setting Vendor or Phase keeps the text and caches a decimal from
 * MBString.Str_Num_Val. ExportItemComparer sorts by those cached decimals, not by the text.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public class ExportItem
    {
        public decimal phaseValue = 0;
		public decimal vendorValue = 0;

		public string phaseName = string.Empty;
	    public string vendorName = string.Empty;
        public string Amount = string.Empty;
        public string Date = string.Empty;

        /// <summary>
        /// Phase stays unset, so phaseValue is 0 and these items sort ahead of positive phases.
        /// </summary>
        internal ExportItem(string vendor, string date)
        {
            Vendor = vendor;
            Date = date;
        }
        
        internal ExportItem(string vendor, string amount, string date)
        {
            Vendor = vendor;
            Amount = amount;
            Date = date;
        }

        internal ExportItem(string phase, string vendor, string amount, string date)
        {
            Phase = phase;
            Vendor = vendor;
            Amount = amount;
            Date = date;
        }

        public string Vendor
        {
            get { return vendorName; }
            // Writing vendorName directly skips this step, leaving vendorValue stale.
            set { vendorName = value; vendorValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(value); }
        }

        public string Phase
        {
            get { return phaseName; }
            set { phaseName = value; phaseValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(value); }
        }
    }



    public class ExportItemComparer : IComparer<ExportItem>
    {
        public int Compare(ExportItem item1, ExportItem item2)
        {
            // Equal phases fall back to vendor: phases 2 and 2 with vendors 5 and 3 put vendor 3
            // first.
            if (item1.phaseValue.CompareTo(item2.phaseValue) == 0)
                return (item1.vendorValue.CompareTo(item2.vendorValue));
            else
                return (item1.phaseValue.CompareTo(item2.phaseValue));
        }
    }
}
