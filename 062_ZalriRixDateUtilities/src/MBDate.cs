/*
 * Static date helpers that read, build and format dates as text in one of two day/month orders
 * chosen by SetDateFormat. SetDateFormat must run first, because most methods read the shared
 * culture or OutputFormat it sets. Strings are parsed with that culture and written back with
 * OutputFormat, so input and output follow the same order. Dates can also be turned into
 * whole-number Julian day counts (Date2Num) and back again (Num2Date, Num2Day), and those counts
 * feed the weekend and working-day checks. Other helpers apply payment terms, age buckets, fiscal
 * periods and quarters, and turn clock text into decimal hours.
 */
using System;
using System.Globalization;

namespace ZalriRix.DateUtilities
{
	/// <summary>
	/// All members are static and share culture, info and OutputFormat, so a SetDateFormat call
	/// changes the behaviour of every later call in the process.
	/// </summary>
	public class MBDate
	{
		/// <summary> output format </summary>
		public static string OutputFormat = String.Empty;
		/// <summary>
		/// Stays null until SetDateFormat runs, and any method that reads culture.Name before then
		/// throws a NullReferenceException.
		/// </summary>
		private static CultureInfo culture = null;
		/// <summary>
		/// This one culture-independent format object is reused by every SetDateFormat call: its
		/// ShortDatePattern is overwritten and it is attached to the newly built culture.
		/// </summary>
		static DateTimeFormatInfo info = new DateTimeFormatInfo();

		/// <summary>
		/// Only the exact, case-sensitive "US" selects month-first order; any other value,
		/// including "us" or null, selects day-first order.
		/// </summary>
		public static void SetDateFormat( string country )
		{
			if (country == "US")
			{
				OutputFormat = "MM/dd/yyyy";
				culture = new CultureInfo("en-US");
			}
			else
			{
				OutputFormat = "dd/MM/yyyy";
				culture = new CultureInfo("en-CA");
			}

			// The pattern is set on info before info is attached, so every later parse through
			// culture reads day and month in the same order that OutputFormat writes them.
			info.ShortDatePattern = OutputFormat;
			culture.DateTimeFormat = info;
		}

		public static string CurDte()
		{
			return DateTime.Today.ToString(OutputFormat);
		}

		/// <summary>
		/// Date and time come from separate clock reads, and the time part uses the current thread
		/// culture's long time pattern rather than culture.
		/// </summary>
		public static string CurDateTimeNow()
		{
			string curDte = CurDte();
			string curTime = DateTime.Now.ToLongTimeString();
			return curDte + " " + curTime;
		}

		/// <summary>
		/// Returns false for unparsable text, reading day and month in the order set by
		/// SetDateFormat.
		/// </summary>
		public static bool MbIsDate( string date )
		{
			DateTime tmpDate;
			return DateTime.TryParse( date, culture, DateTimeStyles.AssumeLocal, out tmpDate );
		}

		/// <summary>
		/// After MbIsDate, each date part is parsed again by its own helper, and an invalid string
		/// yields 0 rather than an error; for example 01/01/2000 in US order gives Julian day
		/// 2451545.
		/// </summary>
		public static int Date2Num( string DteStr )
		{
			int ret = 0;
			if( MbIsDate( DteStr ) )
			{
				int sec = 0;
				int tmp_yr = GetYearValue( DteStr );
				int tmp_mo = GetMonthValue( DteStr );
				int tmp_dy = GetDayValue( DteStr );
				sec = JulianDate( tmp_yr , tmp_mo, tmp_dy );
				if( sec >= 0 )
				{
					ret = sec ;
				}
			}
			return ret;
		}

		/// <summary>
		/// Reverses Date2Num through GetGregorianDate, so Num2Date(2451545) gives 01/01/2000 in US
		/// order.
		/// </summary>
		public static string Num2Date( int JulDte )
		{
			return GetDate(JulDte).ToString(OutputFormat);
		}

		public static DayOfWeek Num2Day( int JulDte )
		{
			return GetDate(JulDte).DayOfWeek;
		}

