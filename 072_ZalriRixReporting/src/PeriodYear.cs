/*
 * Holds a posting year and period pair as two settable integers, which the constructor sets
 * together.
 */
namespace ZalriRix.Reporting
{
    public sealed class PeriodYear
    {
        #region properties

        public int Year { set; get; }
        public int Period { set; get; }

        #endregion

        #region constructors

        public PeriodYear(int year, int period)
        {
            this.Year = year;
            this.Period = period;
        }
        #endregion
    }
}
