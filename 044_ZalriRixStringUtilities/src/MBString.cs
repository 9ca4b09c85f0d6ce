/*
 * Static helpers for delimited-field text, number and money formatting, wrapping text to a pixel
 * or character width, and two formula evaluators. Str_Evl_Frm rewrites a formula string in place.
 * It repeatedly takes the innermost unquoted parenthesis pair from Str_Fnd_Par, applies the string
 * or date function named before it and splices the result back, and the CHR164 character marks
 * quoted text that the scanners skip. Numeric expressions go instead through Evaluate and
 * EvaluateInLineCalc, which compute with a shared static UltraCalcManager and, unless an
 * application setting turns it off, recompute with a DataTable-based evaluator and log any
 * variance to a file. The field parsers Str_Nxt_Stx and Str_Nxt_Str consume text through ref
 * parameters so callers keep the unread remainder, several routines follow a VB convention of
 * 1-based arrays and -1 for true, and the encrypt and decrypt helpers all derive one Rijndael key
 * and IV from the same pair of private constants.
 */
#region using
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using ZalriRix.DateUtilities;
using Sage.Diagnostics;
using System.Security.Cryptography;
using Infragistics.Win.UltraWinCalcManager;
using Infragistics.Win.CalcEngine;
#endregion

namespace ZalriRix.StringUtilities
{
    #region common routines
    /// <summary>
    /// All members are static; the only shared mutable state is KillDecryptMsg and the calcManager
    /// and calcResult pair used by the two UltraCalcManager evaluators.
    /// </summary>
    public class MBString
    {

        #region defines

        /// <summary>
        /// Carrage Return Line Feed string
        /// </summary>
        public static string CrtLnf = "\r\n";

        /// <summary>
        /// CHR000 control codes for the report work file
        /// </summary>
        public static string CHR161 = Convert.ToString((char)161);
        public static string CHR163 = Convert.ToString((char)163);
        /// <summary>
        /// CHR164 is the quote mark of the formula language: Str_Fnd_Par, Find_Paren_Location and
        /// the CASE parser toggle a quoted state on it and ignore parentheses and commas inside,
        /// and Str_Evl_Frm wraps groups it cannot resolve in a pair of it so later passes skip
        /// them.
        /// </summary>
        public static string CHR164 = Convert.ToString((char)164);
        public static string CHR165 = Convert.ToString((char)165);
        /// <summary>
        /// CHR166 is stripped from the arguments of ADDINT$ and SPELL$ and from IF results, and
        /// toggles quoting inside CASE just as CHR164 does.
        /// </summary>
        public static string CHR166 = Convert.ToString((char)166);
        public static string CHR167 = Convert.ToString((char)167);
        public static string CHR171 = Convert.ToString((char)171);
        public static string CHR172 = Convert.ToString((char)172);
        public static string CHR177 = Convert.ToString((char)177);
        public static string CHR191 = Convert.ToString((char)191);
        /// <summary>
        /// The tab character, under each name its callers use
        /// </summary>
        public static string CHR9 = "\t";
        /// <summary>
        /// These aliases are plain static fields copied from CHR9 when the class initializes, so
        /// assigning a new value to CHR9 later does not change them.
        /// </summary>
        public static string CHR09 = CHR9;
        public static string TAB = CHR9;
        public static string Tab = CHR9;
        public static string CHRTAB = CHR9;

        /// <summary>
        /// The carriage return character (Chr(13))
        /// </summary>
        public static string CHR13 = "\r";
        public static string CR = CHR13;

        /// <summary>
        /// The character of the given code, as VB's Chr gives it
        /// </summary>
        public static string Chr(int charCode)
        {
            // The int is cast to char without a range check, so in an unchecked context only its
            // low 16 bits survive; Chr(65) gives "A".
            return Convert.ToString((char)charCode);
        }

        /// <summary>
        /// Of these constants only STR227 and STR229 are read, joined as the password text of every
        /// encrypt and decrypt routine below, so changing either makes values encrypted earlier
        /// unreadable.
        /// </summary>
        private const string STR224 = "<KEY_PART_224>";
        private const string STR225 = "<KEY_PART_225>";
        private const string STR226 = "<KEY_PART_226>";
        private const string STR227 = "<KEY_PART_227>";
        private const string STR228 = "<KEY_PART_228>";
        private const string STR229 = "<KEY_PART_229>";
        private const string STR230 = "<KEY_PART_230>";
        private const string STR231 = "<KEY_PART_231>";

        /// <summary>
        /// When true, omDecryptEx(string, string, string) logs a failure without showing its
        /// message box; omEncryptEx(string, bool) sets it for one call and restores the old value.
        /// Being static, a value set by one caller holds for every later decrypt in the process
        /// until it is reset.
        /// </summary>
        public static bool KillDecryptMsg = false;

        /// <summary>
        /// One calculation manager and one result object serve every call to Evaluate and
        /// EvaluateInLineCalc; each call overwrites calcResult before reading it, so nothing is
        /// kept between calls.
        /// </summary>
        private static UltraCalcManager calcManager = new UltraCalcManager();
        private static UltraCalcValue calcResult = new UltraCalcValue();

        #endregion
        /// <summary>
        ///   Convert a row string into a column array.
        /// </summary>
        /// <param name="row"> 
        ///   Tab separated string to convert into a column array.
        /// </param>
        /// <returns>
        ///   1-based array; element zero is not used.
        /// </returns>
        public static string[] ConvertToStringArray(string row)
        {
            // Tab is the default column delimiter.
            return ConvertToStringArray(row, "\t");
        }

        /// <summary>
        ///   Convert a row string into a column array.
        /// </summary>
        /// <param name="row"> 
        ///   Row to convert into an array.
        /// </param>
        /// <param name="delim">
        ///   Delimmitier to separate row.
        /// </param>
        /// <returns>
        ///   1-based array; element zero is not used.
        /// </returns>
        public static string[] ConvertToStringArray(string row, string delim)
        {
            // A null or empty row yields a two-element array with an empty column 1, so callers
            // indexing column 1 never see a null.
            if (string.IsNullOrEmpty(row))
            {
                return new string[] { "", "" };
            }

            // char.Parse requires delim to be exactly one character; a longer delimiter throws
            // FormatException.
            string[] rtnCols = row.Split(char.Parse(delim));
            int count = rtnCols.Length;

            // Shifting every column up by one leaves index 0 null; for "a\tb" the result is {null,
            // "a", "b"}.
            string[] rtnColsRef = new string[count + 1];
            for (int i = 0; i < count; i++)
            {
                rtnColsRef[(i + 1)] = rtnCols[i];
            }
            return rtnColsRef;
        }
        /// <summary>
        /// Converts decimal 24 hour time i.e. 15.0 to display format i.e. 3:00 PM
        /// </summary>
        /// <param name="time24">
        /// Decimal time 24 hour clock i.e. 14.0
        /// </param>
        /// <returns>
        /// i.e. 2:00 PM
        /// </returns>
        public static string ConvertTo12Hour(decimal time24)
        {
            // The cast truncates toward zero, so for 15.5 the hour is 15 and decMins is 0.5, a
            // quarter hour being 0.25.
            int intHour = (int)time24;
            decimal decMins = time24 - intHour;
            string strPM = "AM";
            string timeInHour = string.Empty;
            // Midnight as 0 or 24 prints as 12 AM; hours 12 through 23 print as PM, with 13 to 23
            // reduced by 12, so 15.5 gives "3:30 PM" and 12.25 gives "12:15 PM".
            if (intHour == 0 || intHour == 24)
            {
                intHour = 12;
            }
            else if (intHour >= 12 && intHour < 24)
            {
                strPM = "PM";
                if (intHour > 12)
                    intHour = intHour - 12;
            }

            // Only the exact quarter fractions map to minutes; any other fraction, such as 0.1,
            // prints as ":00", so minutes are never rounded to the nearest quarter.
            if (decMins == (decimal)0.75)
            {
                timeInHour = intHour.ToString() + ":45" + " " + strPM;
            }
            else if (decMins == (decimal)0.5)
            {
                timeInHour = intHour.ToString() + ":30" + " " + strPM;
            }
            else if (decMins == (decimal)0.25)
            {
                timeInHour = intHour.ToString() + ":15" + " " + strPM;
            }
            else
            {
                timeInHour = intHour.ToString() + ":00" + " " + strPM;
            }
            return timeInHour;
        }
        /// <summary>
        /// Converts decimal 24 hour time i.e. 15.5 to the save format i.e. "15:30 ".
        /// </summary>
        /// <param name="time24"></param>
        /// <returns></returns>
        public static string ConvertDecimalTimeForSave(decimal time24)
        {
            int intHour = (int)time24;
            decimal decMins = time24 - intHour;
            string timeInHour = string.Empty;

            // Same quarter-hour mapping as ConvertTo12Hour but on the 24-hour clock and with a
            // trailing space, so 15.75 gives "15:45 " and 9.1 gives "9:00 ".
            if (decMins == (decimal)0.75)
            {
                timeInHour = intHour.ToString() + ":45" + " ";
            }
            else if (decMins == (decimal)0.5)
            {
                timeInHour = intHour.ToString() + ":30" + " ";
            }
            else if (decMins == (decimal)0.25)
            {
                timeInHour = intHour.ToString() + ":15" + " ";
            }
            else
            {
                timeInHour = intHour.ToString() + ":00" + " ";
            }
            return timeInHour;
        }