		/// <summary>
		/// A SatWrk or SunWrk of -1 flags that weekend day. When Dtt is nonzero, only a flagged
		/// weekend day counts as working and weekdays give false; when Dtt is zero, weekdays and
		/// unflagged weekend days count. A positive Lin together with a nonzero Lnt inverts the
		/// answer. So a flagged Saturday with Dtt 0 gives false, or true when Lin and Lnt are both
		/// 1.
		/// </summary>
		public static bool IsWorkingDate( int Lin, int Dte, int Dtt, int Lnt, int SatWrk, int SunWrk )
		{
			bool retVal = false ;
			bool SatCheck = false;
			bool SunCheck = false;

			if( SatWrk == -1 )
			{
				SatCheck = true;
			}
			if( SunWrk == -1 )
			{
				SunCheck = true;
			}

			if( Dtt != 0 )
			{
				if( Num2Day( Dte ) == DayOfWeek.Sunday )
				{
					retVal = SunCheck;
				}
				else if( Num2Day( Dte ) == DayOfWeek.Saturday )
				{
					retVal = SatCheck;
				}
			}
			else
			{
				if( Num2Day( Dte ) == DayOfWeek.Sunday )
				{
					if( SunCheck == false )
					{
						retVal = true ;
					}
				}
				else if( Num2Day( Dte ) == DayOfWeek.Saturday )
				{
					if( SatCheck == false )
					{
						retVal = true ;
					}
				}
				else
				{
					retVal = true ;
				}
			}
			if( ( Lin > 0 ) && ( Lnt != 0 ) )
			{
				retVal =  !retVal ;
			}
			return retVal;
		}

		public static string FormatDate( DateTime date )
		{
			return date.ToString( OutputFormat );
		}

		/// <summary>
		/// Returns an empty string, not null, when ValidateAndFormat rejects the input.
		/// </summary>
		public static string FormatDate( string date )
		{
			string formattedDate = String.Empty ;
			if( ValidateAndFormat( date , out formattedDate ))
				return formattedDate;

			return String.Empty ;
		}

		/// <summary>
		/// Loose input such as 3-7-24 or 030724 is rebuilt in the culture's order and, if it then
		/// parses, written out in OutputFormat. In US order 3-7-24 becomes 03/07/2024: separators
		/// turn into slashes, the pieces are padded, and the two-digit year takes the current
		/// year's first two digits.
		/// </summary>
		public static bool ValidateAndFormat( string date, out string formattedDate)
		{
			formattedDate = String.Empty;

			if (String.IsNullOrEmpty(date))
				return false;

			date = date.Trim();
			// Dots, spaces and dashes all become slashes, so ParseOutThePieces only has to split
			// on one separator.
			date = date.Replace(".", "/");
			date = date.Replace(" ", "/");
			date = date.Replace("-", "/");

			string day = String.Empty;
			string month = String.Empty;
			string year = String.Empty;

			// Text with no separator at all is read as fixed-width digits instead.
			if( date.IndexOf("/") > -1)
			{
				ParseOutThePieces(date, out day, out month, out year);
			}
			else
			{
				ParseOutThePiecesNoSlash(date, out day, out month, out year);
			}

			// The pieces are rejoined in the culture's order so TryParse reads them as they were
			// split; the -1 pieces from rejected input make TryParse fail and the method return
			// false.
			if (culture.Name == "en-US")
			{
				date = String.Format("{0}/{1}/{2}", month, day, year);
			}
			else
			{
				date = String.Format("{0}/{1}/{2}", day, month, year);
			}

			DateTime tmpDate;
			if (DateTime.TryParse(date, culture, DateTimeStyles.AssumeLocal, out tmpDate))
			{
				formattedDate = FormatDate(tmpDate);
				return true;
			}

			return false;
		}

		#region "Private functions"

		/// <summary>
		/// Accepts only 4, 6 or 8 characters: two digits each for the first two parts in culture
		/// order, then either no year (the current year is used), a two-digit year or a four-digit
		/// year. Any other length gives -1 for every piece. For example 150324 in day-first order
		/// gives day 15, month 03 and year 24, which is then prefixed with the current century
		/// digits.
		/// </summary>
		private static void ParseOutThePiecesNoSlash(string date, out string day, out string month, out string year)
		{
			if (date.Length == 4 || date.Length == 6 || date.Length == 8)
			{
				if (culture.Name == "en-US")
				{
					month = date.Substring(0, 2);
					day = date.Substring(2, 2);
				}
				else
				{
					day = date.Substring(0, 2);
					month = date.Substring(2, 2);
				}

				if (date.Length == 4)
				{
					year = DateTime.Today.Year.ToString();
				}
				else
				{
					year = date.Substring(4);
					if (year.Length == 2)
					{
						// The two-digit year borrows the first two digits of the current year.
						year = DateTime.Today.Year.ToString().Substring(0, 2) + year;
					}
				}
			}
			else
			{
				day = "-1";
				month = "-1";
				year = "-1";
			}
		}

