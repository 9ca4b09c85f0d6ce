/*
 * Static date helpers for a ledger application. Dates move by calendar units through Dte_Nxt_Dte,
 * and AdvanceToNextWorkDay then walks forward day by day until the calend table's wrksts value and
 * the weekend flags accept the date. Dte_Wknd_Off writes the weekend flags (GlobalConstants.SatWrk
 * and SunWrk) from the misc table, and AdvanceToNextWorkDay reads them, so weekend handling
 * reflects the stored settings only after Dte_Wknd_Off has run. Other methods check a term or
 * cycle entry typed into a control, compare a transaction date with the posting period (with or
 * without asking the user), and look up an unlocked period that matches a transaction date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using mb = ZalriRix.StringUtilities.MBString;
using md = ZalriRix.DateUtilities.MBDate;
using st = ZalriRix.MasterBuilder.UIManagement.FormManager;
using mm = ZalriRix.DataAccess.MiddleMan;
using mg = ZalriRix.BusinessLogic;
using mm1 = ZalriRix.Messaging;
using db = NorveTor.SQL;
using ph = ZalriRix.BusinessLogic.PeriodHelper;

namespace ZalriRix.MasterBuilder.Utilities
{
    /// <summary>
    /// This class is used to hold date functions that are referenced repeatedly in member functions.
    /// </summary>
    public class DateFunctions
    {
        #region "Advance Dates"

        /// <summary>
        /// Modifies string that contains a date to advance a certain number of work days.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="advOpr"></param>
        /// <param name="dateToAdv"></param>
        /// <param name="advValue"></param>
        /// <returns>A string with the new date.</returns>
		public static string Dte_Adv_Wrk(db.Connection connection, int advOpr, string dateToAdv, int advValue)
        {
            // An unparseable date gives an empty string before any advancing or database lookup
            // happens.
            if (!md.MbIsDate(dateToAdv))
            {
                return string.Empty;
            }

            // advOpr maps 1 to Week, 2 to Month and 3 to Year. Any other value, 0 included, keeps
            // Day, so this overload can never reach BiWeek, BiMonth, Quarter or HalfYear.
            DateAdvance advType = DateAdvance.Day;

            switch (advOpr)
            {
                case 1:
                    advType = DateAdvance.Week;
                    break;
                case 2:
                    advType = DateAdvance.Month;
                    break;
                case 3:
                    advType = DateAdvance.Year;
                    break;
            }

            // The calendar shift comes first. For example, advOpr 2 with advValue 1 on the 31st of
            // January gives the last day of February, because AddMonths clamps to the month end.
            dateToAdv = Dte_Nxt_Dte(dateToAdv, advType, advValue);

            // forceAdv1Day is false, so a shifted date that is already a work day is returned
            // unchanged. Otherwise the next accepted day is returned.
            return AdvanceToNextWorkDay(connection, dateToAdv, false);
        } //Dte_Adv_Wrk



        /// <summary>
        /// Modifies string that contains a date to advance a certain number of work days.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="advType"></param>
        /// <param name="dateToAdv"></param>
        /// <param name="advValue"></param>
        /// <returns>A string with the new date.</returns>
        public static string Dte_Adv_Wrk(db.Connection connection, DateAdvance advType, string dateToAdv, int advValue)
        {
            // Same flow as the int overload, but the caller passes the unit directly, so every
            // DateAdvance case handled by Dte_Nxt_Dte is available.
            if (!md.MbIsDate(dateToAdv))
            {
                return string.Empty;
            }

            dateToAdv = Dte_Nxt_Dte(dateToAdv, advType, advValue);

            return AdvanceToNextWorkDay(connection, dateToAdv, false);
        }

        #endregion

        #region "AdvanceToNextWorkDay"

        /// <summary>
        /// Advance the date to the next work day.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="date"></param>
        /// <param name="forceAdv1Day"></param>
        /// <returns></returns>
        public static string AdvanceToNextWorkDay(db.Connection connection, string date, bool forceAdv1Day)
        {
            // Text that does not parse as a date gives an empty string instead of reaching the
            // DateTime overload.
            if (md.MbIsDate(date))
            {
                return AdvanceToNextWorkDay(connection, md.Parse(date), forceAdv1Day);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Advance the date to the next work day.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="date"></param>
        /// <param name="forceAdv1Day"></param>
        /// <returns></returns>
		public static string AdvanceToNextWorkDay(db.Connection connection, DateTime date, bool forceAdv1Day)
        {
            // Despite its name, advance being true means the date is accepted as it stands. False
            // moves the search to the following day.
            bool advance = true;
            string s_Date = md.FormatDate(date);
            // The day's wrksts value comes from the calend row whose caldte matches the formatted
            // date. The checks below treat values under 2 and the value exactly 2 differently.
            int i_CalNum = (int)mb.Str_Num_Val(mm.GetField(connection, "calend", "wrksts", s_Date, "caldte"));

            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    // With SunWrk 0 a Sunday is kept only when the calendar value is under 2. With
                    // SunWrk -1 it is kept only when the value is exactly 2. Any other combination
                    // rejects the day.
                    advance = (GlobalConstants.SunWrk == 0 && i_CalNum < 2) || (GlobalConstants.SunWrk == -1 && i_CalNum == 2); //If (Sunday Adv=no and Cal=Work)or(Sun Adv=yes and Cal = NonSpec work) adv
                    break;

                case DayOfWeek.Saturday:
                    // Same rule for Saturday using SatWrk. For example, SatWrk -1 (CalendSatOff
                    // stored as "True") with a calendar value of 0 rejects the Saturday, so Sunday
                    // is checked next.
                    advance = (GlobalConstants.SatWrk == 0 && i_CalNum < 2) || (GlobalConstants.SatWrk == -1 && i_CalNum == 2); //If (Satday Adv=no and Cal=Work)or(Sat Adv=yes and Cal = NonSpec work) adv
                    break;

                default:
                    // Weekdays ignore the weekend flags and are kept whenever the calendar value
                    // is under 2.
                    advance = i_CalNum < 2; //If (Day     Adv=no and Cal=Work) adv
                    break;
            }

            // forceAdv1Day moves past the given date even when that date is acceptable. The
            // recursive call passes false, so the forced step happens once and later days are
            // accepted by the normal test. The formatted result is parsed back into a DateTime.
            if (!advance || forceAdv1Day)
            {
                date = md.Parse(AdvanceToNextWorkDay(connection, date.AddDays(1), false));
            }

            return md.FormatDate(date);
        }

        #endregion

        #region "Dte_Mth_Nme"

        /// <summary>
        /// Gets the month name from a given integer.
        /// </summary>
        /// <param name="monthNum"></param>
        /// <returns>A string with the month.</returns>
        public static string Dte_Mth_Nme(int monthNum)
        {
            // Only 1 through 12 map to English month names. Zero, negatives and values above 12
            // give an empty string.
            switch (monthNum)
            {
                case 1: return "January"; 
                case 2: return "February";
                case 3: return "March";
                case 4: return "April";
                case 5: return "May";
                case 6: return "June";
                case 7: return "July";
                case 8: return "August";
                case 9: return "September";
                case 10: return "October";
                case 11: return "November";
                case 12: return "December";
                default: return String.Empty;
            }
        } //Dte_Mth_Nme

        /// <summary>
        /// Unlike the int overload, the "MMMM" format takes the month name from the current
        /// culture.
        /// </summary>
        public static string Dte_Mth_Nme(string date)
        {
            return md.Parse(date).ToString("MMMM");
        }

        #endregion

        #region "Dte_Day_Nme"

        /// <summary>
        /// DayOfWeek.ToString gives the enum member name, such as "Monday", whatever the current
        /// culture.
        /// </summary>
        public static string Dte_Day_Nme(string date)
        {
            return md.Parse(date).DayOfWeek.ToString();
        }

        #endregion

        #region "Dte_Wknd_Off"
        public static void Dte_Wknd_Off(db.Connection connection)
        {
            string s_Sun = string.Empty;
            string s_Sat = string.Empty;
            string s_Key = string.Empty;
            string s_tmpKey = string.Empty;

            s_tmpKey = "CalendSatOff";
            // The lookup key is the setting name run through Str_Pad_Wrd with width 150 and then
            // upper-cased. The Sunday lookup below builds its key the same way.
            s_tmpKey = mb.Str_Pad_Wrd(s_tmpKey, 150, false).ToUpper();

            s_Sat = mm.GetField(connection, "MscTbl", "DtaLin", s_tmpKey, "DtaNme");

            // Only the exact text "True" sets the flag to -1. "False", an empty result or any
            // other text gives 0.
            switch (s_Sat)
            {
                case "False": GlobalConstants.SatWrk = 0; break;
                case "True": GlobalConstants.SatWrk = -1; break;
                default: GlobalConstants.SatWrk = 0; break;
            }

            s_tmpKey = "CalendSunOff";
            s_tmpKey = mb.Str_Pad_Wrd(s_tmpKey, 150, false).ToUpper();
            s_Sun = mm.GetField(connection, "MscTbl", "DtaLin", s_tmpKey, "DtaNme");

            switch (s_Sun)
            {
                case "False": GlobalConstants.SunWrk = 0; break;
                case "True": GlobalConstants.SunWrk = -1; break;
                default: GlobalConstants.SunWrk = 0; break;
            }

            return;
        }
        #endregion

        #region "Dte_Chk_Trm"

        /// <summary>
        /// Returns -1 for a blank entry or an accepted term, and 0 for a rejected one. Callers
        /// therefore treat -1 as success.
        /// </summary>
        public static int Dte_Chk_Trm(Control TextX)
        {
            int retVal = 0;
            string s_Key = string.Empty;
            decimal d_Val = 0;

            if (TextX.Text.Trim() == "")
            {
                return -1;
            }

            // The numeric part is read with Str_Num_Val, and the upper-cased text is what the
            // suffix checks search.
            d_Val = mb.Str_Num_Val(TextX.Text);
            s_Key = TextX.Text.ToUpper();

            // When Str_Not_Ins reports the key against the digits and the letters T, H, D, Y, M
            // and O, the format message is shown and focus returns to the control.
            if (mb.Str_Not_Ins(0, s_Key, "01234567890THDYMO"))
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be a valid term or cycle. Terms need to be ##DY, ##TH or ##MO.", 64, "");
                st.Frm_Set_Fcs(TextX);
                return retVal;
            }
            else
            {
                // A negative number skips all suffix checks and goes to the else branch, which
                // clears the box without any message.
                if (d_Val >= 0)
                {
                    // Suffixes are tried in the order TH, DY, MO, so a key that contains both "TH"
                    // and "MO" is judged as TH.
                    if (s_Key.IndexOf("TH") >= 0)
                    {
                        // TH terms must be 1 through 31.
                        if (d_Val > 31 || d_Val < 1)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be a valid term or cycle.", 64, "");
                            st.Frm_Set_Fcs(TextX);
                            return retVal;
                        }
                        else
                        {
                            // The text is rewritten in normal form. For example, "05th" gives a
                            // value of 5 and becomes "5TH".
                            TextX.Text = d_Val.ToString() + "TH";
                            retVal = -1;
                        }
                    }
                    else if (s_Key.IndexOf("DY") >= 0)
                    {
                        // DY terms have only an upper bound of 360, so "0DY" passes because the
                        // outer check allows zero.
                        if (d_Val > 360)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be a valid term or cycle.", 64, "");
                            st.Frm_Set_Fcs(TextX);
                            return retVal;
                        }
                        else
                        {
                            TextX.Text = d_Val.ToString() + "DY";
                            retVal = -1;
                        }
                    }
                    else if (s_Key.IndexOf("MO") >= 0)
                    {
                        // MO terms must be 1 through 60.
                        if (d_Val > 60 || d_Val < 1)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be a valid term or cycle.", 64, "");
                            st.Frm_Set_Fcs(TextX);
                            return retVal;
                        }
                        else
                        {
                            TextX.Text = d_Val.ToString() + "MO";
                            retVal = -1;
                        }
                    }
                    else
                    {
                        // A number with none of the three suffixes shows the message, but retVal
                        // stays 0 and the text is left as typed.
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be a valid term or cycle.", 64, "");
                        st.Frm_Set_Fcs(TextX);
                    }
                }
                else
                {
                    TextX.Text = "";
                    st.Frm_Set_Fcs(TextX);
                    retVal = 0;
                }
            }
            return retVal;
        }

        #endregion

        #region "Dte_Vfy_Pst"

        public static VerifyPost Dte_Vfy_Pst(db.Connection connection, int post, int postingYear, string checkDate)
        {
            string mb_Msg = "The transaction date does not correspond to the posting period.";

            // The default prompt puts two CrtLnf breaks between the mismatch statement and the
            // question.
            mb_Msg = mb_Msg + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf; //\n\n
            mb_Msg = mb_Msg + "Do you want to continue?";

            return Dte_Vfy_Pst(connection, post, postingYear, checkDate, mb_Msg);
        }

        public static VerifyPost Dte_Vfy_Pst(db.Connection connection, int post, int postingYear, string checkDate, string msg)
        {
            // Checks run only for a valid date while LedgerProps.VerifyPeriod is 1. Every other
            // case returns NonIssue without a prompt.
            if (md.MbIsDate(checkDate))
            {
                if (mg.LedgerProps.VerifyPeriod == 1)
                {
                    // Period 0 uses its own test (date later than the first fiscal year end).
                    // Other periods compare month and year with the period's calendar date.
                    if (post == 0)
                    {
                        if (IsNotPeriodZero(connection, checkDate))
                        {
                            return VerifyUserToContinuePost(msg);
                        }
                    }
                    else if (IsNotThisPeriod(connection, post, postingYear, checkDate))
                    {
                        return VerifyUserToContinuePost(msg);
                    }
                }
            }
            return VerifyPost.NonIssue;
        }

        private static VerifyPost VerifyUserToContinuePost(string msg)
        {
            // Only a Yes answer gives Proceed. Any other dialog result gives DoNotPost.
            if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg, 292, "") == (int)DialogResult.Yes)
            {
                return VerifyPost.Proceed;
            }
            else
            {
                return VerifyPost.DoNotPost;
            }
        }

        /// <summary>
        /// AR uses this in place of Dte_Vfy_Pst, because the value for the Ledger is not handled there.
        /// It tests for a mismatch instead of a match, though, so that caller can optionally do something different based on
        /// the true value of the flag.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="post"></param>
        /// <param name="checkDate"></param>
        /// <returns></returns>
        public static bool AlertPostDateMismatch(db.Transaction transaction, int post, string checkDate)
        {
            // The current fiscal year is read through the same transaction before the date test is
            // delegated.
            int postingYear = mg.PeriodHelper.GetCurrentFiscalYear(transaction);
            return AlertPostDateMismatch(transaction, post, postingYear, checkDate);
        }

        /// <summary>
        /// AR uses this in place of Dte_Vfy_Pst, because the value for the Ledger is not handled there.
        /// It tests for a mismatch instead of a match, though, so that caller can optionally do something different based on
        /// the true value of the flag.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="post"></param>
        /// <param name="postingYear"></param>
        /// <param name="checkDate"></param>
        /// <returns></returns>
        public static bool AlertPostDateMismatch(db.Transaction transaction, int post, int postingYear, string checkDate)
        {
            // Same tests as Dte_Vfy_Pst but with no prompt. It returns true on a mismatch, and
            // false for an invalid date or when VerifyPeriod is not 1.
            if (md.MbIsDate(checkDate))
            {
                if (mg.LedgerProps.VerifyPeriod == 1)
                {
                    if (post == 0)
                    {
                        if (IsNotPeriodZero(transaction, checkDate))
                        {
                            return true;
                        }
                    }
                    else if (IsNotThisPeriod(transaction, post, postingYear, checkDate))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsNotPeriodZero(NorveTor.SQL.Connection connection, string checkDate)
        {
            // Only the first year in the list is used. An empty list means the date is never
            // reported as outside period 0.
            List<int> availableYears = ph.GetAvailableFiscalYears(connection, true);
            if (availableYears.Count > 0)
            {
                int firstFiscalYear = availableYears[0];
                DateTime fiscalYearEnd = md.Parse(mg.LedgerProps.FiscalYearEnd);
                // The cutoff takes its year from that first fiscal year and its month and day from
                // LedgerProps.FiscalYearEnd. With a year-end of month 6, day 30 and a first year
                // Y, a check date of July 1 in Y is later, so the method returns true.
                DateTime fiscalYear = new DateTime(firstFiscalYear, fiscalYearEnd.Month, fiscalYearEnd.Day);
                return (md.Parse(checkDate) > fiscalYear);
            }
            return false;
        }

        private static bool IsNotPeriodZero(NorveTor.SQL.Transaction transaction, string checkDate)
        {
            // Same test as the connection overload, run inside the caller's transaction.
            List<int> availableYears = ph.GetAvailableFiscalYears(transaction, true);
            if (availableYears.Count > 0)
            {
                int firstFiscalYear = availableYears[0];
                DateTime fiscalYearEnd = md.Parse(mg.LedgerProps.FiscalYearEnd);
                DateTime fiscalYear = new DateTime(firstFiscalYear, fiscalYearEnd.Month, fiscalYearEnd.Day);
                return (md.Parse(checkDate) > fiscalYear);
            }
            return false;
        }

        private static bool IsNotThisPeriod(NorveTor.SQL.Connection connection, int post, int postingYear, string checkDate)
        {
            DateTime date = md.Parse(checkDate);
            if (post == 0)
            {
                return false;  // period 0 has special treatment
            }

            // The calendar date for the period is obtained for the posting year and period number.
            DateTime postDateStandin = mg.PeriodHelper.GetCalendarDateForPeriod(connection, postingYear, post);

            // Only month and year are compared, and the day is ignored. A period whose date falls
            // in March of year Y matches any check date in March of Y.
            if (postDateStandin.Month != date.Month || date.Year != postDateStandin.Year)
            {
                return true;
            }

            return false;
        }

        private static bool IsNotThisPeriod(NorveTor.SQL.Transaction transaction, int post, int postingYear, string checkDate)
        {
            // Same test as the connection overload, run inside the caller's transaction.
            DateTime date = md.Parse(checkDate);
            if (post == 0)
            {
                return false;  // period 0 has special treatment
            }

            DateTime postDateStandin = mg.PeriodHelper.GetCalendarDateForPeriod(transaction, postingYear, post);

            if (postDateStandin.Month != date.Month || date.Year != postDateStandin.Year)
            {
                return true;
            }

            return false;
        }

        public static bool AlertPostNextYear(string transDate)
        {
            //'used so that alert isn't triggered for every Cus Pst because GlobalConstant is set to false at beginning of Cus PstFrm aftergetting value from ledgers
            if (GlobalConstants.gblnSkipYearEndWarnings)
            {
                return false;
            }
            else
            {
                // Both dates go through Date2Num, so the result is true only when the transaction
                // date is later than the fiscal year end.
                return (md.Date2Num(transDate) > md.Date2Num(mg.LedgerProps.FiscalYearEnd));
            }
        }

        #endregion

        #region "Dte_Nxt_Dte"

        public static string Dte_Nxt_Dte(string date, DateAdvance advance, int Num)
        {
            // Num multiplies the unit, so a negative Num moves the date backwards. For example,
            // Quarter with Num 2 adds six months.
            DateTime tempDate = md.Parse(date);

            // A DateAdvance value with no case here leaves the date unchanged but still reformats
            // it.
            switch (advance)
            {
                case DateAdvance.Day:
                    tempDate = tempDate.AddDays(Num);
                    break;
                case DateAdvance.Week:
                    tempDate = tempDate.AddDays(Num * 7);
                    break;
                case DateAdvance.BiWeek:
                    tempDate = tempDate.AddDays(Num * 14);
                    break;
                case DateAdvance.Month:
                    tempDate = tempDate.AddMonths(Num);
                    break;
                case DateAdvance.BiMonth:
                    tempDate = tempDate.AddMonths(Num * 2);
                    break;
                case DateAdvance.Quarter:
                    tempDate = tempDate.AddMonths(Num * 3);
                    break;
                case DateAdvance.HalfYear:
                    tempDate = tempDate.AddMonths(Num * 6);
                    break;
                case DateAdvance.Year:
                    tempDate = tempDate.AddYears(Num);
                    break;
            }

            return md.FormatDate(tempDate);
        }

        #endregion

		public static bool CanChangePeriodToMatchTransactionDate(db.Connection connection, int currentPeriod, int currentYear, string tranDate, out int newPeriod, out int newYear)
		{
			bool retval = false;

			// Both outputs start at -1 and keep that value unless a mismatched date is resolved to
			// a period.
			newPeriod = -1;
			newYear = -1;

			// The date is normalized with FormatDate before validation. The messages below show
			// this normalized text.
			tranDate = md.FormatDate(tranDate);
			// A date that already matches the current period returns false with both outputs at
			// -1. The OrAlreadyMatches variants return true in that case.
			if (md.MbIsDate(tranDate) && IsNotThisPeriod(connection, currentPeriod, currentYear, tranDate))
			{
				// GetPostingPeriodFromDate reports -1 when the date maps to no period, which is
				// why only newYear is tested next.
				ph.GetPostingPeriodFromDate(connection, tranDate, out newPeriod, out newYear, true);

				if (newYear > -1)
				{
					// A period is reported usable only when it is not locked. A locked period
					// keeps newPeriod and newYear filled in but returns false after showing the
					// message.
					if (!ph.Is_Period_Locked(connection, newPeriod, newYear))
					{
						retval = true;
					}
					else
					{
						string periodMismatch = ph.GetCalendarMonthAndYearForPeriod(connection, newYear, newPeriod, false);

						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period to " + periodMismatch +
												" based on the transaction date of " + tranDate +
												" because period " + newPeriod.ToString() + " is locked.");
					}
				}
				else
				{
					// The year shown in the message is the calendar year of the transaction date,
					// not a fiscal year looked up from the ledger.
					int postingYear = md.GetYearValue(tranDate);

                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period based on the transaction date of " + tranDate +
                                            " because the fiscal year " + postingYear.ToString() + " is not in the books.");
				}
			}
			return retval;
		}

		/// <summary>
		/// Returns true either when the date already matches, with the outputs echoing the current
		/// period and year, or when an unlocked period was found. isLockedPeriod and
		/// periodNotInBooks tell the caller why a false came back, so skipFailureMessage can hide
		/// the dialogs and let the caller decide.
		/// </summary>
		public static bool CanChangePeriodToMatchTransactionDateOrAlreadyMatches(db.Connection connection, int currentPeriod, int currentYear, string tranDate, out int newPeriod, out int newYear, bool skipFailureMessage, out bool isLockedPeriod, out bool periodNotInBooks)
		{
			bool retval = false;

			newPeriod = -1;
			newYear = -1;
			isLockedPeriod = false;
			periodNotInBooks = false;

			tranDate = md.FormatDate(tranDate);
			// An invalid date returns false with both flags false and both outputs at -1, so
			// neither flag explains that failure.
			if (md.MbIsDate(tranDate))
			{
				if (IsNotThisPeriod(connection, currentPeriod, currentYear, tranDate))
				{
					ph.GetPostingPeriodFromDate(connection, tranDate, out newPeriod, out newYear, true);

					if (newYear > -1)
					{
						if (!ph.Is_Period_Locked(connection, newPeriod, newYear))
						{
							retval = true;
						}
						else
						{
							// The flag is set before the message check, so callers can see the
							// locked case whether or not a dialog appears.
							isLockedPeriod = true;
							if (!skipFailureMessage)
							{
								string periodMismatch = ph.GetCalendarMonthAndYearForPeriod(connection, newYear, newPeriod, false);

                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period to " + periodMismatch +
													    " based on the transaction date of " + tranDate +
													    " because period " + newPeriod.ToString() + " is locked.");
							}
						}
					}
					else
					{
						// The flag is set even when skipFailureMessage suppresses the dialog.
						periodNotInBooks = true;
						if (!skipFailureMessage)
						{
							int postingYear = md.GetYearValue(tranDate);

                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period based on the transaction date of " + tranDate +
												    " because the fiscal year " + postingYear.ToString() + " is not in the books.");
						}
					}
				}
				else
				{
					// For a matching date the current values are passed through, so callers can
					// use the outputs whether the period changed or not.
					newPeriod = currentPeriod;
					newYear = currentYear;
					retval = true;
				}
			}
			return retval;
		}

		/// <summary>
		/// Same flow as the connection overload, but every lookup runs inside the caller's
		/// transaction.
		/// </summary>
		public static bool CanChangePeriodToMatchTransactionDateOrAlreadyMatches(db.Transaction transaction, int currentPeriod, int currentYear, string tranDate, out int newPeriod, out int newYear, bool skipFailureMessage, out bool isLockedPeriod, out bool periodNotInBooks)
		{
			bool retval = false;

			newPeriod = -1;
			newYear = -1;
			isLockedPeriod = false;
			periodNotInBooks = false;

			tranDate = md.FormatDate(tranDate);
			if (md.MbIsDate(tranDate))
			{
				if (IsNotThisPeriod(transaction, currentPeriod, currentYear, tranDate))
				{
					// GetPostingPeriodFromDate gives -1 for both when the date maps to no period.
					ph.GetPostingPeriodFromDate(transaction, tranDate, out newPeriod, out newYear, true);

					if (newYear > -1)
					{
						if (!ph.Is_Period_Locked(transaction, newPeriod, newYear))
						{
							retval = true;
						}
						else
						{
							isLockedPeriod = true;
							if (!skipFailureMessage)
							{
								string periodMismatch = ph.GetCalendarMonthAndYearForPeriod(transaction, newYear, newPeriod, false);

                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period to " + periodMismatch +
													    " based on the transaction date of " + tranDate +
													    " because period " + newPeriod.ToString() + " is locked.");
							}
						}
					}
					else
					{
						periodNotInBooks = true;
						if (!skipFailureMessage)
						{
							int postingYear = md.GetYearValue(tranDate);

                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to set the posting period based on the transaction date of " + tranDate +
												    " because the fiscal year " + postingYear.ToString() + " is not in the books.");
						}
					}
				}
				else
				{
					newPeriod = currentPeriod;
					newYear = currentYear;
					retval = true;
				}
			}
			return retval;
		}

		/// <summary>
		/// Builds the first day of next year from DateTime.Today by parsing "01/01/" plus the year,
		/// then steps back one day to get the last day of the current year. The month-day order
		/// cannot change the parse here because both parts are 01. ToShortDateString formats the
		/// result in the current culture.
		/// </summary>
		private static string GetLastDayOfYear()
		{
			// To get the last day of the year, we first need to compute the first day of the next year.
			const string startOfYear = "01/01/";
			DateTime nextYear;
			DateTime firstDayOfNextYear = DateTime.Today;
			firstDayOfNextYear = firstDayOfNextYear.AddYears(1);
			nextYear = md.Parse(startOfYear + firstDayOfNextYear.Year.ToString());
			firstDayOfNextYear = nextYear.AddDays(-1);
			return firstDayOfNextYear.ToShortDateString();
		}
	}
}