        /// <summary>
        ///   Sort the names in a string (alpha sort).
        /// </summary>
        /// <param name="names">
        ///   String of names to be sorted.
        /// e.g. "Ozzie,Joe,Andy,Rocky"
        /// </param>
        /// <returns>
        ///   Sorted String.  
        /// e.g.  "Andy,Joe,Ozzie,Rocky"
        /// </returns>
        public static string Str_Srt_Str(string names)
        {
            string[] sortedName;

            // Names are not trimmed, so surrounding spaces take part in the comparison; a null
            // names string throws here.
            sortedName = names.Split(char.Parse(","));
            Array.Sort(sortedName);

            StringBuilder sbOldCodeSorted = new StringBuilder();
            foreach (string code in sortedName)
            {
                // Empty entries from doubled or trailing commas are dropped, so "B,,A," returns
                // "A,B".
                if (code.Length > 0)
                {
                    sbOldCodeSorted.Append(code + ",");
                }
            }

            string rtnCodes = sbOldCodeSorted.ToString();
            // The join leaves a trailing comma that is cut off here; when no names survive, the
            // builder is empty and an empty string is returned.
            if (rtnCodes != null && rtnCodes.Length > 1)
            {
                return rtnCodes.Substring(0, (rtnCodes.Length-1));
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        ///   Format a price (cost).
        /// </summary>
        /// <param name="Nbr">
        ///   Price.
        /// </param>
        /// <returns>
        ///   Formatted string or empty string.
        /// </returns>
        public static string Str_Fmt_Prc(decimal Nbr)
        {
            // Prices whose magnitude is under half a millionth would round to zero at six places
            // and are shown blank instead; 1234.5 gives "1,234.500000".
            if (Math.Abs(Nbr) >= .0000005M)
            {
                return (Nbr.ToString("##,###,##0.000000"));
            }
            return ("");
        }
        /// <summary>
        ///   Format memo (notes) data for editing by removing chr() codes from the memo data.
        /// </summary>
        /// <param name="memo">
        ///   Memo with chr() codes to convert and format for editing/display.
        /// </param>
        public static void Str_Fmt_Mem(ref string memo)
        {
            // Null and empty memos both come back as an empty string.
            if (!string.IsNullOrEmpty(memo))
            {
                //	Replace all tabs with 5 spaces
                memo = memo.Replace("\t", "     ");
                // CRLF pairs must become "|" before lone CR and LF are stripped, otherwise each
                // line break would vanish without a marker; "a\r\nb\rc" ends as "a|bc".
                memo = memo.Replace(CrtLnf, "|");
                //	Strip returns from all CR only , LF only
                memo = memo.Replace("\r", "");
                memo = memo.Replace("\n", "");
            }
            else
                memo = string.Empty;
        }

        /// <summary>
        ///   Find the matching right parentheses.
        /// </summary>
        /// <param name="expression">
        ///   Expression to evaluate
        /// </param>
        /// <param name="start">
        ///   Starting position for evaluation.
        /// </param>
        /// <returns>
        ///   Location of matching closing parentheses.
        /// </returns>
        public static int Str_Fnd_Cls(string expression, int start)
        {
            // Returns the first ")" at or after start that lies outside CHR164 quotes, found
            // without depth counting, or -1. By the time Str_Evl_Frm reduces an IF, Str_Fnd_Par
            // has already resolved any group nested in THEN or ELSE, so the first ")" closes the
            // argument.
            return (Find_Paren_Location(expression, ")", start));
        }

        /// <summary>
        ///   Locate the next pair of parentheses.
        /// </summary>
        /// <param name="expression">
        ///   Expression to search.
        /// </param>
        /// <param name="startPos">
        ///   0-based start position for the string "Left Parentheses".
        /// </param>
        /// <param name="endPos">
        ///   0-based start position for the string "Right Parentheses".
        /// </param>
        /// <returns>
        ///   true = Left and Right parentheses found.
        /// </returns>
        public static bool Str_Fnd_Par(string expression, ref int startPos, ref int endPos)
        {
            // Qot tracks whether the scan is between CHR164 quote marks, where parentheses are
            // ignored.
            bool Qot = false;

            // The first unquoted "(" is the starting point; with none, startPos is reset to 0 and
            // false ends the caller's loop.
            startPos = Find_Paren_Location(expression, "(", expression.IndexOf("("));

            if (startPos < 0)
            {
                startPos = 0;
                return false;
            }

            bool restart = true;
            // The scan restarts when an IF's THEN or ELSE argument holds a nested group, so that
            // inner group is returned first.
            while (restart)
            {
                restart = false;
                // Moving startPos to each later "(" seen before the first ")" makes the returned
                // pair an innermost one: for "A(B(C)D)" startPos ends at 3 and endPos at 5.
                int I1 = startPos;
                while (I1 < expression.Length)
                {
                    I1++;
                    if (expression[I1].ToString() == CHR164)
                    {
                        Qot = (!(Qot));
                    }

                    if (Qot == false)
                    {
                        if (expression[I1].ToString() == "(")
                        {
                            startPos = I1;
                        }

                        if (expression[I1].ToString() == ")")
                        {
                            endPos = I1;
                            // The two non-space characters before the "(" are read right to left;
                            // if they spell "IF", the pair is widened to cover the THEN and ELSE
                            // groups that follow.
                            if (startPos >= 2)
                            {
                                bool IFFun = false;
                                string FunTxt = string.Empty;
                                for (int I2 = (startPos - 1); I2 >= 0; I2--)
                                {
                                    if (expression[I2].ToString() != " ")
                                    {
                                        string tmpStr = expression[I2].ToString();
                                        FunTxt = tmpStr + FunTxt;
                                    }

                                    if (FunTxt.Length == 2)
                                    {
                                        if (FunTxt == "IF")
                                        {
                                            IFFun = true;
                                        }
                                        break;
                                    }
                                }

                                // parenthCount1 and parenthCount2 count the opening and closing
                                // parentheses of the THEN and ELSE groups. A "(" met while they
                                // differ lies inside an open THEN or ELSE group, so the scan
                                // restarts from it to reduce that group first. When both reach 2,
                                // endPos moves to the ELSE group's ")", and for
                                // "IF(0)THEN(YES)ELSE(NO)" the pair returned is 2 to 21.
                                if (IFFun == true)
                                {
                                    int I4 = endPos;
                                    bool ifQot = false;
                                    int parenthCount1 = 0;
                                    int parenthCount2 = 0;
                                    while (I4 < (expression.Length))
                                    {
                                        I4++;
                                        if (expression[I4].ToString() == CHR164)
                                        {
                                            ifQot = (!(ifQot));
                                        }

                                        if (ifQot == false)
                                        {
                                            if (expression[I4].ToString() == "(")
                                            {
                                                if (parenthCount1 != parenthCount2)
                                                {
                                                    startPos = I4;
                                                    restart = true;
                                                    break;
                                                }
                                                else
                                                    parenthCount1++;
                                            }
                                            if (expression[I4].ToString() == ")")
                                            {
                                                parenthCount2++;
                                            }

                                            if (parenthCount1 == 2 && parenthCount2 == 2)
                                            {
                                                endPos = I4;
                                                return true;
                                            }
                                        }
                                    }

                                    // Running out of text before two complete groups are seen
                                    // means the IF is incomplete, and no pair is reported.
                                    if (!restart)
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            }
                            // Any pair not preceded by IF is returned as found.
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///   Count the number of instances of a string within a string.
        /// </summary>
        /// <param name="source">
        ///   String that may contain instaces of the SchStr.
        /// </param>
        /// <param name="search">
        ///   String to find in SrcStr.
        /// </param>
        /// <returns>
        ///   Number of times the string was found.
        /// </returns>
        public static int Str_Ins_Cnt(string source, string search)
        {
            // Each hit moves i to the match index and the loop increment steps one past it, so
            // overlapping matches count: "aaa" holds "aa" twice and "a,b,c" holds "," twice. An
            // empty search string matches at every index and counts source.Length.
            int cnt = 0;

            for (int i = 0; i < source.Length && source.IndexOf(search, i) > -1; i++)
            {
                cnt++;
                i = source.IndexOf(search, i);
                if (i < 0)
                {
                    break;
                }
            }

            return cnt;
        }

        /// <summary>
        ///   Evaluates a formula.
        /// </summary>
        /// <param name="formula">
        ///   Formula string (numeric) ex. (("15 + 75") * 20)
        /// </param>
        /// <returns>
        ///   Result string ex. 1800
        ///   Returns "***ERROR***" if an error occurs.
        /// </returns>
        public static string Str_Evl_Frm(string formula)
        {
            string rtnString = string.Empty;

            try
            {
                int strtPos;
                int endPos;
                string subString;
                string funName;
                int I;
                bool errorFlag;
                string strDate;
                string tmpTxt10;
                int number;
                string dateInterval;
                int intervalNumber;
                bool case_Quoted;
                int case_ArgCount;
                System.Text.StringBuilder case_Text = new System.Text.StringBuilder();
                case_Text.Append(string.Empty);
                int case_Index;
                string case_Result;
                string case_Target;
                string case_Value;
                bool case_Found;
                int delLngth;
                bool funFound;
                string noError;

                strtPos = 0;
                endPos = 0;
                subString = string.Empty;
                I = 0;
                errorFlag = false;
                strDate = string.Empty;
                tmpTxt10 = string.Empty;
                number = 0;
                dateInterval = string.Empty;
                intervalNumber = 0;
                case_Quoted = false;
                case_ArgCount = 0;
                case_Index = 0;
                case_Result = string.Empty;
                case_Target = string.Empty;
                case_Value = string.Empty;
                case_Found = false;
                delLngth = 0;
                funFound = false;
                noError = string.Empty;

                // Each pass takes the innermost group from Str_Fnd_Par and reads the function name
                // written before it. A known name and its group are replaced by the function's
                // result; an unknown one gets its group wrapped in CHR164 marks so the next pass
                // skips it. The loop ends when no unquoted group is left.
                while (Str_Fnd_Par(formula, ref strtPos, ref endPos))
                {
                    funName = string.Empty;
                    funFound = false;
                    // subString is the text between the parentheses; IF later replaces it with the
                    // whole span that Str_Fnd_Par returned.
                    subString = formula.Substring(strtPos + 1, ((endPos - strtPos) - 1));
                    for (I = ((strtPos - 1)); I >= 0; I--)
                    {
                        errorFlag = false;

                        char tmpChar = formula[I];
                        funName = tmpChar.ToString().Trim().ToUpper() + funName;
                        // No function name is longer than seven characters, so a longer candidate
                        // means the text before "(" is not a function and the group is quoted
                        // instead.
                        if (funName.Length > 7)
                        {
                            errorFlag = true;
                            break;
                        }

                        if (funName.Length > 1)
                        {
                            switch (funName)
                            {
                                #region AGED
                                case "AGED":
                                    subString = subString.Replace(CHR164, "");

                                    // AGED takes a date and two day counts; with a valid date the
                                    // group becomes Dte_Agd_Tst's "1" or "0", and an invalid date
                                    // gives "0".
                                    strDate = Str_Nxt_Stx(ref subString, ",").Trim();
                                    if (MBDate.MbIsDate(strDate))
                                    {
                                        subString = Dte_Agd_Tst(strDate + "," + subString).ToString();
                                    }
                                    else
                                        subString = "0";

                                    funFound = true;
                                break;

                                #endregion AGED

                                #region MID$
                                case "MID$":
                                    subString = subString.Replace(CHR164, "");
                                    string[] parms = subString.Split(char.Parse(","));
                                    // MID$ takes text, a 0-based start clamped at 0, and a length
                                    // capped at what remains: "MID$(ABCDEF,2,3)" gives "CDE", and
                                    // a length of 0 or less returns everything from the start.
                                    int posNum1 = (int)Str_Num_Val(parms[1]);
                                    int posNum2 = (int)Str_Num_Val(parms[2]);

                                    posNum1 = Math.Max(posNum1, 0);

                                    posNum2 = Math.Min(parms[0].Length - posNum1, posNum2);

                                    if (posNum2 > 0)
                                    {
                                        subString = parms[0].Substring(posNum1, posNum2);
                                    }
                                    else
                                    {
                                        subString = parms[0].Substring(posNum1);
                                    }

                                    funFound = true;
                                break;

                                #endregion MID$

                                #region DAY$
                                case "DAY$":
                                    subString = subString.Replace(CHR164, "");

                                    if (subString.Trim().Length > 0)
                                    {
                                        // DAY$ yields the English DayOfWeek enum name such as
                                        // "Monday"; an empty argument leaves the group empty.
                                        DateTime tmpDate = MBDate.Parse(subString.Trim());
                                        DayOfWeek tmpDayOfWeek = tmpDate.DayOfWeek;
                                        subString = tmpDayOfWeek.ToString();
                                    }
                                    funFound = true;
                                break;
                                #endregion DAY$

                                #region MONTH$
                                case "MONTH$":
                                    subString = subString.Replace(CHR164, "");

                                    if (subString.Trim().Length > 0)
                                    {
                                        // MONTH$ gives the full English month name from
                                        // Dte_Mth_Nme.
                                        subString = Dte_Mth_Nme(subString);
                                    }

                                    funFound = true;
                                break;
                                #endregion MONTH$

                                #region YEAR
                                case "YEAR":
                                    subString = subString.Replace(CHR164, "");

                                    if (subString.Trim().Length > 0)
                                    {
                                        subString = MBDate.GetYear(subString);
                                    }
                                    funFound = true;
                                break;
                                #endregion YEAR

                                #region MONTH
                                case "MONTH":
                                    subString = subString.Replace(CHR164, "");

                                    if (subString.Trim().Length > 0)
                                    {
                                        subString = MBDate.GetMonth(subString);
                                    }
                                    funFound = true;
                                break;
                                #endregion MONTH

                                #region DAY
                                case "DAY":
                                    subString = subString.Replace(CHR164, "");

                                    if (subString.Trim().Length > 0)
                                    {
                                        subString = MBDate.GetDay(subString);
                                    }

                                    funFound = true;
                                break;
                                #endregion DAY

                                #region DATE$
                                case "DATE$":
                                    subString = subString.Replace(CHR164, "");

                                    // DATE$ ignores its argument and returns the current date text
                                    // from MBDate.CurDte.
                                    subString = MBDate.CurDte();

                                    funFound = true;
                                break;
                                #endregion DATE$

                                #region TRIM$
                                case "TRIM$":
                                    subString = subString.Replace(CHR164, "");

                                    subString = subString.Trim();

                                    funFound = true;
                                break;

                                #endregion TRIM$

                                #region "ADDINT$"
                                case "ADDINT$":
                                    subString = subString.Replace(CHR164, "");
                                    subString = subString.Replace(CHR166, "");

                                    // ADDINT$ takes interval, count and date in that order. The
                                    // interval letter is lower-cased, so "Q" and "q" both add
                                    // three months per unit. An empty date leaves the group empty,
                                    // and an unknown interval letter abandons the whole formula
                                    // with "***ERROR***".
                                    dateInterval = Str_Nxt_Stx(ref subString, ",").ToLower().Trim();
                                    intervalNumber = (int)Str_Num_Val(Str_Nxt_Stx(ref subString, ","));
                                    if (subString.Trim().Length > 0)
                                    {
                                        switch (dateInterval)
                                        {
                                            //Year interval (yyyy)
                                            case "y":
                                                subString = MBDate.AddYears(subString, intervalNumber);
                                            break;

                                            //Quarter interval (q)
                                            case "q":
                                                subString = MBDate.AddMonths(subString, (intervalNumber * 3));
                                            break;

                                            //Month interval (m)
                                            case "m":
                                                subString = MBDate.AddMonths(subString, intervalNumber);
                                            break;

                                            //Week interval (ww)
                                            case "w":
                                                // Weeks are converted to days, so an interval of w
                                                // with a count of 2 adds 14 days.
                                                subString = MBDate.AddDays(subString, (7 * intervalNumber));
                                            break;

                                            //Day interval (d)
                                            case "d":
                                                subString = MBDate.AddDays(subString, intervalNumber);
                                            break;

                                            default:
                                                return "***ERROR***";
                                        }
                                    }

                                    funFound = true;

                                break;
                                #endregion addint$

                                #region SPELL$
                                case "SPELL$":
                                    subString = subString.Replace(CHR164, "");
                                    subString = subString.Replace(CHR166, "");

                                    // SPELL$ replaces the number with the cheque-style words from
                                    // Rpt_Num_Str; 0.45 becomes "45/100 DOLLARS".
                                    Rpt_Num_Str(Str_Num_Val(subString), ref subString);
                                    funFound = true;
                                break;

                                #endregion SPELL$

                                #region RIGHT$
                                case "RIGHT$":
                                    subString = subString.Replace(CHR164, "");

                                    // RIGHT$ and LEFT$ take text and a count, and the count is
                                    // capped at the text length, so "RIGHT$(ABC,5)" gives "ABC".
                                    tmpTxt10 = Str_Nxt_Stx(ref subString, ",");
                                    number = (int)Str_Num_Val(subString);

                                    subString = tmpTxt10.Substring(tmpTxt10.Length - Math.Min(tmpTxt10.Length, number));

                                    funFound = true;
                                break;
                                #endregion RIGHT$

                                #region LEFT$
                                case "LEFT$":
                                    subString = subString.Replace(CHR164, "");

                                    tmpTxt10 = Str_Nxt_Stx(ref subString, ",");
                                    number = (int)Str_Num_Val(subString);

                                    subString = tmpTxt10.Substring(0, Math.Min(tmpTxt10.Length, number));
                                    funFound = true;
                                break;
                                #endregion LEFT$

                                #region IF
                                case "IF":
                                    // IF works on the whole span Str_Fnd_Par returned,
                                    // "(test)THEN(a)ELSE(b)", with one space before each "("
                                    // removed so "THEN (" also matches.
                                    subString = formula.Substring(strtPos, (endPos - strtPos + 1));
                                    if (subString != string.Empty)
                                    {
                                        subString = subString.Replace(" (", "(");
                                    }

                                    //Only an "IF" with parenthesis after the "THEN" and "ELSE" is allowed
                                    int thenPos = subString.IndexOf("THEN(") + 4;
                                    // thenPos and elsePos point at the "(" after THEN and ELSE,
                                    // four characters past the start of each keyword; the ends
                                    // computed here are replaced by Str_Fnd_Cls below.
                                    int thenEnd = subString.IndexOf(")", thenPos);
                                    int elsePos = subString.IndexOf("ELSE(") + 4;
                                    int elseEnd = subString.IndexOf(")", elsePos);

                                    string ifTestResult;
                                    ifTestResult = MBString.GetIfTestResult(subString);

                                    // For "(0)THEN(YES)ELSE(NO)" thenPos is 7 and its ")" is at
                                    // 11, giving "YES"; elsePos is 16 and its ")" is at 19, giving
                                    // "NO".
                                    thenEnd = MBString.Str_Fnd_Cls(subString, thenPos);
                                    string trueValue = subString.Substring((thenPos + 1), (thenEnd - thenPos - 1));

                                    elseEnd = MBString.Str_Fnd_Cls(subString, elsePos);
                                    string falseValue = subString.Substring((elsePos + 1), (elseEnd - elsePos - 1));

                                    // Any test text other than exactly "0", including "00" or an
                                    // empty test, selects the THEN value, so the test must already
                                    // be reduced to a value.
                                    if (ifTestResult != "0")
                                    {
                                        subString = trueValue;
                                    }
                                    else
                                    {
                                        subString = falseValue;
                                    }

                                    if (subString != string.Empty)
                                    {
                                        // CHR166 marks are stripped from the chosen value and it
                                        // is trimmed.
                                        subString = subString.Replace(CHR166, "").Trim();
                                    }

                                    funFound = true;
                                break;
                                #endregion IF

                                #region CASE
                                case "CASE":
                                    //CASE(target, value, result, value, result, ..., default)
                                    case_Quoted = false;
                                    case_Found = false;
                                    case_ArgCount = 0;
                                    case_Text = new System.Text.StringBuilder(string.Empty);
                                    case_Index = 0;
                                    case_Result = string.Empty;

                                    // Each unquoted comma closes one argument. The first is the
                                    // target, even-numbered commas close a value, and odd-numbered
                                    // commas after the first close a result, which is kept when
                                    // its value equals the target ignoring case and surrounding
                                    // spaces. CHR164 and CHR166 toggle quoting and are not copied
                                    // into the text.
                                    while (case_Index < subString.Length)
                                    {
                                        case_Index++;
                                        char caseChar = subString[case_Index - 1];
                                        if (caseChar.ToString() == CHR164 || caseChar.ToString() == CHR166)
                                        {
                                            case_Quoted = !case_Quoted;
                                        }
                                        else if (caseChar == ',' && !case_Quoted)
                                        {
                                            case_ArgCount++;
                                            if (case_ArgCount == 1)
                                            {
                                                case_Target = case_Text.ToString();
                                                case_Text = new System.Text.StringBuilder(string.Empty);
                                            }
                                            else if (case_ArgCount % 2 == 0)
                                            {
                                                case_Value = case_Text.ToString();
                                                case_Text = new System.Text.StringBuilder(string.Empty);
                                            }
                                            else if (case_Value.Trim().ToUpper() == case_Target.Trim().ToUpper())
                                            {
                                                // A match records the text gathered so far as the
                                                // result, so "CASE(B,A,1,B,2,0)" gives "2".
                                                case_Found = true;
                                                case_Result = case_Text.ToString();
                                            }
                                            else
                                            {
                                                case_Text = new System.Text.StringBuilder(string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            case_Text.Append(caseChar);
                                        }
                                    }

                                    // When nothing matched, text left after an odd number of
                                    // commas is the default: "CASE(C,A,1,B,2,0)" gives "0". After
                                    // an even number the leftover is the last result, used only if
                                    // its value matches, so "CASE(B,A,1,B,2)" gives "2"; with no
                                    // match and no default the group becomes empty.
                                    if (!case_Found && case_ArgCount % 2 == 1)
                                    {
                                        case_Result = case_Text.ToString();
                                    }
                                    if (!case_Found && case_ArgCount % 2 == 0 && case_Value.Trim().ToUpper() == case_Target.Trim().ToUpper())
                                    {
                                        case_Result = case_Text.ToString();
                                    }

                                    subString = case_Result;
                                    funFound = true;
                                break;
                                #endregion CASE

                                default:
                                    // An unrecognized candidate only marks an error; the scan goes
                                    // on to a longer candidate, and the flag is cleared at the top
                                    // of the next step, so it survives only if no longer name
                                    // matches before the text or the seven-character limit runs
                                    // out.
                                    errorFlag = true;
                                break;
                            }

                            if (funFound)
                            {
                                errorFlag = false;
                                break;
                            }
                        }
                    }

                    // Every pass must either quote the group or splice in a result; otherwise
                    // Str_Fnd_Par would return the same group forever.
                    if (errorFlag)
                    {
                        // The group, quoted with CHR164 on both sides, replaces the text from its
                        // "(" to its ")" and leaves the text before it untouched; "X+(A)" becomes
                        // "X+" followed by CHR164, "(A)" and CHR164, which Str_Fnd_Par no longer
                        // picks up.
                        delLngth = Math.Max(endPos - subString.Length - 1, 0);
                        formula = formula.Substring(0, Math.Min(formula.Length, delLngth)) + CHR164 + "(" + subString + ")" + CHR164 + formula.Substring(endPos + 1);
                    }
                    else
                    {
                        I = Math.Max(I, 0);
                        int formulaLength = formula.Length;
                        noError = formula.Substring(0, Math.Min(formula.Length, I)) + subString;
                        if ((endPos + 1) < formulaLength)
                        {
                            noError += formula.Substring(endPos + 1);
                        }
                        formula = noError;
                    }

                }

                rtnString = formula;
            }
            catch (Exception ex)
            {
                // Any exception in parsing, indexing or a date helper is logged, and the whole
                // formula evaluates to "***ERROR***".
                Log.Exception(ex, "", "");
                rtnString = "***ERROR***";
                return rtnString;
            }

            return rtnString;
         }

        /// <summary>
        /// Gets the "Test" portion of an "if(test) then false() else false()" formula from which we can determine what the final result of the formula is going to be.
        /// </summary>
        /// <param name="operation">The trimmed operation ("if (this portion)")</param>
        /// <returns>the test portion of the "if (test) then false else false" formula</returns>
        private static string GetIfTestResult(string operation)
        {
            // The test is the text between the first "(" and the first ")", trimmed, so
            // "(0)THEN(YES)ELSE(NO)" gives "0".
            int firstIndex = operation.IndexOf("(") + 1;
            int secondIndex = operation.IndexOf(")");

            string result = operation.Substring(firstIndex, secondIndex-firstIndex);
            return result.Trim();
        }
        /// <summary>
        ///   Format numeric value for quantities up to 4 decimal places.
        /// </summary>
        /// <param name="number">
        ///   Qunatity to be formatted.
        /// </param>
        /// <returns>
        ///   Formatted number for a quantity.
        /// </returns>
        public static string Str_Fmt_Qty(decimal number)
        {
            // Four-decimal formatting through Str_Fmt_Num, blank below 0.00005.
            return Str_Fmt_Num(number, 4);
        }

        /// <summary>
        ///   Copy a segment from a string identified as one of the parameters
        ///   by a delimitier.  
        /// </summary>
        /// <param name="num">
        ///   Which parameter to return (1 .. n)
        /// </param>
        /// <param name="data">
        ///   Data to scan.
        /// </param>
        /// <param name="delim">
        ///   Delimitier to scan with.
        /// </param>
        /// <returns>
        ///   Parameter from the string or  empty string ("") if the parameter 
        ///   is does not exist in the string.
        /// </returns>
        public static string Str_Mid_Str(int num, string data, string delim)
        {
            // Without any delimiter the result is empty even for num 1, so a single-field string
            // yields nothing.
            if (data.IndexOf(delim) >= 0)
            {
                string[] arry = data.Split(char.Parse(delim));

                // A num inside the range returns that 1-based field. A num equal to or beyond the
                // field count returns the last non-empty field instead, so both 3 and 5 on "a,b,c"
                // give "c", and 3 on "a,b," gives "b".
                if (num < arry.Length)
                {
                    return arry[num - 1];
                }
                else
                {
                    //strip empties from end
                    int i = arry.Length - 1;
                    for (; i >= 0; i--)
                    {
                        if (arry[i].Length > 0)
                            break;
                    }
                    return arry[i];
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///   Replace a string within a delimitied string.
        /// </summary>
        /// <param name="Num">
        ///   The delimited string to replace.
        /// </param>
        /// <param name="data">
        ///   The  data being replaced.
        /// </param>
        /// <param name="replacement">
        ///   The string to insert.
        /// </param>
        /// <param name="delim">
        ///   The separator for the delimited lists.
        /// </param>
        /// <returns>
        ///   The data with the replaced list item.
        /// </returns>
        public static string Str_Mid_Rpc(int Num, string data, string replacement, string delim)
        {
            // Field 1 is replaced by keeping everything from the first delimiter on: Num 1 on
            // "a,b,c" with "X" gives "X,b,c".
            if ((data != null) && (data.IndexOf(delim) != -1) && Num == 1)
            {
                return replacement + data.Substring(data.IndexOf(delim));
            }


            else if ((data != null) && (data.IndexOf(delim) != -1) && Num != 1)
            {
                // tmpData keeps what follows field Num, while the loop copies fields 1 to Num-1
                // with their delimiters into Str_Fnd_Hld. For Num 2 on "a,b,c" these are "c" and
                // "a,", giving "a,X,c"; for Num 3 the tail is empty and data holds no delimiter,
                // giving "a,b,X".
                string tmpData = data;

                Str_Nxt_Str(Num, ref tmpData, delim);

                string Str_Fnd_Hld = string.Empty;
                for (int i = 0; i < (Num - 1); i++)
                {
                    Str_Fnd_Hld = Str_Fnd_Hld + Str_Nxt_Str(1, ref data, delim) + delim;
                    if (data.Length == 0)
                    {
                        // Clearing delim when the fields run out makes the final join add no
                        // separator after the replacement.
                        delim = string.Empty;
                        break;
                    }
                }
                return Str_Fnd_Hld + replacement + (data.IndexOf(delim) >= 0 ? delim : string.Empty) + tmpData;
            }
            else
            {
                return data;
            }

        }
        /// <summary>
        ///   Return from a delimited string the front parameters.
        /// </summary>
        /// <param name="num">
        ///   The number of parameter to be used to build the return string.
        /// </param>
        /// <param name="data">
        ///   The Data to search for the front parameters.
        /// </param>
        /// <param name="delim">
        ///   The delimitier to parse the string with.
        /// </param>
        /// <returns></returns>
        public static string Str_Rtn_Str(int num, ref string data, string delim)
        {
            string rtnData = string.Empty;
            // The cut happens only when delim occurs at least num times; otherwise the whole
            // string is returned and data is emptied.
            if (data.IndexOf(delim) >= 0 && (Str_Ins_Cnt(data, delim) >= num))
            {
                int n = 0;
                for (int i = 0; i < num; i++)
                {
                    // Each search starts one past the previous hit, so n ends on the num-th
                    // delimiter, and because the first search starts at index 1, a delimiter at
                    // index 0 is not counted. For num 2 on "a,b,c" the result is "a,b" and data
                    // becomes "c"; the +1 skip assumes a one-character delimiter.
                    n = (n + 1);
                    n = data.IndexOf(delim, n);
                }
                rtnData = data.Substring(0, n);
                n = (n + 1);
                data = data.Substring(n);
                return rtnData;
            }
            else
            {
                rtnData = data;
                data = string.Empty;
                return rtnData;
            }
        }
            
        /// <summary>
        ///   Create the value picklist for an sql "field in (,,,)" statement.
        /// </summary>
        /// <param name="field">
        ///   Field to include in the where like ""field in ("1","2")
        /// </param>
        /// <param name="pick">
        ///   "1,2"
        /// </param>
        public static void Str_Pck_Txt(string field, ref string pick)
        {
            string q = string.Empty;
            decimal Nbr;

            System.Text.StringBuilder rtnData = new System.Text.StringBuilder();
            rtnData.Append("(");

            pick = pick.Trim();
            // Each comma-separated item that Str_Num_Val reads as positive, or that is exactly
            // "0", adds an equality test joined by " Or "; negatives and text are dropped. With
            // field F, "1,x,2" becomes "(F = 1 Or F = 2)", and input with no usable item becomes
            // an empty string.
            string[] values = pick.Split(char.Parse(","));
            foreach (string item in values)
            {
                // Str_Num_Val reads leading digits, so "3abc" adds "F = 3"; "0" is matched as text
                // because its value is not positive.
                if (Str_Num_Val(item) > 0 || item == "0")
                {
                    Nbr = Str_Num_Val(item);
                    rtnData.Append(q + field + " = " + Nbr);
                    q = " Or ";
                }
            }
            if (rtnData.ToString() != "(")
            {
                pick = rtnData.ToString() + ")";
                return;
            }
            pick = string.Empty;
            return;
        }
        /// <summary>
        ///   Add/dd a Sql text to the string.
        /// </summary>
        /// <param name="Opr">
        ///   Which operator to use.
        /// </param>
        /// <param name="Sql">
        ///   Sql ref ot add the text to.
        /// </param>
        /// <param name="Fnm">
        ///   Field name to add
        /// </param>
        /// <param name="Spt">
        ///   Splitter between the fields.
        /// </param>
        /// <param name="Pck">
        ///   Picklist to add to the string based upon the "Opr" value.
        /// </param>
        /// <param name="Frc">
        ///   From data value in between test.
        /// </param>
        /// <param name="Lrc">
        ///   To data value in in between test.
        /// </param>
        public static void Str_Sql_Adl(int Opr
            , ref string Sql
            , string Fnm
            , ref string Spt
            , ref string Pck
            , decimal Frc
            , decimal Lrc)
        {
            // Opr 0 adds a picklist clause and Opr 3 an equality or range test; any other value
            // leaves Sql and Spt unchanged. After the first clause Spt becomes " And " so later
            // clauses are joined.
            switch (Opr)
            {
                case 0:
                    if (Pck.Length > 0)
                    {
                        Str_Pck_Txt(Fnm, ref Pck);
                        if (Pck.Length != 0)
                        {
                            Sql = Sql + Spt + Pck;
                            Spt = " And ";
                        }
                    }
                break;

                case 3:

                    // Both bounds zero adds nothing. With field F, a zero or equal upper bound
                    // gives "F = 5", and distinct bounds give "F Between 5 And 9", including "F
                    // Between 0 And 9" when only the upper bound is set.
                    if (Frc > 0 || Lrc > 0)
                    {
                        if (Frc == Lrc || Lrc == 0)
                        {
                            Sql = Sql + Spt + Fnm + " = " + Frc;
                        }
                        else
                        {
                            Sql = Sql + Spt + Fnm + " Between " + Frc + " And " + Lrc;
                        }
                        Spt = " And ";
                    }
                break;
            }
            return;
        }

        /// <summary>
        ///   Returns the smalles of 2 integers.
        /// </summary>
        /// <param name="Int1">
        ///   First number to compare.
        /// </param>
        /// <param name="Int2">
        ///   Second number to compare.
        /// </param>
        /// <returns>
        ///   Smallest number.
        /// </returns>
        public static int Min_Int(int Int1, int Int2)
        {
            return (Math.Min(Int1, Int2));
        }

        /// <summary>
        ///   Calculate the factorial of a number.
        /// </summary>
        /// <param name="Number">
        ///   Number to calculate.
        /// </param>
        /// <returns>
        ///   Factorial of number.
        /// </returns>
        public static double Factorial(double Number)
        {
            double I;
            double Result;

            I = 1;
            Result = 1;
            // Each step multiplies by I + 1, so the loop forms 2 × 3 × … up to Number: for 4 it
            // runs with I = 1, 2, 3 giving 2, 6 and 24. A Number of 1 or less returns 1, and 3.5
            // multiplies up to 4, giving 24.
            while (I < Number)
            {
                Result = Result + (Result * I);
                I = I + 1;
            }

            return Result;
        }


        /// <summary>
        ///   Returns the larger of 2 Integers.
        /// </summary>
        /// <param name="Int1">
        /// </param>
        /// <param name="Int2">
        /// </param>
        /// <returns>
        ///   The larger of the two Integers.
        /// </returns>
        public static int Max_Int(int Int1, int Int2)
        {
            return (Math.Max(Int1, Int2));
        }

        /// <summary>
        ///   Returns the 1-based column of a delimited string in which the search string starts.
        /// </summary>
        /// <param name="ExtStr">
        ///   Delimited string to search.
        /// </param>
        /// <param name="SchStr">
        ///   String to find.
        /// </param>
        /// <param name="DlmStr">
        ///   Delimiter between the columns; a tab when none is given.
        /// </param>
        /// <returns>
        ///   Column number or 0 if not found.
        /// </returns>
        public static int Str_Ins_Col(string ExtStr, string SchStr, string DlmStr = "\t")
        {
            int column = 0;
            // position is the 1-based start of the first match, and the delimiters in the text up
            // to and including that character give the column: searching "c" in "a\tb\tc" gives
            // position 5, two tabs, column 3.
            int position = ExtStr.IndexOf(SchStr) + 1;
            if (position > 0)
            {
                column = Str_Ins_Cnt(ExtStr.Substring(0, position), DlmStr) + 1;
            }
            return column;
        }

        /// <summary>
        ///   Find a string in a 1-based string array.
        /// </summary>
        /// <param name="StrAry">
        ///   Array to search (element zero is skipped).
        /// </param>
        /// <param name="SchStr">
        ///   String to find.
        /// </param>
        /// <returns>
        ///   Index of the string or 0 if not found.
        /// </returns>
        public static int Str_Sch_Lst(string[] StrAry, string SchStr)
        {
            int Fnd = 0;
            // The search runs from 1 to the upper bound inclusive, matching exactly and
            // case-sensitively, and returns the first index found.
            for (int i = 1; i <= StrAry.GetUpperBound(0); i++)
            {
                if (StrAry[i] == SchStr)
                {
                    Fnd = i;
                    break;
                }
            }
            return Fnd;
        }

        /// <summary>
       ///   Paranthesis matching.
        /// </summary>
        /// <param name="Lin">
        /// </param>
        /// <returns>
        ///   Integer
        /// </returns>
        public static int PMatch(string Lin)
        {
            int rtnVal = 0;
            int I;
    
            // Scanning starts at index 1 with depth 0, so index 0 is taken to be the "(" being
            // matched. Nested pairs raise and lower the depth, and the first ")" at depth 0 is
            // returned: "(a(b)c)d" gives 6. With no match, 0 comes back.
            for (I = 1; Lin.Length > I; I++)
            {
                if (Lin[I].ToString() == "(")
                {
                    rtnVal++;
                    continue;
                }
                if (Lin[I].ToString() == ")")
                {
                    if (rtnVal > 0)
                    {
                        rtnVal--;
                        continue;
                    }
                    else
                    {
                        return I;
                    }
                }
            }
                
            return 0;
        }

        /// <summary>
        ///   Changing a numeric string, btw equivalent value.
        /// </summary>
        /// <param name="NumStr">
        ///   String contain numeric values.
        ///   0 If nothing.
        /// </param>
        public static decimal Str_Num_Val(string NumStr)
        {
            // Null and empty both read as 0.
            if (NumStr == null || NumStr.Length == 0)
            {
                return 0;
            }

            decimal retVal;
            retVal = 0;

            NumStr = NumStr.Trim();

            // Exponent forms are tried first, for text of three or more characters whose second or
            // third character is "." or whose third is "-", parsed with NumberStyles.Any. A "D"
            // exponent or a failed parse falls through to the generic path below, where the
            // exponent is cut off.
            if (NumStr.Length > 2)
            {
                // Scientific notation i.e. "0.94269002149533E-02"
                if ((NumStr[1].ToString() == ".") || (NumStr[2].ToString() == ".") || (NumStr[2].ToString() == "-"))
                {
                    if ((NumStr.IndexOf("E+") > 0) 
                           || (NumStr.IndexOf("E-") > 0) 
                           || (NumStr.IndexOf("D+") > 0) 
                           || (NumStr.IndexOf("D-") > 0))
                    {
                        // en-US rules are fixed here so "." is always read as the decimal point,
                        // whatever the machine's culture.
                        System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("EN-US");
                        if (decimal.TryParse(NumStr, System.Globalization.NumberStyles.Any, cultureInfo, out retVal))
                        {
                            return retVal;
                        }
                    }
                }
            }

            // The generic path keeps the text before the first space, drops grouping commas, and
            // cuts at the first "D" or "E" in either case, so "1,234.50 USD" reads 1234.50 and
            // "15E+3" reads 15.
            if (NumStr.IndexOf(' ') >= 0)
            {
                NumStr = NumStr.Substring(0, NumStr.IndexOf(' '));
            }

            if (NumStr != string.Empty)
            {
                NumStr = NumStr.Replace(",", "");
            }

            if (NumStr.ToUpper().IndexOf('D') >= 0)
            {
                NumStr = NumStr.Substring(0, NumStr.ToUpper().IndexOf('D'));
            }

            if (NumStr.ToUpper().IndexOf('E') >= 0)
            {
                NumStr = NumStr.Substring(0, NumStr.ToUpper().IndexOf('E'));
            }

            // A fraction of only zeros is dropped first, then the text is cut at the first
            // character other than a sign, digit or "."; text that still does not parse, such as
            // "1.2.3", yields 0.
            NumStr = TruncateDecimalZeros(NumStr);

            // Parse the number from the beginning until a non-number is found
            decimal.TryParse(ParseToFirstNonNumber(NumStr), out retVal);
            return retVal;
        }

        /// <summary>
        /// Finds the first character in the NumStr that is not a number (0-9, '-', '+', '.') and returns the string up to that point. 
        /// </summary>
        /// <param name="NumStr">String to be trimmed.</param>
        /// <returns>String of characters up to, but not including, the first NaN character in this instance.</returns>
        private static string ParseToFirstNonNumber(string NumStr)
        {
            int value;
            string val = string.Empty;
            string allValues = string.Empty;
            int startPos = 0;
            if (NumStr == null || NumStr.Length == 0)
            {
                return NumStr;
            }
            // A leading "-" or "+" is kept; after it, digits and every "." are copied until the
            // first other character, so "-12.5kg" gives "-12.5" and "abc" gives "".
            if (NumStr.Substring(0, 1) == "-" || NumStr.Substring(0, 1) == "+")
            {
                allValues = NumStr.Substring(0, 1);
                startPos = 1;
            }
            for (int i = startPos; i < NumStr.Length; i++)
            {
                val = NumStr.Substring(i, 1);
                if (val == ".")
                {
                    allValues += @".";
                }
                else if (!int.TryParse(val, out value))
                {
                    break;
                }
                else
                {
                    allValues += NumStr.Substring(i, 1);
                }

            }
            return allValues;
        }

        /// <summary>
        /// Takes a numeric string and returns the numeric string without any trailing zeros.
        /// </summary>
        /// <param name="NumStr">The numeric string to handle any trailing zeros.</param>
        /// <returns>The same numeric string without any trailing zeros.</returns>
        private static string TruncateDecimalZeros(string NumStr)
        {
            // Str_Not_Ins reports whether any character after the point is not "0"; when none is,
            // the point and fraction are removed, so "12.000" and "12." become "12" while "12.50"
            // is kept.
            int decimalLocation = NumStr.IndexOf(".");
            if (decimalLocation >= 0)
            {
                string afterDecimal = NumStr.Substring(decimalLocation + 1);
                if (!Str_Not_Ins(0, afterDecimal, "0"))
                { return NumStr.Substring(0, decimalLocation); }
            }
            return NumStr;
        }

        /// <summary>
        /// Breaks up Full Version INProcess dynamix legacy logic so that Infragistics Calc Manager is handling all calculations
        /// (in the actual routine) rather than a series of if/else/while statements determining which routine should be run.
        /// </summary>
        /// <param name="equation">Original calculated output (dynamix.Value) of the InPlaceOperator class.</param>
        /// <param name="hasError">Out set to true if there are any errors in parsing</param>
        /// <returns>double of Infragistics calculating the equation.</returns>
        public static decimal EvaluateInLineCalc(string equation, out bool hasError)
        {
            hasError = false;
            decimal result = 0, result_Replacement = 0;

            //Replace commas in case of EX: "IF( (2,000.00 <>2,000.00)...." Was causing the crash
            equation = equation.Replace(",", "");
            try
            {
                calcResult = calcManager.Calculate(equation);
                string res = calcResult.Value.ToString().ToLower();

                // A true or false result marks an error, and the decimal.Parse that follows throws
                // on that text, so the catch leaves result at 0 as well.
                if (res.ToLower() == "true" || res.ToLower() == "false")
                {
                    hasError = true;
                    result = 0;
                }

                result = decimal.Parse(res);
            }
            catch (Exception oEx)
            {
                Log.Exception(oEx, "", "");
                hasError = true;
                result = 0;
            }

            // Unless the SkipInfragisticsInLineReplacement application setting is present, the
            // DataTable evaluator runs on the same comma-free text. A difference of 0.000001 or
            // more is written once to VariancesWithInLineCalculator.log in the application path
            // and logged as an error above 0.0001, otherwise as a warning. The UltraCalcManager
            // value is returned either way.
            if (!Sage.Settings.Application.IsSet("SkipInfragisticsInLineReplacement"))
            {
                bool replacementHasError;
                result_Replacement = EvaluateInLineCalc_ReplacementForInfragistics(equation, out replacementHasError);
                // In the logged message the DataTable value is labelled "DotNet result" and the
                // UltraCalcManager value "Infragistics result".
                if (Math.Abs(result_Replacement - result) >= 0.000001M)
                {
                    string logfile = System.IO.Path.Combine(Sage.Settings.Application.GetPath(), "VariancesWithInLineCalculator.log");
                    WriteVarianceToFile(logfile, equation, Math.Abs(result_Replacement - result));

                    string message = string.Format("Replacement code for the in-line calculator does not match the Infragistics calculation.\r\n\r\n    Equation:  {0}\r\n\r\n    DotNet result:        {1}\r\n    Infragistics result:  {2}\r\n\r\n    Variance:             {3}", equation, result_Replacement, result, Math.Abs(result_Replacement - result));
                    if (Math.Abs(result_Replacement - result) > 0.0001M)
                    { Log.Error(message, "In-Line Calculator", ""); }
                    else
                    { Log.Warning(message, "In-Line Calculator", ""); }
                }
            }
            return result;
        }

        /// <summary>
        /// Evaluates the in-line calculation with a DataTable instead of Infragistics.
        /// </summary>
        /// <param name="equation">Original calculated output (dynamix.Value) of the InPlaceOperator class.</param>
        /// <param name="hasError">Out set to true if there are any errors in parsing</param>
        /// <returns>The calculated value, or 0 on an error.</returns>
        public static decimal EvaluateInLineCalc_ReplacementForInfragistics(string equation, out bool hasError)
        {
            hasError = false;

            //Replace commas in case of EX: "IF( (2,000.00 <>2,000.00)...." Was causing the crash
            equation = equation.Replace(",", "");
            try
            {
                // DataTable.Compute evaluates the text as a data column expression; a boolean
                // result is treated as a syntax error, and any failure is logged and returns 0
                // with hasError set.
                DataTable dt = new DataTable();
                object calcResult = dt.Compute(equation, "");
                if (calcResult.ToString().ToLower() == "true" || calcResult.ToString().ToLower() == "false")
                {
                    throw new Exception("Formula syntax error. Unable to evaluate the formula '" + equation + "'.");
                }

                // The value passes through double before returning, so the decimal carries no more
                // than double precision.
                return Convert.ToDecimal(Convert.ToDouble(Convert.ToDecimal(calcResult)));
            }
            catch (Exception oEx)
            {
                Log.Exception(oEx, "", "");
                hasError = true;
            }

            return 0;
        }

        /// <summary>
        ///   Evaluates the passed in string.  Uses Infragistics Object to ReturnValue.
        /// </summary>
        /// <param name="equation">
        ///   Equation to evaluate.
        /// </param>
        /// <returns>
        ///   The result; -1 for true, 0 for false or on an error.
        /// </returns>
        public static decimal Evaluate(ref string equation)
        {
            decimal result = 0, result_Replacement = 0;

            string originalEquation = equation;

            // Lower-casing first, the two replacements turn both "sqr(" and "sqrt(" into "sqrt(",
            // since "sqrt" briefly becomes "sqr" and is restored. Because equation is passed by
            // ref, the caller gets this lower-cased text back, further rewritten by the
            // replacement evaluator when that runs.
            equation = equation.ToLower().Replace("sqrt", "sqr").Replace("sqr", "sqrt");

            try
            {
                calcResult = calcManager.Calculate(equation);
                string res = calcResult.Value.ToString().ToLower();


                // Booleans follow the VB convention, true being -1 and false 0; any calculation
                // error also gives 0.
                if (res.ToLower() == "true")
                {
                    result = -1;
                }
                else if (res.ToLower() == "false")
                {
                    result = 0;
                }
                else
                {
                    result = decimal.Parse(res);
                }
            }
            catch (Exception oEx)
            {
                Log.Exception(oEx, "", "");
                result = 0;
            }

            // The replacement evaluator gets the lower-cased text and the untouched original, and
            // a throw from it counts as 0. Variances of 0.000001 or more, or of 1e-10 or more when
            // QA_TriggerInfragisticsReportingOnAllVariances is set, go to
            // VariancesWithFormulaEvaluator.log and are logged as an error above 0.0001, a warning
            // above 0.000001 and information below that.
            if (!Sage.Settings.Application.IsSet("SkipInfragisticsFormulaReplacement"))
            {
                try
                {
                    result_Replacement = Evaluate_ReplacementForInfragistics(ref equation, originalEquation, false);
                }
                catch 
                {
                    result_Replacement = 0;
                }

                if (Math.Abs(result_Replacement - result) >= 0.000001M || (Math.Abs(result_Replacement - result) >= 0.0000000001M && Sage.Settings.Application.IsSet("QA_TriggerInfragisticsReportingOnAllVariances")))
                {
                    string logfile = System.IO.Path.Combine(Sage.Settings.Application.GetPath(), "VariancesWithFormulaEvaluator.log");
                    WriteVarianceToFile(logfile, originalEquation, Math.Abs(result_Replacement - result));

                    string message = string.Format("Replacement code for the formula evaluator does not match the Infragistics calculation.\r\n\r\n    Formula:  {0}\r\n\r\n    DotNet result:        {1}\r\n    Infragistics result:  {2}\r\n\r\n    Variance:             {3}", originalEquation, result_Replacement, result, Math.Abs(result_Replacement - result));
                    if (Math.Abs(result_Replacement - result) > 0.0001M)
                    { Log.Error(message, "Formula Evaluator", ""); }
                    else if (Math.Abs(result_Replacement - result) > 0.000001M)
                    { Log.Warning(message, "Formula Evaluator", ""); }
                    else
                    { Log.Information(message, "Formula Evaluator", ""); }
                }
            }
            return result;
        }

        /// <summary>
        /// Reduces sqrt(, abs( and ^ to numbers by text substitution, recursing with
        /// isPartialEquation true on each argument that is not a plain number, then evaluates what
        /// is left with DataTable.Compute. A true comparison gives -1 only when it is the whole
        /// original formula and 1 when it is part of a larger one; false is 0. Errors come out as a
        /// FormatException naming the original formula.
        /// </summary>
        public static decimal Evaluate_ReplacementForInfragistics(ref string equation, string originalEquation, bool isPartialEquation)
        {
            decimal result = 0;

            // DataTable expressions use "<>" for inequality, so "!=" is rewritten to it.
            equation = equation.Replace("!=", "<>");

            // The percent operator is translated as divide by 100.
            equation = equation.Replace("%", "/100");

            try
            {
                if (equation != string.Empty)
                {
                    // Each pass finds the first "sqrt(", takes its argument up to the matching
                    // ")", evaluates it, and replaces every copy of the same expression text with
                    // the number: "sqrt(9)+sqrt(9)" becomes "3+3" in one pass.
                    while (equation.ToLower().Contains("sqrt("))
                    {
                        int sqrtStart = equation.ToLower().IndexOf("sqrt(");
                        int sqrtEnd = GetPositionOfMatchingClosingParen(equation, sqrtStart + 4);
                        string sqrtExpression = equation.Substring(sqrtStart, (((sqrtEnd + 1) - sqrtStart)));

                        // The argument starts after the five characters "sqrt(" and stops before
                        // the final ")", so "sqrt(4)" gives "4"; an empty argument is a syntax
                        // error.
                        string funcArg_0 = sqrtExpression.Substring(5, sqrtExpression.Length - 6);

                        if (string.IsNullOrEmpty(funcArg_0))
                        {
                            throw new Exception("an error occurred...");
                        }
                        double modArg_0 = 0;
                        double result_SqrtFunction;

                        // An argument that is not a plain double, such as "2+2", is evaluated by a
                        // recursive call marked partial, so a comparison inside it yields 1 rather
                        // than -1.
                        if (!double.TryParse(funcArg_0, out modArg_0))
                        {
                            try
                            {
                                modArg_0 = (double)Evaluate_ReplacementForInfragistics(ref funcArg_0, originalEquation, true);
                            }
                            catch (Exception oEx)
                            {
                                throw oEx;
                            }
                        }

                        result_SqrtFunction = Math.Sqrt(modArg_0);

                        // String.Replace swaps every copy of the expression text, and the loop
                        // ends once no "sqrt(" is left.
                        equation = equation.Replace(sqrtExpression, result_SqrtFunction.ToString());
                    }

                    // abs( is handled the same way as sqrt(, with its four-character prefix.
                    while (equation.ToLower().Contains("abs("))
                    {
                        int absStart = equation.ToLower().IndexOf("abs(");
                        int absEnd = GetPositionOfMatchingClosingParen(equation, absStart + 3);
                        string absExpression = equation.Substring(absStart, ((absEnd + 1) - absStart));

                        string funcArg_0 = absExpression.Substring(4, absExpression.Length - 5);

                        if (string.IsNullOrEmpty(funcArg_0))
                        {
                            throw new Exception("an error occurred...");
                        }
                        double modArg_0 = 0;
                        double result_AbsFunction;
                        if (!double.TryParse(funcArg_0, out modArg_0))
                        {
                            try
                            {
                                modArg_0 = (double)Evaluate_ReplacementForInfragistics(ref funcArg_0, originalEquation, true);
                            }
                            catch (Exception oEx)
                            {
                                throw oEx;
                            }
                        }

                        result_AbsFunction = Math.Abs(modArg_0);

                        equation = equation.Replace(absExpression, result_AbsFunction.ToString());
                    }

                    // Each pass rewrites the first "^" as one number. The base is read leftward as
                    // digits and dots, or as a parenthesized group that is evaluated and
                    // substituted; the exponent is read rightward the same way. For "2^3+1" the
                    // base is "2" and the exponent "3", and the text becomes "8+1". A sign right
                    // after "^", as in "2^-1", leaves the exponent empty and is a syntax error.
                    while (equation.ToLower().Contains("^"))
                    {
                        int powerOperatorPosition = equation.IndexOf("^");
                        string base_Argument = string.Empty;

                        int i;
                        for (i = powerOperatorPosition-1; i >= 0; i--)
                        {
                            // A ")" left of the "^" means a parenthesized base: the group is
                            // evaluated and its "(...)" text is replaced by the value, so the
                            // splice below finds the base directly before the "^".
                            if (equation[i] == ')')
                            {
                                int openParen = GetPositionOfMatchingOpeningParen(equation, i);
                                string expression = equation.Substring(openParen + 1, i - (openParen + 1));

                                if (string.IsNullOrEmpty(expression))
                                { throw new Exception("an error occurred..."); }

                                double modArg_0 = 0;

                                if (!double.TryParse(expression, out modArg_0))
                                {
                                    try
                                    {
                                        modArg_0 = (double)Evaluate_ReplacementForInfragistics(ref expression, originalEquation, true);
                                    }
                                    catch (Exception oEx)
                                    {
                                        throw oEx;
                                    }
                                }
                                base_Argument += modArg_0.ToString();
                                equation = equation.Replace("(" + expression + ")", base_Argument);
                                break;
                            }
                            else if ((!char.IsDigit(equation[i]) && equation[i] != '.'))
                            { break; }

                            base_Argument = equation[i].ToString() + base_Argument;
                        }

                        // The position is found again because substituting a parenthesized base
                        // may have shortened the text before the "^".
                        powerOperatorPosition = equation.IndexOf("^");
                        string exponent_Argument = string.Empty;
                        for (i = powerOperatorPosition+1; i < equation.Length; i++)
                        {
                            if (equation[i] == '(')
                            {
                                int closeParen = GetPositionOfMatchingClosingParen(equation, i);
                                string expression = equation.Substring(i + 1, closeParen - (i + 1));

                                if (string.IsNullOrEmpty(expression))
                                { throw new Exception("an error occurred..."); }

                                double modArg_0 = 0;

                                if (!double.TryParse(expression, out modArg_0))
                                {
                                    try
                                    {
                                        modArg_0 = (double)Evaluate_ReplacementForInfragistics(ref expression, originalEquation, true);
                                    }
                                    catch (Exception oEx)
                                    {
                                        throw oEx;
                                    }
                                }
                                exponent_Argument += modArg_0.ToString();
                                equation = equation.Replace("(" + expression + ")", exponent_Argument);
                                break;
                            }
                            else if (!char.IsDigit(equation[i]) && equation[i] != '.')
                            { break; }

                            exponent_Argument = exponent_Argument + equation[i];
                        }

                        if (base_Argument.Length > 0 && exponent_Argument.Length > 0)
                        {
                            // startRemove and endRemove bound the base, the "^" and the exponent,
                            // and the computed power replaces exactly that span.
                            int startRemove = powerOperatorPosition - base_Argument.Length;
                            int endRemove = powerOperatorPosition + exponent_Argument.Length;
                            double value = Math.Pow(Convert.ToDouble(base_Argument), Convert.ToDouble(exponent_Argument));
                            equation = equation.Substring(0, startRemove) + value.ToString() + equation.Substring(endRemove+1);

                        }
                        else
                        { throw new Exception("an error occurred..."); }
                    }

                    // A formula that reduces to a bare true or false at this stage is reported as
                    // a syntax error.
                    if (equation.ToLower() == "true" || equation.ToLower() == "false")
                    {
                        throw new Exception("an error occurred...");
                    }


                    // Mimick the way that Infragistics is parsing this 
                    if (equation.Contains("=") || equation.Contains("<>"))
                    {
                        // The first "=" (which also finds "<=" and ">=") or else the first "<>" is
                        // located with the nearest "(" before it and the first ")" after it. If
                        // those enclose it, that group alone is computed with DataTable and its
                        // number spliced in place of the group, unless the group is the whole
                        // equation. For "(2=2)+1" the text becomes "1+1" and the final result is
                        // 2.
                        int operatorPos = equation.IndexOf("=");
                        if (operatorPos == -1)
                        { operatorPos = equation.IndexOf("<>"); }

                        int openParen = equation.LastIndexOf("(", operatorPos);
                        int closeParen = equation.IndexOf(")", operatorPos);

                        // Determine if "(" and ")" surround the operator
                        if (openParen > -1 && openParen < operatorPos && closeParen > operatorPos)
                        {
                            string expression = equation.Substring(openParen, ((closeParen - openParen) + 1));

                            DataTable dt = new DataTable();
                            object calcResult = dt.Compute(expression, "");
                            if (calcResult.ToString().ToLower() == "true")
                            {
                                // A true test counts 1 when it is part of a larger formula, and -1
                                // only when it is the entire original formula.
                                if (isPartialEquation || expression.ToUpper() != originalEquation.ToUpper())
                                { result = 1; }
                                else
                                { result = -1; }
                            }
                            else if (calcResult.ToString().ToLower() == "false")
                            {
                                result = 0;
                            }
                            if (expression.ToUpper() == equation.ToUpper())
                            { isPartialEquation = false; }
                            else
                            {
                                equation = equation.Substring(0, openParen) + result.ToString() + equation.Substring(closeParen+1);
                            }
                        }
                    }

                    // A doubled sign at the start or right after "(", such as "--" or "(+-", makes
                    // the result 0 without evaluating.
                    if (IsEquationStartingWithTwoOperators(equation))
                    {
                        result = 0;
                    }
                    else
                    {

                        // A bare comparison left at this point gives -1 for a whole formula and 1
                        // inside a recursive call.
                        DataTable dt = new DataTable();
                        object calcResult = dt.Compute(equation, "");
                        if (calcResult.ToString().ToLower() == "true")
                        {
                            if (isPartialEquation)
                            { result = 1; }
                            else
                            { result = -1; }
                        }
                        else if (calcResult.ToString().ToLower() == "false")
                        {
                            result = 0;
                        }
                        else
                        {
                            // Numbers pass through double before becoming decimal, so results
                            // carry double precision.
                            result = Convert.ToDecimal(Convert.ToDouble(Convert.ToDecimal(calcResult)));
                        }

                    }
                }
            }
            catch (FormatException oFormatEx)
            { throw oFormatEx; }
            catch (Exception oEx)
            {
                // FormatExceptions, including those from recursive calls, pass through unchanged,
                // so the formula is reported once. Anything else is wrapped in a FormatException
                // naming the original formula and, when the text has been rewritten, the section
                // that failed, then logged and thrown.
                string detailsAboutError = string.Empty;
                if (equation != originalEquation)
                {
                    detailsAboutError = "\nThe error exists in this section of the formula: '" + equation + "'.";
                }
                FormatException oDynxEx = new FormatException("Formula syntax error. Unable to evaluate the formula '" + originalEquation + "'." + detailsAboutError + "\n" + oEx.Message + "\n" + oEx.StackTrace);
                Log.Exception(oDynxEx, "", "");
                result = 0;
                throw oDynxEx;
            }

            // Results smaller in magnitude than 0.0001 are snapped to 0, so 0.00005 returns 0.
            if (Math.Abs(result) < 0.0001M)
            { result = 0; }
            return result;
        }

        private static int GetPositionOfMatchingClosingParen(string expression, int openingParenPosition)
        {
            // Depth counting starts just after the given "(" and returns the ")" that brings it
            // back to zero; with no match the opening position itself is returned. For "sqrt(4)"
            // and position 4 the result is 6.
            int start = openingParenPosition+1;
            int parenthCount2 = 0;
            for (int i = start; i < expression.Length; i++)
            {
                // Nested "(" raise the depth so their ")" are skipped.
                if (expression[i] == '(')
                {
                    parenthCount2++;
                    continue;
                }
                else if (expression[i] == ')')
                {
                    if (parenthCount2 > 0)
                    {
                        parenthCount2--;
                        continue;
                    }
                    return i;
                }
            }
            return openingParenPosition;
        }
        private static int GetPositionOfMatchingOpeningParen(string expression, int closingParenPosition)
        {
            // Mirrors the closing search, scanning left from just before the given ")": for
            // "(2+1)^2" and position 4 it returns 0, and with no match the closing position is
            // returned.
            int start = closingParenPosition - 1;
            int parenthCount2 = 0;
            for (int i = start; i >= 0; i--)
            {
                if (expression[i] == ')')
                {
                    parenthCount2++;
                    continue;
                }
                else if (expression[i] == '(')
                {
                    if (parenthCount2 > 0)
                    {
                        parenthCount2--;
                        continue;
                    }
                    return i;
                }
            }
            return closingParenPosition;
        }

        private static bool IsEquationStartingWithTwoOperators(string equation)
        {
             
            // Only a leading pair and a pair right after "(" are checked; a doubled sign
            // elsewhere, as in "1--2", is left to DataTable.
            return  equation.StartsWith("--") 
                    || equation.StartsWith("-+") 
                    || equation.StartsWith("+-") 
                    || equation.StartsWith("++") 
        
                    || equation.Contains("(--") 
                    || equation.Contains("(-+") 
                    || equation.Contains("(+-") 
                    || equation.Contains("(++");
        }

        public static decimal Evaluate(ref string Equation, bool isRelOp)
        {
            // isRelOp is not read; the call is the same as Evaluate(ref Equation).
            return Evaluate(ref Equation);
        }

        /// <summary>
        ///   Locate the next position of a string in an expression, skipping
        ///   positions inside quotes (chr(164)).
        /// </summary>
        /// <param name="expression">
        /// </param>
        /// <param name="p">
        /// </param>
        /// <param name="start">
        /// </param>
        /// <returns>
        ///   Integer
        /// </returns>
        private static int Find_Paren_Location(string expression, string p, int start)
        {
            // The start is clamped into the string. A hit with an odd number of CHR164 marks
            // before it lies inside quotes, so the search repeats until it finds an unquoted hit
            // or returns -1, and each retry recounts the marks from the beginning of the string.
            int rtrnVal = expression.IndexOf(p, Math.Min(expression.Length, Math.Max(0, start)));
            while (rtrnVal >= 0 && (Str_Ins_Cnt(expression.Substring(0, rtrnVal), CHR164) % 2) == 1)
            {
                // start advances one position per retry from the original start, not from the
                // rejected hit.
                rtrnVal = expression.IndexOf(p, Math.Min(expression.Length, start = start + 1));
            }

            return rtrnVal;
        }

        /// <summary>
        ///   Format numeric values for currency
        /// </summary>
        /// <param name="CurVal">
        /// </param>
        /// <returns>
        ///   String
        /// </returns>
        public static string Str_Fmt_Cur(decimal CurVal)
        {
            // Unlike Str_Fmt_Num there is no blank threshold, so 0 prints as "0.00" and 1234.5 as
            // "1,234.50".
            return (CurVal.ToString("###,###,##0.00"));
        }

        public static void Str_Swp_Str(ref string Str1, ref string Str2)
        {
            string SwpStr = Str1;

            Str1 = Str2;
            Str2 = SwpStr;
        }

        /// <summary>
        /// Searches indexes 0 through TblFnd, clamped to the array's upper bound, comparing
        /// upper-cased and trimmed text. It returns the first matching index or -1, and a negative
        /// TblFnd searches nothing.
        /// </summary>
        public static int Str_Fnd_Ext(string[] AryStr, int TblFnd, string TblSch)
        {
            int Fnd = -1;

            if (TblFnd > AryStr.GetUpperBound(0))
                TblFnd = AryStr.GetUpperBound(0);

            TblSch = TblSch.ToUpper().Trim();

            for (int i = 0; i <= TblFnd; ++i)
            {
                // null entries are skipped rather than compared.
                if (AryStr[i] == null)
                    continue;

                if (AryStr[i].ToUpper().Trim() == TblSch)
                {
                    Fnd = i;
                    break;
                }
            }

            return Fnd;
        }

        /// <summary>
        ///   Find the next string that has any charcters in SchStr.
        /// </summary>
        /// <param name="SrcStr">
        /// </param>
        /// <param name="SchStr">
        /// </param>
        /// <returns>
        ///   Position found or -1.
        /// </returns>
        public static int Str_Ins_Tbl(int Start, string SrcStr, string SchStr)
        {
            // Each character of SchStr is searched from Start and the smallest hit wins, so
            // searching "a,b;c" for ";," from 0 gives 1. An empty SrcStr returns -1 at once, and
            // Start must not exceed SrcStr.Length.
            int Rtn = 0;
            int Fnd = -1;

            if (SrcStr.Length > 0)
            {
                for (int i = 0; i < SchStr.Length; i++)
                {
                    Rtn = SrcStr.IndexOf(SchStr[i].ToString(), Start);
                    if (Rtn >= 0)
                    {
                        if (Fnd == -1 || Fnd > Rtn)
                        {
                            Fnd = Rtn;
                        }
                    }
                }
            }
            return Fnd;
        }

        /// <summary>
        /// Walks the tab-separated fields of SrcStr, a copy local to this call, and returns -1 as
        /// soon as one equals SchStr ignoring case, otherwise 0.
        /// </summary>
        public static int Str_Sch_Str(string SrcStr, string SchStr)
        {
            int Rtn = 0;
            string Tmp = string.Empty;

            while (SrcStr.Length > 0)
            {
                Tmp = Str_Nxt_Stx(ref SrcStr, "\t");
                if (Tmp.ToUpper() == SchStr.ToUpper())
                {
                    Rtn = -1;
                    break;
                }
            }

            return Rtn;
        }

        /// <summary>
        ///   Search backwards for string characters.
        /// </summary>
        /// <param name="Start">
        /// </param>
        public static int Str_Ins_TbB(int Start, string SrcStr, string SchStr)
        {
            // A Start of 0 means from the end. The scan returns the index of the last character at
            // or before Start that occurs in SchStr. A hit at index 0 and no hit both return 0,
            // and Str_Format_Wrap reads 0 as no break point.
            if (Start == 0)
            {
                Start = (SrcStr.Length - 1);
            }

            // A Start beyond the end is clamped to the last index.
            for (int Fnd = Math.Min(Start, (SrcStr.Length - 1)); Fnd >= 0; Fnd--)
            {
                if (SchStr.LastIndexOf(SrcStr[Fnd]) > -1)
                {
                    return Fnd;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true with the index of the first character from Start on that is not in SchStr,
        /// or false with position -1 when every character is in SchStr or Start is past the end;
        /// "00a" with "0" gives true and 2.
        /// </summary>
        public static bool Str_Not_Ins(int Start, string SrcStr, string SchStr, out int position)
        {
            position = -1;
            for (int i = Start; i < SrcStr.Length; i++)
            {
                // IndexOf with a one-character string tests membership of the character in SchStr.
                if (SchStr.IndexOf(SrcStr[i].ToString()) == -1)
                {
                    position = i;
                    return true;
                }
            }
            return false;
        }

        public static bool Str_Not_Ins(int Start, string SrcStr, string SchStr)
        {
            int i = 0;

            // Wraps the overload above and discards the position.
            return Str_Not_Ins(Start, SrcStr, SchStr, out i);
        }

        public static string Str_Fmt_Num(decimal Nbr, int NumDec)
        {
            // NumDec 0 and 2 both print two decimals. Each precision has a threshold below which
            // the value would round to zero, and then a blank is returned, so 0.004 gives "" and
            // 1234.5 gives "1,274.50" only if the digits say so; here it gives "1,234.50". Any
            // other NumDec prints the raw value, and only when it is positive.
            switch (NumDec)
            {
                case 0:
                case 2:
                    if (Math.Abs(Nbr) >= .005M)
                    {
                        return (Nbr.ToString("###,###,##0.00"));
                    }
                break;

                case 4:
                    if (Math.Abs(Nbr) >= .00005M)
                    {
                        return (Nbr.ToString("###,###,##0.0000"));
                    }
                break;

                case 6:
                    if (Math.Abs(Nbr) >= .0000005M)
                    {
                        return (Nbr.ToString("###,###,##0.000000"));
                    }
                break;
                default:
                    if (Nbr > 0)
                    {
                        // The decimal prints as stored; zero and negatives fall through to "".
                        return (Nbr.ToString());
                    }
                break;
            }
            return ("");
        }

        /// <summary>
        /// The default precision is 0, which prints two decimals.
        /// </summary>
        public static string Str_Fmt_Num(decimal Nbr)
        {
            return (Str_Fmt_Num(Nbr, 0));
        }

        /// <summary>
        ///   Parse the clip terminated with CRLF for use by Grid_Action
        /// </summary>
        /// <param name="Lin">
        /// </param>
        public static void Grd_Lin(ref int Fdd, ref string Clp, string[] Lin)
        {
            int I;
            string Hld;
            int J;
            // Lin is cleared from index 1 upward and then filled 1-based; it must have room for
            // every tab-separated field of the line.
            for (int cCol = 1; cCol < Lin.Length; cCol++)
            {
                Lin[cCol] = string.Empty;
            }

            I = 0;
            Hld = string.Empty;
            J = 0;

            // Only the text before the first CR is taken; Clp keeps everything after that CR,
            // including an LF that followed it, for the next call.
            I = Clp.IndexOf("\r") + 1;
            if (I > 0)
            {
                Hld = Clp.Substring(0, Math.Min(Clp.Length, I - 1));
                Clp = Clp.Substring(I);
            }
            else
            {
                Hld = Clp;
                Clp = "";
            }

            while (Hld.Length > 0)
            {
                // J counts fields from 1, so Lin[0] is never written.
                J += 1;
                I = Hld.IndexOf("\t") + 1;
                if (I > 0)
                {
                    Lin[J] = Hld.Substring(0, Math.Min(Hld.Length, I - 1));
                    Hld = Hld.Substring(I);
                }
                else
                {
                    Lin[J] = Hld;
                    Hld = "";
                }
            }
            // Fdd is 0 when the line held nothing and -1 when at least one field was read.
            if (J == 0)
            {
                Fdd = 0;
            }
            else
            {
                Fdd = -1;
            }

        }

        public static string Str_Fmt_NoC(decimal Nbr)
        {
            string Rtn = string.Empty;

            // Like two-decimal Str_Fmt_Num but without group separators: 1234.5 gives "1234.50",
            // and values under 0.005 give "".
            if (Math.Abs(Nbr) >= .005M)
            {
                Rtn = (Nbr.ToString("########0.00"));
            }

            return Rtn;
        }

        /// <summary>
        ///   Get a specified section of data in a string with a given delimiter.
        /// </summary>
        /// <param name="Num">
        ///   The sub string (starting with 1).
        /// </param>
        /// <param name="DtaStr">
        ///   The complext string to break down.
        /// </param>
        /// <param name="DlmChr">
        ///   The delimiter to split the string; a tab (the field delimiter of GetField) when none is given.
        /// </param>
        /// <returns></returns>
        public static string Str_Nxt_Str(int Num, ref string DtaStr, string DlmChr = "\t")
        {
            string Rtn = string.Empty;
            string Dlm = string.Empty;

            // Num fields are removed and the last one removed is returned: Num 2 on "a,b,c"
            // returns "b" and leaves "c" in DtaStr.
            if (DlmChr.Length > 1)
            {
                // Character 169 stands in for a multi-character delimiter while fields are taken,
                // and the remainder gets the original delimiter back afterwards.
                Dlm = Convert.ToString((char)169);
                DtaStr = DtaStr.Replace(DlmChr, Dlm);
                for (int i = 0; i < Num; i++)
                {
                    Rtn = Str_Nxt_Stx(ref DtaStr, Dlm);
                }
                DtaStr = DtaStr.Replace(Dlm, DlmChr);
            }
            else
            {
                for (int i = 0; i < Num; i++)
                {
                    Rtn = Str_Nxt_Stx(ref DtaStr, DlmChr);
                }
            }

            return Rtn;
        }

        /// <summary>
        ///   Takes the next field off DtaStr; the delimiter is a tab when none is given.
        /// </summary>
        public static string Str_Nxt_Stx(ref string DtaStr, string DlmChr = "\t")
        {
            string Rtn = string.Empty;

            // Null and empty input both return "" and leave DtaStr as it was.
            if (DtaStr == null || DtaStr.Length == 0)
            {
                return Rtn;
            }

            // The field before the first delimiter is returned and the text after it stays in
            // DtaStr; without a delimiter the whole text is returned and DtaStr is emptied, so
            // repeated calls drain it. "a,,b" yields "a", "" and "b".
            int I = DtaStr.IndexOf(DlmChr) + 1;

            if (I > 0)
            {
                Rtn = DtaStr.Substring(0, I - 1);
                DtaStr = DtaStr.Substring(I);
            }
            else
            {
                Rtn = DtaStr;
                DtaStr = "";
            }

            return Rtn;
        }

        /// <summary>
        ///   Fix the value field to up to 13 places with 2 decimal points.
        /// </summary>
        /// <param name="decimals">
        ///   2 for currency.
        /// </param>
        /// <param name="number">
        ///   String number.
        /// </param>
        /// <param name="length">
        ///   13 total place default.
        /// </param>
        /// <returns></returns>
        public static string Str_Pad_Num(double decimals, string number, int length)
        {
            decimal decNumber;

            // Text that does not parse as a decimal becomes a string of zeros of the full length.
            if (decimal.TryParse(number, out decNumber))
            {
                return Str_Pad_Num(decimals, decimal.Parse(number), length);
            }
            else
            {
                return new string(char.Parse("0"), length);
            }
        }

        /// <summary>
        ///   Fix the value field to up to 13 places with 2 decimal points.
        /// </summary>
        /// <param name="decimals">
        ///   2 for currency.
        /// </param>
        /// <param name="number">
        ///   Number to pad.
        /// </param>
        /// <param name="length">
        ///   13 total place default (both sides of decimal).
        /// </param>
        /// <returns></returns>
        public static string Str_Pad_Num(double decimals, decimal number, int length)
        {
            // The number is scaled by 10 to the power decimals, rounded to a whole number by the
            // "#" format, and left-padded with zeros: 12.34 with 2 decimals and length 13 becomes
            // "0000000001234". Zero formats as an empty string and pads to all zeros, and a result
            // longer than length is not cut.
            decimal tmpVal = number * (decimal)(Math.Pow(10.0, decimals));
            string tmpStr = tmpVal.ToString("#").Trim();
            return Str_Pad_Str(tmpStr, "0", length);
        }

        /// <summary>
        /// Pads the string (prefix) with the filler item.
        /// </summary>
        /// <param name="text">Text that is going to be padded.</param>
        /// <param name="filler">Character used to pad the text.</param>
        /// <param name="length">Target length of text after padding is complete.</param>
        /// <returns>Padded string.</returns>
        public static string Str_Pad_Str(string text, string filler, int length)
        {
            // Text is trimmed first and only the first character of filler is used, so filler must
            // have at least one character; text at or over the length is returned unchanged.
            text = text.Trim();
            if (text.Length < length)
            {
                text = new String(filler[0], length - text.Length) + text;
            }
            return text;
        }

        /// <summary>
        ///   Pad right with zeroes.
        /// </summary>
        /// <param name="Tmp">
        ///   The original string to pad out to a length of "Lng"
        /// </param>
        /// <param name="Lng">
        ///   Target length.
        /// </param>
        /// <returns>
        ///   The final paded string.
        /// </returns>
        public static String Str_Pad_Zer(string Tmp, int Lng)
        {
            string Rtn = Tmp;

            // The text is upper-cased, cut to Lng and padded on the right with zeros: "ab" with 5
            // gives "AB000".
            Rtn = Rtn.ToUpper().Substring(0, Math.Min(Rtn.ToUpper().Length, Lng));
            Rtn = Rtn + new string('0', Lng - Rtn.Length);
            return Rtn;
        }

        /// <summary>
        ///   Pad right with spaces.
        /// </summary>
        /// <param name="text">
        ///   The original string to pad out to a length of "length"
        /// </param>
        /// <param name="length">
        ///   Target length.
        /// </param>
        /// <param name="isMixedCase">
        ///   False to upper case the text.
        /// </param>
        /// <returns>
        ///   The final paded string.
        /// </returns>
        public static string Str_Pad_Wrd(string text, int length, bool isMixedCase)
        {
            if (text != string.Empty)
            {
                // Double quotes become single quotes before the text is cut to length and padded
                // with spaces on the right, so the result has exactly length characters.
                text = text.Replace("\"", "'");
            }

            if (isMixedCase)
            {
                text = text.Substring(0, Math.Min(text.Length, length));
            }
            else
            {
                text = text.ToUpper().Substring(0, Math.Min(text.ToUpper().Length, length));
            }

            text = text + new string(' ', length - text.Length);
            return text;
        }

        public static string Str_Pad_Wrd(string text, int length)
        {
            // Defaults to upper case.
            return Str_Pad_Wrd(text, length, false);

        }

        /// <summary>
        ///   Strip out the single characters for tmp.
        /// </summary>
        /// <param name="chars">
        ///   Chars to strip out of string.
        /// </param>
        /// <returns>
        ///   String with charactes stripped out.
        /// </returns>
        public static string Str_Stp_Chr(string text, string chars)
        {
            // Each character of chars is removed wherever it occurs in text: "a-b/c" with "-/"
            // gives "abc".
            string Rtn = chars;
            for (int i = 0; i < Rtn.Length; i++)
            {
                char Tmp = Rtn[i];

                if (text != string.Empty)
                {
                    text = text.Replace(Tmp.ToString(), "");
                }
            }
            return text;
        }

        /// <summary>
        /// Wraps each CRLF-separated line to detailWidth pixels as measured in font, breaking at
        /// spaces if the line has any, else at commas, else between characters, and ends every
        /// output line with CRLF.
        /// </summary>
        public static string Str_Wrd_Wrp(string text, int detailWidth, Font font)
        {
            StringBuilder newText = new StringBuilder();
            newText.Append(string.Empty);

            string[] Separator = { CrtLnf };
            String[] texts = text.Split(Separator, StringSplitOptions.None);

            for (int i = 0; i < texts.Length; i++)
            {
                string line = texts[i];

                // Split leaves an empty last piece when the text ends with CRLF; skipping it keeps
                // the output from gaining a blank line.
                if (i == texts.Length - 1 && line.Length == 0)
                    break;

                if (GetTextWidth(line, font) <= detailWidth)
                {
                    newText.Append(line + CrtLnf);
                }
                else
                {
                    // Any space in the line selects the space splitter, so spaces take priority
                    // over commas as break points.
                    if (line.IndexOf(" ") > -1)
                    {
                        BreakUpText(ref newText, line, detailWidth, font, " ");
                    }
                    else if (line.IndexOf(",") > -1)
                    {
                        BreakUpText(ref newText, line, detailWidth, font, ",");
                    }
                    else
                    {
                        BreakUpText(ref newText, line, detailWidth, font);
                    }
                }
            }

            return newText.ToString();
        }

        private static void BreakUpText(ref StringBuilder newText, string line, int detailWidth, Font font, string delim)
        {
            string curText = string.Empty;
            string curTextSmall = string.Empty;
            int split = 0;
            // Whole tokens are added until the piece reaches detailWidth; then the piece is cut
            // before its last token, which goes back onto line for the next row. A single token
            // too wide for a row is re-split at commas or between characters by a recursive call,
            // and endsWith preserves a delimiter that ended the original line.
            bool endsWith = line.EndsWith(delim);
            while (line.Length > 0)
            {
                curText = string.Empty;
                if (GetTextWidth(line, font) > detailWidth)
                {
                    while (GetTextWidth(curText, font) < detailWidth && line.Length > 0)
                    {
                        curTextSmall = Str_Nxt_Stx(ref line, delim);
                        curText = curText + curTextSmall + delim;
                    }

                    // The search starts two characters from the end to skip the delimiter appended
                    // after the last token; split marks where the piece is cut.
                    split = curText.LastIndexOf(delim, curText.Length - 2);

                    if (split > -1)
                    {
                        curText = curText.Substring(0, split);
                        line = curTextSmall + delim + line;
                        newText.Append(curText + CrtLnf);
                    }
                    else
                    {
                        // The delimiter appended by the token loop is removed unless the original
                        // line itself ended with it.
                        if (!endsWith && curText.EndsWith(delim))
                            curText = curText.Substring(0, curText.Length - 1);

                        if (GetTextWidth(curText, font) > detailWidth)
                        {
                            if (curText.LastIndexOf(",", curText.Length - 2) > -1)
                            {
                                BreakUpText(ref newText, curText, detailWidth, font, ",");
                            }
                            else
                            {
                                BreakUpText(ref newText, curText, detailWidth, font);
                            }
                        }
                        else
                        {
                            newText.Append(line + CrtLnf);
                            line = string.Empty;
                        }
                    }
                }
                else
                {
                    newText.Append(line + CrtLnf);
                    line = string.Empty;
                }
            }
        }

        /// <summary>
        /// Breaks up words just before they run off page
        /// </summary>
        /// <param name="newText"></param>
        /// <param name="line"></param>
        /// <param name="detailWidth"></param>
        /// <param name="font"></param>
        private static void BreakUpText(ref StringBuilder newText, string line, int detailWidth, Font font)
        {
            string curText = string.Empty;
            bool findSmallestLine = false;
            while (line.Length > 0)
            {
                // Characters are added until the piece reaches detailWidth; the last one is then
                // put back so the row stays under the width. When line runs out first, the final
                // piece is written as is.
                while (GetTextWidth(curText, font) < detailWidth)
                {
                    if (line.Length > 0)
                    {
                        curText += line.Substring(0, 1);
                        line = line.Substring(1);
                    }
                    else
                    {
                        findSmallestLine = true;
                        break;
                    }
                }
                if (!findSmallestLine)
                {
                    if (curText.Length > 1)
                    {
                        // The character that made the row reach the width moves back to the front
                        // of line.
                        line = curText.Substring(curText.Length - 1, 1) + line;
                        curText = curText.Substring(0, curText.Length - 1);
                    }
                    else
                    {
                        // A lone character already wider than the row is appended with the rest of
                        // the line, and the loop ends.
                        newText.Append(curText).Append(line);
                        break;
                    }
                }


                newText.Append(curText + CrtLnf);
                curText = string.Empty;
            }
        }
        
        public static int GetTextWidth(string text, Font font)
        {
            // Empty text measures 0 without creating a Graphics.
            if (text.Length == 0)
            {
                return 0;
            }

            int textWidth = 0;
            // A screen Graphics is created on every call, so wrapping loops that measure per token
            // or character create many of them; the width is truncated to whole pixels.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                CharacterRange[] ranges = { new CharacterRange(0, text.Length) };

                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.SetMeasurableCharacterRanges(ranges);
                    // The single character range is measured inside a 5000 by 200 pixel layout
                    // box, leaving room for a long single line.
                    Region[] regions = graphics.MeasureCharacterRanges(text, font, new RectangleF(0f,0f,5000f,200f), stringFormat);
                    textWidth = (int)regions[0].GetBounds(graphics).Width;
                }
            }
            
            return textWidth;
        }

        /// <summary>
        /// Wraps by character count rather than pixels. Each CRLF line longer than targetLength is
        /// cut at the last space at or before targetLength, or hard at targetLength when there is
        /// none, and the rest goes back in front of the remaining text. "hello world" with 7
        /// becomes "hello" and "world", each ending in CRLF.
        /// </summary>
        public static void Str_Format_Wrap(ref string text, int targetLength)
        {
            string currentText = string.Empty;
            int split = 0;
            StringBuilder newText = new StringBuilder();

            newText.Append(string.Empty);
            while (text.Length > 0)
            {
                // Str_Nxt_Str handles the two-character CRLF through its character-169 swap and
                // takes one line.
                currentText = Str_Nxt_Str(1, ref text, CrtLnf);
                if (currentText.Length > targetLength)
                {
                    split = Str_Ins_TbB(targetLength, currentText, " ");
                    if (split == 0)
                    {
                        // With no space at or before targetLength the line is hard-cut at
                        // targetLength.
                        text = currentText.Substring(targetLength) + CrtLnf + text;
                        currentText = currentText.Substring(0, Math.Min(currentText.Length, targetLength));
                    }
                    else
                    {
                        // The space at split goes with the remainder, and TrimStart drops it so
                        // the next row does not start with a space.
                        text = currentText.Substring(split).TrimStart() + CrtLnf + text;
                        currentText = currentText.Substring(0, Math.Min(currentText.Length, split));

                        // A cut must not split a "{…}" token: while the kept piece has unequal
                        // brace counts, it is cut back to an earlier space, and with none left the
                        // whole piece moves on. Text moved here is joined with a space, not CRLF,
                        // so it flows into the following row.
                        while (Str_Ins_Cnt(currentText, "{") != Str_Ins_Cnt(currentText, "}"))
                        {
                            split = Str_Ins_TbB(targetLength, currentText, " ");
                            if (split == 0)
                            {
                                text = currentText + " " + text;
                                currentText = "";
                            }
                            else
                            {
                                text = currentText.Substring(split).TrimStart() + " " + text;
                                currentText = currentText.Substring(0, Math.Min(currentText.Length, split));
                            }
                        }
                    }
                }

                newText.Append(currentText + CrtLnf);
            }

            text = newText.ToString();
        }   

        /// <summary>
        /// Changing a numeric string, btw equivalent value, without evaluation.
        /// </summary>
        /// <param name="NumStr">
        ///   String contain numeric values.
        ///   0 If nothing.
        /// </param>
        public static decimal Str_Num_Exp(string NumStr)
        {

            decimal retVal;
            retVal = 0;

            // Unlike Str_Num_Val there is no exponent or trailing-text handling: the text before
            // the first space, without commas, must parse in full under current culture rules, or
            // 0 is returned, and null throws at Trim.
            NumStr = NumStr.Trim();

            if (NumStr.IndexOf(' ') >= 0)
            {
                NumStr = NumStr.Substring(0, NumStr.IndexOf(' '));
            }

            if (NumStr.IndexOf(',') >= 0)
            {
                NumStr = NumStr.Replace(",", "");
            }

            decimal.TryParse(NumStr, out retVal);
            return retVal;
        }

        /// <summary>
        /// Simple email check.
        /// </summary>
        /// <param name="strEmail">
        /// </param>
        /// <returns>
        /// bool
        /// </returns>
        public static bool Str_Valid_Email(string strEmail)
        {

            //check for empty string or default Blank Address
            if (strEmail == null || strEmail.Length<6)
                return false;

            if(strEmail.Contains(","))
                return false;

            if (strEmail.Contains(";"))
                return false;

            if (strEmail.Contains(".."))
                return false;

            //check for character patern.
            int atIndex = strEmail.IndexOf("@");
            // The last "." must come after the "@", so a dot only in the local part fails.
            int domainIndex = strEmail.LastIndexOf(".");
            if (atIndex == -1) 
                return false;
            if (domainIndex == -1) 
                return false;
            if (domainIndex < atIndex) 
                return false;

            return true;
        }

        public static bool IsValidFieldName(string name)
        {
            //the following regular expression is used to validate that the field name
            //begins with a letter and can contain only letters, numbers or underscores.
            //complex field names will have to be checked individually.
            string regexPattern = @"^[a-zA-Z0-9_]*$";

            // The whole name must be letters, digits or underscores, and the first character a
            // letter or underscore, so "_a1" passes and "1a" fails.
            Regex nameTest = new Regex(regexPattern);

            if (nameTest.IsMatch(name))
            {
                string rePattern = @"[a-zA-Z_]";

                Regex startLetter = new Regex(rePattern);

                // name[0] needs at least one character to reach this test.
                if (startLetter.IsMatch(name[0].ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        public static int Str_Find_Next(int Start, string strSource, string strSearch)
        {
            // The search starts just after Start; a miss returns Start unchanged, so callers
            // detect a miss by the position not moving.
            int iPos = strSource.IndexOf(strSearch, Start + 1);
            if (iPos > 0)
                return iPos;
            else
                return Start;
        }

        /// <summary>  
        /// Takes a decimal and turns it in the written version  
        /// EX: 1.45 => 'ONE AND 45/100 DOLLARS'
        /// </summary>  
        /// <param name="Num">  
        /// A decimal value that needs to be turned into the written version  
        /// </param>  
        /// <param name="NumStr">  
        /// An empty String that the end result is stored in  
        /// </param>
        public static void Rpt_Num_Str(decimal Num, ref string NumStr)
        {
            // units and tens are indexed by digit value with index 0 left null, which concatenates
            // as nothing, and powr3 is indexed by the number of three-digit groups remaining, so
            // index 2 is THOUSAND for the second group from the right.
            string[] units = new string[20];
            string[] tens = new string[10];
            string[] powr3 = new string[6];

            decimal z1, z2, z3;
            z1 = 0M;
            z2 = 0M;
            z3 = 0M;

            int i = 0;

            //units
            units[1] = "ONE";
            units[2] = "TWO";
            units[3] = "THREE";
            units[4] = "FOUR";
            units[5] = "FIVE";
            units[6] = "SIX";
            units[7] = "SEVEN";
            units[8] = "EIGHT";
            units[9] = "NINE";
            units[10] = "TEN";
            units[11] = "ELEVEN";
            units[12] = "TWELVE";
            units[13] = "THIRTEEN";
            units[14] = "FOURTEEN";
            units[15] = "FIFTEEN";
            units[16] = "SIXTEEN";
            units[17] = "SEVENTEEN";
            units[18] = "EIGHTEEN";
            units[19] = "NINETEEN";

            //tens
            tens[2] = "TWENTY";
            tens[3] = "THIRTY";
            tens[4] = "FORTY";
            tens[5] = "FIFTY";
            tens[6] = "SIXTY";
            tens[7] = "SEVENTY";
            tens[8] = "EIGHTY";
            tens[9] = "NINETY";

            //powers of 3
            powr3[1] = "HUNDRED";
            powr3[2] = "THOUSAND";
            powr3[3] = "MILLION";
            powr3[4] = "BILLION";
            powr3[5] = "TRILLION";

            string nbrText = string.Empty;
            string centsText = string.Empty;

            string numText = Num.ToString();

            NumStr = "";

            // Amounts under one cent, negatives included, are voided.
            if (Str_Num_Val(numText) < 0.01M)
            {
                NumStr = "*** VOID ***";
                return;
            }
            else
            {
                // The cents are the first two digits after the point, padded when only one is
                // present, so 1.5 gives "50"; zero cents are dropped so the amount reads as exact.
                int pntLoc = numText.IndexOf('.');
                if (pntLoc == -1)
                {
                    nbrText = numText;
                }
                else
                {
                    nbrText = numText.Substring(0, pntLoc);
                    centsText = numText.Substring(pntLoc + 1);
                    if (centsText.Length > 2)
                    {
                        centsText = centsText.Substring(0, 2);
                    }
                    if (centsText.Length == 1)
                    {
                        centsText = centsText + "0";
                    }

                    // "00" parses to 0, meaning there are no cents to print.
                    if (int.Parse(centsText) == 0)
                    {
                        centsText = "";
                    }
                }

                int mod;
                Math.DivRem(nbrText.Length, 3, out mod);
                // Leading zeros pad the digits to a whole number of three-digit groups; more than
                // fifteen digits, a thousand trillion or more, is voided.
                while (mod != 0)
                {
                    nbrText = "0" + nbrText;
                    Math.DivRem(nbrText.Length, 3, out mod);
                }

                if (nbrText.Length > 15)
                {
                    NumStr = "***VOID***";
                    return;
                }
                else
                {
                    // Groups are read from the left: the hundreds word, then 0 to 9 from units, 10
                    // to 19 from units[10 + z3], or a tens word with a hyphenated unit. For
                    // 1234.56 the groups "001" and "234" give ONE THOUSAND TWO HUNDRED
                    // THIRTY-FOUR, ending AND 56/100 DOLLARS, with runs of spaces left between
                    // words by the appends.
                    for (i = nbrText.Length / 3; i >= 1; i--)
                    {
                        z1 = Str_Num_Val(nbrText[0].ToString());

                        z2 = Str_Num_Val(nbrText[1].ToString());

                        z3 = Str_Num_Val(nbrText[2].ToString());

                        if (z1 > 0)
                        {
                            // A nonzero first digit adds its units word and " HUNDRED ".
                            NumStr = NumStr + units[Convert.ToInt32(z1)] + " HUNDRED ";
                        }

                        if (z2 == 0)
                        {
                            // A zero tens digit adds the units word; units[0] is null, so a zero
                            // group adds only a space.
                            NumStr = NumStr + units[Convert.ToInt32(z3)] + " ";
                        }

                        if (z2 == 1)
                        {
                            // A tens digit of 1 uses the teens stored at units[10] to units[19].
                            NumStr = NumStr + units[Convert.ToInt32((10 + z3))] + " ";
                        }

                        if (z2 > 1)
                        {
                            // Tens digits 2 to 9 add the tens word, with "-" and the units word
                            // only when the units digit is not zero.
                            NumStr = NumStr + tens[Convert.ToInt32(z2)];
                            if (z3 > 0)
                            {
                                NumStr = NumStr + "-" + units[Convert.ToInt32(z3)] + " ";
                            }
                        }

                        if (z2 > 1 && z3 < 0)
                        {
                            NumStr = NumStr + " ";
                        }

                        if (i > 1)
                        {
                            // The group just spelled is dropped so the next three digits move to
                            // the front; the scale word is added only for a group that was not all
                            // zeros.
                            nbrText = nbrText.Substring(3);
                            if ((z1 + z2 + z3) > 0)
                                NumStr = NumStr + " " + powr3[Convert.ToInt32(i)] + " ";
                        }
                    }

                    // A zero integer part leaves a single space, cleared here, so 0.45 becomes
                    // "45/100 DOLLARS".
                    if (NumStr == " ")
                    {
                        NumStr = "";
                    }

                    if (Str_Num_Val(numText) < 1)
                    {
                        NumStr = centsText + "/100 DOLLARS";
                    }
                    else if (Str_Num_Val(numText) == 1)
                    {
                        // Exactly 1 has its own wording; amounts above 1 with no cents read
                        // "EXACTLY … DOLLARS".
                        NumStr = "EXACTLY ONE DOLLAR";
                    }
                    else
                    {
                        if (centsText.Length == 0)
                        {
                            NumStr = "EXACTLY " + NumStr + " DOLLARS";
                        }
                        else
                        {
                            NumStr = NumStr + " AND " + centsText + "/100 DOLLARS";
                        }

                        // Text longer than 70 characters is broken with CRLF after the last space
                        // within the first 70.
                        if (NumStr.Length > 70)
                        {
                            for (i = 70; i >= 1; i--)
                            {
                                if (NumStr[i - 1].ToString() == " ")
                                {
                                    break;
                                }
                            }
                            NumStr = NumStr.Substring(0, i) + CrtLnf + NumStr.Substring(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Convert a date into a full month name (i.e. September).
        /// </summary>
        /// <param name="date">
        /// </param>
        public static String Dte_Mth_Nme(string date)
        {
            // The date is parsed by MBDate.Parse and only its month is used.
            return Dte_Mth_Nme(MBDate.Parse(date).Month);
        }

        /// <summary>
        ///   Convert a month number into a full month name (i.e. September).
        /// </summary>
        /// <param name="month">
        /// </param>
        /// <returns>
        ///   The month name or empty string.
        /// </returns>
        public static String Dte_Mth_Nme(int month)
        {

            // Month numbers outside 1 to 12 give an empty string; names are always English.
            switch (month)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
                default:
                    return "";
            }
        }//Dte_Mth_Nme

        /// <summary>
        ///   Convert a month number into a partial month name.
        /// </summary>
        /// <param name="month">
        ///   Month to convert into English.
        /// </param> 
        /// <param name="length">
        ///   Partial month length.
        /// </param>
        /// <returns>
        ///   The month name or empty string.
        /// </returns>
        public static string Dte_Mth_Nme(int month, int length)
        {
            string tmp;

            tmp = Dte_Mth_Nme(month);
            // The full name is cut to length, so (9, 3) gives "Sep" and an invalid month gives "".
            return tmp.Substring(0, Math.Min(tmp.Length, length));
        }

        /// <summary>
        /// This format of string is required when creating/naming export files
        /// that are then placed into the ExportErrorLog table.
        /// </summary>
        /// <returns>
        /// yyyy-m-dd h m s
        /// </returns>
        public static string GetTimeStampForExportFile()
        { 
            // Parts are not zero-padded, and the date parts come from DateTime.Today while the
            // time parts come from separate reads of DateTime.Now.
            string year = DateTime.Today.Year.ToString();
            string month = DateTime.Today.Month.ToString();
            string day = DateTime.Today.Day.ToString();

            string hour = DateTime.Now.Hour.ToString();
            string minute = DateTime.Now.Minute.ToString();
            string second = DateTime.Now.Second.ToString();

            return year + "-" + month + "-" + day + " " + hour + " " + minute + " " + second;
        }
    
        /// <summary>
        ///   Determine if today falls between a date plus a first and a second number of days.
        /// </summary>
        /// <param name="AgdTxt">
        ///   Date in and days to use to determin if today falls within.
        /// </param>
        /// <remarks>
        ///  "Rev_Document_Date,30,90"
        /// </remarks>
        /// <returns>
        ///   1 True
        ///   0 False
        /// </returns>
        public static string Dte_Agd_Tst(string AgdTxt)
        {
            int position = 0;

            // AgdTxt is "date,first,second"; startLoc is the index of a "(" if there is one, else
            // 0, and the date runs from there to the first comma.
            int startLoc = Math.Max(AgdTxt.IndexOf("("), 0);
            position = AgdTxt.IndexOf(",");
            int secondLoc = AgdTxt.IndexOf(",", position + 1);

            string aged1DateStr = AgdTxt.Substring(startLoc, position - startLoc);
            int nbr1 = (int)Str_Num_Val(AgdTxt.Substring(position + 1, secondLoc - position - 1).Trim());
            int nbr2 = (int)Str_Num_Val(AgdTxt.Substring(secondLoc + 1, AgdTxt.Length - secondLoc - 1).Trim());

            // MBDate.AddDays applies each day count to the date text.
            string aged2DateStr = MBDate.AddDays(aged1DateStr, nbr1);
            string aged3DateStr = MBDate.AddDays(aged1DateStr, nbr2);

            // The result is "1" when today is on or after date plus the first count and before
            // date plus the second, so "date,30,90" is "1" from day 30 through day 89 after the
            // date.
            bool greaterThanNbr1 = MBDate.Parse(MBDate.CurDte()) >= MBDate.Parse(aged2DateStr);
            bool lessThanNbr2 = MBDate.Parse(MBDate.CurDte()) < MBDate.Parse(aged3DateStr);

            bool result = greaterThanNbr1 && lessThanNbr2;

            if (result == true)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// A format used for Compliance Report Numbers
        /// </summary>
        /// <param name="rpf">
        /// the passed in Report Number
        /// </param>
        /// <returns>
        /// (Report Number)-(Report Number)-...
        /// </returns>
        public static string FormatReportNumber(string rpf)
        {
            string reportNumber = string.Empty;
            // Four two-character pairs at offsets 0, 2, 4 and 6 are copied, each followed by "-":
            // "01020304" gives "1-2-3-4-" and "12345678" gives "12-34-56-78-". rpf needs at least
            // eight characters.
            for (var i = 0; i < 7; i=i+2)
            {
                // A pair with a leading "0" keeps only its second character.
                if (rpf.Substring(i, 1) == "0")
                {
                    reportNumber += rpf.Substring(i + 1, 1);
                }
                else
                {
                    reportNumber += rpf.Substring(i, 2);
                }
                reportNumber += "-";
            }
            return reportNumber;
        }

        public static string FormatStringNumber(string number, string format)
        {
            // Every character after the first "." in the format becomes "0" so trailing places
            // always print: "#,##0.##" becomes "#,##0.00", and "1234.5" formats as "1,234.50".
            int location = format.IndexOf('.') + 1;
            if (location > 0) { format = format.Substring(0, location) + new string('0', format.Length - location); }
            return MBString.Str_Num_Exp(number).ToString(format);
        }

        /// <summary>
        /// Removes double spaces from a string
        /// </summary>
        /// <param name="text">input string</param>
        /// <returns>the input string with all double spaces removed</returns>
        public static string RemoveExtraSpaces(string text)
        {
            // Double spaces are halved and the text trimmed until none remain, so "a    b" becomes
            // "a b"; text with no double space is returned untrimmed.
            while (text.IndexOf("  ") >= 0)
            {
                text = text.Replace("  ", " ").Trim();
            }
            return text;
        }

        /// <summary>
        ///   Check if a string is numeric.
        /// </summary>
        /// <param name="testString">
        ///   The string to test if numeric or not.
        /// </param>
        /// <returns>
        ///   Return if the string is numeric.
        /// </returns>
        public static bool IsNumeric(string testString)
        {
            double numTest = 0;
            bool isNumeric = false;

            // NumberStyles.Any with the current culture accepts currency symbols, group
            // separators, parentheses and exponents, so a formatted amount such as "(1,000)"
            // counts as numeric.
            if (System.Double.TryParse(testString, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out numTest))
            {
                isNumeric = true;
            }

            return isNumeric;
        }

        public static string FormulateKeyFromDate()
        {
            // The key is taken from the current culture's long date text: its first four
            // characters, three characters starting two after the first comma, and the two
            // characters before the last comma, wrapped in a fixed prefix and suffix. It changes
            // daily and needs a long date pattern containing commas at those places.
            string currentDateInLongFormat = DateTime.Today.ToLongDateString();

            string key = currentDateInLongFormat.Substring(0, 4);
            key += currentDateInLongFormat.Substring(currentDateInLongFormat.IndexOf(",") + 2, 3);  //take the month
            key += currentDateInLongFormat.Substring(currentDateInLongFormat.LastIndexOf(",")-2, 2); //take the day
    
            return "W0O" + key + "ZL3";
        }

        /// <summary>
        /// Compare given tow text strings. 
        /// </summary>
        /// <param name="equation">
        /// Left string 
        /// Operand
        /// right string 
        /// </param>
        /// <returns>
        ///   Depends on the operand.
        /// </returns>        
        public static string Compare(string equation)
        { 
            // Operators are tested longest first, since "<=" and ">=" contain "<", ">" and "=" and
            // "<>" contains both "<" and ">". "<>" and "=" compare trimmed text; the others parse
            // both sides as decimals. A parse failure is logged and, like text with no operator,
            // falls through to Evaluate, and results are "-1" for true or "0".
            try
            {
                if (equation.Contains("<>"))
                {
                    return LeftNotEqualRight(equation);
                }
                else if (equation.Contains("<="))
                {
                    return LeftLessOrEqualRight(equation);
                }
                else if (equation.Contains(">="))
                {
                    return LeftGreaterOrEqualRight(equation);
                }
                else if (equation.Contains("<"))
                {
                    return LeftLessRight(equation);
                }
                else if (equation.Contains(">"))
                {
                    return LeftGreaterRight(equation);
                }
                else if (equation.Contains("="))
                {
                    return LeftEqualsRight(equation);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            // Evaluate receives the local copy, so its rewriting of the text does not reach the
            // caller.
            var result = Evaluate(ref equation);
            return result.ToString();
        }

        /// <summary>
        /// Checks whether the left hand side of <b>calc</b> is equal to the right hand side
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// -1 if left = right; else 0
        /// </returns>
        private static string LeftEqualsRight(string calc)
        {
            // Only the first "=" splits, and the comparison is exact and case-sensitive after
            // trimming: "abc = abc" gives "-1".
            int equalsLoc = calc.IndexOf("=");
            string leftText = calc.Substring(0, equalsLoc).Trim();
            string rightText = calc.Substring(equalsLoc+1).Trim();

            if (leftText == rightText)
            {
                return "-1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Checks whether the left hand side of <b>calc</b> is not equal to the right hand side
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// -1 if left not = right; else 0
        /// </returns>
        private static string LeftNotEqualRight(string calc)
        {
            int notEqualLoc = calc.IndexOf("<>");
            // "a <> A" gives "-1", because the text comparison is case-sensitive.
            string leftText = calc.Substring(0, notEqualLoc).Trim();
            string rightText = calc.Substring(notEqualLoc+2).Trim();

            if (leftText != rightText)
            {
                return "-1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Checks if the left side of <b>equation</b> is less than the right side of <b>equation</b>
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// "-1" if left &lt; right; else "0"
        /// </returns>
        private static string LeftLessRight(string calc)
        {
            int lessThanLoc = calc.IndexOf("<");
            // decimal.Parse allows surrounding spaces, so "5 < 10" gives "-1"; a non-numeric side
            // throws to Compare's catch.
            var left = decimal.Parse(calc.Substring(0, lessThanLoc));
            var right = decimal.Parse(calc.Substring(lessThanLoc + 1));
            if (left < right)
            {
                return "-1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Checks if the left side of <b>equation</b> is less than or equal to the right side of <b>equation</b>
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// "-1" if left &lt;= right; else "0"
        /// </returns>
        private static string LeftLessOrEqualRight(string calc)
        {
            int lessOrEqualLoc = calc.IndexOf("<=");
            // "5 <= 3" gives "0".
            decimal left = decimal.Parse(calc.Substring(0, lessOrEqualLoc));
            decimal right = decimal.Parse(calc.Substring(lessOrEqualLoc + 2));
            if (left <= right)
                return "-1";
            else
                return "0";
        }

        /// <summary>
        /// Checks if the left side of <b>equation</b> is greater than the right side of <b>equation</b>
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// "-1" if left &gt; right; else "0"
        /// </returns>
        private static string LeftGreaterRight(string calc)
        {
            int greaterLoc = calc.IndexOf(">");
            decimal left = decimal.Parse(calc.Substring(0, greaterLoc));
            decimal right = decimal.Parse(calc.Substring(greaterLoc + 1));
            if (left > right)
            {
                return "-1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Checks if the left side of <b>equation</b> is greater than or equal to the right side of <b>equation</b>
        /// </summary>
        /// <param name="calc">
        /// some text with an operator between
        /// </param>
        /// <returns>
        /// "-1" if left &gt;= right; else "0"
        /// </returns>
        private static string LeftGreaterOrEqualRight(string calc)
        {
            int greaterOrEqualLoc = calc.IndexOf(">=");
            decimal left = decimal.Parse(calc.Substring(0, greaterOrEqualLoc));
            decimal right = decimal.Parse(calc.Substring(greaterOrEqualLoc + 2));
            if (left >= right)
            {
                return "-1";
            }
            else
            {
                return "0";
            }
        }

        public static string CleanInListText(string vbxText, string comboText)
        {
            // Only the "In List" mode is cleaned: spaces before commas, leading commas and
            // repeated commas are removed, so "A in (20 ,43,, 32 )" becomes "A in (20,43, 32 )".
            if (comboText != "In List")
            { return vbxText; }

            // Clean up invalid spaces in a list of values, seperated via commas
            // e.g. OCCUPATION_CODE in (20 ,43, 32 )
            while (vbxText.Contains(" ,"))
            {
                // Each loop repeats until no occurrence is left, so longer runs such as "  ," also
                // collapse.
                vbxText = vbxText.Replace(" ,", ",");
            }

            // Remove Invalid leading commas
            while (vbxText.StartsWith(","))
            {
                vbxText = vbxText.Substring(1);
            }
            while (vbxText.Contains(",,"))
            {
                vbxText = vbxText.Replace(",,", ",");
            }

            return vbxText;
        }

        public static string FormatPhoneWithOnlyNumbers(string phoneNumber)
        {
            // Only characters that char.IsNumber accepts are kept: "(12) 34-56" gives "123456".
            if(phoneNumber.Length == 0)
            {
                return phoneNumber;
            }

            StringBuilder stringBuilder = new StringBuilder();
            char[] chars = phoneNumber.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (char.IsNumber(chars[i]))
                {
                    stringBuilder.Append(chars[i].ToString());
                }
            }
            return stringBuilder.ToString();
        }

        public static string FindMatchingPhoneNumber(List<string> phoneListNumberOnly, List<string> phoneList, string strippedPhoneEntry)
        {
            string returnString = string.Empty;
            // The two lists are parallel. The first entry of phoneListNumberOnly equal to the
            // stripped entry selects the phoneList entry at the same index, upper-cased and padded
            // or cut to 14 characters; with no match the result is "".
            for (int i = 0; i < phoneListNumberOnly.Count; i++)
            {
                if (strippedPhoneEntry == phoneListNumberOnly[i])
                {
                    returnString = Str_Pad_Wrd(phoneList[i], 14, false);
                    break;
                }
            }

            return returnString;
        }

        public static string GetCompanyNameFromPath(string dataPath)
        {
            // One trailing separator is removed before taking the last path segment, so with a
            // backslash separator "C:\Data\Sample\" and "C:\Data\Sample" both give "Sample".
            string sep = System.IO.Path.DirectorySeparatorChar.ToString();
            if (dataPath.EndsWith(sep))
            {
                dataPath = dataPath.Substring(0, dataPath.Length - sep.Length);
            }

            string[] paths = dataPath.Split(System.IO.Path.DirectorySeparatorChar);
            return paths[paths.Length - 1];
        }

        public static bool IsUSAddress(string twoLetterAbbreviation)
        {
            bool isUS = false;
            // Each code is followed by a comma in the list, so appending one to the upper-cased
            // input can only match a whole code; the list includes DC, PR, GU and VI.
            string states = "AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO," + "MT,NE,NH,NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,";
            if (twoLetterAbbreviation.Length == 2 && states.Contains(twoLetterAbbreviation.ToUpper() + ","))
            {
                isUS = true;
            }
            return isUS;
        }

        public static bool IsCanadaAddress(string twoLetterAbbreviation)
        {
            bool isCanada = false;
            // Same comma-terminated lookup over the Canadian codes.
            string territories = "AB,BC,MB,NB,NL,NT,NS,NU,ON,PE,QC,SK,YT,";
            if (twoLetterAbbreviation.Length == 2 && territories.Contains(twoLetterAbbreviation.ToUpper() + ","))
            {
                isCanada = true;
            }
            return isCanada;
        }

        public static string omEncryptEx(string strUnencryptedString, bool killDecryptMsg)
        {
            // The previous KillDecryptMsg is restored in finally even if encryption throws.
            bool prevKillDecrypt = KillDecryptMsg;
            try
            {
                KillDecryptMsg = killDecryptMsg;
                return omEncryptEx(strUnencryptedString);
            }
            finally
            {
                KillDecryptMsg = prevKillDecrypt;
            }
        }

        public static string omEncryptEx(string strUnencryptedString)
        {
            // The password is the two private constants joined, and the salt is the ASCII digits
            // of its length. PasswordDeriveBytes is read twice, 32 bytes for the key and then 16
            // for the IV, and the decrypt routines read it in the same order, as they must for the
            // same key and IV to come out.
            string strKey = STR227 + STR229;

            if (string.IsNullOrEmpty(strUnencryptedString))
            {
                return string.Empty;
            }

            try
            {
                using (var cspp = new RijndaelManaged())
                {
                    // The variable named key holds the UTF-16 bytes of the plaintext; they are
                    // encrypted into the memory stream and returned as Base64.
                    var key = Encoding.Unicode.GetBytes(strUnencryptedString);
                    var seed = Encoding.ASCII.GetBytes(strKey.Length.ToString());
                    using (var derivedPassword = new PasswordDeriveBytes(strKey, seed))
                    using (var encryptor = cspp.CreateEncryptor(derivedPassword.GetBytes(32), derivedPassword.GetBytes(16)))
                    using (var ms = new MemoryStream())
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        cs.Write(key, 0, key.Length);
                        // FlushFinalBlock writes the padded last block before the buffer is read;
                        // without it the ciphertext would be incomplete.
                        cs.FlushFinalBlock();
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged, a message box appears only in an interactive
                // session, and an empty string is returned, the same value as for empty input.
                Log.Exception(ex, "", "");
                if (Environment.UserInteractive)
                    MessageBox.Show("Unable to encrypt the data because of the following error: " + ex.Message);
            }

            return string.Empty;
        }

        public static string EncryptValue(string strUnencryptedString, string failureMessage, out bool failed)
        {
            // Same encryption as omEncryptEx, but failed reports an exception and a non-empty
            // failureMessage replaces the default message text.
            failed = false;
            string strKey = STR227 + STR229;

            if (string.IsNullOrEmpty(strUnencryptedString))
            {
                return string.Empty;
            }

            try
            {
                using (var cspp = new RijndaelManaged())
                {
                    var key = Encoding.Unicode.GetBytes(strUnencryptedString);
                    var seed = Encoding.ASCII.GetBytes(strKey.Length.ToString());
                    using (var derivedPassword = new PasswordDeriveBytes(strKey, seed))
                    using (var encryptor = cspp.CreateEncryptor(derivedPassword.GetBytes(32), derivedPassword.GetBytes(16)))
                    using (var ms = new MemoryStream())
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        cs.Write(key, 0, key.Length);
                        cs.FlushFinalBlock();
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                failed = true;
                string message = failureMessage;
                if (message.Length == 0)
                { message = "Unable to encrypt the data because of the following error: "; }
                if (Environment.UserInteractive)
                    MessageBox.Show(message + ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Decrypts a value that omEncryptEx encrypted outside any table, such as a password
        /// passed to a scheduled program on its command line.
        /// </summary>
        public static string omDecryptEx(string strEncryptedString)
        {
            // Goes through DecryptValue with the default message, so KillDecryptMsg has no effect
            // here.
            bool failed;
            return DecryptValue(strEncryptedString, string.Empty, out failed);
        }

        public static string omDecryptEx(string strEncryptedString, string table, string field)
        {
            string strKey = STR227 + STR229;

            if (string.IsNullOrEmpty(strEncryptedString))
            {
                return string.Empty;
            }

            try
            {
                using (var cspp = new RijndaelManaged())
                {
                    // The Base64 text is decoded and decrypted with the same derived key and IV as
                    // omEncryptEx; the buffer is as long as the ciphertext, which padding makes at
                    // least as long as the plaintext, and only the bytes read are decoded as
                    // UTF-16.
                    var key = Convert.FromBase64String(strEncryptedString);
                    var seed = Encoding.ASCII.GetBytes(strKey.Length.ToString());
                    using (var derivedPassword = new PasswordDeriveBytes(strKey, seed))
                    using (var decryptor = cspp.CreateDecryptor(derivedPassword.GetBytes(32), derivedPassword.GetBytes(16)))
                    using (var ms = new MemoryStream(key))
                    using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        var data = new byte[key.Length];
                        var readCount = cs.Read(data, 0, data.Length);
                        return Encoding.Unicode.GetString(data, 0, readCount);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Invalid Base64 or a mismatched key lands here. The message naming table and
                // field appears only when KillDecryptMsg is false and the session is interactive,
                // and an empty string is returned.
                if (!KillDecryptMsg)
                {
                    if (Environment.UserInteractive)
                        MessageBox.Show("Unable to decrypt the data for the " + field + " field in the " + table + " table.");
                }
            }

            return string.Empty;
        }

        public static string DecryptValue(string strEncryptedString, string failureMessage, out bool failed)
        {
            // Decrypts like omDecryptEx(string, string, string) but reports failure through
            // failed, shows failureMessage or a default, and does not read KillDecryptMsg.
            failed = false;
            string strKey = STR227 + STR229;

            if (string.IsNullOrEmpty(strEncryptedString))
            {
                return string.Empty;
            }

            try
            {
                using (var cspp = new RijndaelManaged())
                {
                    var key = Convert.FromBase64String(strEncryptedString);
                    var seed = Encoding.ASCII.GetBytes(strKey.Length.ToString());
                    using (var derivedPassword = new PasswordDeriveBytes(strKey, seed))
                    using (var decryptor = cspp.CreateDecryptor(derivedPassword.GetBytes(32), derivedPassword.GetBytes(16)))
                    using (var ms = new MemoryStream(key))
                    using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        var data = new byte[key.Length];
                        var readCount = cs.Read(data, 0, data.Length);
                        return Encoding.Unicode.GetString(data, 0, readCount);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                failed = true;
                string message = failureMessage;
                if (message.Length == 0)
                { message = "Unable to decrypt the data because of the following error: "; }
                if (Environment.UserInteractive)
                    MessageBox.Show(message + ex.Message);
            }

            return string.Empty;
        }

        public static string WrapShortcutText(string text, Font font, double dpiFactor)
        {
            string rtnText = string.Empty;

            // Text no wider than 80 pixels times dpiFactor is returned unchanged; longer text
            // becomes at most three lines separated by CRLF.
            int width = MBString.GetTextWidth(text, font);
            int maxWidth = (int)(80.0 * dpiFactor);
            if (width > maxWidth)
            {
                // The first line always breaks through GetNextLine; the second does so only if the
                // rest is still too wide.
                rtnText = GetNextLine(ref text, maxWidth, font) + "\r\n";
                if (MBString.GetTextWidth(text, font) > maxWidth)
                {
                    rtnText += GetNextLine(ref text, maxWidth, font);
                }
                else
                {
                    rtnText += text;
                    text = string.Empty;
                }

                if (!(string.IsNullOrEmpty(text)))
                {
                    rtnText = rtnText + "\r\n" + GetNextLine(ref text, maxWidth, font);
                    // When text is still left after the third line, an ellipsis is appended if the
                    // last line plus "..." still fits, otherwise the last three characters are
                    // replaced by it.
                    if (!(string.IsNullOrEmpty(text)))
                    {
                        if (MBString.GetTextWidth(((rtnText.Substring(rtnText.LastIndexOf("\n"))) + "..."), font) < maxWidth)
                        {
                            rtnText += "...";
                        }
                        else
                        {
                            rtnText = rtnText.Substring(0, rtnText.Length - 3) + "...";
                        }
                    }
                }
            }
            else
            {
                rtnText = text;
            }

            return rtnText;
        }

        private static string GetNextLine(ref string text, int maxWidth, Font font)
        {
            // The break goes after the last delimiter whose preceding text is narrower than
            // maxWidth; the first and last characters are never break points, and the remainder is
            // trimmed.
            string delimiters = " &,;:-~|/";
            string line = string.Empty;
            int curPos = -1;

            // Every qualifying delimiter overwrites curPos, so the last one wins.
            for (int i = 1; i < text.Length - 1; i++)
            {
                if ((delimiters.Contains(text[i].ToString())) && (MBString.GetTextWidth(text.Substring(0, i), font) < maxWidth))
                { curPos = i + 1; }
            }
            // With no usable delimiter, text that fits is taken whole; otherwise characters are
            // added until the prefix first reaches maxWidth, and that prefix becomes the line.
            if (curPos == -1)
            {
                if (MBString.GetTextWidth(text.ToString(), font) < maxWidth)
                {
                    line = text;
                    text = string.Empty;
                }
                else
                {
                    // Each pass measures the next longer prefix, so this path calls GetTextWidth
                    // once per character taken.
                    curPos = 1;
                    while (MBString.GetTextWidth(line, font) < maxWidth)
                    {
                        line = text.Substring(0, curPos);
                        curPos++;
                    }

                    curPos--;
                }
            }

            if (curPos > -1)
            {
                line = text.Substring(0, curPos);
                text = text.Substring(curPos).Trim();
            }
            return line;
        }

        public static string GetUserDefOrLocalizedDataIfExists(string libraryDef, string userDef, string canadaDef, bool isCanada)
        {
            // A non-empty user value wins, then a non-empty Canadian value when isCanada is set,
            // then the library value.
            if (userDef.Length > 0)
            {
                return userDef;
            }
            else if (canadaDef.Length > 0 & isCanada == true)
            {
                return canadaDef;
            }
            else
            {
                return libraryDef;
            }
        }

        public static string FormatPostalCode(string pCode, bool isUS)
        {
            // Nine US characters become "12345-6789" style; six non-US characters become "A1B 2C3"
            // style, upper-cased; anything else is returned as is.
            if (isUS && pCode.Length == 9)
            {
                return pCode.Substring(0, 5) + "-" + pCode.Substring(5);
            }
            else if (!isUS && pCode.Length == 6)
            {
                return (pCode.Substring(0, 3) + " " + pCode.Substring(3)).ToUpper();
            }
            else
            {
                return pCode;
            }
        }

        public static string ParseFileName(string fileName)
        {
            // Text after the last backslash loses its extension unless its last "." is the first
            // character: "C:\dir\report.final.txt" gives "report.final" and ".cfg" stays ".cfg".
            string rtnVal = fileName.Substring(fileName.LastIndexOf("\\") + 1);

            if (rtnVal.LastIndexOf(".") > 0)
                rtnVal = rtnVal.Substring(0, rtnVal.LastIndexOf("."));

            return rtnVal;

        }

        /// <summary>
        ///   Getting the form type description from a form name.
        /// </summary>
        /// <param name="name">
        /// </param>
        /// <returns>
        ///   String
        /// </returns>
        public static string GetFormType(string name)
        {

            // Only the text after the last "." of the name is looked up; unknown values are
            // returned unchanged.
            string formType = name.Substring(name.LastIndexOf(".") + 1);


            switch (formType)
            { 
                case "AIA_Form":
                    return "AIA Form";
                case "Bid_Request":
                    return "Bid Request";
                case "CC_Receipt":
                    return "Credit Card Receipt";
                case "Certified":
                    return "Certified Report";
                case "Certified_AK":
                    return "Certified Report, Alaska";
                case "Certified_AK_NoWork":
                    return "Certified Report, Alaska (no work)";
                case "Certified_DOL":
                    return "Certified Report, DOL";
                case "Certified_Minority":
                    return "Certified Report, OFCCP";
                case "Change_Prime":
                    return "Change Order";
                case "Change_Sub":
                    return "Change Order, Subcontract";
                case "Change_Prime_Request":
                    return "Change Order, Request";
                case "Check_AP":
                    return "Check, AP";
                case "Check_Equipment":
                    return "Check, Equipment";
                case "Check_GL":
                    return "Check, GL";
                case "Check_Payroll":
                    return "Check, Payroll";
                case "Cheque_AP":
                    return "Cheque, AP";
                case "Cheque_Equipment":
                    return "Cheque, Equipment";
                case "Cheque_GL":
                    return "Cheque, GL";
                case "Cheque_Payroll":
                    return "Cheque, Payroll";
                case "Comp_Slip":
                    return "Compensation Slip";
                case "Correspond":
                    return "Correspondence";
                case "Credit_AR":
                    return "Credit, Contract";
                case "Credit_SR":
                    return "Credit, Service";
                case "Direct_Deposit_Stub_Payroll":
                    return "Direct Deposit Stub, Payroll";
                case "Direct_Deposit_Multi_Page_Stub_Payroll":
                    return "Direct Deposit Multi Page Stub, Payroll";
                case "Docs_Client":
                    return "Document, Client";
                case "Docs_Employee":
                    return "Document, Employee";
                case "Docs_Finance":
                    return "Financial Report";
                case "Docs_Job":
                    return "Document, Job";
                case "Docs_Vendor":
                    return "Document, Vendor";
                case "Flatrate":
                    return "Flat Rate Book";
                case "Invoice_AP":
                    return "Invoice, Subcontract";
                case "Invoice_AR":
                    return "Invoice, Contract";
                case "Invoice_AR_Retention":
                    return "Invoice, Contract with Retention";
                case "Invoice_SR":
                    return "Invoice, Service (Portrait)";
                case "Invoice_SR_Land":
                    return "Invoice, Service (Landscape)";
                case "Legal_Land":
                    return "System Report (Legal Size)";
                case "Loan":
                    return "Loan Draw Request";
                case "Note":
                    return "System Note";
                case "Packing_Slip":
                    return "Packing Slip";
                case "PO_Receipt":
                    return "Purhase Order Receipt";
                case "Prelien":
                    return "Preliminary Notice, Private";
                case "Progress":
                    return "Progress Billing (Landscape)";
                case "Progress_Round":
                    return "Progress Billing, Rounded Amounts";
                case "Progress_Sheet":
                    return "Progress Billing (Portrait)";
                case "Publien":
                    return "Preliminary Notice, Public";
                case "Punchlist":
                    return "Punch List";
                case "Purchase":
                    return "Purchase Order (Portrait)";
                case "Purchase_Land":
                    return "Purchase Order (Landscape)";
                case "Quote":
                    return "Service Quote";
                case "Reminder_AR":
                    return "Reminder, AR";
                case "Reminder_SR":
                    return "Reminder, Service";
                case "Report":
                    return "System Report (Portrait)";
                case "Report_Land":
                    return "System Report (Landscape)";
                case "RFI":
                    return "Request for Information";
                case "RFP":
                    return "Request for Proposal";
                case "Statement_Combined":
                    return "Statement";
                case "Statement_Contract":
                    return "Statement, Client";
                case "Statement_Job":
                    return "Statement, Job";
                case "Statement_Service":
                    return "Statement, Service";
                case "Sub_Notice":
                    return "Schedule Notice";
                case "Subcontract":
                    return "Subcontract";
                case "Submittal":
                    return "Submittal";
                case "Time_Mat":
                    return "Time & Materials Invoice (Portrait)";
                case "Time_Mat_Land":
                    return "Time & Materials Invoice (Landscape)";
                case "Transmittal":
                    return "Transmittal";
                case "Unitary":
                    return "Unit Billing (Landscape)";
                case "Unitary_Sheet":
                    return "Unit Billing (Portrait)";
                case "Payment Voucher":
                    return "Voucher";
                case "Waiver":
                    return "Lien Waiver";
                case "WorkOrder":
                    return "Work Order";
                default:
                    return formType;
            }
        }

        /// <summary>
        ///   Parse out Schedule Name from task or event schedule string.
        /// </summary>
        /// <param name="trigger">
        /// </param>
        /// <returns>
        ///   String
        /// </returns>
        public static string GetScheduleFromTaskTrigger(string trigger)
        {

            string rtnVal = string.Empty;
    
            if (string.IsNullOrEmpty(trigger))
            {
                return rtnVal;
            }

            // The schedule is the text before the last ", ", or failing that before the last " on
            // ", so "Weekly on Monday" gives "Weekly"; a separator at index 0 or 1 counts as none
            // and gives "".
            int position = trigger.LastIndexOf(", ");
            if (position > 1)
            {
                rtnVal = trigger.Substring(0, position);
            }
            else
            {
                position = trigger.LastIndexOf(" on ");
                if (position > 1)
                {
                    rtnVal = trigger.Substring(0, position);
                }
            }

            return rtnVal;
        }

        public static bool IsValidCanadianSIN(string sin)
        {
            int x = 1;
            int[] sinArray = new int[9];
            int counter = 0;
            int temp = 0;
            int total = 0;

            // The nine digits get weights alternating 1 and 2 from the left, and a product of 10
            // or more has 9 subtracted, so a doubled 7 counts 5; the number is valid when the
            // total is a multiple of 10. Fewer than nine characters or a non-digit throws from
            // Substring or int.Parse.
            while (counter < 9)
            {
                temp = int.Parse(sin.Substring(counter, 1));
                total = temp * x;
                if (total >= 10)
                {
                    total = total-9;
                }

                sinArray[counter] = total;
                counter++;
                if (x == 1)
                {
                    x = 2;
                }
                else
                {
                    x = 1;
                }
            }

            int sinSum = 0;
            for (int i = 0; i < sinArray.Length; i++)
            {
                sinSum += sinArray[i];
            }

            int remainder = 0;
            // DivRem gives the remainder of the total divided by 10.
            Math.DivRem(sinSum, 10, out remainder);

            return (remainder == 0);
        }

        public static string SortNumberString(string data, string delim)
        {
            string rtnVal = string.Empty;
            string _value = string.Empty;
            List<long> values = new List<long>();
            long pValue = 0;
            // Fields that do not parse as long are dropped and the rest sorted ascending:
            // "10,2,x,7" gives "2,7,10". The final trim removes one character, matching a
            // one-character delimiter.
            while (data.Length > 0)
            {
                _value = Str_Nxt_Stx(ref data, delim);
                if (long.TryParse(_value, out pValue))
                {
                    values.Add(pValue);
                }
            }
            values.Sort();

            for (int i = 0; i < values.Count; i++)
            {
                rtnVal += values[i].ToString() + delim;
            }
            return rtnVal.Length > 0 ? rtnVal.Substring(0, rtnVal.Length - 1) : rtnVal;
        }

        public static string FixCanadianPromptDateFormat(string canadaPrompt)
        {
            string rtnVal = canadaPrompt;
            // The Canadian "dd/mm/yyyy" prompt text is rewritten only when MBDate's output format
            // is month-first.
            if (canadaPrompt.Length > 0 &&
                DateUtilities.MBDate.OutputFormat == "MM/dd/yyyy")
            {
                rtnVal = rtnVal.Replace("dd/mm/yyyy", "mm/dd/yyyy");
            }
            return rtnVal;
        }

        public static void ParseNameIntoSegments(string fullName, out string firstName, out string middleName, out string lastName, out string suffix)
        {
            firstName = string.Empty;
            middleName = string.Empty;
            lastName = string.Empty;
            suffix = string.Empty;

            // Tokens are split on single spaces; the first is the first name, and a recognized
            // suffix on the last token is set aside. With three or more name tokens, the first
            // particle such as "de" or "van" after the first name starts the last name and the
            // tokens before it form the middle name. "A B de C Jr" gives first "A", middle "B",
            // last "de C" and suffix "Jr".
            string[] parsedName = fullName.Split(' ');
            firstName = parsedName[0];
            if (parsedName.Length > 1)
            {
                int minIndex = parsedName.Length - 1;
                int maxIndex = parsedName.GetUpperBound(0);
                // The suffix test uses the last token lower-cased, but the suffix keeps its
                // original case.
                switch (parsedName[parsedName.GetUpperBound(0)].ToLower())
                {
                    case "jr.":
                    case "sr.":
                    case "iii":
                    case "jr":
                    case "sr":
                    case "ii":
                    case "iv":
                    case "v":
                        suffix = parsedName[parsedName.GetUpperBound(0)];
                        minIndex--;
                        maxIndex--;
                        break;
                        
                }
                // minIndex is the index of the last name token, so more than 1 means at least one
                // token lies between the first and last.
                if (minIndex > 1)
                {
                    //first loop is designed to look for the first instance of a de, di, el, or st 
                    //this will allow other "midLastFirstNames" other than de, di, el, and st
                    int startOfLastName = 0;
                    for (int i = 1; i < minIndex; i++)
                    {
                        switch (parsedName[i].ToLower())
                        {
                            case "de":
                            case "di":
                            case "el":
                            case "st":
                            case "del":
                            case "st.":
                            case "van":
                            case "dela":
                                // Only the first particle counts; later ones become part of the
                                // last name.
                                startOfLastName = i;
                                break;
                        }
                        if (startOfLastName > 0) { break; }
                    }
                    if (startOfLastName > 0)
                    {
                        string seperator = string.Empty;
                        for (int i = 1; i < startOfLastName; i++)
                        {
                            middleName += seperator + parsedName[i];
                            seperator = " ";
                        }
                        seperator = string.Empty;
                        for (int i = startOfLastName; i <= maxIndex; i++)
                        {
                            lastName += seperator + parsedName[i];
                            seperator = " ";
                        }
                    }
                    else
                    {
                        string seperator = string.Empty;
                        // Without a particle every token between the first and last goes to the
                        // middle name and the last token is the last name.
                        for (int i = 1; i < maxIndex; i++)
                        {
                            middleName = middleName + seperator + parsedName[i];
                            seperator = " ";
                        }
                        lastName = parsedName[maxIndex];
                    }
                }
                else
                {
                    // With only two name tokens the second is the last name; a lone name plus a
                    // suffix makes that name both first and last.
                    lastName = parsedName[maxIndex];
                }
            }

            firstName = MakeValidNameSegment(firstName);
            middleName = MakeValidNameSegment(middleName);
            lastName = MakeValidNameSegment(lastName);
        }

        /// <summary>
        /// Returns the nameSegment with the last character removed if it is the operator *.
        /// </summary>
        /// <param name="nameSegment">The name segment to check for a last character asterisk operator.</param>
        /// <returns>The nameSegment with the last character removed if it is the operator *.</returns>
        private static string MakeValidNameSegment(string nameSegment)
        {
            // Only the final character is checked; if it is not a letter or one of - _ ` . / \ it
            // is dropped, so "Smi*" becomes "Smi".
            string rtnVal = nameSegment;

            //checking for the * after the last name which is used for partial search characters
            if (nameSegment.Length > 0 && Str_Not_Ins(nameSegment.Length - 1, nameSegment.ToUpper(), "ABCDEFGHIJKLMNOPQRSTUVWXYZ-_`./\\"))
            {
                rtnVal = nameSegment.Substring(0, nameSegment.Length - 1);
            }

            return rtnVal;
        }


        public static void EvaluateOperatorInsideOfString(string operatorString, string searchString, ref int postitionOfValidOperator, int beginSearchPoint)
        {
            // The text is upper-cased, so operatorString must be upper case to match. A quote here
            // is the two characters space and apostrophe. If the first quote at or after
            // beginSearchPoint comes after the operator, the operator stands; if the operator
            // falls before the next quote, it is treated as inside a string, the next operator
            // after that quote is tried recursively, and with none the position becomes 0.
            searchString = searchString.ToUpper();
            int tempLocation = searchString.IndexOf(" '", beginSearchPoint);
            if (tempLocation > postitionOfValidOperator)
            {
                //the "= " is before the "'" so it is valid, so return
                return;
            }
            if (searchString.Length > tempLocation + 1)
            {
                int endTempLocation = searchString.IndexOf(" '", tempLocation + 1);
                if (postitionOfValidOperator < endTempLocation)
                {
                    //the "'" is before the "=" so there could be an invalid "=" inside a string
                    if (searchString.Length > endTempLocation + 1)
                    {
                        // The next operator after the closing quote becomes the candidate and is
                        // checked against later quotes in turn.
                        int possibleValidOperator = searchString.IndexOf(operatorString, endTempLocation + 1);
                        if (possibleValidOperator > 0)
                        {
                            //recursively check for the next "=" since that one could also be inside a string
                            postitionOfValidOperator = possibleValidOperator;
                            EvaluateOperatorInsideOfString(operatorString, searchString, ref postitionOfValidOperator, endTempLocation + 1);
                        }
                        else
                        {
                            //there was a problem parsing the string, so the starting "=" must be invalid
                            postitionOfValidOperator = 0;
                        }
                    }
                }
            }
        }

        public static string FormatMenuRefForShortcut(string _menu001, string _menu002, string _menu003, string reportNumber)
        {
            // Each menu level drops a leading zero and the parts are joined with "-": "01", "12",
            // "03" and "R5" give "1-12-3-R5".
            string rtnVal = FormatMenuLevel(_menu001) + "-";
            rtnVal += FormatMenuLevel(_menu002) + "-";
            rtnVal += FormatMenuLevel(_menu003) + "-";
            rtnVal += reportNumber;
            return rtnVal;
        }

        public static string FormatMenuLevel(string menu)
        {
            // A leading "0" keeps only the second character, so "012" gives "1".
            if (menu.StartsWith("0"))
            {
                return menu.Substring(1, 1);
            }
            else
            {
                return menu;
            }
        }

        public static string GetLocalTimeZoneAbbreviation()
        {
            // The initials of the words in the local time zone's Id form the abbreviation, so
            // "Eastern Standard Time" gives "EST"; the listed words instead replace what was
            // gathered so far with a fixed two-letter prefix.
            string localPrefix = string.Empty;
            string timeZoneName = System.TimeZoneInfo.Local.Id.ToUpper().Replace(" SAVING", "");
            string[] standardTimeSplit = System.TimeZoneInfo.Local.Id.Split(' ');
            foreach (string s in standardTimeSplit)
            {
                if (s == "ALASKA")
                {
                    localPrefix = "AK";
                }
                else if (s == "HAWAII-ALEUTIAN")
                {
                    localPrefix = "HA";
                }
                else if (s == "CHAMORRO")
                {
                    localPrefix = "CH";
                }
                else
                {
                    // Any other word contributes its first character.
                    localPrefix += s.Substring(0, 1);
                }
            }

            return localPrefix;
        }

        /// <summary>
        /// Modified the passed integer value to get the (Safe Harbor DD Code - AF, AG, AH) for the respective type.
        /// </summary>
        /// <param name="offerIndex"></param>
        public static string GetSafeHarborCode(int offerIndex)
        {
            string retValue = string.Empty;

            // Indexes 1 to 9 map to "2A" through "2I"; anything else gives "".
            switch (offerIndex)
            {
                case 1:
                    retValue = "2A";
                    break;
                case 2:
                    retValue = "2B";
                    break;
                case 3:
                    retValue = "2C";
                    break;
                case 4:
                    retValue = "2D";
                    break;
                case 5:
                    retValue = "2E";
                    break;
                case 6:
                    retValue = "2F";
                    break;
                case 7:
                    retValue = "2G";
                    break;
                case 8:
                    retValue = "2H";
                    break;
                case 9:
                    retValue = "2I";
                    break;
                default:
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Modifies the passed integer value to get the (Offer of Coverage Code - A, B, C) for the respective type.
        /// </summary>
        /// <param name="offerIndex"></param>
        /// <returns></returns>
        public static string GetOfferOfCoverageCode(int offerIndex)
        {
            string retValue = string.Empty;

            // Indexes 1 to 21 map to "1A" through "1U"; anything else gives "".
            switch (offerIndex)
            {
                case 1:
                    retValue = "1A";
                    break;
                case 2:
                    retValue = "1B";
                    break;
                case 3:
                    retValue = "1C";
                    break;
                case 4:
                    retValue = "1D";
                    break;
                case 5:
                    retValue = "1E";
                    break;
                case 6:
                    retValue = "1F";
                    break;
                case 7:
                    retValue = "1G";
                    break;
                case 8:
                    retValue = "1H";
                    break;
                case 9:
                    retValue = "1I";
                    break;
                case 10:
                    retValue = "1J";
                    break;
                case 11:
                    retValue = "1K";
                    break;
                case 12:
                    retValue = "1L";
                    break;
                case 13:
                    retValue = "1M";
                    break;
                case 14:
                    retValue = "1N";
                    break;
                case 15:
                    retValue = "1O";
                    break;
                case 16:
                    retValue = "1P";
                    break;
                case 17:
                    retValue = "1Q";
                    break;
                case 18:
                    retValue = "1R";
                    break;
                case 19:
                    retValue = "1S";
                    break;
                case 20:
                    retValue = "1T";
                    break;
                case 21:
                    retValue = "1U";
                    break;
                default:
                    break;
            }

            return retValue;
        }

        public static string GetSingularTableDescription(string tableDescription)
        {
            // Three descriptions have irregular singulars; otherwise one trailing lowercase "s" is
            // removed, so "Vendors" gives "Vendor".
            switch (tableDescription)
            {
                case "Assemblies": return "Assembly";

                case "Requests for Proposal": return "Request for Proposal";
                case "Requests for Information": return "Request for Information";

                default:
                    {
                        if (tableDescription.EndsWith("s"))
                        {
                            return tableDescription.Substring(0, tableDescription.Length - 1);
                        }
                    }
                    break;
            }

            return tableDescription;
        }
        public static string GetMaskedAccountNumber(string accountNumber)
        {
            // All but the last four characters become "X": "123456789" gives "XXXXX6789". Four
            // characters or fewer return an empty string, not the value.
            if (accountNumber.Length > 4)
            {
                string lastFourDigits = accountNumber.Substring(accountNumber.Length - 4);
                string prefix = new string('X', accountNumber.Length - 4);

                return prefix + lastFourDigits;
            }
            return string.Empty;
        }

        public static string GetImportantNotes(string notes, string existingNotes)
        {
            string rtnVal = string.Empty;
            // Notes are split on character 30, and the first segment counts only when the new
            // notes contain that separator and the segment is not empty. It is returned when the
            // existing notes have no separator, or when their first segment, with "|" and CRLF
            // removed, differs from the new one with CRLF removed; otherwise the result is empty.
            char delimChar = (char)30;
            string[] newNotes = notes.Split(delimChar);
            string[] prevNotes = existingNotes.Split(delimChar);

            if (newNotes.Length > 1 && newNotes[0].Length > 0)
            {
                if (prevNotes.Length > 1)
                {
                    var prevNotesPrefix = prevNotes[0].Replace("|", string.Empty);
                    prevNotesPrefix = prevNotesPrefix.Replace("\r\n", string.Empty);
                    var newNotesPrefix = newNotes[0].Replace("\r\n", string.Empty);
                    if (prevNotesPrefix != newNotesPrefix)
                    {
                        rtnVal = newNotes[0];
                    }
                }
                else
                {
                    rtnVal = newNotes[0];
                }
            }

            return rtnVal;
        }

        public static string GenerateRandomAlphanumericString(int length)
        {
            string rtnValue;
            // ToArray runs inside the using block, so every character is drawn before the
            // generator is disposed; a length of 0 gives "".
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[4];
                rtnValue = new string(Enumerable.Repeat("abcdefghijklmnopqrstuvwxyz0123456789", length)
                  .Select(s =>
                  {
                      random.GetBytes(randomBytes);
                      // Four random bytes are read as an unsigned integer, and the modulo by 36
                      // maps it onto the lowercase letters and digits.
                      return s[(int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)s.Length)];
                  }).ToArray());
            }
            return rtnValue;
        }

        private static void WriteVarianceToFile(string varianceFile, string formula, decimal variance)
        {
            // A new file gets the line directly; otherwise the line of formula, a tab and the
            // variance is appended only if no identical line is already present, and read or write
            // errors on an existing file are logged.
            if (!System.IO.File.Exists(varianceFile))
            { System.IO.File.AppendAllText(varianceFile, formula + "\t" + variance.ToString() + Environment.NewLine); }
            else
            {
                try
                {
                    bool match = false;
                    foreach (string s in System.IO.File.ReadAllLines(varianceFile))
                    {
                        // Lines are compared exactly, so the same formula with a different
                        // variance is recorded again.
                        if (s == formula + "\t" + variance.ToString())
                        {
                            match = true;
                            break;
                        }
                    }

                    if (!match)
                    {
                        System.IO.File.AppendAllText(varianceFile, formula + "\t" + variance.ToString() + Environment.NewLine);
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex, "", "");
                }
            }
        }
    }
    #endregion
}