		/// <summary>
		/// Splits on the first and last slash. A single slash means only the first two parts were
		/// given, and a trailing slash also falls back to the current year. A one-digit day or
		/// month is padded, so 7/3/2024 gives 07 and 03.
		/// </summary>
		private static void ParseOutThePieces(string date, out string day, out string month, out string year)
		{
			int first = date.IndexOf("/");
			int last = date.LastIndexOf("/");

			string part1 = AddLeadingZero(date.Substring(0, first));
			string part2;
			if (first == last)
			{
				part2 = date.Substring(first + 1);
			}
			else
			{
				part2 = date.Substring(first + 1, last - (first + 1));
			}

			part2 = AddLeadingZero(part2);

			if (culture.Name == "en-US")
			{
				month = part1;
				day = part2;
			}
			else
			{
				day = part1;
				month = part2;
			}

			if ((first == last) || (date.EndsWith("/")))
			{
				year = DateTime.Today.Year.ToString();
			}
			else
			{
				year = date.Substring(last + 1);
				if (year.Length == 2)
				{
					year = DateTime.Today.Year.ToString().Substring(0, 2) + year;
				}
			}
		}
		#endregion

		/// <summary>
		/// Buckets the whole days from Dte to Cdt: 0 or fewer gives 1, 1-30 gives 2, 31-60 gives 3,
		/// 61-90 gives 4, 91-120 gives 5 and more gives 6, and the result is then capped at Max. A
		/// 45-day gap gives 3 with Max 4, or 2 with Max 2. Both strings must parse, or
		/// DateTime.Parse throws.
		/// </summary>
		public static int Dte_Age_Dte( int Max, string Cdt, string Dte )
		{
			int Agg = 0 ;
			DateTime Dtes = DateTime.Parse(Dte , culture);
			DateTime Cdts = DateTime.Parse(Cdt , culture);
			TimeSpan Ttl = new TimeSpan(  Cdts.Ticks - Dtes.Ticks ); 

			if( Ttl.Days > 120)
			{
				Agg = 6 ;
			}
			else if( Ttl.Days > 90)
			{
				Agg = 5 ;
			}
			else if( Ttl.Days > 60)
			{
				Agg = 4 ;
			}
			else if( Ttl.Days > 30)
			{
				Agg = 3 ;
			}
			else if( Ttl.Days > 0)
			{
				Agg = 2 ;
			}
			else
			{
				Agg = 1 ;
			}
 
			return Math.Min( Agg , Max );
		}

		/// <summary>
		/// Pst numbers the periods of the fiscal year ending at fscYrd, so period 12 is the
		/// year-end month and period 1 is eleven months earlier. With fscYrd 12/31/2024 in US order
		/// and Pst 3, the date moves back nine months to 03/31/2024; the method returns 03/24 and
		/// sets Cdt to 03/31/2024. Cdt is left unchanged when Pst is 0 or below or when fscYrd is
		/// not a date, and an invalid fscYrd returns an empty string.
		/// </summary>
		public static string Dte_Cst_Prd( int Pst , ref string Cdt, string fscYrd )
		{
			if( Pst <= 0)
			{
				return "Prior Year" ;
			}

			string Cst_Prd = String.Empty;
			if( MbIsDate(fscYrd) )
			{
				DateTime fmttedDte = DateTime.Parse(fscYrd , culture).AddMonths(Pst - 12);
				// For a four-digit year, Substring(2) keeps the last two digits.
				Cst_Prd = AddLeadingZero(fmttedDte.Month) + "/" + fmttedDte.Year.ToString().Substring(2);
				Cdt = GetLastDayOfMonth(fmttedDte);
			}
			return Cst_Prd;
		}

		#region "Julian dates, work dates and num values"

