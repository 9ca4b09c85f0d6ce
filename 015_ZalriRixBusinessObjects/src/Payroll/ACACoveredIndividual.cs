/*
 * Holds one person's coverage record for a single year as plain settable properties, with one bool
 * per calendar month; nothing here computes or checks any value.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class ACACoveredIndividual
    {
        public int CoverageYear { get; set; }       
        public decimal RecordId { get; set; }
        public string IndividualName { get; set; }
        public int RelationIndex { get; set; }
        public string SSN { get; set; }
        /// <summary>
        /// DOB is a string, so no date parsing or format check happens on this type.
        /// </summary>
        public string DOB { get; set; }
        /// <summary>
        /// The twelve month flags are separate properties rather than an array, so a per-month loop
        /// must name each one; all start false.
        /// </summary>
        public bool CoveredJanuary { get; set; }
        public bool CoveredFebruary { get; set; }
        public bool CoveredMarch { get; set; }
        public bool CoveredApril { get; set; }
        public bool CoveredMay { get; set; }
        public bool CoveredJune { get; set; }
        public bool CoveredJuly { get; set; }
        public bool CoveredAugust { get; set; }
        public bool CoveredSeptember { get; set; }
        public bool CoveredOctober { get; set; }
        public bool CoveredNovember { get; set; }
        public bool CoveredDecember { get; set; }
    }
}
