#region Using directives

using System;
using System.Linq;
using System.Globalization;

#endregion

namespace ZalriRix.DateUtilities
{
    /// <summary>
    /// Globlization enabled set of date Methods
    /// </summary>
    public class MBDate
    {
        /// <summary>
        /// Call this to change the format of dates in and out of the date routines.
        /// </summary>
        /// <param name="country"></param>
        public static void SetDateFormat(string country)
        {
            // Any value other than the exact string "US", including null or lowercase "us",
            // selects the day-first Canadian layout.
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
            // Parsing with culture then follows OutputFormat rather than the culture's built-in
            // short date, which keeps input and output in the same day and month order.
            info.ShortDatePattern = OutputFormat;
            culture.DateTimeFormat = info;
        }

        /// <summary>
        /// Use for displaying the current date in string format
        /// </summary>
        /// <returns></returns>
        public static string CurDte()
        {
            // Uses the default thread culture's separator; with OutputFormat empty before
            // SetDateFormat, the output is the general date and time pattern.
            return DateTime.Today.ToString(OutputFormat);
        }

        /// <summary>
        /// Gets the current date and time in the format 05/04/2017 10:13:18 PM
        /// </summary>
        /// <returns></returns>
        public static string CurDateTimeNow()
        {
            string date = CurDte();
            string time = DateTime.Now.ToLongTimeString();
            
            return date + " " + time;
        }