		/// <summary> Get the Julian date value </summary>
		/// <param name="y">Year</param>
		/// <param name="m">Month</param>
		/// <param name="d">Day</param>
		/// <returns>Julian Date</returns>
		private static int JulianDate(int y, int m, int d)
		{
			// January and February are counted as months 13 and 14 of the previous year, which
			// places the leap day at the end of the counted year. For 2000-01-01 this gives m 13,
			// y 1999, A 19 and B -13, and 730134 + 428 + 1 + 1720995 - 13 = 2451545.
			if ((m == 1) || (m == 2))
			{
				m = (m + 12);
				y = (y - 1);
			}

			int A = (y / 100);
			// B is the Gregorian correction for the century years that skip a leap day.
			int B = (2 - A + (A / 4));
			int C = ((int)(365.25 * y) + (int)(30.6001 * (m + 1)) + d + 1720995 + B);
			return C;
		}

		/// <summary>
		/// Get the date of an astronomical Julian Day.
		/// </summary>
		/// <param name="jd"></param>
		/// <param name="Year"></param>
		/// <param name="Month"></param>
		/// <param name="Day"></param>
		private static void GetGregorianDate(int jd, out int Year, out int Month, out int Day)
		{
			// Inverts JulianDate. Because jd is a whole number, adding 0.5 and then flooring gives
			// jd back, so YY starts at 0 and the hour, minute and second values are always 0.
			// Tracing 2451545 gives alpha 15, AA 2451558, BB 2453082, CC 6715, A_8 2452653 and A_9
			// 14, which yield day 1, month 14 - 13 = 1 and year 6715 - 4715 = 2000.
			double FinalDate1, zz, YY, MM, alpha, AA,DD,HH, MI,SS, BB, CC, A_8, A_9, hold; 

			FinalDate1 = jd +.5;
			zz = Math.Floor(FinalDate1);
			YY = jd-zz; 
			AA=0;
			alpha = (int)((zz - 1867216.25)/36524.25);
			AA=zz+1+alpha-(int)(alpha/4);
			BB=AA+1524;
			CC=(int)((BB-122.1)/365.25);
			A_8=(int)(365.25*CC);
			A_9=(int)((BB-A_8)/30.6001);
			DD = (BB-A_8-(int)(30.6001*A_9)+YY);
			hold = DD-Math.Floor(DD); // to get the time
			hold *=24; // Making it Hours
			HH=Math.Floor(hold); // Taking only the hour value
			hold -= Math.Floor(hold); 
			hold *=60;
			MI=Math.Floor(hold); // minute value
			hold -= Math.Floor(hold);
			hold *=60;
			SS = Math.Floor(hold); // Second value
			// A_9 values of 14 and 15 are the shifted January and February, and the year check
			// below takes one less from CC for those months.
			if (A_9 < 13.5)
			{
				MM= A_9-1;
			}
			else
			{
				MM=A_9-13;
			}
			if (MM > 2.5)
			{
				YY= CC-4716;
			}
			else
			{
				YY=CC-4715;
			}
			Year = (int)YY;
			Month=(int)MM;
			Day=(int)DD;
		}

		/// <summary>
		/// Get the date for the Julian date.
		/// </summary>
		/// <param name="jd">Julian Date code</param>
		/// <returns>Date</returns>
		private static DateTime GetDate(int jd)
		{
			// The date is built through CreateNewDateTime, which formats and reparses it, so
			// culture must already be set.
			int year, month, day;
			GetGregorianDate(jd, out year, out month, out day);
			return CreateNewDateTime(year, month, day);
		}

		/// <summary>
		/// Handles midnight: a start of 12:30AM becomes 0:30AM (0.5), while an end becomes 24:30AM
		/// (24.5), so an end at midnight sorts after every start on the same day.
		/// </summary>
		public static decimal Dte_Tim_Val(string time, bool isStart)
		{
			if (time.StartsWith("12") && time.EndsWith("AM"))
			{
				if (isStart)
					time = "0" + time.Substring(2);
				else
					time = "24" + time.Substring(2);
			}

			return Dte_Tim_Val(time);
		}

