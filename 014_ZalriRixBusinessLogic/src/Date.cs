using System;
using System.Collections.Generic;

using NorveTor.SQL;
using ZalriRix;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Date contains the date methods which are used in lower level DLL's
    /// </summary>
    public class Date
    {


        private static bool Dte_Sat_Off(Transaction transaction)
        {
            return Dte_Wknd_Off(transaction, "CalendSatOff");
        }

        private static bool Dte_Sun_Off(Transaction transaction)
        {
            return Dte_Wknd_Off(transaction, "CalendSunOff");
        }

        private static bool Dte_Wknd_Off(Transaction transaction, System.String key)
        {
            bool bolRet;
            // The key is padded to 150 characters and upper-cased to match how dtanme is looked
            // up.
            String strTemp = MBString.Str_Pad_Wrd(key, 150);
            strTemp = strTemp.ToUpper();
            String val = MiddleMan.GetField(transaction, "MscTbl", "DtaLin", strTemp, "dtanme");

            // Only the text "true", in any case, turns the weekend off. An empty or missing value
            // leaves the day on.
            bolRet = val.ToLower() == "true";

            return bolRet;
        }


        /// <summary>
        /// Determines whether the date is a workday.
        /// </summary>
        /// <param name="transaction">
        /// transaction
        /// </param>
        /// <param name="Dte">
        /// date
        /// </param>
        /// <returns>
        /// true if the date is a workday
        /// </returns>
        private static bool Dte_Nxt_Dte_ChkWrk(Transaction transaction, int Dte)
        {
            bool blnTemp = false;
            int intWorkSts = 0;
            string strDte = MBDate.Num2Date(Dte);
            string strTemp = MBDate.ConvertToCodebase(strDte);

            // Get the day status
            if (MiddleMan.RecordExists(transaction, "calend", strTemp, "caldte"))
            {
                // A date with no calend row is treated as status 0, which makes a weekday a
                // workday.
                intWorkSts = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "calend", "wrksts", strTemp, "caldte"));
            }
            else
            {
                intWorkSts = 0;
            }

            bool blnSunOff = Dte_Sun_Off(transaction);
            bool blnSatOff = Dte_Sat_Off(transaction);

            switch (MBDate.Parse(strDte).DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    // On Sunday, status 2 reverses the weekend setting. It makes the day a workday
                    // when Sundays are off, and a non-workday when they are on. The same rule
                    // applies to Saturday.
                    if ((!blnSunOff && intWorkSts < 2) || ((blnSunOff == true) && (intWorkSts == 2)))
                        blnTemp = true;
                    break;
                case DayOfWeek.Saturday:
                    if ((!blnSatOff && intWorkSts < 2) || ((blnSatOff == true) && (intWorkSts == 2)))
                        blnTemp = true;
                    break;
                default:
                    // A weekday is a workday only while its status is below 2.
                    if (intWorkSts < 2)
                        blnTemp = true;
                    break;
            }

            return blnTemp;
        }




        /// <summary>
        /// A method to return a date which is the last day of an aging period
        /// counted from the specified date (usually representing todays date)
        /// </summary>
        /// <param name="date">A date format YYYYMMDD</param>
        /// <param name="period">Specifies the number of months reduce/increase date</param>
        /// <returns>Formated date YYYYMMDD</returns>
        public static string GetLastDayOfAgingPeriod(string date, int period)
        {
            // An empty date is returned unchanged as empty.
            if (date == "")
            {
                return "";
            }

            DateTime dt = MBDate.Parse(date);
            // The result lands period minus 12 months from the start date. For example, 20240315
            // with period 3 gives a newMonth of -6, which becomes 6 in 2023 and then 20230630.
            // Period 12 gives the end of the same month, 20240331.
            int newMonth = dt.Month + period - 12;
            // Only one year is borrowed. A period low enough that newMonth stays below 1 after
            // adding 12 makes AddMonths move back past December of the prior year.
            if (newMonth < 1)
            {
                newMonth += 12;
                dt = dt.AddYears(-1);
            }
            dt = dt.AddMonths(newMonth - dt.Month);

            return MBDate.GetLastDayOfMonth(dt);
        }

        public static void Set_Working_Weekends(Connection connection, String jobSearch, String phaseSearch, ref Boolean blnSatOff, ref Boolean blnSunOff)
        {
            Dictionary<string, string> keyValuePair = new Dictionary<string, string>();
            keyValuePair.Add("recnum", jobSearch);
            keyValuePair.Add("schphs", phaseSearch);

            String strWhereClause = MiddleMan.GetField(connection, "schedl", "chkbox", keyValuePair);

            // Str_Nxt_Str takes fields from strWhereClause by reference, so the Sunday read
            // continues from where the Saturday read stopped. These two lines must keep their
            // order. A value of 1 means the day is off.
            blnSatOff = MBString.Str_Num_Val(MBString.Str_Nxt_Str(6, ref strWhereClause, System.Convert.ToString('¥'))) == 1;
            blnSunOff = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strWhereClause, System.Convert.ToString('¥'))) == 1;
        }

        /// <summary>
        /// Collects the exception days of task zero for a job phase.
        /// </summary>
        public static void Get_Task_Zero_Exception_Days(Connection connection, decimal CurJob, decimal curPhase, ref int[] alngExceptionDay, ref int intDayCnt)
        {

            String outK = "select schdte.schdte from schdte where schdte.recnum = " + CurJob.ToString() + " and schdte.phsnum = " + curPhase.ToString() + " and schdte.tsknum = 0";
            string[] lngretVal = new string[2];

            if (!(alngExceptionDay == null))
            {
                // The caller's array is zeroed first, so a query with no dates leaves it cleared
                // and the count at 0.
                System.Array.Clear(alngExceptionDay, 0, alngExceptionDay.Length);
            }

            intDayCnt = 0;

            RowData schDteList = MiddleMan_Extensions.ReadData(connection, outK);

            List<string> datesList = schDteList.GetFieldData();
            foreach (string dates in datesList)
            {
                lngretVal = MBString.ConvertToStringArray(dates);

                if (lngretVal[1] != "")
                {
                    // The array is 1-based: index 0 is never filled, and entries run from 1 to
                    // intDayCnt.
                    intDayCnt = intDayCnt + 1;
                    // Grow the array by one element, keeping the existing values.

                    int[] NewArray = new int[intDayCnt + 1];
                    if (!(alngExceptionDay == null))
                    {
                        // The array is copied and grown by one element for each date, so a long
                        // list costs one copy per row.
                        Array.Copy(alngExceptionDay, NewArray, Math.Min(alngExceptionDay.Length, NewArray.Length));
                    }
                    alngExceptionDay = NewArray;

                    alngExceptionDay[intDayCnt] = MBDate.Date2Num(lngretVal[1]);
                }
            }
        }
        /// <summary>
        /// This function checks to see if a line is an exception.
        /// </summary>
        public static bool Is_Line_Exception(Connection connection, decimal CurJob, decimal curPhase, decimal curTask, int lngScheduleDate)
        {
            bool bIs_Line_Exception = false;

            string outK = "Select schdte.schdte from schdte where schdte.recnum = " + CurJob.ToString() + " And SchDte.PhsNum = " + curPhase.ToString() + " And SchDte.TskNum = " + curTask.ToString();

            string[] lngretVal = new string[2];

            RowData schDteList = MiddleMan_Extensions.ReadData(connection, outK);

            List<string> datesList = schDteList.GetFieldData();
            foreach (string dates in datesList)
            {
                lngretVal = MBString.ConvertToStringArray(dates);

                // Empty dates are skipped, and the first match ends the search.
                if (lngretVal[1] != "" && MBDate.Date2Num(lngretVal[1]) == lngScheduleDate)
                {
                    bIs_Line_Exception = true;
                    break;
                }
            }
            return bIs_Line_Exception;
        }

        /// <summary>
        /// Determines whether the company
        /// is utilizing the Canada Date Format
        /// </summary>
        /// <returns>Returns true
        /// if Code Base is in Canada Date Format</returns>
        public static bool IsCanadaDateFormat()
        {
            return MBDate.OutputFormat == "dd/MM/yyyy";
        }

        /// <summary>
        /// Sets the date format to either United States or Canada from the
        /// company's database properties.
        /// </summary>
        public static void SetCompanyCanadaDateFormat()
        {
            using (Connection newconnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // dbprps is read with empty key fields. A missing or non-numeric usdate value
                // falls to the Canadian format.
                string settingString = MiddleMan.GetField(newconnection, "dbprps", "usdate", "", "");

                // We must do this operation every time because we are changing the regional setting
                // of the application between companies so the date format is wrong each time.
                if (MBString.Str_Num_Val(settingString) > 0)
                    MBDate.SetDateFormat("US");
                else
                    MBDate.SetDateFormat("CA");
            }
        }
    }
}