        /// <summary>
        /// Checks to be sure the date being passed in is Valid.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static bool MbIsDate(string date)
        {
            bool isValid = false;

            DateTime dt;

            if (DateTime.TryParse(date, culture, DateTimeStyles.AssumeLocal, out dt))
            {
                // limit the year
                if (dt.Year >= 1753 && dt.Year <= 9999)
                    isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Date2Num takes a standard format date string and returns a julian date.  Returns 0 if the passed in data is not a valid date or if the passed in data isn't a julian date
        /// </summary>
        /// <param name="DteStr"></param>
        /// <returns></returns>
        public static int Date2Num(string DteStr)
        {
            int result = 0;

            if (MbIsDate(DteStr))
            {
                int jd = 0;
                // Each Get*Value call runs MbIsDate and parses the string again, so one call here
                // parses the same text four times.
                int yr = GetYearValue(DteStr);
                int mo = GetMonthValue(DteStr);
                int da = GetDayValue(DteStr);
                jd = JulianDate(yr, mo, da); // Returns a julian date

                // JulianDate returns a positive number for any year MbIsDate allows, so this check
                // never lets a negative value reach the caller; 0 only means an invalid date
                // string.
                if (jd >= 0)
                {
                    result = jd;
                }
            }

            return result;
        }

        /// <summary>
        /// Convert a julian date to a standard format date string
        /// </summary>
        /// <param name="JulDte">julian date</param>
        /// <returns></returns>
        public static string Num2Date(int JulDte)
        {
            return GetDate(JulDte).ToString(OutputFormat);
        }

        /// <summary>
        /// Returns the day of the week for the passed julian date
        /// </summary>
        /// <param name="JulDte"></param>
        /// <returns></returns>
        public static DayOfWeek Num2Day(int JulDte)
        {
            return GetDate(JulDte).DayOfWeek;
        }

        /// <summary>
        /// Determines whether the date is included as a working date by taking into account
        /// company calendar settings and careplan settings.
        /// </summary>
        public static bool IsWorkingDate(int Lin, int Dte, int Dtt, int Lnt, int SatWrk, int SunWrk)
        {
            bool IsWorkingDate = false;
            bool bSatWrk = false;
            bool bSunWrk = false;
            // Only -1 turns a flag on, which matches the VB convention for True; 1 or any other
            // value counts as off.
            if (SatWrk == -1)
            {
                bSatWrk = true;
            }
            if (SunWrk == -1)
            {
                bSunWrk = true;
            }
            // When Dtt is nonzero a weekday leaves the result false, and weekends simply copy the
            // work flags.
            if( Dtt != 0 )
			{	//not a trigger on service date
				if(Num2Day(Dte) == 0 )
				{	//sunday
					IsWorkingDate = bSunWrk;
				}
				else if( Num2Day(Dte) == DayOfWeek.Saturday )
				{	//saturday
					IsWorkingDate = bSatWrk;
				}
			}
			else
			{	//Trigger on service date
				// With Dtt equal to 0 the weekend test is inverted: a Sunday counts as working
				// only when SunWrk is not -1, and every weekday counts.
				if(Num2Day(Dte) == 0 )
				{	//sunday
					if( !bSunWrk )
					{
						IsWorkingDate = true;
					}
				}
				else if( Num2Day(Dte) == DayOfWeek.Saturday )
				{	//saturday
					if( !bSatWrk )
					{
						IsWorkingDate = true;
					}
				}
				else
				{
					IsWorkingDate = true;
				}//if Weekday(Dte) != Sunday
			}//if Dtt != 0
			// Lnt only flips the result when Lin is positive; with Lin at 0 or below, Lnt is
			// ignored.
			if( Lin > 0 )
			{
				if( Lnt != 0 )
				{
					IsWorkingDate = !(IsWorkingDate);
				}
			}
            return IsWorkingDate;
        }

        /// <summary>
        /// Takes a string in a number of different formats and manipulates them into a standard format,
        /// setting the date format is strongly suggested.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string FormatDate(DateTime date)
        {
            return date.ToString(OutputFormat);
        }

        /// <summary>
        /// Takes a string in a number of different formats and manipulates them into a standard format, setting the date format is strongly suggested.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string FormatDate(string date)
        {
            string formattedDate = string.Empty;

            if (ValidateAndFormat(date, out formattedDate))
            {
                return formattedDate;
            }

            return string.Empty;
        }

        /// <summary>
        /// Helper method for all date formatting. Returns false if unable to correctly format a date.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="formattedDate"></param>
        /// <returns></returns>
        public static bool ValidateAndFormat(string date, out string formattedDate)
        {
            formattedDate = string.Empty;
            if (string.IsNullOrEmpty(date))
            {
                return false;
            }

            // get rid of empty spaces and replace any odd characters with /
            date = date.Trim();
            // Dots, spaces and dashes are all turned into slashes so that a single split rule
            // covers "1.5.2020", "1 5 2020" and "1-5-2020".
            date = date.Replace(".", "/");
            date = date.Replace(" ", "/");
            date = date.Replace("-", "/");

            string day = string.Empty, month = string.Empty, year = string.Empty;

            // With no separator the text is read as packed digits (ddmm, ddmmyy, ddmmyyyy, or
            // month first for en-US); any other length gives "-1" pieces and the parse fails.
            if (date.IndexOf("/") > -1)
            {
                ParseOutThePieces(date, out day, out month, out year);
            }
            else
            {
                ParseOutThePiecesNoSlash(date, out day, out month, out year);
            }

            // reorganize day month and year property for culture info based formatting
            if (culture.Name == "en-US")
            {
                // The pieces are rebuilt in the culture's own order, so the TryParse below reads
                // them the same way the user typed them.
                date = string.Format("{0}/{1}/{2}", month, day, year);
            }
            else
            {
                date = string.Format("{0}/{1}/{2}", day, month, year);
            }

            // we've got all the info we need, let's check the date and return the result
            DateTime formatted;
            if(DateTime.TryParse(date, culture, DateTimeStyles.AssumeLocal, out formatted))
            {
                // Limit the years for the database
                int year2 = formatted.Year;
                // The same year limits as MbIsDate, so a value that passes this check is also
                // accepted by MbIsDate.
                if (year2 < 1753 || year2 > 9999)
                    return false;

                // always return the same format
                formattedDate = FormatDate(formatted);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Use when there are no slashes.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        private static void ParseOutThePiecesNoSlash(string date, out string day, out string month, out string year)
        {
            if (date.Length == 4 || date.Length == 6 || date.Length == 8)
            {
                // parse out the day and month, ignore the year (use the current year but if the culture is en-US then the month goes first)
                if (culture.Name == "en-US")
                {
                    day = date.Substring(2, 2);
                    month = date.Substring(0, 2);
                }
                else
                {
                    day = date.Substring(0, 2);
                    month = date.Substring(2, 2);
                }

                // Add just the day and the month
                if (date.Length == 4)
                {
                    // Four digits carry only day and month, so the current year is filled in.
                    year = DateTime.Today.Year.ToString();
                    return;
                }

                // Add the day, month and the year
                year = date.Substring(4);
                // A six-digit entry leaves two digits here, which the calendar expands: "150320"
                // turns into year 2020 under the default two-digit-year cutoff of 2029.
                if (year.Length == 2)
                {
                    // this occurs when ddmm YY all in one string. It will gracefully deal with invalid numbers so no need to Get[Type]Value.
                    int yr;
                    // If we can't parse the last two digits into an integer then add the first 2 digits of the current year
                    if (!Int32.TryParse(year, out yr))
                    {
                        // TryParse fails only on non-numeric text, so the result is still rejected
                        // later; prefixing the century just keeps the string in four-digit form.
                        year = DateTime.Today.Year.ToString().Substring(0, 2) + year;
                    }
                    // If we can parse the short year then the .NET culture calendar can turn it into a four digit year
                    else
                    {
                        // Uses the current thread culture's calendar rather than the field
                        // culture, so the cutoff follows the machine's settings.
                        year = CultureInfo.CurrentCulture.Calendar.ToFourDigitYear(yr).ToString();
                    }
                }

                return;
            }

            // can't do anything helpful with all this pain
            day = "-1";
            month = "-1";
            year = "-1";

            return;
        }

        /// <summary>
        /// Used for strings with slashes
        /// </summary>
        /// <param name="date"></param>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        private static void ParseOutThePieces(string date, out string day, out string month, out string year)
        {
            // assume the first part of the string is the day or true month in the case of en-US
            int index = date.IndexOf("/");
            int lastIndex = date.LastIndexOf("/");

            // IndexOf finds a slash here because the caller only routes text containing one; a
            // leading slash leaves an empty first part that the later parse rejects.
            string firstValid = AddLeadingZero(date.Substring(0, index));

            // what about the day
            string secondValid;
            // With a single slash the text after it holds the second part, and the year defaults
            // to the current one below.
            if (index == lastIndex)
            {
                secondValid = date.Substring(index + 1);
            }
            else
            {
                secondValid = date.Substring(index + 1, lastIndex - (index + 1));
            }
            // some tests don't assume that days or months will have double digits in the database
            secondValid = AddLeadingZero(secondValid);

            // what is the month and the day
            if (culture.Name == "en-US")
            {
                month = firstValid;
                day = secondValid;
            }
            else
            {
                day = firstValid;
                month = secondValid;
            }

            // don't know the year if there is only one slash
            if (index == lastIndex || date.EndsWith("/"))
            {
                year = DateTime.Today.Year.ToString();
                return;
            }

            // the year is the part that comes after the last slash, note that if they pass something like
            // xxx/zz/YYYY then the zz is technically the day value.
            year = date.Substring(lastIndex + 1);
            if (year.Length == 2)
            {
                int yr;
                // update the yr variable if successful otherwise we can't parse it so add the first 2 digits of the current year
                if (!Int32.TryParse(year, out yr))
                {
                    year = DateTime.Today.Year.ToString().Substring(0, 2) + year;
                }
                else
                {
                    // If we can parse the int then ask the .NET culture for the 4 digit year
                    year = CultureInfo.CurrentCulture.Calendar.ToFourDigitYear(yr).ToString();
                }
            }
        }

        /// <summary>
        /// Return the days until past maximum, summing days with Dte_Age_Dte will yield the aging statistic in exploded code format
        /// </summary>
        /// <param name="Max">How much time to accumulate before returning a value</param>
        /// <param name="Cdt">A date to compare against</param>
        /// <param name="Dte">The date to compare with a Cdt</param>
        /// <returns></returns>
        public static int Dte_Age_Dte(int Max, string Cdt, string Dte)
        {
            int Dte_Age_Dte = 0;
            DateTime dt1 = DateTime.Parse(Dte, culture);
            DateTime dt2 = DateTime.Parse(Cdt, culture);
            // A positive span means Dte is earlier than Cdt; the days are whole days because both
            // values parse to midnight when no time is given.
            TimeSpan ts = new TimeSpan(dt2.Ticks - dt1.Ticks);

            // Buckets: 0 or less days, or Dte on or after Cdt, gives 1; 1-30 gives 2; 31-60 gives
            // 3; 61-90 gives 4; 91-120 gives 5; over 120 gives 6. For example 45 days late gives
            // 3.
            if (ts.Days > 120)
            {
                Dte_Age_Dte = 6;
            }
            else
            {
                if (ts.Days > 90)
                {
                    Dte_Age_Dte = 5;
                }
                else 
                {
	                if (ts.Days > 60)
	                {
	                    Dte_Age_Dte = 4;
	                }
                    else
                    {
	                    if (ts.Days > 30)
	                    {
	                        Dte_Age_Dte = 3;
	                    }
                        else
                        {
	                        if (ts.Days > 0)
	                        {
	                            Dte_Age_Dte = 2;
	                        }
                            else
                            {
                                Dte_Age_Dte = 1;
                            }	                       
                        }	                    
                    }
                }
            }

            // Max caps the bucket: with Max 3 an item 100 days old still reports 3. A Max below 1
            // makes the result that Max itself.
            return Math.Min(Dte_Age_Dte, Max);
        }

        /// <summary>
        /// Returns the month/year of a fiscal month relative to the current month
        /// </summary>
        /// <param name="Pst"></param>
        /// <param name="Cdt">cut off date may be modified</param>
        /// <param name="fscYrd"></param>
        /// <returns></returns>
        public static string Dte_Cst_Prd(int Pst, ref string Cdt, string fscYrd)
        {
            string getPeriod = string.Empty;
            // A period of zero or below is reported as the prior year and leaves Cdt as it was.
            if (Pst <= 0)
            {
                //Prior
                return "Prior Year";
            }

            if (!MbIsDate(fscYrd))
            {
                return string.Empty;
            }

            DateTime yearEndFiscal = DateTime.Parse(fscYrd,culture);
            // Period 12 is the fiscal year-end month itself; period 1 is 11 months earlier. With
            // year end 31/03/2020, period 1 gives 04/19 and Cdt becomes 30/04/2019.
            yearEndFiscal = yearEndFiscal.AddMonths(Pst - 12);
            // Takes the last two digits of the year; this relies on the year having four digits,
            // which MbIsDate's 1753..9999 range guarantees.
            getPeriod = AddLeadingZero(yearEndFiscal.Month)+"/"+ yearEndFiscal.Year.ToString().Substring(2);
            // Cdt is replaced with the last day of the period month; the AddMonths step above can
            // clip the day but this keeps the month-end correct.
            Cdt = GetLastDayOfMonth(yearEndFiscal);
            
            return getPeriod;
        }

        /// <summary>
        /// Calculates a Julian Date from the YYYY MM DD passed in
        /// </summary>
        /// <param name="y">YYYY</param>
        /// <param name="m">MM</param>
        /// <param name="d">DD</param>
        /// <returns></returns>
        private static int JulianDate( int y, int m, int d ) 
        {
            // January and February are treated as months 13 and 14 of the prior year, so the leap
            // day falls at the end of the counted year and the month term stays linear.
            if(m == 1 || m == 2) {
	            m += 12;
	            y--;
            }
            int a = y / 100;
            // Gregorian correction term; it is applied to every date, so results for years before
            // the Gregorian switch still follow the Gregorian calendar.
            int b =  2 - a + a / 4;
            // Worked example: 2000-01-01 becomes m=13, y=1999, a=19, b=-13, so jd = 730134 + 428 +
            // 1 + 1720995 - 13 = 2451545. Integer truncation of 365.25*y is what spreads the leap
            // days.
            int jd = (int)( 365.25 * y ) + (int)(30.6001*(m+1)) + d + 1720995 + b;
            return jd;
        }

        /// <summary>
        /// Gets the Gregorian date from a Julian Date, passed by reference so the values can be returned to the calling function
        /// </summary>
        /// <param name="jd"></param>
        /// <param name="Year"></param>
        /// <param name="Month"></param>
        /// <param name="Day"></param>
        private static void GetGregorianDate(int jd, out int Year, out int Month, out int Day)
        {
            // Adding .5 and flooring leaves numTwo at -0.5 for any whole input, and adding it to
            // remainderCombined before the final truncation still lands on the integer day.
            double tmp1 = jd + .5;
            int numOne = (int)Math.Floor(tmp1);
            double numTwo = jd - numOne;
            int numThree = 0;
            // Counts the centuries past the Gregorian epoch, less the ones divisible by 400, so it
            // undoes the b term added in JulianDate.
            int combine = (int)((numOne - 1.86721625E6) / 36524.25);
            numThree = numOne + 1 + combine - (int)(combine / 4d);
            int Nform = numThree + 1524;
            int Nformb = (int)((Nform - 122.1) / 365.25);
            int combineFormMonths = (int)(365.25 * Nformb);
            int NformC = (int)((Nform - combineFormMonths) / 30.6001);
            double remainderCombined = Nform - combineFormMonths - (int)(30.6001 * NformC) + numTwo;
            int Dother = 0;
            int Dyear = 0;
            // NformC runs 4..15; values 14 and 15 map back to January and February, and only those
            // two months take year 4715 instead of 4716 below.
            if (NformC < 13.5)
            {
                Dother = NformC - 1;
            }
            else
            {
                Dother = NformC - 13;
            }
            if (Dother > 2.5)
            {
                Dyear = Nformb - 4716;
            }
            else
            {
                Dyear = Nformb - 4715;
            }
            Year = Dyear;
            Month = Dother;
            Day = (int)remainderCombined;
        }

        private static DateTime GetDate(int jd)
        {
            int Year = 0;
            int Month = 0;
            int Day = 0;

            GetGregorianDate(jd, out Year, out Month, out Day);

            // The date goes through a culture-formatted string and is parsed back, so a Day or
            // Month outside the valid range throws instead of rolling over.
            return CreateNewDateTime(Year, Month, Day);
        }

        /// <summary>
        /// Converts the passed in string to a date time format. Should handle any date formatted using MBDate.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(string date)
        {
            return DateTime.Parse(date, culture);
        }

        /// <summary>
        /// Decimal value of a 12 based number
        /// </summary>
        /// <param name="time"></param>
        /// <param name="isStart"></param>
        /// <returns></returns>
        public static decimal Dte_Tim_Val(string time, bool isStart)
        {
            // "12:30AM" becomes "0:30AM" (0.5) for a start time and "24:30AM" (24.5) for an end
            // time, so an end at midnight sorts after times on the same day.
            if (time.StartsWith("12") && time.EndsWith("AM"))
            {
                if (isStart)
                    time = "0" + time.Substring(2);
                else
                    time = "24" + time.Substring(2);
            }
            return Dte_Tim_Val(time);
        }

        /// <summary>
        /// Decimal value of a 12 based number
        /// </summary>
        /// <param name="Tim"></param>
        /// <returns></returns>
        public static decimal Dte_Tim_Val(string Tim)
        {
            decimal Mins = 0;
            decimal Hours = 0;
            bool IsPm = false;
            int Cpm = 0;
            Cpm = Tim.IndexOf(':') + 1;
            // PM is checked with a plain IndexOf, so lowercase "pm" counts as AM.
            if (Tim.IndexOf("PM") >= 0)
            {
                IsPm = true;
            }
            if (Cpm > 0)
            {
                // Text that is not a number becomes 0 through GetIntValue, so bad input quietly
                // reads as midnight instead of failing.
                Hours = GetIntValue(Tim.Substring(0, Cpm - 1));
                Mins = GetIntValue(Tim.Substring(Cpm).Replace("PM", "").Replace("AM", ""));
            }
            else
            {
                Hours = GetIntValue(Tim.Replace("PM", "").Replace("AM", ""));
                Mins = 0;
            }
            // Noon stays 12; "1:15PM" gives 13 + 15/60 = 13.25.
            if (IsPm & Hours != 12)
            {
                Hours += 12;
            }
            return Hours + Mins / 60;
        }

        public static TimeSpan? GetTimeFromString(string value)
        {
            TimeSpan? result = null;
            // A null value throws on Length, while an empty one returns null.
            if (value.Length > 0)
            {
                int hours = 0;
                int mins = 0;

                if (value.ToUpper().EndsWith("AM"))
                {
                    // Takes the first five characters as hh:mm, so the AM/PM text must be
                    // formatted with two-digit hours; "9:30 AM" splits as "9" and "30 " and fails
                    // the minute parse.
                    string[] timeArray = value.Substring(0, Math.Min(5, value.Length)).Split(':');
                    if (timeArray.Length < 2 || !Int32.TryParse(timeArray[0], out hours) || !Int32.TryParse(timeArray[1], out mins))
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        // 12 AM is midnight, hour 0.
                        if (hours == 12)
                            hours = 0;
                    }
                }
                else if (value.ToUpper().EndsWith("PM"))
                {
                    string[] timeArray = value.Substring(0, Math.Min(5, value.Length)).Split(':');
                    if (timeArray.Length < 2 || !Int32.TryParse(timeArray[0], out hours) || !Int32.TryParse(timeArray[1], out mins))
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        // Hours below 12 get 12 added; 12 PM stays noon.
                        if (hours < 12)
                            hours += 12;
                    }
                }
                else if (value.Contains("."))
                {
                    // Special case; the old way of doing things used 11.75 to mean 11:45 - we don't support this anymore - convert it to the new way of doing things
                    string[] timeArray = value.Split('.');
                    // A value like "11.75" means 11 and three quarters of an hour, so 75 becomes
                    // 45 minutes below.
                    if (!Int32.TryParse(timeArray[0], out hours) || !Int32.TryParse(timeArray[1], out mins))
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        // mins in the two decimal place format
                        if (mins > 0)
                        {
                            // Reads the digits as hundredths, so "11.5" gives 5, which becomes 3
                            // minutes, not 30; only two-digit fractions give the expected result.
                            mins = (int)Math.Round(((mins / 100.0) * 60.0), 0);
                        }
                    }
                }
                else if (value.Contains(":"))
                {
                    TimeSpan ts = new TimeSpan();
                    // TimeSpan.TryParse accepts "hh:mm" and longer forms; clearing value stops the
                    // check below from replacing this result.
                    if (TimeSpan.TryParse(value, out ts))
                    {
                        result = ts;
                        // Don't go on since we were able to generate the TimeSpan from the string
                        value = string.Empty;
                    }
                }
                else
                {
                    if (!Int32.TryParse(value, out hours))
                    {
                        value = string.Empty;
                    }
                }

                // If we got 24 then we have a problem with the TimeSpan construuctor because 24 hours is 0 hours + 1 day;
                if (value.Length > 0 && hours >= 0 && hours <= 23 && mins >= 0 && mins <= 59)
                {
                    result = new TimeSpan(hours, mins, 0);
                }
            }

            return result;
        }

        public static string GetFormattedStringFromTime(TimeSpan? nullableTime)
        {
            string result = string.Empty;
            int hours = 0;
            int minutes = 0;
            string meridiemString = string.Empty;

            if (nullableTime.HasValue)
            {
                TimeSpan time = nullableTime.Value;

                // TimeSpan.Hours is always 0..23, so the hours == 24 branch below never runs; days
                // beyond the first are dropped.
                hours = time.Hours;
                minutes = time.Minutes;

                // Unlike .NET time we want 12 index based hours (11:45 for example) we don't want 23:45.
                if (hours == 0)
                {
                    // midnight - 12:xx AM
                    hours = 12;
                    meridiemString = "AM";
                }
                else if (hours == 12)
                {
                    // noon - 12:xx PM
                    meridiemString = "PM";
                }
                else if (hours == 24)
                {
                    // yes, 24. This is beyond midnight but less than 5:00 (5 am). Grrr because .NET time can actually have 24 hours
                    hours -= 12; // 24 - 12 = 12
                    meridiemString = "AM";
                }
                else if (hours > 12)
                {
                    // PM position - 13 - 23
                    hours = hours - 12; // 13 - 12 = 1; 23 - 12 = 11
                    meridiemString = "PM";
                }
                else
                {
                    // all other cases require AM - 1 - 11
                    meridiemString = "AM";
                }

                // Hours are not padded while minutes are: 13:05 becomes "1:05 PM", midnight
                // becomes "12:00 AM".
                result = hours.ToString() + ":" + minutes.ToString("00") + " " + meridiemString;
            }

            return result;
        }

        /// <summary>
        /// Converts a MBDate to the yyyymmdd format used in the Codebase date type
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ConvertToCodebase(string date)
        {
            if (MbIsDate(date))
            {
                // yyyyMMdd sorts the same way as the date, for example 20200315.
                return DateTime.Parse(date, culture).ToString("yyyyMMdd");
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the old date and the term date as Parameters and return the new date
        /// </summary>
        /// <param name="oldDate"></param>
        /// <param name="termDate"></param>
        /// <returns></returns>
        public static string Dte_New_Trm(string oldDate, string termDate)
        {
            // An invalid old date gives today's date rather than an error.
            if (MbIsDate(oldDate))
            {
                //continue
            }
            else
            {
                return CurDte();  //get current date
            }
            // A null termDate throws on Trim before this check.
            if (string.IsNullOrEmpty(termDate.Trim()))
            {
                //past due status, return the existing date
                return oldDate;
            }
            int termDay = 0;
            // The last two letters are the unit and the rest is the count: "30DY" means 30 days,
            // "2MO" means 2 months, "1TH" means the 1st of next month. A bad count reads as 0.
            if (termDate.Length > 2)
            {
                termDay = GetIntValue(termDate.Substring(0, termDate.Length - 2));
            }

            // DY
            if (termDate.ToUpper().EndsWith("DY"))
            {
                DateTime dt = DateTime.Parse(oldDate,culture);
                dt = dt.AddDays(termDay);
                return dt.ToString(OutputFormat);  //add days to date
            }
            else
            {
                // TH
                if (termDate.ToUpper().EndsWith("TH"))
                {
                    // The nth day of the next month with the first day of the month (case for a balance due 4/20/15 where the term code is 1TH the new due date is 5/1/15)
                    return SetNewDateToTermDayNextMonth(oldDate, termDay);
                }
                else
                {
                    // MO
                    if (termDate.ToUpper().EndsWith("MO"))
                    {
                        DateTime dt = DateTime.Parse(oldDate,culture);
                        dt = dt.AddMonths(termDay);
                        return dt.ToString(OutputFormat);  //add months to date
                    }
                    else
                    {
                        // Units other than DY, TH and MO return an empty string, not the old date.
                        return string.Empty;  //unexpted terms returns nothing
                    }
                }
            }
        }

        /// <summary>
        /// Parses the int out of the passed in string. If it cannot produce an integer 0 is returned.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static int GetIntValue(string data)
        {
            int val = 0;
            Int32.TryParse(data, out val);

            return val;
        }

        private static string SetNewDateToTermDayNextMonth(string oldDate, int termDayNumber)
        {
            DateTime oldDateTime = DateTime.Parse(oldDate, culture);
            // AddMonths clips to the end of the month, so from 31 January the result is 28 or 29
            // February and dayDiff picks up the lost days.
            DateTime date = oldDateTime.AddMonths(1);

            // param = 1TH = 1st of next month + 20 (original day) - (nths days in new month)
            // 20 + 29 - 28 = 21st which is correct if the 1st of the next month (29) has only 28 days (Feb), if the 1st has 30 days then it's +20 - 30 - so the 20th
            int dayDiff = oldDateTime.Day - date.Day;

            int newMonth = date.Month;

            // Net move is termDayNumber minus the clipped day: from 20/04, "1TH" goes 20/05 + (1 -
            // 20) = 01/05; from 31/01, "31TH" goes 28/02 + 3 = 03/03.
            date = date.AddDays(termDayNumber - oldDateTime.Day + dayDiff);

            // Return the new date to the beginning of the next month
            while (date.Month > newMonth)
            {
                date = date.AddDays(-1);
            }

            return date.ToString(OutputFormat);
        }

        /// <summary>
        /// Takes a date as a Parameter and returns true or false if it is a working day (true by default if there are no company hours)
        /// </summary>
        /// <param name="lngScheduleDate"></param>
        /// <param name="blnSatOff"></param>
        /// <param name="blnSunOff"></param>
        /// <returns></returns>
        public static bool Is_Working_Today(int lngScheduleDate, bool blnSatOff, bool blnSunOff)
        {
            bool workingDay = true;

            // The day number is turned into a string and parsed again; the weekday comes out the
            // same as Num2Day.
            string val = Num2Date(lngScheduleDate);
            DateTime dt = DateTime.Parse(val, culture);

            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    workingDay = !blnSunOff;
                    break;
                case DayOfWeek.Saturday:
                    workingDay = !blnSatOff;
                    break;
                default:
                    workingDay = true;
                    break;
            }

            return workingDay;
        }

        /// <summary>
        /// Returns true or false depending on whether date being looked for exists in exception array.
        /// </summary>
        /// <param name="alngExceptionDay"></param>
        /// <param name="lngScheduleDate"></param>
        /// <returns></returns>
        public static bool Is_Header_Exception(int[] alngExceptionDay, int lngScheduleDate)
        {
            // A linear scan; a null array throws and an empty array returns false.
            for (int i = 0; i < alngExceptionDay.Length; i++)
            {
                if (alngExceptionDay[i] == lngScheduleDate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calculates the default quarter for the passed in Date.  Use date to get today's number.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int Dte_Dft_Qtr(string date)
        {
            return Dte_Dft_Qtr(DateTime.Parse(date, culture));
        }

        /// <summary>
        /// Calculates the default quarter for the passed in Date.  Use date to get today's number.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int Dte_Dft_Qtr(DateTime date)
        {
            // Calendar quarters: months 1-3 give 1, 4-6 give 2, and so on; there is no fiscal
            // offset.
            return ((date.Month - 1) / 3 + 1);
        }

        /// <summary>
        /// Gets the last day of the current month.
        /// </summary>
        /// <returns></returns>
        public static string GetLastDayOfMonth()
        {
            return GetLastDayOfMonth(DateTime.Now);
        }

        /// <summary>
        /// Gets the last day of the month for the passed in date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetLastDayOfMonth(string date)
        {
            return GetLastDayOfMonth(DateTime.Parse(date, culture));
        }

        /// <summary>
        /// Gets the last day of the month for the passed in date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetLastDayOfMonth(DateTime date)
        {
            // Builds the first of the month and steps forward a month and back a day, so leap
            // Februaries give the 29th.
            return CreateNewDateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1).ToString(OutputFormat);
        }

        /// <summary>
        /// Gets the last day of the passed in month for the current year.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public static string GetLastDayOfMonth(int month)
        {
            DateTime challengeDate;
            DateTime today = DateTime.Now;
            // A month outside 1..12 makes the parse in CreateNewDateTime throw.
            challengeDate = CreateNewDateTime(today.Year, month, 1);

            return challengeDate.AddMonths(1).AddDays(-1).ToString(OutputFormat);
        }

        /// <summary>
        /// Gets the first day of the current month.
        /// </summary>
        /// <returns></returns>
        public static string GetFirstDayOfMonth()
        {
            DateTime today = DateTime.Now;
            DateTime firstDay = CreateNewDateTime(today.Year, today.Month, 1);

            return FormatDate(firstDay);
        }

        /// <summary>
        /// Gets the first day of the month for the passed in date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetFirstDayOfMonth(string date)
        {
            return GetFirstDayOfMonth(DateTime.Parse(date, culture));
        }

        /// <summary>
        /// Gets the first day of the month for the passed in date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetFirstDayOfMonth(DateTime date)
        {
            DateTime firstDay = CreateNewDateTime(date.Year, date.Month, 1);

            return FormatDate(firstDay);
        }

        /// <summary>
        /// Gets the first day of the passed in month for the current year.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public static string GetFirstDayOfMonth(int month)
        {
            DateTime today = DateTime.Now;
            DateTime firstDay = CreateNewDateTime(today.Year, month, 1);

            return FormatDate(firstDay);
        }

        /// <summary>
        /// Converts a date in the standard Sage Long format - 15 character date
        /// </summary>
        /// <param name="longDate"></param>
        /// <returns></returns>
        public static string FormatLongDate(string longDate)
        {
            return DateTime.Parse(longDate, culture).ToString(OutputFormat);
        }

        /// <summary>
        /// Returns the english based ordinal suffix for the passed in day
        /// </summary>
        /// <param name="dayOfMonth"></param>
        /// <returns></returns>
        public static string GetDayOfMonthSuffix(int dayOfMonth)
        {
            string ret = "th";

            switch (dayOfMonth)
            {
                case 1:
                case 21:
                case 31:
                    ret = "st";
                    break;
                case 2:
                case 22:
                    ret = "nd";
                    break;
                case 3:
                case 23:
                    ret = "rd";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Adds the specified number of days to a string date formatted with MBDate and returns the result.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public static string AddDays(string date, int days)
        {
            if (MbIsDate(date))
            {
                return FormatDate(DateTime.Parse(date, culture).AddDays(days));
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds the specified number of months to a string date formatted with MBDate and returns the result.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="months"></param>
        /// <returns></returns>
        public static string AddMonths(string date, int months)
        {
            if (MbIsDate(date))
            {
                return FormatDate(DateTime.Parse(date, culture).AddMonths(months));
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds the specified number of years to a string date formatted with MBDate and returns the result.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="years"></param>
        /// <returns></returns>
        public static string AddYears(string date, int years)
        {
            if (MbIsDate(date))
            {
                return FormatDate(DateTime.Parse(date,culture).AddYears(years));
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds on day to todays date and returns the result.
        /// </summary>
        /// <returns></returns>
        public static string Tomorrow()
        {
            return FormatDate(DateTime.Today.AddDays(1));
        }

        /// <summary>
        /// Gets the year number.
        /// </summary>
        /// <returns></returns>
        public static int GetYearValue(string date)
        {
            if (MbIsDate(date))
            {
                return DateTime.Parse(date, culture).Year;
            }

            return 0;
        }

        /// <summary>
        /// Gets the year number.
        /// </summary>
        /// <returns></returns>
        public static string GetYear(string date)
        {
            if (MbIsDate(date))
            {
                return DateTime.Parse(date, culture).Year.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the month number.
        /// </summary>
        /// <returns></returns>
        public static int GetMonthValue(string date)
        {
            if (MbIsDate(date))
            {
                return DateTime.Parse(date, culture).Month;
            }

            return 0;
        }

        /// <summary>
        /// Gets the month number.
        /// </summary>
        /// <returns></returns>
        public static string GetMonth(string date)
        {
            if (MbIsDate(date))
            {
                return AddLeadingZero(DateTime.Parse(date, culture).Month);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the month number.
        /// </summary>
        /// <returns></returns>
        public static string GetMonth(DateTime date)
        {
            return AddLeadingZero(date.Month);
        }

        /// <summary>
        /// Gets the day of the month number.
        /// </summary>
        /// <returns></returns>
        public static int GetDayValue(string date)
        {
            if (MbIsDate(date))
            {
                return DateTime.Parse(date, culture).Day;
            }

            return 0;
        }

        /// <summary>
        /// Gets the day of the month number.
        /// </summary>
        /// <returns></returns>
        public static string GetDay(string date)
        {
            if (MbIsDate(date))
            {
                return AddLeadingZero(DateTime.Parse(date, culture).Day);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the day of the month number.
        /// </summary>
        /// <returns></returns>
        public static string GetDay(DateTime date)
        {
            return AddLeadingZero(date.Day);
        }

        /// <summary>
        /// Puts leading zeroes on day/month/etc if on zero passed.
        /// </summary>
        /// <param name="dateNum"></param>
        /// <returns></returns>
        private static string AddLeadingZero(int dateNum)
        {
            return AddLeadingZero(dateNum.ToString());
        }

        /// <summary>
        /// Puts leading zeroes on day/month/etc if on zero passed.
        /// </summary>
        /// <param name="dateNum"></param>
        /// <returns></returns>
        private static string AddLeadingZero(string dateNum)
        {
            // Pads only one-character text: "5" becomes "05"; an empty string stays empty.
            if (dateNum.Length == 1)
            {
                return "0" + dateNum.ToString();
            }

            return dateNum.ToString();
        }

        /// <summary>
        /// Returns the first date in the months (2009-05-01)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SetToFirstOfTheMonth(string date)
        {
            return SetToFirstOfTheMonth(DateTime.Parse(date, culture));
        }

        /// <summary>
        /// Returns the first date in the months (2009-05-01)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SetToFirstOfTheMonth(DateTime date)
        {
            // Subtracts Day-1 days, so the time of day is kept.
            date = date.AddDays(date.Day * -1 + 1);
            return date.ToString(OutputFormat);
        }

        /// <summary>
        /// Converts the Codebase date format to a local date
        /// </summary>
        /// <param name="codebase"></param>
        /// <returns></returns>
        public static string ConvertFromCodeBase(string codebase)
        {
            if (!string.IsNullOrEmpty(codebase))
            {
                if (culture.Name == "en-US")
                {
                    // Reads yyyyMMdd by position; input shorter than eight characters throws, and
                    // no validation is done on the digits.
                    return codebase.Substring(4, 2) + "/" + codebase.Substring(6, 2) + "/" + codebase.Substring(0, 4);
                }
                else
                {
                    return codebase.Substring(6, 2) + "/" + codebase.Substring(4, 2) + "/" + codebase.Substring(0, 4);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the 15th of the month or the 14th if february
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetMiddleDayOfMonth(DateTime date)
        {
            if (date.Month == 2)
            {
                // February uses the 14th, other months the 15th; the time of day is kept.
                return date.AddDays((-1 * date.Day) + 14).ToString(OutputFormat);
            }
            else
            {
                return date.AddDays((-1 * date.Day) + 15).ToString(OutputFormat);
            }
        }

        /// <summary>
        /// Spells out the passed in date in the long format.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SpellOutLongDate(DateTime date)
        {
            if (culture.Name == "en-US")
            {
                // Month and day names follow the current thread culture, not culture, since no
                // provider is passed.
                return date.ToString("dddd, MMMM dd, yyyy");
            }
            else
            {
                return date.ToString("dddd, dd MMMM, yyyy");
            }
        }

        /// <summary>
        /// Gets the very last day of the year 12.31.201X
        /// </summary>
        /// <returns></returns>
        public static string GetLastDayOfYear()
        {
            if (culture.Name == "en-US")
            {
                return "12/31/" + GetYear(MBDate.CurDte());
            }
            else
            {
                return "31/12/" + GetYear(MBDate.CurDte());
            }
        }

        /// <summary>
        /// Gets the very last day of the year 12.31.201X
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static string GetLastDayOfYear(int year)
        {
            if (culture.Name == "en-US")
            {
                return "12/31/" + year.ToString();
            }
            else
            {
                return "31/12/" + year.ToString();
            }
        }

        /// <summary>
        /// Reverses the date specified to YYYYMMDD format
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int ReverseDate(string date)
        {
            if (MbIsDate(date))
            {
                // The pattern is yyyyMMdd, so 15/03/2020 becomes 20200315; these numbers sort in
                // date order.
                return Int32.Parse(DateTime.Parse(date, culture).ToString("yyyyMMdd"));
            }

            return 0;
        }

        /// <summary>
        /// Creates a date from the month and year passed in.
        /// </summary>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public static string CreateDate(string month, string year)
        {
            string date = string.Empty;

            if (culture.Name == "en-US")
            {
                date = month + "/01/" + year;
            }
            else
            {
                date = "01/" + month + "/" + year;
            }

            // CreateDate accepts month as text such as "3" or "03"; an invalid result returns an
            // empty string.
            if (MbIsDate(date))
            {
                return FormatDate(date);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a date time object formatted appropriately from the passed in info
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static DateTime CreateNewDateTime(int year, int month, int day)
        {
            string dateString = CreateNewDateString(year, month, day, false);

            return DateTime.Parse(dateString, culture);
        }

        /// <summary>
        /// Returns a string of the date put together from the passed in info
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static string CreateNewDateString(int year, int month, int day, bool ensureTenCharacterResult = false)
        {
            string date; 
            // "0#" pads to two digits; without it the string is unpadded, such as "3/5/2020",
            // which still parses under culture.
            string leadingZeroFlag = ensureTenCharacterResult ? "0#" : string.Empty;
            if (culture.Name == "en-US")
            {
                date = month.ToString(leadingZeroFlag) + "/" + day.ToString(leadingZeroFlag) + "/" + year.ToString();
            }
            else
            {
                date = day.ToString(leadingZeroFlag) + "/" + month.ToString(leadingZeroFlag) + "/" + year.ToString();
            }

            return date;
        }

        /// <summary>
        /// Wrapper for DateTime.Parse
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime Parse(string date)
        {
            return DateTime.Parse(date, culture);
        }

        /// <summary>
        /// Swaps the date from MM/dd/yyyy to also handle when MBDate.OutputFormat is dd/MM/yyyy
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string SwapCanadianFormat(string date)
        {
            // Expects exactly dd/MM/yyyy with two-digit parts; a valid but unpadded date such as
            // "5/3/2020" is cut at the wrong places.
            if (OutputFormat == "dd/MM/yyyy" && MbIsDate(date))
            {
                // dd           02
                string days = date.Substring(0, 2);
                // MM           27
                string months = date.Substring(3, 2);
                // yyyy         2017
                string years = date.Substring(6);

                // UI Format    MM/dd/yyyy 
                date = months + "/" + days + "/" + years;
            }

            return date;
        }

        /// <summary>
        /// Given the date to and date from, calculate the number of weeks (using integer division, counting the starting week)
        /// </summary>
        /// <param name="dateFromString">The date from</param>
        /// <param name="dateToString">The date to</param>
        /// <returns></returns>
        public static int NumberOfWeeks(string dateFromString, string dateToString)
        {
            DateTime dateFrom = Parse(dateFromString); // The from date
            DateTime dateTo = Parse(dateToString); // The to date

            // The start week counts as one: a range of 0 to 6 days gives 1 week, 7 to 13 days
            // gives 2. If the to date is more than six days before the from date, the result is
            // zero or negative.
            var weeks = (dateTo - dateFrom).TotalDays / 7.0 + 1.0;

            return (int)weeks;
        }

        /// <summary>
        /// A static/public string to the format of the dates for manual comparison. (Lots of important places use these)
        /// </summary>
        public static string OutputFormat = string.Empty;

        /// <summary>
        /// Stays null until SetDateFormat runs; every parse, validate and culture.Name check below
        /// reads it, so SetDateFormat must be called before any other member.
        /// </summary>
        private static CultureInfo culture = null;
        /// <summary>
        /// One shared DateTimeFormatInfo instance; SetDateFormat overwrites its ShortDatePattern
        /// and assigns it to each new culture, so whichever country was set last decides the
        /// pattern.
        /// </summary>
        private static DateTimeFormatInfo info = new DateTimeFormatInfo();
    }
}