		/// <summary> Convert the time from a string value to a decimal value </summary>
		/// <param name="Tim">String representation of a time value</param>
		/// <returns>Time value in decimal form</returns>
		public static decimal Dte_Tim_Val( string Tim )
		{
			// Hours come from before the first colon and minutes from after it, with AM/PM text
			// removed, and parts that do not parse count as 0. PM adds 12 except to hour 12, so
			// 1:30PM gives 13 + 30/60 = 13.5 and 12:15PM gives 12.25. Without a colon, the whole
			// text is the hour.
			decimal rTim = 0 ;
			decimal lTim = 0 ;
			bool PMTim = false;
			int sepval = 0 ;
			sepval = Tim.IndexOf(':') + 1 ;
			if ( Tim.IndexOf("PM") >= 0 ) 
			{
				PMTim = true;
			}
			if( sepval > 0)
			{
				lTim =  GetIntValue( Tim.Substring(0 , sepval - 1 ) ) ;
				rTim =  GetIntValue( Tim.Substring(sepval).Replace("PM","").Replace("AM","")) ;
			}
			else
			{
				lTim = GetIntValue( Tim.Replace("PM","").Replace("AM","") ) ;
				rTim = 0 ;
			}
			if( (PMTim == true) & (lTim != 12) )
			{
				lTim = lTim + 12 ;
			}
			return ( lTim + ( rTim / 60 ) );

		}

		/// <summary>
		/// Produces eight digits in year-month-day order, the layout ConvertFromCodeBase slices;
		/// invalid input gives an empty string.
		/// </summary>
		public static string ConvertToCodebase( string date )
		{
			if( MbIsDate(date) )
			{
				DateTime tmpDate = DateTime.Parse(date , culture);
				return tmpDate.ToString("yyyyMMdd");
			}
			return String.Empty;
		}
		#endregion

		#region "Terms New Due Date"
		/// <summary>
		/// Converts the string representation of the specified date, new Due date, to its DateTime equivalent.
		/// </summary>
		/// <param name="oldDate"></param>
		/// <param name="termDate"></param>
		/// <returns></returns>
		public static string Dte_New_Trm( string oldDate, string termDate )
		{
			// termDate is a count followed by a two-letter unit, matched case-insensitively: DY
			// adds days, TH moves to that day of the next month, MO adds months, and any other
			// unit gives an empty string. For example 30DY adds 30 days and 15TH gives the 15th of
			// the following month. An invalid oldDate returns today's date instead, and a blank
			// term returns oldDate as given.
			if( MbIsDate( oldDate ) )
			{
				if (termDate.Trim() == String.Empty)
				{
					return oldDate;
				}
				else
				{
					int termValue = 0;
					// A term of two characters or fewer has no count, so its unit applies with 0.
					if( termDate.Length > 2 )
					{
						termValue = GetIntValue(termDate.Substring(0, termDate.Length - 2));
					}

					if (termDate.ToUpper().EndsWith("DY"))
					{
						DateTime olddate = DateTime.Parse(oldDate, culture);
						DateTime newDueDate = olddate.AddDays(termValue);
						return newDueDate.ToString(OutputFormat);
					}
					else if (termDate.ToUpper().EndsWith("TH"))
					{
						return SetNewDateToTermDayNextMonth(oldDate, termValue);
					}
					else if (termDate.ToUpper().EndsWith("MO"))
					{
						DateTime olddate = DateTime.Parse(oldDate, culture);
						return olddate.AddMonths(termValue).ToString(OutputFormat);
					}
					else
					{
						return String.Empty;
					}
				}
			}
			else
			{
				return CurDte();
			}
		}

		/// <summary> Get the integer value </summary>
		/// <param name="data">String representation of the whole number</param>
		/// <returns>Whole number</returns>
		private static int GetIntValue(string data)
		{
			int number = 0;

			// A failed parse leaves number at 0, so non-numeric text counts as zero.
			int.TryParse(data, out number);

			return number;
		}

		/// <summary> Intelligently handles the end of month pay dates. </summary>
		/// <param name="oldDate">The character representation of the date</param>
		/// <param name="termDayNumber">The zero-padded day of the month for the payment due date</param>
		/// <returns>character representation of date</returns>
		private static string SetNewDateToTermDayNextMonth(string oldDate, int termDayNumber)
		{
			DateTime olddat = DateTime.Parse(oldDate, culture);
			DateTime newtrm = olddat.AddMonths(1);
			// adder undoes any clamping by AddMonths, so adding termDayNumber - olddat.Day + adder
			// puts newtrm on day termDayNumber of its month, and the loop below then pulls an
			// overflow back to that month's last day.
			int adder = olddat.Day - newtrm.Day;
			int OriginalMonth = newtrm.Month;

			//Bump it up termnoofdays - (oldDate.day - addMonths(1).day)
			//so if you set pay date to EOM in jan and add 1, addmonths(1) = 2/28
			//but termnoofdays = 31 - that sets new date to 3/31 (not good)
			//we take 31 - 28 = 3 then subtract from termnoofdays to get 28 to add to 2/28
			newtrm = newtrm.AddDays(termDayNumber - olddat.Day + adder);

			//In the case of end of Months, we wanted to make sure a 2/31 is set to 2/28
			while (newtrm.Month > OriginalMonth)
			{
				//so we subtract 1
				newtrm = newtrm.AddDays(-1);
			}
			return newtrm.ToString(OutputFormat);
		}
		#endregion

