/*
 * Pairs a posting year with an accounting period as two settable integer properties.
 */
namespace ZalriRix.Reporting
{
    public sealed class PeriodYear
    {
        public int Year { get; set; }
        public int Period { get; set; }

        public PeriodYear(int year, int period)
        {
            Year = year;
            Period = period;
        }
    }
}
