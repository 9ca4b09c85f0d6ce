/*
 * Builds the tab-separated VER and DAT header lines that open an AUF output file. VER joins a
 * version, vendor and program into one line. DAT checks a year and two date strings when it is
 * built, optionally takes a quarter and a month, and joins them all in GetRecord. A quarter or
 * month that was never set is written as an empty field, so both kinds of period still produce the
 * same six-field layout.
 */
using System;
using System.Text;
using ZalriRix.DateUtilities;

namespace ZalriRix.IxteDex.AUF_Records
{
    public class VER
    {
        public decimal GetAufVersion()
        {
            // GetRecord does not call this, so callers must pass the value in themselves; 3.12m is
            // written as "3.12".
            return 3.12m;
        }

        public string GetRecord( decimal aufVersion, string vendor, string program )
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "VER" + "\t" );
            // decimal.ToString() uses the current culture, so the separator in the version field
            // follows the machine's settings.
            sb.Append( aufVersion.ToString() + "\t" );
            sb.Append( vendor + "\t" );
            sb.Append( program );
            return sb.ToString();
        }
    }

    public class DAT
    {
        private string _year = string.Empty;
        private string _quarter = string.Empty;
        private string _month = string.Empty;
        private string _firstDate = string.Empty;
        private string _lastDate = string.Empty;

        public DAT( int year, string firstDate, string lastDate )
        {
            // 1990 itself passes; only earlier years are rejected.
            if ( year < 1990 )
            {
                throw new ArgumentOutOfRangeException( "year", "Year is not valid. Needs to be greater than 1990" );
            }

            // Only the shape of each date is checked, not whether it is a real calendar date; a
            // single-digit month without a leading zero makes the string too short and fails here.
            if ( firstDate.Length != 10 || lastDate.Length != 10 )
            {
                throw new ArgumentOutOfRangeException( "firstDate;lastDate", "Date is not valid. Needs to be 10 characters." );
            }

            // The first and last slash must sit at positions 2 and 5, which forces the mm/dd/yyyy
            // layout; dashes, or a stray third slash, fail here.
            if ( firstDate.IndexOf( "/" ) != 2 || firstDate.LastIndexOf( "/" ) != 5 || 
                 lastDate.IndexOf( "/" ) != 2 || lastDate.LastIndexOf( "/" ) != 5 )
            {
                throw new ArgumentOutOfRangeException( "firstDate;lastDate", "Date is not valid. Needs to be formatted as 'mm/dd/yyyy'." );
            }

            _year = year.ToString();
            _firstDate = firstDate;
            _lastDate = lastDate;
        }

        public void SetMonth( int month )
        {
            if ( month < 1 || month > 12 )
            {
                throw new ArgumentOutOfRangeException( "month", "Month is not valid. Needs to be a number between 1 and 12." );
            }
            _month = month.ToString();
        }

        public void SetQuarter( int quarter )
        {
            if ( quarter < 1 || quarter > 4 )
            {
                throw new ArgumentOutOfRangeException( "quarter", "Quarter is not valid. Needs to be a number between 1 and 4." );
            }
            _quarter = quarter.ToString();
        }

        public string GetRecord()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "DAT" + "\t" );
            // Fields come out as DAT, year, quarter, month, first date, last date, and each fills
            // its place even when empty.
            sb.Append( _year + "\t");
            sb.Append( _quarter + "\t" );
            sb.Append( _month + "\t" );
            // The stored dates are still in mm/dd/yyyy form, and are passed through
            // MBDate.SwapCanadianFormat only when written.
            sb.Append( MBDate.SwapCanadianFormat( _firstDate ) + "\t" );
            sb.Append( MBDate.SwapCanadianFormat( _lastDate ) );
            return sb.ToString();
        }
    }
}