		/// <summary>
		/// Unlike IsWorkingDate, this takes plain off-day flags: a weekday is always open, and a
		/// weekend day is open unless its flag is set. The serial number goes out through Num2Date
		/// and back in through Parse.
		/// </summary>
		public static bool Is_Working_Today( int lngScheduleDate, bool blnSatOff, bool blnSunOff )
		{
			//determine which day of week and if office is open for the business on that day
			DateTime dDate = DateTime.Parse(Num2Date( lngScheduleDate ), culture);
			switch (dDate.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					return !blnSunOff;
				case DayOfWeek.Saturday:
					return !blnSatOff;
				default:
					return true;
			}
		}

		/// <summary>
		/// A linear scan for an exact serial match, so an empty array gives false.
		/// </summary>
		public static bool Is_Header_Exception( int[] alngExceptionDay, int lngScheduleDate )
		{
			//have to go thru the entire array to find out
			for( int i = 0 ; i < alngExceptionDay.Length ; i++ )
			{
				if( alngExceptionDay[i] == lngScheduleDate )
				{
					return true;
				}
			}
			return false;
		}

		#region "Quarter"
		public static int Dte_Dft_Qtr( string date )
		{
			return Dte_Dft_Qtr( DateTime.Parse(date , culture) );
		}
		/// <summary>
		/// Months 1-3 give quarter 1, months 4-6 give quarter 2, and so on; August gives (7 / 3) +
		/// 1 = 3.
		/// </summary>
		public static int Dte_Dft_Qtr( DateTime date )
		{
			int currentMonth = date.Month - 1;
			return (currentMonth/ 3) + 1;
		}
		#endregion
		#region "Dates"
		public static string GetLastDayOfMonth()
		{
			return GetLastDayOfMonth(DateTime.Now);
		}

		public static string GetLastDayOfMonth(string date)
		{
			return GetLastDayOfMonth(DateTime.Parse(date, culture));
		}

		/// <summary>
		/// Moves to the first of the next month and back one day, so leap years need no special
		/// case: February 2024 yields 02/29/2024 in US order.
		/// </summary>
		public static string GetLastDayOfMonth(DateTime date)
		{
			DateTime newDate = CreateNewDateTime(date.Year, date.Month, 1);
			DateTime nextMonth = newDate.AddMonths(1);
			nextMonth = nextMonth.AddDays(-1);
			return nextMonth.ToString(OutputFormat);
		}

		/// <summary>
		/// Uses the current year; a month outside 1-12 makes the built string unparsable, so
		/// DateTime.Parse throws.
		/// </summary>
		public static string GetLastDayOfMonth(int month)
		{
			DateTime newDate;
			DateTime curDate = DateTime.Now;
			newDate = CreateNewDateTime(curDate.Year, month, 1);
			DateTime nextMonth = newDate.AddMonths(1);
			nextMonth = nextMonth.AddDays(-1);
			return nextMonth.ToString(OutputFormat);
		}

		public static string GetFirstDayOfMonth()
		{
			DateTime date = DateTime.Now;
			DateTime newDate = CreateNewDateTime(date.Year, date.Month, 1);
			return FormatDate(newDate);
		}

		public static string GetFirstDayOfMonth(string date)
		{
			return GetFirstDayOfMonth(DateTime.Parse(date, culture));
		}

		public static string GetFirstDayOfMonth(DateTime date)
		{
			DateTime newDate = CreateNewDateTime(date.Year, date.Month, 1);
			return FormatDate(newDate);
		}

		public static string GetFirstDayOfMonth(int month)
		{
			DateTime date = DateTime.Now;
			DateTime newDate = CreateNewDateTime(date.Year, month, 1);
			return FormatDate(newDate);
		}
		#endregion

		#region  "Format"

		/// <summary>
		/// Any text that DateTime.Parse accepts under culture is rewritten in OutputFormat, and
		/// unparsable text throws instead of returning empty.
		/// </summary>
		public static string FormatLongDate(string longDate)
		{
			DateTime date = DateTime.Parse(longDate, culture);
			return date.ToString(OutputFormat);
		}

