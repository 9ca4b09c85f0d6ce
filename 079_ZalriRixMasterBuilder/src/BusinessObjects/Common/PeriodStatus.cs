/*
 * Records a status code for one period of one year. The constructor copies its three integers
 * unchanged, with no range check.
 */
namespace ZalriRix.MasterBuilder.BusinessObjects.Common
{
    public class PeriodStatus
    {
        public int Year { get; set; }
        public int Period { get; set; }
        public int Status { get; set; }

        public PeriodStatus(int year, int period, int status)
        {
            this.Year = year;
            this.Period = period;
            this.Status = status;
        }
    }
}