		/// <summary>
		/// Only the listed days change the suffix, so 11, 12 and 13 keep th.
		/// </summary>
		public static string GetDayOfMonthSuffix(int dayOfMonth)
		{
			string suffix = "th";
			if ((dayOfMonth == 1) || (dayOfMonth == 21) || (dayOfMonth == 31))
			{
				suffix = "st";
			}
			else if (dayOfMonth == 2 || dayOfMonth == 22)
			{
				suffix = "nd";
			}
			else if (dayOfMonth == 3 || dayOfMonth == 23)
			{
				suffix = "rd";
			}
			return suffix;
		}
		#endregion

		#region "Add Days, Months, Years"
		/// <summary>
		/// Invalid input returns an empty string, and AddMonths and AddYears below follow the same
		/// rule.
		/// </summary>
		public static string AddDays(string date, int days)
		{
			if (MbIsDate(date))
			{
				return FormatDate(DateTime.Parse(date, culture).AddDays(days));
			}
			return String.Empty;
		}

		public static string AddMonths(string date, int months)
		{
			if (MbIsDate(date))
			{
				return FormatDate(DateTime.Parse(date, culture).AddMonths(months));
			}
			return String.Empty;
		}

		public static string AddYears(string date, int years)
		{
			if (MbIsDate(date))
			{
				return FormatDate(DateTime.Parse(date, culture).AddYears(years));
			}
			return String.Empty;
		}

		public static string Tomorrow()
		{
			return FormatDate(DateTime.Today.AddDays(1));
		}
		#endregion

		#region "Year, Month and Day - Value and String"
		/// <summary>
		/// The numeric getters here return 0 for an invalid date, while the string getters return
		/// an empty string.
		/// </summary>
		public static int GetYearValue(string date)
		{
			if (MbIsDate(date))
			{
				DateTime banana = DateTime.Parse(date, culture);
				return banana.Year;
			}
			return 0;
		}

		public static string GetYear(string date)
		{
			if (MbIsDate(date))
			{
				return (DateTime.Parse(date, culture)).Year.ToString();
			}
			return String.Empty;
		}

		public static int GetMonthValue(string date)
		{
			if (MbIsDate(date))
			{
				return DateTime.Parse(date, culture).Month;
			}
			return 0;
		}

		/// <summary>
		/// The month and day strings are padded to two digits, so 3 becomes 03.
		/// </summary>
		public static string GetMonth(string date)
		{
			if (MbIsDate(date))
			{
				return AddLeadingZero(DateTime.Parse(date, culture).Month);
			}
			return String.Empty;
		}

		public static string GetMonth(DateTime date)
		{
			return AddLeadingZero(date.Month);
		}

		public static int GetDayValue(string date)
		{
			if (MbIsDate(date))
			{
				return DateTime.Parse(date, culture).Day;
			}
			return 0;
		}

		public static string GetDay(string date)
		{
			if (MbIsDate(date))
			{
				return AddLeadingZero(DateTime.Parse(date, culture).Day);
			}
			return String.Empty;
		}

		public static string GetDay(DateTime date)
		{
			return AddLeadingZero(date.Day);
		}
		#endregion

		#region "Format Leading Zero"
		private static string AddLeadingZero(int dateNum)
		{
			return AddLeadingZero(dateNum.ToString());
		}

		/// <summary>
		/// Only a one-character string is padded; longer and empty strings pass through unchanged.
		/// </summary>
		private static string AddLeadingZero(string dateNum)
		{
			if (dateNum.Length == 1)
			{
				return "0" + dateNum.ToString();
			}
			return dateNum.ToString();
		}
		#endregion

		public static string SetToFirstOfTheMonth(string date)
		{
			return SetToFirstOfTheMonth(DateTime.Parse(date, culture));
		}

		/// <summary>
		/// Going back Day - 1 days lands on day 1, so the 17th moves back 16 days.
		/// </summary>
		public static string SetToFirstOfTheMonth(DateTime date)
		{
			date = date.AddDays((date.Day * -1) + 1);
			return date.ToString(OutputFormat);
		}

		/// <summary>
		/// Reverses ConvertToCodebase by slicing fixed positions without validating, so input
		/// shorter than eight characters makes Substring throw ArgumentOutOfRangeException.
		/// </summary>
		public static string ConvertFromCodeBase(string codebase)
		{
			if (!String.IsNullOrEmpty(codebase))
			{
				if (culture.Name == "en-US")
				{
					return (codebase.Substring(4, 2) + "/" + codebase.Substring(6, 2) + "/" + codebase.Substring(0, 4));			
				}
				else
				{
					return (codebase.Substring(6, 2) + "/" + codebase.Substring(4, 2) + "/" + codebase.Substring(0, 4));			
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Indicates to put end of month check dates on the 15th.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static string GetMiddleDayOfMonth(DateTime date)
		{
			// February uses the 14th and every other month the 15th; adding 14 or 15 minus the
			// current day lands on that day.
			if (date.Month == 2)
			{
				DateTime middleDate = date.AddDays((date.Day * -1) + 14);
				return middleDate.ToString(OutputFormat);
			}
			else
			{
				DateTime middleDate = date.AddDays((date.Day * -1) + 15);
				return middleDate.ToString(OutputFormat);
			}
		}

		/// <summary>
		/// Day and month names come from the current thread culture, since no format provider is
		/// passed; only the order of the parts follows culture.
		/// </summary>
		public static string SpellOutLongDate(DateTime date)
		{
			if (culture.Name == "en-US")
			{
				return date.ToString("dddd, MMMM dd, yyyy");
			}
			else
			{
				return date.ToString("dddd, dd MMMM, yyyy");
			}
		}

		/// <summary>
		/// The year is found by parsing CurDte back through culture, which works because both use
		/// the order in OutputFormat.
		/// </summary>
		public static string GetLastDayOfYear()
		{
			if (culture.Name == "en-US")
			{
				return "12/31/" + GetYear(CurDte());
			}
			else
			{
				return "31/12/" + GetYear(CurDte());
			}
		}

		public static int ReverseDate(string date)
		{
			if (MbIsDate(date))
			{
				// The output order is year, month, day, so the numbers sort in date order.
				return int.Parse(DateTime.Parse(date, culture).ToString("yyyyMMdd"));
			}
			return 0;
		}

		/// <summary>
		/// month is placed before or after day 01 in culture order and then padded by FormatDate,
		/// so 3 and 2024 give 03/01/2024 in US order; an invalid month or year gives an empty
		/// string.
		/// </summary>
		public static string CreateDate(string month, string year)
		{
			string date = String.Empty;
			if (culture.Name == "en-US")
			{
				date = month + "/01/" + year;
			}
			else
			{
				date = "01/" + month + "/" + year;
			}

			if (MbIsDate(date))
			{
				return FormatDate(date);
			}
			return String.Empty;
		}

		/// <summary>
		/// Builds text in culture order and parses it, so SetDateFormat must have run first; an
		/// impossible value such as month 13 makes DateTime.Parse throw.
		/// </summary>
		public static DateTime CreateNewDateTime(int year, int month, int day)
		{
			string date = CreateNewDateString(year, month, day);
			return DateTime.Parse(date, culture);
		}

		public static string CreateNewDateString(int year, int month, int day)
		{
			// US culture info displays month/day/year, Canada displays day/month/year
			// so, we need to compensate by manipulating the order of the parameters.

			string date;
			if (culture.Name == "en-US")
			{
				date = month + "/" + day + "/" + year;
			}
			else
			{
				date = day + "/" + month + "/" + year;
			}
			return date;
		}

		/// <summary>
		/// Throws on unparsable text, unlike the helpers guarded by MbIsDate.
		/// </summary>
		public static DateTime Parse(string date)
		{
			return DateTime.Parse(date, culture);
		}

		/// <summary>
		/// Acts only in day-first mode on a valid date, and it slices fixed positions, so the input
		/// needs two-digit day and month with slashes at positions 2 and 5, as OutputFormat
		/// produces. For example 07/03/2024 becomes 03/07/2024; any other input comes back
		/// unchanged.
		/// </summary>
		public static string SwapCanadianFormat(string date)
		{
			// Swaps a 'dd/MM/yyyy' date into 'MM/dd/yyyy' order.
			if (OutputFormat == "dd/MM/yyyy" && MbIsDate(date))
			{
				string day = date.Substring(0, 2);
				string month = date.Substring(3, 2);
				string year = date.Substring(6);
				date = month + "/" + day + "/" + year;
			}
			return date;
		}
	}
}
