/*
 * Static text helpers used across the application: lenient number parsing, slicing delimited
 * fields, fixed-width padding, building SQL filter fragments, wrapping text by pixel width or by
 * character count, writing dollar amounts in words, and two reversible string ciphers. The central
 * piece is Str_Evl_Frm, a small formula language. Str_Fnd_Par finds the innermost unquoted
 * parenthesised group, using Find_Paren_Location and CurrencySignChar as a quote marker, and the
 * evaluator rewrites that group with a function result until no group is left. Field helpers build
 * on Str_Nxt_Stx, which pops the first delimited field off a string passed by reference, so the
 * caller's string shrinks with each call. Comparisons and expressions go through Compare and
 * Evaluate, the latter backed by one shared static Infragistics calculation manager.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using System.Drawing;
using Infragistics.Win.UltraWinCalcManager;
using Infragistics.Win.CalcEngine;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZalriRix.StringUtilities
{
	/// <summary>
	/// Holds only static members, so every helper is called as MBString.Name. CRLF, the formula
	/// quote marker and the calculation engine live in static fields shared by all callers.
	/// </summary>
	public class MBString
	{
      /// <summary>
      /// Line separator used by wrapping, memo flattening, amount-in-words splitting and
      /// Str_Format_Wrap. It is a public mutable static, so assigning it changes how every one of
      /// those splits and joins.
      /// </summary>
      public static string LineBreak = "\r\n";
      /// <summary>
      /// Single-character strings for Latin-1 symbols. In formulas, text between a pair of
      /// CurrencySignChar marks is skipped by the paren searches, and BrokenBarChar is stripped
      /// from some function arguments and from IF results.
      /// </summary>
      public static string InvertedExclaimChar = Convert.ToString('¡');
      public static string PoundSignChar = Convert.ToString('£');
      public static string CurrencySignChar = Convert.ToString('¤');
      public static string YenSignChar = Convert.ToString('¥');
      public static string BrokenBarChar = Convert.ToString('¦');
      public static string SectionSignChar = Convert.ToString('§');
      public static string NotSignChar = Convert.ToString('¬');
      public static string PlusMinusChar = Convert.ToString('±');
      public static string InvertedQuestionChar = Convert.ToString('¿');
      /// <summary>
      /// One calculation manager is shared by every Evaluate call. calcResult is overwritten on
      /// each call, so its value only means something right after the call that set it.
      /// </summary>
      private static UltraCalcManager calcManager = new UltraCalcManager();
      private static UltraCalcValue calcResult = new UltraCalcValue();

		/// <summary>
		/// When true, omDecryptEx returns an empty string on failure without showing a message box.
		/// Because it is static, setting it affects every caller until it is reset.
		/// </summary>
		public static bool KillDecryptMsg = false;

		/// <summary>
		/// Converts decimal hours with quarter-hour fractions to 12-hour text. Example: 13.75 gives
		/// hour 13 and remainder .75, so 1:45 PM. With isSave the single-digit hour gets a leading
		/// zero, giving 01:45 PM.
		/// </summary>
		public static string ConvertTo12Hour(decimal time24, bool isSave)
		{
			// The cast truncates toward zero, so remains holds the minutes part expressed in
			// hours.
			int hr = (int)time24;
			decimal remains = time24 - (decimal)hr;
            string pm = "AM";
            string time = string.Empty;

			// Both forms of midnight, 0 and 24, show as 12 AM. Hour 12 stays 12 but becomes PM,
			// and 13 to 23 drop by 12. Hours above 24 pass through unchanged and keep AM.
			if(hr == 0 || hr == 24)
			{
				hr = 12;
			}
			else if(hr >= 12 && hr < 24)
			{
				pm = "PM";
				if(hr > 12)
					hr -= 12;
			}
			
			// Only exact quarter fractions are recognised; any other fraction, such as .1 or .6,
			// is shown as :00.
			if(remains == .75M)
			{
				time = hr.ToString() + ":45 " + pm;
			}
			else if(remains == .5M)
			{
				time = hr.ToString() + ":30 " + pm;
			}
			else if(remains == .25M)
			{
				time = hr.ToString() + ":15 " + pm;
			}
			else
			{
                time = hr.ToString() + ":00 " + pm;		
			}
			// The padding check runs on the converted hour, so 12-hour values 1 to 9 get the zero
			// and 10 to 12 do not.
			if (isSave && hr < 10)
				time = "0" + time;

			return time;
		}

		/// <summary>
		/// Sorts a comma-separated list and rejoins it, dropping empty entries. Example: b,,a
		/// splits into b, an empty entry and a. Sorting puts the empty entry first, it is skipped,
		/// and the result is a,b. Sorting uses the default culture-aware string comparison.
		/// </summary>
		public static string Str_Srt_Str(string names)
		{
      String[] vArray;
      StringBuilder vSBuild = new StringBuilder();
      vArray = names.Split(char.Parse(","));
      Array.Sort(vArray);

			foreach( String vTmp in vArray )
			{
				if ( vTmp.Length > 0 )
				{
					vSBuild.Append(vTmp+",");
				}
			}
			// Removes the comma added after the last entry. When no entry survived, the builder is
			// empty and an empty string is returned.
			return vSBuild.ToString().Length > 1 ? vSBuild.ToString().Substring(0, vSBuild.ToString().Length - 1) : string.Empty;
		} 
		
		/// <summary>
		/// Six-decimal price text with group separators. Magnitudes below 0.0000005 would round to
		/// zero at six places, so they return an empty string instead of 0.000000.
		/// </summary>
		public static string Str_Fmt_Prc(decimal Nbr)
		{
      if (System.Math.Abs(Nbr) >= .0000005M)
          return Nbr.ToString("##,###,##0.000000");

      return "";
		}

		/// <summary>
		/// Flattens a memo to one line in place: tabs become five spaces and each CRLF becomes a
		/// bar.
		/// </summary>
		public static void Str_Fmt_Mem(ref string memo)
		{
      if (memo != string.Empty)
      {
          memo = memo.Replace("\t", "     ");
          // CRLF pairs must be replaced before lone CR and LF are deleted. In the other order a
          // pair would simply vanish instead of leaving the bar separator.
          memo = memo.Replace(LineBreak, "|");
          memo = memo.Replace("\r", "");
          memo = memo.Replace("\n", "");
      }
		}

		/// <summary>
		/// Returns the position of the next closing paren at or after start that is not inside a
		/// CurrencySignChar-quoted span, or -1 if there is none.
		/// </summary>
		public static int Str_Fnd_Cls(string expression, int start)
		{
			return Find_Paren_Location(expression, ")", start);
		}

		/// <summary>
		/// Locates the innermost unquoted parenthesised group for Str_Evl_Frm and returns its paren
		/// positions through startPos and endPos. For an IF group it widens endPos to cover the
		/// following THEN and ELSE groups, so IF(test)THEN(a)ELSE(b) is handed over as one unit.
		/// Returning false means no group is left, which ends the evaluator's loop.
		/// </summary>
		public static bool Str_Fnd_Par(string expression, ref int startPos, ref int endPos)
		{
      Boolean inQuote = false;

      // Starts at the first unquoted opening paren. Scanning forward from it finds the innermost
      // group, because every later opening paren met before the first closing one moves startPos.
      startPos = Find_Paren_Location(expression, "(", expression.IndexOf("("));
      if (startPos < 0)
      {
          startPos = 0;
          return false;  // first paren not found so return false
      }

      // Repeats only when the IF handling found a nested paren inside THEN or ELSE and moved
      // startPos there, so that nested group is returned and evaluated first.
      while (true)          // start a while loop if things fail, redo from startPos
      {
          Boolean redo = false;
          int i = startPos;

          // scan for closing parenthesis and save its present location
          while (i < expression.Length)
          {
              i++;
              // CurrencySignChar toggles a quoted state in which parens are ignored.
              if (expression[i].ToString() == CurrencySignChar)
                  inQuote = !inQuote;

              if (!inQuote)
              {
                  if (expression[i].ToString() == "(")
                      startPos = i;         // nested so redo

                  if (expression[i].ToString() == ")")
                  {
                      endPos = i;
                      // IF detection needs at least two characters before the paren. Walking
                      // backward, non-space characters are collected until two are held, and if
                      // they read IF the group is an IF test. Example: for X IF (a) the characters
                      // collected are F then I, giving IF.
                      if (startPos >= 2)
                      {
                          Boolean isIfFormula = false;
                          string testString = string.Empty;

                          for (int j = startPos - 1; j >= 0; j--)
                          {
                              if (expression[j].ToString() != " ")
                                  testString = expression[j].ToString() + testString;

                              if (testString.Length == 2)
                              {
                                  if (testString == "IF")
                                      isIfFormula = true;

                                  break;
                              }
                          }

                          if (isIfFormula)
                          {
                              Boolean inQuote1 = false;
                              int openParens = 0;
                              int closeParens = 0;
                              // Counts the next two top-level groups after the test, expected to
                              // be THEN(...) and ELSE(...). An opening paren met while a group is
                              // still open means nesting, so the scan restarts from that inner
                              // paren. Once two opens and two closes are seen, endPos moves to the
                              // ELSE group's closing paren.
                              int ki = endPos;

                              // look for the closing parenthesis of the ELSE part
                              while (ki < expression.Length)
                              {
                                  ki++;
                                  if (expression[ki].ToString() == CurrencySignChar)
                                      inQuote1 = !inQuote1;

                                  if (!inQuote1)
                                  {
                                      if (expression[ki].ToString() == "(")
                                      {
                                          if (openParens != closeParens)
                                          {
                                              startPos = ki;
                                              redo = true;  // redo
                                              break;
                                          }
                                          openParens++;
                                      }

                                      if (expression[ki].ToString() == ")")
                                          closeParens++;

                                      if (openParens == 2 && closeParens == 2)
                                      {
                                          endPos = ki;
                                          return true;
                                      }
                                  }
                              }

                              // Without a complete THEN and ELSE pair after the test, the group is
                              // reported as not found.
                              if (!redo)
                                  return false;

                              break;
                          }
                      }

                      // A plain group, or any group whose paren sits at index 0 or 1, is returned
                      // with its own closing paren.
                      return true;
                  }
              }
          }

          if (!redo)
              break;   // exit while loop
      }
      return false;  // no closing parenthesis
		}

		/// <summary>
		/// Counts occurrences of search in source, including overlapping ones, because the scan
		/// resumes one character after each match start. Example: source aaa with search aa finds
		/// matches at 0 and 1 and returns 2. An empty source returns 0.
		/// </summary>
		public static int Str_Ins_Cnt(string source, string search)
		{
      int count = 0;
      for (int i = 0; i < source.Length; i++)
      {
          if (source.IndexOf(search, i) <= -1)
              break;

          count++;
          // The loop's i++ then moves one past this match start, which is why overlapping matches
          // are counted.
          i = source.IndexOf(search, i);

          if (i < 0)
              break;
      }

      return count;
		}

		/// <summary>
		/// Evaluates a formula by repeatedly reducing its innermost parenthesised group. For each
		/// group found by Str_Fnd_Par, the characters before the opening paren are read backward to
		/// find a function name. A known name has its name, parens and arguments replaced by the
		/// computed text. Text between CurrencySignChar marks is a quoted literal, and any
		/// exception yields ***ERROR***. Example: LEFT$(ABCDE,2) becomes AB, and with no paren left
		/// AB is returned.
		/// </summary>
		public static string Str_Evl_Frm(string formula)
		{
			try
			{
        string retValue = string.Empty;
        
        int endParen, beginParen;
        string workingString, tempString;
				int j;
        bool noMatch;
        string leftString, rightString;
        int chrLocation;
        string tempWhereVar;
        int cnt;
        bool cntFlag;

        beginParen = 0;
        endParen = 0;
        workingString = string.Empty;
        tempString = string.Empty;
        j = 0;
        noMatch = false;
        leftString = string.Empty;
        rightString = string.Empty;

        chrLocation = 0;

        tempWhereVar = string.Empty;
        cnt = 0;
        cntFlag = false;
				System.Text.StringBuilder tempThen = new System.Text.StringBuilder(string.Empty);
        int y = 0;
        string testString1 = string.Empty;
        string caseString = string.Empty;

				string thenString = string.Empty;
				string elseString = string.Empty;

				string s = string.Empty;
				int tempStartThen = 0;
				int tempEndThen = 0;
				int tempStartElse = 0;
				int tempEndElse = 0;
				Boolean isMatched = false;
        // Each pass rewrites formula so that the group just found is either gone or quoted. The
        // loop ends once Str_Fnd_Par finds no unquoted group.
        while (Str_Fnd_Par(formula, ref beginParen, ref endParen)) // search for parenthesis occurence 
        {
					String tempMidValue = string.Empty;
					isMatched = false;
					leftString = string.Empty;

					// Takes the text strictly between the parens, which is the function's argument
					// list.
					workingString = formula.Substring(beginParen + 1, endParen - beginParen - 1);

          // Builds the name right to left from the character before the paren, uppercased and with
          // spaces dropped by Trim. Names therefore match regardless of case and may have spaces
          // before the paren. The first exact match wins, so DAY$ is recognised at four characters
          // before DAY could be considered.
          for (j = beginParen - 1; j >= 0; j--)
          {
              noMatch = false;

              s = formula[j].ToString().Trim().ToUpper();              

              leftString = s + leftString;

							// Seven characters covers the longest name, ADDINT$. Past that length
							// the group is treated as having no function.
							if (leftString.Length > 7)
							{
								noMatch = true;
								break;
							}

							if (leftString.Length > 1)
							{
								switch (leftString)
								{
                    // AGED(date,from,to) gives 1 when today lies on or after date plus from days
                    // and before date plus to days, and 0 otherwise. A first argument that is not
                    // a date gives 0.
                    case "AGED":
                        workingString = workingString.Replace(CurrencySignChar, "");
                        tempWhereVar = Str_Nxt_Stx(ref workingString, ",").Trim();
                        if (MBDate.MbIsDate(tempWhereVar.ToString()))
                            workingString = CheckAgingDateRange(tempWhereVar + "," + workingString).ToString();
                        else
                            workingString = "0";

                        isMatched = true;
											    break;

                    // RIGHT$(text,n) keeps the last n characters, capped at the text length.
                    // Example: ABCDE,2 gives DE, and ABCDE,9 gives ABCDE.
                    case "RIGHT$":
											workingString = workingString.Replace(CurrencySignChar, "");
											tempString = Str_Nxt_Stx(ref workingString, ",");
											cnt = (int)Str_Num_Val(workingString);
                        workingString = tempString.Substring(tempString.Length - System.Math.Min(tempString.Length, cnt));
                        isMatched = true;
                        break;

                    // LEFT$(text,n) keeps the first n characters, capped at the text length.
                    // Example: ABCDE,2 gives AB.
                    case "LEFT$":
											workingString = workingString.Replace(CurrencySignChar, "");
											tempString = Str_Nxt_Stx(ref workingString, ",");
											cnt = (int)Str_Num_Val(workingString);
                        workingString = tempString.Substring(0, System.Math.Min(tempString.Length, cnt));
                        isMatched = true;
                        break;

                    // MID$(text,start,length) uses a zero-based start. Example: ABCDEF,1,3 gives
                    // start 1 and length min(6-1,3)=3, so BCD. A length of 0 or less returns
                    // everything from start on.
                    case "MID$":
											workingString = workingString.Replace(CurrencySignChar, "");
											String[] vArray = workingString.Split(char.Parse(","));
                      int vArgCnt1 = (int)Str_Num_Val(vArray[1]);
                      int vArgCnt2 = (int)Str_Num_Val(vArray[2]);

                      vArgCnt1 = System.Math.Max(vArgCnt1, 0);
                      vArgCnt2 = System.Math.Min(vArray[0].Length - vArgCnt1, vArgCnt2);

                      if (vArgCnt2 > 0)
                          workingString = vArray[0].Substring(vArgCnt1, vArgCnt2);
                      else
                          workingString = vArray[0].Substring(vArgCnt1);
                      isMatched = true;
                      break;
                      
                    case "TRIM$":
                        workingString = workingString.Replace(CurrencySignChar, "");
                        workingString = workingString.Trim();
                        isMatched = true;
                        break;

                    // SPELL$(amount) writes the amount in words through Rpt_Num_Str, which also
                    // produces the VOID text for amounts that are too small or too large.
                    case "SPELL$":
                        workingString = workingString.Replace(CurrencySignChar, "");
                        workingString = workingString.Replace(BrokenBarChar, "");
                        Rpt_Num_Str(Str_Num_Val(workingString), ref workingString);
                        isMatched = true;
                        break;

                    // DAY$(date) gives the weekday name from DayOfWeek, e.g. Monday. An empty
                    // argument leaves the result empty.
                    case "DAY$":
                              workingString = workingString.Replace(CurrencySignChar, "");
                              if (workingString.Trim().Length > 0)
                              {
                                  workingString = workingString.Trim().ToString();
                                  DateTime tmpDateTime = MBDate.Parse(workingString);
                                  tempString = tmpDateTime.DayOfWeek.ToString();
                                  workingString = tempString;
                              }

                              isMatched = true;
                              break;

                    // MONTH$(date) gives the full English month name. An empty argument stays
                    // empty.
                    case "MONTH$":
                              workingString = workingString.Replace(CurrencySignChar, "");
                              if (workingString.Trim().Length > 0)
                              {
                                  workingString = GetMonthNameFromDate(workingString);
                              }

                              isMatched = true;
                              break;

										// DATE$ ignores its argument and returns the current date
										// from MBDate.CurDte.
										case "DATE$":
											workingString = workingString.Replace(CurrencySignChar, "");
											workingString  = MBDate.CurDte();
											isMatched = true;
											break;

										// ADDINT$(unit,count,date) shifts the date: y adds years,
										// q adds three months per count, m adds months, w adds
										// seven days per count and d adds days. The first two
										// fields are popped off the argument list, leaving the
										// date in workingString.
										case "ADDINT$":
											workingString = workingString.Replace(CurrencySignChar, "");workingString = workingString.Replace(BrokenBarChar, "");
											tempString = Str_Nxt_Stx(ref workingString, ",").ToLower().Trim();
											chrLocation = (int)Str_Num_Val(Str_Nxt_Stx(ref workingString, ","));

											if (workingString.Trim().Length > 0 )
											{
												switch (tempString)
												{
													case "y":
														workingString = MBDate.AddYears(workingString, chrLocation);
														break;

													case "q":
														workingString = MBDate.AddMonths(workingString, chrLocation * 3);
														break;

													case "m":
														workingString = MBDate.AddMonths(workingString, chrLocation);
														break;

													case "w":
														workingString = MBDate.AddDays(workingString, chrLocation * 7);
														break;

													case "d":
														workingString = MBDate.AddDays(workingString, chrLocation);
														break;

													// An unknown unit abandons the whole formula and
													// returns ***ERROR*** at once. This only happens
													// when a date was supplied; with an empty date the
													// unit is never checked.
													default:
														return "***ERROR***";
												}
											}
											isMatched = true;
											break;					
					
										// MONTH, DAY and YEAR return what MBDate.GetMonth, GetDay
										// and GetYear give for the date. An empty argument stays
										// empty.
										case "MONTH":
											workingString = workingString.Replace(CurrencySignChar, "");

											if(workingString.Trim().Length > 0 )
											{
												workingString = MBDate.GetMonth(workingString);
											}
											isMatched = true;
											break;
					
										case "DAY":
											workingString = workingString.Replace(CurrencySignChar, "");

											if(workingString.Trim().Length > 0 )
											{
												workingString = MBDate.GetDay(workingString);
											}
											isMatched = true;
											break;
						
										case "YEAR":
											workingString = workingString.Replace(CurrencySignChar, "");

											if(workingString.Trim().Length > 0 )
											{
												workingString = MBDate.GetYear(workingString);
											}
											isMatched = true;
											break;

					
										// CASE(test,value1,result1,value2,result2,...,default)
										// splits its arguments on commas outside quotes. A double
										// quote, code point 164 (CurrencySignChar) or code point
										// 166 (BrokenBarChar) toggles quoting and is itself
										// dropped. The first result whose value equals the test,
										// trimmed and ignoring case, is chosen; otherwise a
										// trailing default is used. Example: t,a,1,b,2,d has five
										// commas and no value matches t, so d is returned.
										case "CASE":
											bool inParen = false;
                      cnt = 0;
                      cntFlag = false;
                      tempThen = new System.Text.StringBuilder("");
                      y = 0;
                      elseString = "";
                      while (y < workingString.Length)
                      {
                          y++;
                          switch (workingString[y - 1].ToString()[0])
                          {
                              case '"':
                              case (char)164:
                              case (char)166:
                                  inParen = !inParen;
                                  break;
                              // The first comma closes the test. Even-numbered commas close a
                              // candidate value, and odd ones after that close a result, which is
                              // kept when the preceding value matched.
                              case ',':
                                  if (!inParen)
                                  {
                                      cnt++;
                                      if (cnt == 1)
                                      {
                                          testString1 = tempThen.ToString();
                                          tempThen = new System.Text.StringBuilder("");
                                      }
                                      else
                                          if (cnt % 2 == 0)
                                          {
                                              caseString = tempThen.ToString();
                                              tempThen = new System.Text.StringBuilder("");
                                          }             
                                          else
                                              if (caseString.Trim().ToUpper() == testString1.Trim().ToUpper())
                                              {
                                                  cntFlag = true;
                                                  elseString = tempThen.ToString();
                                              }
                                              else
                                                  tempThen = new System.Text.StringBuilder("");
                                  }
                                  else
                                      tempThen.Append(workingString[y - 1]);
                                  break;
                              case (char)165:
                              default:
                                  tempThen.Append(workingString[y - 1]);
                                  break;
                          }
                      }

                      // After the last comma the builder holds either a default (odd comma count)
                      // or the last pair's result (even count). That last value is checked here
                      // because no comma follows it.
                      if (!cntFlag && cnt % 2 == 1)
                          elseString = tempThen.ToString();

                      if (!cntFlag && cnt % 2 == 0 && caseString.Trim().ToUpper() == testString1.Trim().ToUpper())
                          elseString = tempThen.ToString();

                      workingString = elseString;
                      isMatched = true;
                      break;

                    // IF reads the whole IF(test)THEN(a)ELSE(b) span widened by Str_Fnd_Par. Any
                    // test text other than exactly 0 after trimming picks THEN. The test is taken
                    // literally, so it must already have been reduced to a value. The chosen
                    // branch has BrokenBarChar removed and is trimmed.
                    case "IF":
                      workingString = formula.Substring(beginParen, endParen - beginParen + 1);

                      tempMidValue = workingString;
                      if (tempMidValue != string.Empty)
                          tempMidValue = tempMidValue.Replace(" (", "(");
                      // Adding 4 to the index of THEN( or ELSE( lands on that keyword's opening
                      // paren. The branch text runs from the next character to the next unquoted
                      // closing paren.
                      tempStartThen = tempMidValue.IndexOf("THEN(") + 4;
                      tempEndThen = tempMidValue.IndexOf(")", tempStartThen);
                      tempStartElse = tempMidValue.IndexOf("ELSE(") + 4;
                      tempEndElse = tempMidValue.IndexOf(")", tempStartElse);

                      string ifEvalString = GetIfTestResult(tempMidValue);

                      tempEndThen = Str_Fnd_Cls(tempMidValue, tempStartThen);

                      thenString = tempMidValue.Substring(tempStartThen + 1, tempEndThen - tempStartThen - 1);
                      tempEndElse = Str_Fnd_Cls(tempMidValue, tempStartElse);

                      elseString = tempMidValue.Substring(tempStartElse + 1, tempEndElse - tempStartElse - 1);

                      if (ifEvalString != "0")
                          workingString = thenString;
                      else
                          workingString = elseString;

                      if (workingString != string.Empty)
                          workingString = workingString.Replace(Convert.ToString('¦'), "").Trim();
                      isMatched = true;
                      break;

                    // Not a known name yet. noMatch is set, but the backward walk continues so
                    // longer names still get a chance.
                    default:
                      noMatch = true;
                      break;										
								}
              }
              // A match stops the walk with j at the first character of the function name, which
              // is where the replacement will start.
              if (isMatched)
              {
                  noMatch = !isMatched;
                  break;                   
              }
          }

              // With no function, the group is wrapped as CurrencySignChar, paren, contents,
              // paren, CurrencySignChar. Its parens are then quoted, so Str_Fnd_Par moves on
              // instead of finding the same group forever. startStr works out to beginParen
              // because workingString is unchanged here.
              if (noMatch)
              {
                int startStr = Math.Max(endParen - workingString.Length - 1, 0);
									
								formula = formula.Substring(0, Math.Min(formula.Length, startStr)) +
									Convert.ToString('¤') +
									"(" +
									workingString + 
									")" +
									Convert.ToString('¤') + 
									formula.Substring(endParen + 1);
									
							}
							else
							{
								// Replaces everything from the function name at j through the
								// closing paren with the result and keeps the rest. If the walk
								// ended without a match and without setting noMatch, j is -1 and
								// is clamped to 0, so the replacement starts at the formula's
								// beginning.
								j = Math.Max(j, 0);
								int flength = formula.Length;
								retValue = formula.Substring(0, Math.Min(formula.Length, j)) +
									workingString;

								if (endParen + 1 < flength)
									retValue += formula.Substring(endParen + 1);

								formula = retValue;
							}									
          }

					retValue = formula;
        
        return retValue;
			}
			catch
			{
				return "***ERROR***";
			}
		}

		/// <summary>
		/// Returns the trimmed text between the first opening paren and the first closing paren.
		/// For an IF span this is the already reduced test value.
		/// </summary>
		private static string GetIfTestResult(string operation)
		{
			int l_Start = operation.IndexOf("(") + 1;
			int l_End = operation.IndexOf(")");
			string l_IfTestResult = operation.Substring(l_Start, l_End - l_Start);
			return l_IfTestResult.Trim();
		}

		/// <summary>
		/// Uses four decimal places through Str_Fmt_Num, so magnitudes below 0.00005 give an empty
		/// string.
		/// </summary>
		public static string Str_Fmt_Qty(decimal number)
		{
			return Str_Fmt_Num(number, 4);
		}

		/// <summary>
		/// Returns field num (1-based) of data split on a single-character delim. When num is not
		/// below the field count, the last non-empty field is returned instead. Example: a,b,, with
		/// num 2 gives b, and with num 7 also gives b. Data with no delimiter at all gives an empty
		/// string, not the whole text.
		/// </summary>
		public static string Str_Mid_Str(int num, string data, string delim)
		{
      if (data.IndexOf(delim) >= 0)
      {
          // char.Parse requires delim to be exactly one character.
          String[] vArray = data.Split(char.Parse(delim));
          if (num < vArray.Length)          //***** Return 'nth' value
              return vArray[num - 1];

          int i;
          for (i = vArray.Length - 1; i >= 0; i--)     //***** Return final nonblank
              if (vArray[i].Length > 0) break;

          return vArray[i];
      }

      return string.Empty;
		}

		/// <summary>
		/// Replaces field Num (1-based) in delimited data. Example: a,b,c with Num 2 and X gives
		/// a,X,c. If data has fewer fields, the replacement is appended after the last one without
		/// padding, so a,b with Num 4 gives a,b,X. Data that is null or has no delimiter is
		/// returned unchanged.
		/// </summary>
		public static string Str_Mid_Rpc(int Num, string data, string replacement,string delim)
		{
      if (data == null || data.IndexOf(delim) == -1)
          return data;

      if (Num == 1)
          return replacement + data.Substring(data.IndexOf(delim));

      // vSubstr is a copy with the first Num fields removed, i.e. everything after the field being
      // replaced.
      string vSubstr = data;
      Str_Nxt_Str(Num, ref vSubstr, delim);
      string vWithSubstr = string.Empty;

      // Rebuilds the first Num-1 fields, each followed by the delimiter, consuming them from data.
      // Running out of data clears delim so no extra separator is added.
      for (int i = 0; i < Num - 1; i++)
      {
        vWithSubstr = vWithSubstr + Str_Nxt_Str(1, ref data, delim) + delim;
        if (data.Length == 0)
        {
            delim = "";
            break;
        }
      }
      return vWithSubstr + replacement + (data.IndexOf(delim) >= 0 ? delim : "") + vSubstr;
		}

		/// <summary>
		/// Splits data at its num-th delimiter, returning the text before it and leaving the text
		/// after it in data. Example: a,b,c with num 2 returns a,b and leaves c. With fewer than
		/// num delimiters, the whole text is returned and data is cleared.
		/// </summary>
		public static string Str_Rtn_Str(int num, ref string data, string delim)
		{
			string tempNumString = string.Empty;
			int temp;

			// If search term is found AND
			// If search term found MORE than cnt value, return substring
      if ((data.IndexOf(delim) >= 0) && (Str_Ins_Cnt(data, delim) >= num))
      {
          string retValue;
          int Position = 0;
          // Each delimiter search starts one past the previous position, beginning at index 1, so
          // a delimiter at index 0 is not counted as the first.
          for (int i = 0; i < num; i++)
              Position = data.IndexOf(delim, Position = Position + 1);

          retValue = data.Substring(0, Position);
          data = data.Substring(Position = Position + 1);

          return retValue;
      }

      // return full string & clear out data
      {
          string retValue;
          retValue = data;
          data = string.Empty;
          return retValue;
      }					
		}

		/// <summary>
		/// Turns a comma-separated pick list into an OR condition in place. Example: field ID with
		/// 1,x,0,-2 gives (ID = 1 Or ID = 0). Positive values and the exact text 0 are kept, while
		/// negatives and text that parses to 0 are dropped. If nothing is kept, pick becomes empty.
		/// </summary>
		public static void Str_Pck_Txt(string field, ref string pick)		
		{
			String tmpstr = string.Empty;
			decimal tmpval = 0;
			System.Text.StringBuilder tmpsql = new System.Text.StringBuilder();

			tmpsql.Append("(");

			pick = pick.Trim();
      String[] vArray = pick.Split(char.Parse(","));
      foreach (string sTmp in vArray)
      {
          // Entries are not trimmed individually, so a zero with a space before it, as in 1, 0,
          // fails the exact 0 test and is dropped.
          if (Str_Num_Val(sTmp) > 0 || sTmp == "0")
          {
              tmpval = Str_Num_Val(sTmp);
              tmpsql.Append(tmpstr + field + " = " + tmpval.ToString());
              tmpstr = " Or ";
          }
      }

      if (tmpsql.ToString() != "(")
          pick = tmpsql.ToString() + ")";
      else
          pick = string.Empty;

		}

		/// <summary>
		/// Appends an optional condition to Sql, with Spt as the connector placed before it. After
		/// any addition Spt becomes And, so the caller's first connector is used once and later
		/// conditions are joined with And. Opr 0 adds a pick list on Fnm and Opr 3 a numeric range;
		/// other Opr values add nothing.
		/// </summary>
		public static void Str_Sql_Adl(int Opr, ref string Sql, string Fnm, ref string Spt, ref string Pck, decimal Frc, decimal Lrc)
		{
      switch (Opr)     // Operation value:  0 = List
      {                //                   3 = Numeric Range

          case 0:          //***** Optionally add pick list
              if (Pck.Length > 0)
              {
                  Str_Pck_Txt(Fnm, ref Pck);
                  if (Pck.Length > 0)
                  {
                      Sql = Sql + Spt + Pck;
                      Spt = " And ";
                  }
              }

              break;        //***** Optional addition	

          case 3:          //***** Optionally add numeric range
              if (Frc > 0 || Lrc > 0)
              {
                  // A range with equal ends, or with no upper end, becomes an equality. Example:
                  // Frc 5 and Lrc 0 give Fnm = 5, while Frc 0 and Lrc 10 give Fnm Between 0 And
                  // 10. Both zero adds nothing.
                  if (Frc == Lrc || Lrc == 0)
                      Sql = Sql + Spt + Fnm + " = " + Frc.ToString();
                  else
                      Sql = Sql + Spt + Fnm + " Between " + Frc.ToString() + " And " + Lrc.ToString();

                  Spt = " And ";
              }

              break;        //***** Optional addition
      }
		}

		public static int Min_Int(int Int1, int Int2)
		{
			return System.Math.Min(Int1, Int2);
		}
		
		/// <summary>
		/// Computes the factorial by multiplying by (1 + Fact) for Fact from 1 up to, but not
		/// reaching, Number. Example: 4 gives 1*2*3*4 = 24. Any Number of 1 or less returns 1, and
		/// a fractional Number acts like the next whole number up, so 3.5 gives 24.
		/// </summary>
		public static double Factorial(double Number)
		{
            double Fact = 1;
            double Fctl = 1;

            for (; Fact < Number; Fact++)
                Fctl += Fctl * (Fact);
 
            return Fctl;
		}

		public static int Max_Int(int Int1, int Int2)
		{
			return System.Math.Max(Int1, Int2);
		}

		/// <summary>
		/// Returns the 1-based column of the first occurrence of SchStr in delimited ExtStr, or 0
		/// if absent. Example: aa,bb,cc with bb matches at index 3. The prefix aa,b, up to and
		/// including that character, holds one comma, so the column is 2.
		/// </summary>
		public static int Str_Ins_Col(string ExtStr, string SchStr, string DlmStr)
		{
			int vSpot = 0;
			int vPos = ExtStr.IndexOf(SchStr) + 1;
      if (vPos > 0)
          vSpot = Str_Ins_Cnt(ExtStr.Substring(0, vPos), DlmStr) + 1;

			return vSpot;
		}

		/// <summary>
		/// Returns the index of the first entry equal to SchStr, searching from index 1 to the
		/// upper bound. Index 0 is never examined, so 0 means not found. The comparison is exact
		/// and case-sensitive.
		/// </summary>
		public static int Str_Sch_Lst(String[] StrAry, String SchStr)
		{
			int vRow = 0;

			for (int i = 1; i <= StrAry.GetUpperBound(0); i++)
			{
				if(StrAry[i] == SchStr) 
				{
					vRow = i;
					break;
				}
			}
			return vRow;

		}
		
		/// <summary>
		/// For text whose opening paren is at index 0, returns the index of the matching closing
		/// paren by tracking nesting depth from index 1. Example: (a(b)c)d returns 6. Returns 0
		/// when the paren never closes.
		/// </summary>
		public static int PMatch(string Lin)
		{
			
      int j = 0;

			for (int i = 1; Lin.Length > i; i++)
			{
        if (Lin[i].ToString() == "(")
            j++;
        else if (Lin[i].ToString() == ")")
        {
            if (j > 0)
                j--;
            else
                return i;
        }
			}
			return 0;
		}

		/// <summary>
		/// Lenient numeric parse that returns 0 instead of throwing on bad text. Commas are
		/// removed, anything after the first space or a D or E is cut, and an all-zero fraction is
		/// dropped. Parsing then stops at the first character that is not a sign, digit or dot.
		/// Example: 1,234.50 USD becomes 1234.50.
		/// </summary>
		public static decimal Str_Num_Val(string NumStr)
		{
			// Single or double precision parsing of a currency value can store values like 1500.00 as 1.499999, so decimal is used.

      if (NumStr == null || NumStr.Length == 0)
          return 0;

      decimal vNum = 0;
      NumStr = NumStr.Trim();

      if (NumStr.Length > 2)
      {
          // Text shaped like exponent notation is tried first: a dot in position 1 or 2 or a minus
          // in position 2, plus E+, E-, D+ or D-. It is parsed with US formatting and exponents
          // allowed, so 1.5E+3 gives 1500. If that parse fails, the text falls through to the
          // ordinary path, where the exponent is cut off.
          if (NumStr[1].ToString() == "." || NumStr[2].ToString() == "." || NumStr[2].ToString() == "-")
          {
              if (NumStr.IndexOf("E+") > 0 || NumStr.IndexOf("E-") > 0 || NumStr.IndexOf("D+") > 0 || NumStr.IndexOf("D-") > 0)
              {
                  CultureInfo enUS = CultureInfo.CreateSpecificCulture("EN-US");

                  if (decimal.TryParse(NumStr, NumberStyles.Any, enUS, out vNum))
                      return vNum;
              }
          }
      }

      if (NumStr.IndexOf(' ') >= 0)
          NumStr = NumStr.Substring(0, NumStr.IndexOf(' '));

      if (NumStr != string.Empty)
          NumStr = NumStr.Replace(",", "");

      // Any letter D or E, in either case, truncates the text, so a word such as DEBIT yields 0.
      if (NumStr.ToUpper().IndexOf('D') >= 0)
          NumStr = NumStr.Substring(0, NumStr.ToUpper().IndexOf('D'));

      if (NumStr.ToUpper().IndexOf('E') >= 0)
          NumStr = NumStr.Substring(0, NumStr.ToUpper().IndexOf('E'));

      NumStr = TruncateDecimalZeros(NumStr);

      NumStr = ParseToFirstNonNumber(NumStr);

      // Parsing uses the current culture. Failure leaves vNum at 0, so text with several dots or a
      // lone sign gives 0.
      decimal.TryParse(NumStr, out vNum);

      return vNum;
		}

		/// <summary>
		/// Keeps an optional leading sign, then digits and dots, up to the first other character.
		/// Example: -12.5kg gives -12.5, and abc gives an empty string.
		/// </summary>
		private static string ParseToFirstNonNumber(string NumStr)
		{
      int testInt;
      string testChar = string.Empty;
      string returnStr = string.Empty;
      int startPos = 0;

      if (NumStr == null || NumStr.Length == 0)
          return NumStr;

      if (NumStr.Substring(0, 1) == "-" || NumStr.Substring(0, 1) == "+")
      {
          returnStr = NumStr.Substring(0, 1);
          startPos = 1;
      }
      
      for (int i = startPos; i < NumStr.Length; i++)
      {
          testChar = NumStr.Substring(i, 1);
          if (testChar == ".")
          {
              returnStr = returnStr + '.';
          }
          else
          {
              if (!Int32.TryParse(testChar, out testInt))
                  break;

              returnStr = returnStr + NumStr.Substring(i, 1);
          }
      }
      return returnStr;
		}

		/// <summary>
		/// Drops the fractional part when it is empty or all zeros, so decimal parsing sees a whole
		/// number. Example: 5.00 and 5. both become 5, while 5.10 is unchanged.
		/// </summary>
		private static string TruncateDecimalZeros(string NumStr)
		{
      int vDec = NumStr.IndexOf(".");

      if (vDec >= 0)
      {
          string vNum = NumStr.Substring(vDec + 1);
          if (!Str_Not_Ins(0, vNum, "0"))
              return NumStr.Substring(0, vDec);
      }

      return NumStr;
		}

		/// <summary>
		/// Evaluates an arithmetic or logical expression with the shared Infragistics calculation
		/// manager. The equation is lowercased and sqr is rewritten to sqrt in place, so the
		/// caller's string changes. A true result maps to -1 and false to 0, matching the truth
		/// values Compare returns; any other value is parsed as a decimal. Any failure, in the
		/// engine or in parsing, returns 0.
		/// </summary>
		public static decimal Evaluate(ref string equation)
		{       
			try
			{
        string output = string.Empty;

        if (equation != String.Empty)
            equation = equation.ToLower().Replace("sqr", "sqrt");

        calcResult = calcManager.Calculate(equation);

				string tmpValue = calcResult.Value.ToString().ToLower();

				output = tmpValue;
            
        if (output.ToLower() == "true")
            return -1;
        else
            if (output.ToLower() == "false")
                return 0;
            else
                return decimal.Parse(output);
				
			}
			catch
			{
          // Just eat it for now....
			}
			return 0;
				
		}

		public static decimal Evaluate(ref string Equation, bool isRelOp)
		{
			return Evaluate(ref Equation);
		}

		/// <summary>
		/// Finds p at or after start, with start clamped to the string bounds. Matches preceded by
		/// an odd number of CurrencySignChar marks lie inside a quoted span and are skipped. Each
		/// retry searches again from start plus one, so the search steps past a quoted match one
		/// character at a time. Returns -1 when no unquoted match exists.
		/// </summary>
		private static int Find_Paren_Location(string expression, string p, int start)
		{
			int foundPos = expression.IndexOf(p, Math.Min(expression.Length, Math.Max(0, start)));

			while ((foundPos >= 0) && (Str_Ins_Cnt(expression.Substring(0, foundPos), CurrencySignChar) % 2 == 1))
			{
				foundPos = expression.IndexOf(p, Math.Min(expression.Length, start = start + 1));
			}
			return foundPos;
		}

		/// <summary>
		/// Currency text with two decimals and group separators. The 0 before the point keeps a
		/// leading zero, so 0 gives 0.00 and 0.5 gives 0.50.
		/// </summary>
		public static string Str_Fmt_Cur(decimal CurVal)
		{
			return CurVal.ToString("###,###,##0.00");
		}

		public static void Str_Swp_Str(ref string Str1, ref string Str2)
		{
			string Tmp = Str1;
			Str1 = Str2;
			Str2 = Tmp;
		}

		/// <summary>
		/// Case-insensitive, trimmed search of entries 0 through TblFnd, with TblFnd clamped to the
		/// array's upper bound. Null entries are skipped. Returns the index, or -1 if not found.
		/// </summary>
		public static int Str_Fnd_Ext(string[] AryStr, int TblFnd, string TblSch)
		{
			int Rtn = -1;

      if (TblFnd > AryStr.GetUpperBound(0))
          TblFnd = AryStr.GetUpperBound(0);

      TblSch = TblSch.ToUpper().Trim();
      for (int i = 0; i <= TblFnd; i++)
      {
          if (AryStr[i] != null && AryStr[i].ToUpper().Trim() == TblSch)
          {
              Rtn = i;
              break;
          }
      }

      return Rtn;
		}

		/// <summary>
		/// Returns the earliest position at or after Start of any character in SchStr, or -1 when
		/// none occurs or SrcStr is empty. Example: a=b,c with SchStr ,= gives 1.
		/// </summary>
		public static int Str_Ins_Tbl(int Start, string SrcStr, string SchStr)
		{
			int Rtn = 0;			
			int Scn = -1;

			if (SrcStr.Length > 0)
			{
				for (int i = 0; i < SchStr.Length; i++)
				{
					Rtn = SrcStr.IndexOf(SchStr[i].ToString(), Start);
					
					if (Rtn >= 0)
					{
						if (Scn == -1 || Scn > Rtn)
							Scn = Rtn;
					}
				}
			}

			return Scn;
		}

		/// <summary>
		/// Membership test on a tab-separated list, ignoring case. Returns -1 when found and 0 when
		/// not. SrcStr is a local copy, so popping entries does not change the caller's string.
		/// </summary>
		public static int Str_Sch_Str(string SrcStr, string SchStr)
		{
			int Rtn = 0;
			string TblEnt = string.Empty;

			while (SrcStr.Length > 0)
			{
				TblEnt = Str_Nxt_Stx(ref SrcStr, "\t");

				if (TblEnt.ToUpper() == SchStr.ToUpper())
				{
					Rtn = -1;
					break;
				}
			}

			return Rtn;
		}

		/// <summary>
		/// Scans backward from Start, or from the end when Start is 0, and returns the index of the
		/// first character that occurs in SchStr. It returns 0 both when nothing is found and when
		/// the match is at index 0, and Str_Format_Wrap treats 0 as no usable break point.
		/// </summary>
		public static int Str_Ins_TbB(int Start, string SrcStr, string SchStr)
		{
			if (Start == 0)
				Start = SrcStr.Length - 1;

			for (int i = Math.Min(Start, SrcStr.Length - 1); i >= 0; i--)
			{
				if (SchStr.LastIndexOf(SrcStr[i]) > -1)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Finds the first character from Start that is not in SchStr and gives its index in
		/// position with a true result. Example: 000120 from 0 with the set 0 gives true and 3. If
		/// every character is in the set, or Start is past the end, it gives false and -1.
		/// </summary>
		public static bool Str_Not_Ins(int Start, string SrcStr, string SchStr, out int position)
		{
			for (int i = Start; i < SrcStr.Length; i++)
			{
				if (SchStr.IndexOf(SrcStr[i].ToString()) == -1)
				{
					position = i;
					return true;
				}
			}

			position = -1;
			return false;
		}

		public static bool Str_Not_Ins(int Start, string SrcStr, string SchStr)
		{
			int Rtn;
			return Str_Not_Ins(Start, SrcStr, SchStr, out Rtn);
		}

		/// <summary>
		/// Fixed-decimal text with group separators. NumDec 0 and 2 both give two places, while 4
		/// and 6 give that many. Any value that would round to zero at the chosen places returns an
		/// empty string, e.g. 0.004 with two places. Other NumDec values print positive numbers as
		/// is and give an empty string for zero or negatives.
		/// </summary>
		public static string Str_Fmt_Num(decimal Nbr, int NumDec)
		{
			switch (NumDec)
			{
				case 0:
				case 2:
          if (System.Math.Abs(Nbr) >= .005M)
              return Nbr.ToString("###,###,##0.00");
          break;

				case 4:
          if (System.Math.Abs(Nbr) >= .00005M)
              return Nbr.ToString("###,###,##0.0000");
          break;

				case 6:
          if (System.Math.Abs(Nbr) >= .0000005M)
              return Nbr.ToString("###,###,##0.000000");
          break;

				default:
          if (Nbr > 0)
              return Nbr.ToString();
          break;
			}

			return "";
		}

		public static string Str_Fmt_Num(decimal Nbr)
		{
			return Str_Fmt_Num(Nbr, 0);
		}

		/// <summary>
		/// Takes the first row of clipboard text off Clp and splits its tab-separated cells into
		/// Lin, starting at index 1. Lin[0] is left alone and the other slots are cleared first.
		/// Fdd becomes -1 when the row had any text and 0 when it was empty.
		/// </summary>
		public static void SplitClipboardRow(ref int Fdd, ref string Clp, string[] Lin)
		{
			for (int i = 1; i < Lin.Length; i++)
				Lin[i] = string.Empty;

			int Col = 0;
			string Tmp = string.Empty;
			int Cnt = 0;
			
			// The row ends at the first CR. Clp keeps everything after that CR, or becomes empty
			// when there is none.
			Col = Clp.IndexOf("\r") + 1;
			
			if (Col > 0)
			{
				Tmp = Clp.Substring(0, Math.Min(Clp.Length, Col - 1));
				Clp = Clp.Substring(Col);
			}
			else
			{
				Tmp = Clp;
				Clp = "";
			}			

			// Each tab ends a cell, so two tabs in a row give an empty cell, while a tab at the
			// very end adds no extra cell.
			while (Tmp.Length > 0)
			{
				Cnt++;
				
				Col = Tmp.IndexOf("\t") + 1;
			
				if (Col > 0)
				{
					Lin[Cnt] = Tmp.Substring(0, Math.Min(Tmp.Length, Col - 1));
					Tmp = Tmp.Substring(Col);
				}
				else
				{
					Lin[Cnt] = Tmp;
					Tmp = "";
				}
			}

			if (Cnt == 0)			
				Fdd = 0;			
			else
				Fdd = -1;			
		}

		/// <summary>
		/// Two decimals without group separators, so 1234.5 gives 1234.50. Magnitudes below 0.005
		/// give an empty string.
		/// </summary>
		public static string Str_Fmt_NoC(decimal Nbr)
		{
			string retValue = string.Empty;
      if (System.Math.Abs(Nbr) >= .005M)
          retValue = Nbr.ToString("########0.00");

			return retValue;
		}

		/// <summary>
		/// Pops Num fields from DtaStr and returns the last one popped, so Num 2 on a,b,c returns b
		/// and leaves c. Num 0 returns an empty string.
		/// </summary>
		public static string Str_Nxt_Str(int Num, ref string DtaStr, string DlmChr)
		{
			string tempString = string.Empty;
			string nLine = string.Empty;

      // Str_Nxt_Stx steps only one character past a match, so a delimiter longer than one
      // character is first swapped for a single © character. The swap is undone in the text that
      // remains. Example: a::b::c with :: and Num 2 returns b and leaves c.
      if (DlmChr.Length > 1)		// For when DlmChr is a string - not a character NOTE - CRITICAL WORKAROUND (BAND AID)
      {
          nLine = Convert.ToString('©');
          DtaStr = DtaStr.Replace(DlmChr, nLine);

          for (int i = 0; i < Num; i++)
              tempString = Str_Nxt_Stx(ref DtaStr, nLine);

          DtaStr = DtaStr.Replace(nLine, DlmChr);
      }
      else
      {
          for (int i = 0; i < Num; i++)
              tempString = Str_Nxt_Stx(ref DtaStr, DlmChr);
      }

			return tempString;
		}

		/// <summary>
		/// Pops the text before the first DlmChr off DtaStr and returns it; DtaStr keeps the text
		/// after the delimiter. With no delimiter, the whole text is returned and DtaStr becomes
		/// empty. Example: a,b returns a and leaves b, while a, returns a and leaves an empty
		/// string, the same state as the end of the data.
		/// </summary>
		public static string Str_Nxt_Stx(ref string DtaStr, string DlmChr)
		{
			string chrPos = string.Empty;

			// Null or empty input returns an empty string and leaves DtaStr as it was.
			if ((DtaStr == null) || (DtaStr.Length == 0))
			{
				return chrPos;
			}

      int pos = DtaStr.IndexOf(DlmChr) + 1;       // Delimiter character - for getting to next of Num

      if (pos > 0)
      {
          chrPos = DtaStr.Substring(0, pos - 1);
          DtaStr = DtaStr.Substring(pos);
      }
      else
      {
          chrPos = DtaStr;
          DtaStr = "";
      }

			return chrPos;
		}
		
		/// <summary>
		/// Text that parses as a decimal is scaled and padded by the overload below. Anything else
		/// gives length zeros.
		/// </summary>
		public static string Str_Pad_Num(double decimals, string number, int length)
		{
      decimal num = 0;

      if (decimal.TryParse(number, out num))
          return Str_Pad_Num(decimals, decimal.Parse(number), length);

      return new string(char.Parse("0"), length);		
		}

		/// <summary>
		/// Shifts the number left by decimals places, rounds it to a whole number and left-pads
		/// with zeros. Example: decimals 2, 12.34 and length 8 give 1234 and then 00001234. The #
		/// format prints zero as nothing, so 0 becomes all zeros.
		/// </summary>
		public static string Str_Pad_Num(double decimals, decimal number, int length)
		{
			decimal num = number * (decimal)(Math.Pow(10, decimals));

			string numString = num.ToString("#").Trim();

			return Str_Pad_Str(numString, "0", length);
		}

		/// <summary>
		/// Trims text and left-pads it with the first character of filler up to length. Longer text
		/// is returned whole, never cut.
		/// </summary>
		public static string Str_Pad_Str(string text, string filler, int length)
		{
			text = text.Trim();
			if (text.Length < length)
			{
				text = new string(filler[0], length - text.Length) + text;	
			}
			return text;
		}

		/// <summary>
		/// Uppercases, cuts to Lng characters and right-pads with zeros. Example: ab with 4 gives
		/// AB00.
		/// </summary>
		public static string Str_Pad_Zer(string Tmp, int Lng)
		{
			string RtnVal = Tmp;

			RtnVal = RtnVal.ToUpper().Substring(0, Math.Min(RtnVal.ToUpper().Length, Lng));
			RtnVal += new string('0', Lng - RtnVal.Length);

			return RtnVal;
			
		}				

		/// <summary>
		/// Builds a field of exactly length characters. Double quotes become single quotes, the
		/// text is uppercased unless isMixedCase, then cut to length and right-padded with spaces.
		/// </summary>
		public static string Str_Pad_Wrd(string text, int length, bool isMixedCase)
		{
			if(text != string.Empty)
					text = text.Replace("\"","'");

			if (isMixedCase)
			{
					text = text.Substring(0, Math.Min(text.Length, length));
			}
			else
			{
				text = text.ToUpper().Substring(0, Math.Min(text.ToUpper().Length, length));
			}

			text += new string(' ', length - text.Length);
			return text;
		}

		public static string Str_Pad_Wrd(string text, int length)
		{
			return Str_Pad_Wrd(text, length, false);
		}
		
		/// <summary>
		/// Removes every occurrence of each character in chars from text.
		/// </summary>
		public static string Str_Stp_Chr(string text, string chars)
		{
			char[] strip = chars.ToCharArray();
			char delim;

			for (int i = 0; i < strip.Length; i++)
			{
				delim = strip[i];
				if (text != string.Empty)
				{
					text = text.Replace(delim.ToString(), "");
				}
			}
			return text;
		}

		/// <summary>
		/// Wraps text to a pixel width measured with font. Each CRLF-separated line that fits is
		/// copied as is. A longer line is broken at spaces, else at commas, else between
		/// characters. Every output line ends with CRLF.
		/// </summary>
		public static string Str_Wrd_Wrp(string text, int detailWidth, Font font)
		{
			StringBuilder newText = new StringBuilder();
			string[] vText, lines;
			string line;

			newText.Append(string.Empty);

			vText = text.Split(new string[] { LineBreak }, StringSplitOptions.None);
			for (int i = 0; i < vText.Length; i++)
			{
				// Text ending in CRLF leaves an empty last piece after Split; skipping it avoids
				// adding a blank line.
				if (i == vText.Length - 1 && vText[i].Length == 0)
				{
					break;
				}

				if (GetTextWidth(vText[i], font) <= detailWidth)
				{
					newText.Append(vText[i] + ZalriRix.StringUtilities.MBString.LineBreak);
					continue;
				}

				line = vText[i];

				if (line.IndexOf(" ") > -1)
				{
					BreakUpText(ref newText, line, detailWidth, font, " ");
				}
				else if (line.IndexOf(",") > -1)
				{
					BreakUpText(ref newText, line, detailWidth, font, ",");
				}
				else
					BreakUpText(ref newText, line, detailWidth, font);
			}

			return newText.ToString();
		}

		/// <summary>
		/// Greedy break on delim. Tokens are taken from line until the collected text reaches the
		/// width, then the last token is put back and the text before it is written as one line.
		/// When the collected text holds a single token that is still too wide, that token is
		/// broken again on commas or between characters.
		/// </summary>
		private static void BreakUpText(ref StringBuilder newText, string line, int detailWidth, Font font, string delim)
		{
			string holdString = string.Empty;
			string tempString = string.Empty;
			int pos = 0;

			Boolean isLastDelim = line.EndsWith(delim);

			while (line.Length > 0)
			{
				holdString = string.Empty;

				if (GetTextWidth(line, font) > detailWidth)
				{
					while (GetTextWidth(holdString, font) < detailWidth && line.Length > 0)
					{
						tempString = Str_Nxt_Stx(ref line, delim);
						holdString = holdString + tempString + delim;
					}

					// Searching from two before the end skips the delimiter appended after the
					// last token, so pos is the delimiter in front of that token.
					pos = holdString.LastIndexOf(delim, holdString.Length - 2);

					if (pos > -1)
					{
						holdString = holdString.Substring(0, pos);
						line = tempString + delim + line;
						newText.Append(holdString + ZalriRix.StringUtilities.MBString.LineBreak);
						continue;
					}

					if (!isLastDelim && holdString.EndsWith(delim))
						holdString = holdString.Substring(0, holdString.Length - 1);

					if (GetTextWidth(holdString, font) > detailWidth)
					{
						if (holdString.LastIndexOf(",", holdString.Length - 2) > -1)
						{
							BreakUpText(ref newText, holdString, detailWidth, font, ",");
						}
						else
						{
							BreakUpText(ref newText, holdString, detailWidth, font);
						}
					}
					else
					{
						newText.Append(line + ZalriRix.StringUtilities.MBString.LineBreak);
						line = string.Empty;
					}
				}
				else
				{
					newText.Append(line + ZalriRix.StringUtilities.MBString.LineBreak);
					line = string.Empty;
				}

			}
		}

		/// <summary>
		/// Character break: characters are added until the piece reaches the width, then the last
		/// one goes back to the line so each piece stays under the width. The final piece keeps all
		/// remaining characters.
		/// </summary>
		private static void BreakUpText(ref StringBuilder newText, string line, int detailWidth, Font font)
		{
			string extend = string.Empty;
			Boolean isEnd = false;

			while (line.Length > 0)
			{
				extend = string.Empty;

				while (GetTextWidth(extend, font) < detailWidth)
				{
					if (line.Length > 0)
					{
						extend = extend + line.Substring(0, 1);
						line = line.Substring(1);
					}
					else
					{
						isEnd = true;
						break;
					}
				}

				if (!isEnd)
				{
					line = extend.Substring(extend.Length - 1, 1) + line;
					extend = extend.Substring(0, extend.Length - 1);
				}

				newText.Append(extend + ZalriRix.StringUtilities.MBString.LineBreak);
				extend = string.Empty;
			}
		}

		/// <summary>
		/// Returns the pixel width of text in font as drawn on the screen. A Graphics for the
		/// desktop measures a character range covering the whole text. The font size is first
		/// rounded to a whole number, with halves rounded away from zero, so 8.5 measures as 9.
		/// Empty text gives 0, and the width is truncated to an int.
		/// </summary>
		public static int GetTextWidth(string text, Font font)
		{
      if (text.Length == 0)
          return 0;

      int width = 0;
      using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
      {
          CharacterRange[] charRanges = new CharacterRange[] { new CharacterRange(0, text.Length) };
          StringFormat charFormatter = new StringFormat();
          charFormatter.SetMeasurableCharacterRanges(charRanges);
          float fSize = (float)Math.Round(font.Size, MidpointRounding.AwayFromZero);

          font = new Font(font.Name, fSize, font.Style);
          Region[] textRegion = g.MeasureCharacterRanges(text,
          font, new RectangleF(0, 0, 5000, 200), charFormatter);
          width = (int)textRegion[0].GetBounds(g).Width;
      }

      return width;
		}

		/// <summary>
		/// Wraps text in place to targetLength characters per line. A line that is too long is
		/// broken at its last space at or before targetLength, or cut there when no space is found.
		/// The rest goes back in front of the remaining text as its own line and is wrapped in
		/// turn. Output lines end with CRLF.
		/// </summary>
		public static void Str_Format_Wrap(ref string text, int targetLength)
		{
      string worker = string.Empty;
      int spot = 0;
      StringBuilder newText = new StringBuilder();
      newText.Append(string.Empty);
 
      while (text.Length > 0)
      {
          worker = Str_Nxt_Str(1, ref text, LineBreak);
          if (worker.Length > targetLength)
          {
              spot = Str_Ins_TbB(targetLength, worker, " ");
              if (spot == 0)
              {
                  // Str_Ins_TbB returns 0 when no space is found, so the line is cut hard at
                  // targetLength.
                  text = worker.Substring(targetLength) + LineBreak + text;
                  worker = worker.Substring(0, Math.Min(worker.Length, targetLength));
              }
              else
              {
                  // Find a breaking point, move text, then check for balanced tags.                      
                  text = worker.Substring(spot).TrimStart() + LineBreak + text;
                  worker = worker.Substring(0, Math.Min(worker.Length, spot));

                  // Unbalanced tags need to be moved back.
                  while (Str_Ins_Cnt(worker, "{") != Str_Ins_Cnt(worker, "}"))
                  {
                      spot = Str_Ins_TbB(targetLength, worker, " ");
                      if (spot == 0)
                      {
                          text = worker + " " + text;
                          worker = "";
                      }
                      else
                      {
                          text = worker.Substring(spot).TrimStart() + " " + text;
                          worker = worker.Substring(0, Math.Min(worker.Length, spot));
                      }
                  }
              }
          }
          newText.Append(worker + LineBreak);
      }

      // Copy newText to text.  Any remaining text was carried over or removed
      text = newText.ToString();
		}
		
		/// <summary>
		/// Parses as a plain decimal after trimming, cutting at the first space and removing
		/// commas, using current culture rules. Unlike Str_Num_Val it does not cut at letters or
		/// stop at the first non-digit, so text such as 12abc gives 0.
		/// </summary>
		public static decimal Str_Num_Exp(string NumStr)
		{
			decimal vNum = 0;
			NumStr = NumStr.Trim();
			if (NumStr.IndexOf(' ') >= 0)
				NumStr = NumStr.Substring(0, NumStr.IndexOf(' '));
			if (NumStr.IndexOf(',') >= 0)
				NumStr = Str_Stp_Chr(NumStr, ",");
			decimal.TryParse(NumStr, out vNum);
			return vNum;
		}

		/// <summary>
		/// Checks the pattern only. The local part allows letters, digits, underscore, hyphen and
		/// dot. The domain is either dotted labels or a bracketed numeric form, ending in 2 to 4
		/// letters or 1 to 3 digits. Anything shorter than six characters fails without matching.
		/// </summary>
		public static Boolean Str_Valid_Email(string strEmail)
		{
      if (strEmail == null || strEmail.Length < 6)
          return false;

      String vRegExEMail = "^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))" +
                                "([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";

      Regex vEMail = new Regex(vRegExEMail);

      if (vEMail.IsMatch(strEmail))
          return true;

		  return false;
		}

		/// <summary>
		/// Returns the index of the next strSearch after Start, or Start itself when there is none,
		/// so a caller that gets Start back knows no further match exists.
		/// </summary>
		public static int Str_Find_Next(int Start, string strSource, string strSearch)
		{
			int retValue = strSource.IndexOf(strSearch, Start + 1);
			if (retValue > 0)
				return retValue;
			return Start;
		}

		/// <summary>
		/// Writes an amount in uppercase words into NumStr. Dollars are split into three-digit
		/// groups from the left, and each group is spelled as hundreds, tens and ones. THOUSAND,
		/// MILLION, BILLION or TRILLION follows each non-zero group. Example: 1234.56 spells ONE
		/// THOUSAND, then TWO HUNDRED THIRTY-FOUR, ending with AND 56/100 DOLLARS. Amounts below
		/// 0.01, or with 16 or more dollar digits, give VOID text.
		/// </summary>
		public static void Rpt_Num_Str(decimal Num, ref string NumStr)
		{
      string[] strOnes = new string[20];
      string[] strTensMulti = new string[10];
      string[] strMultiplier = new string[6];
      decimal remainingDigits = 0;
      decimal v1_lastNum = 0;
      decimal v2_num = 0;
      decimal i = 0;
      int j = 0;

      strOnes[1] = "ONE";
      strOnes[2] = "TWO";
      strOnes[3] = "THREE";
      strOnes[4] = "FOUR";
      strOnes[5] = "FIVE";
      strOnes[6] = "SIX";
      strOnes[7] = "SEVEN";
      strOnes[8] = "EIGHT";
      strOnes[9] = "NINE";
      strOnes[10] = "TEN";
      strOnes[11] = "ELEVEN";
      strOnes[12] = "TWELVE";
      strOnes[13] = "THIRTEEN";
      strOnes[14] = "FOURTEEN";
      strOnes[15] = "FIFTEEN";
      strOnes[16] = "SIXTEEN";
      strOnes[17] = "SEVENTEEN";
      strOnes[18] = "EIGHTEEN";
      strOnes[19] = "NINETEEN";

      strTensMulti[2] = "TWENTY";
      strTensMulti[3] = "THIRTY";
      strTensMulti[4] = "FORTY";
      strTensMulti[5] = "FIFTY";
      strTensMulti[6] = "SIXTY";
      strTensMulti[7] = "SEVENTY";
      strTensMulti[8] = "EIGHTY";
      strTensMulti[9] = "NINETY";

      strMultiplier[1] = "HUNDRED";
      strMultiplier[2] = "THOUSAND";
      strMultiplier[3] = "MILLION";
      strMultiplier[4] = "BILLION";
      strMultiplier[5] = "TRILLION";

      string vCents = "";
      string vDollars  = "";

      string vNum;
      vNum = Num.ToString();
      NumStr = "";

      if (Str_Num_Val(vNum) < .01M)
      {
          NumStr = "*** VOID ***";
          return;
      }

      // Cents are the first two fraction digits, truncated rather than rounded, and a single digit
      // counts as tens, so .5 gives 50. Zero cents become empty, which later selects the EXACTLY
      // wording.
      int decimalplace = vNum.IndexOf('.');
      if (decimalplace == -1)
      {
          vDollars = vNum;
      }
      else
      {
          vDollars = vNum.Substring(0, decimalplace);
          vCents = vNum.Substring(decimalplace + 1);

          if (vCents.Length > 2)
              vCents = vCents.Substring(0, 2);

          if (vCents.Length == 1)
              vCents = vCents + "0";

          if (int.Parse(vCents) == 0)
              vCents = "";
      }

      int remainingChars = 0; 
      System.Math.DivRem(vDollars.Length, 3, out remainingChars);
      // Left-pads dollars with zeros to a multiple of three digits, so 1234 becomes 001234 and
      // each pass of the loop reads one whole group.
      while (remainingChars != 0)
      {
          vDollars = "0" + vDollars;
          System.Math.DivRem(vDollars.Length, 3, out remainingChars);
      }

      if (vDollars.Length > 15)
      {
          NumStr = "***VOID***";
          return;
      }

      
      // i counts the groups still to read, so it also indexes the multiplier: 2 is THOUSAND and 3
      // is MILLION. A multiplier is added only when i > 1 and the group is not all zeros, so
      // 1000000 spells ONE MILLION without THOUSAND.
      for (i = vDollars.Length / 3; i >= 1; i--)
      {
          v1_lastNum = Str_Num_Val(vDollars[0].ToString());
          v2_num = Str_Num_Val(vDollars[1].ToString());
          remainingDigits = Str_Num_Val(vDollars[2].ToString());

          if (v1_lastNum > 0)
              NumStr = NumStr + strOnes[(int)v1_lastNum] + " HUNDRED ";

          if (v2_num == 0)
              NumStr = NumStr + strOnes[(int)remainingDigits] + " ";

          // A tens digit of 1 selects the teens entry at 10 plus the ones digit, so 1 and 7 give
          // SEVENTEEN.
          if (v2_num == 1)
              NumStr = NumStr + strOnes[(int)(10 + remainingDigits)] + " ";


          if (v2_num > 1)
          {
              NumStr = NumStr + strTensMulti[(int)v2_num];
              if (remainingDigits > 0)
                  NumStr = NumStr + "-" + strOnes[(int)remainingDigits] + " ";
          }
          if (v2_num > 1 && remainingDigits < 0)
              NumStr = NumStr + " ";

          if (i > 1)
          {
              vDollars = vDollars.Substring(3);
              if ((v1_lastNum + v2_num + remainingDigits) > 0)
                  NumStr = NumStr + " " + strMultiplier[(int)i] + " ";
          }
      }

      if (NumStr == " ")
          NumStr = "";

      // Under one dollar only the cents remain, as NN/100 DOLLARS. Exactly one dollar has its own
      // wording.
      if (Str_Num_Val(vNum) < 1)
      {
          NumStr = vCents + "/100 DOLLARS";
          return;
      }

      if (Str_Num_Val(vNum) == 1)
      {
          NumStr = "EXACTLY ONE DOLLAR";
          return;
      }

      if (vCents.Length == 0)
      {
          NumStr = "EXACTLY " + NumStr + " DOLLARS";
      }
      else
      {
          NumStr = NumStr + " AND " + vCents + "/100 DOLLARS";
      }

      // Text longer than 70 characters is split for two print lines at the last space within the
      // first 70 characters, with CRLF inserted there.
      if (NumStr.Length > 70)
      {
          for (j = 70; j >= 1; j--)
          {
              if ((NumStr[j - 1].ToString() == " "))
                  break;
          }
          NumStr = NumStr.Substring(0, j) + LineBreak + NumStr.Substring(j);
      }
    }

		/// <summary>
		/// Parses the date with MBDate.Parse and returns the English month name.
		/// </summary>
		public static string GetMonthNameFromDate(string date)
		{
			return GetMonthName(MBDate.Parse(date).Month);
		}

		/// <summary>
		/// Returns the English month name for 1 to 12; any other value gives an empty string.
		/// </summary>
		public static string GetMonthName(int month)
		{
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
		}

		/// <summary>
		/// Returns the first length letters of the month name, so month 9 with length 3 gives Sep.
		/// A name shorter than length is returned whole.
		/// </summary>
		public static string GetAbbreviatedMonthName(int month, int length)
		{
			string monthNme = GetMonthName(month);

			return monthNme.Substring(0, Math.Min(monthNme.Length, length));
		}

		/// <summary>
		/// Builds a year-month-day hour minute second stamp with spaces instead of colons, so it
		/// can appear in a file name. Parts are not zero-padded, so the text length varies.
		/// </summary>
		public static string GetTimeStampForExportFile()
		{
			string year, month, day, hour, minute, second;
			year = DateTime.Today.Year.ToString();
			month = DateTime.Today.Month.ToString();
			day = DateTime.Today.Day.ToString();
			hour = DateTime.Now.Hour.ToString();
			minute = DateTime.Now.Minute.ToString();
			second = DateTime.Now.Second.ToString();

			return year + "-" + month + "-" + day + " " + hour + " " + minute + " " + second;
		}

		/// <summary>
		/// Takes date,from,to and returns 1 when the current date is on or after date plus from
		/// days and before date plus to days, else 0. Example: with from 30 and to 60, a date 45
		/// days ago gives 1 and one 60 days ago gives 0.
		/// </summary>
		public static string CheckAgingDateRange(string AgdTxt)
		{
			int begSpot = 0;
			// The date starts at an opening paren when one is present, and at index 0 otherwise.
			int startPos = Math.Max(AgdTxt.IndexOf("("), 0);

			begSpot = AgdTxt.IndexOf(",",0);

			int endSpot = AgdTxt.IndexOf(",",begSpot + 1);

			string workStr = AgdTxt.Substring(startPos, begSpot - startPos);
			int begDays = (int)Str_Num_Val(AgdTxt.Substring(begSpot + 1, endSpot - begSpot - 1).Trim());
			int endDays = (int)Str_Num_Val(AgdTxt.Substring(endSpot + 1, AgdTxt.Length - endSpot - 1).Trim());

			string begDate = MBDate.AddDays(workStr, begDays);
			string endDate = MBDate.AddDays(workStr, endDays);
			
			bool withinAgingDate = MBDate.Parse(MBDate.CurDte())  >= MBDate.Parse(begDate) &&
				MBDate.Parse(MBDate.CurDte()) <  MBDate.Parse(endDate);
			
			if (withinAgingDate)
				return "1";
			else
				return "0";
		}

		/// <summary>
		/// Reversible character cipher; every character must lie between ( and ~, or an empty
		/// string is returned. Each character is shifted up by 20, and values past ~ wrap back to
		/// the low end. The shifted characters are then interleaved: odd positions go to the end
		/// and even positions to the front. Example: ABCD shifts to UVWX and interleaves to XVUW.
		/// omDecrypt reverses both steps.
		/// </summary>
		public static string omEncrypt(string strUnencryptedString)
		{
			int dChr = 0;
			StringBuilder sStr = new StringBuilder();
			sStr.Append(string.Empty);
      string strEncryptedString = "";
      int r, idxOdd, idxEven;

      if (strUnencryptedString.Length <= 0)
          return strEncryptedString;

      for (r = 1; r <= strUnencryptedString.Length; r++)
      {
          if (((strUnencryptedString[r - 1]) < '(') || (strUnencryptedString[r - 1] > '~'))
              return strEncryptedString;
      }

      sStr = new StringBuilder(strEncryptedString);
      for (r = 1; r <= strUnencryptedString.Length; r++)
      {
          dChr = strUnencryptedString[r - 1] + Convert.ToInt32(20);
          // Subtracting 87 maps 127 to 146 onto 40 to 59, keeping every output character within (
          // to ~.
          if(dChr > 126)
            dChr = dChr - 126 + 39;
          sStr.Append((char)dChr);
      }

      for (r = 1; r <= sStr.ToString().Length; r++)
      {
          if (r % 2 == 1)   /* ODD Position */
              strEncryptedString = strEncryptedString + sStr.ToString()[r - 1].ToString();
          else              /* Even Positions */
              strEncryptedString = sStr.ToString()[r - 1].ToString() + strEncryptedString;
      }

      return strEncryptedString;
		}

		/// <summary>
		/// Reverses omEncrypt in two steps. It undoes the interleave by taking the last character
		/// while the remaining length is odd and the first while it is even. It then shifts each
		/// character down by 20, wraps values below 40 back to the top, and prepends each result.
		/// Example: XVUW is read as X, W, V, U, shifts to D, C, B, A, and prepending gives ABCD.
		/// Characters outside apostrophe to ~ give an empty string.
		/// </summary>
		public static string omDecrypt(string strEncryptedString)
		{
			int dChr = 0;
      StringBuilder sStr = new StringBuilder();
      sStr.Append(string.Empty);
      string sHaystack = string.Empty;
      string strUnencryptedString = "";
      int r;

      if (strEncryptedString.Length <= 0)
          return strUnencryptedString;

      for (r = 1; r <= strEncryptedString.Length; r++)
      {
          if (strEncryptedString[r - 1] < '\'' || strEncryptedString[r - 1] > '~')
              return strUnencryptedString;
      }

      sStr = new StringBuilder("");
      sHaystack = strEncryptedString;

      do       // No need for While < Len test first cause length's not zero
      {
        if (sHaystack.Length % 2 == 1)   // Odd length
        {
            sStr.Append(sHaystack.Substring(sHaystack.Length - Math.Min(sHaystack.Length, 1)));
            sHaystack = sHaystack.Substring(0, sHaystack.Length - 1);
        }
        else
        {
            sStr.Append(sHaystack[0].ToString());
        // Substring(Length - (Length - 1)) is Substring(1), which drops the first character.
        sHaystack = sHaystack.Substring(sHaystack.Length - (sHaystack.Length - 1));
        }
      } while (sHaystack.Length != 0);

      for (r = 1; r <= sStr.ToString().Length; r++)
      {
          dChr = sStr.ToString()[r - 1] - Convert.ToInt32(20);
          if (dChr == 19)
              dChr = 76;

          if (dChr < 40)
              dChr = dChr + 126 - 39;

          strUnencryptedString = ((char)dChr).ToString() + strUnencryptedString;
      }

			return strUnencryptedString;
		}

		/// <summary>
		/// Reads the first eight characters as four two-character pairs. A leading zero is dropped
		/// from each pair, and each pair is followed by a hyphen. Example: 01121304 gives
		/// 1-12-13-4-, trailing hyphen included.
		/// </summary>
		public static string FormatReportNumber(string rpf)
		{
			string rtn = string.Empty;
			
			for( int i = 0; i < 7; i+= 2)
			{
				if (rpf.Substring(i, 1) == "0")
					rtn += rpf.Substring(i + 1, 1);
				else
					rtn += rpf.Substring(i, 2);

				rtn += "-";
			}		
		
			return rtn;
		}

		/// <summary>
		/// Replaces every character after the decimal point in format with 0, so optional decimals
		/// become fixed ones: #,##0.## becomes #,##0.00. The number text is parsed by Str_Num_Exp,
		/// so bad text prints as zero.
		/// </summary>
		public static string FormatStringNumber(string number, string format)
		{
      int decLoc = format.IndexOf('.') + 1;

      if (decLoc > 0)
          format = format.Substring(0, Math.Min(format.Length, decLoc)) + new string('0', format.Length - decLoc);

      decimal newNumber = Str_Num_Exp(number);

      return newNumber.ToString(format);
		}

    /// <summary>
    /// Collapses runs of spaces to single spaces. Trimming happens only inside the loop, so text
    /// without any double space keeps its leading and trailing spaces.
    /// </summary>
    public static string RemoveExtraSpaces(string text)
    {
        while (text.IndexOf("  ") >= 0)
            text = text.Replace("  ", " ").Trim();

        return text;
    }

    /// <summary>
    /// True when the text parses as a double under the current culture with any number style, so
    /// currency symbols, group separators, parentheses and exponents are accepted.
    /// </summary>
    public static bool IsNumeric(string testString)
    {
        double result = 0;
        bool retValue = false;

        if (double.TryParse(testString, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out result))
            retValue = true;

        return retValue;
    }

    /// <summary>
    /// Builds a key from the current long date text in the current culture. It takes the first four
    /// characters, three characters starting two after the first comma, and the two characters
    /// before the last comma, all between fixed prefix and suffix strings. The result depends on
    /// the machine's culture and on the day.
    /// </summary>
    public static string FormulateKeyFromDate()
    {
        string dateStr = DateTime.Today.ToLongDateString();

        //get year
        string returnValue = dateStr.Substring(0, 4);

        //get day
        returnValue = returnValue + dateStr.Substring(dateStr.IndexOf(",") + 2, 3);

        //get date
        returnValue = returnValue + dateStr.Substring(dateStr.LastIndexOf(",") - 2, 2);

        return "W0O" + returnValue + "ZL3";
    }

    /// <summary>
    /// Evaluates a single comparison, returning -1 for true and 0 for false. Two-character
    /// operators are tested first, so &lt;= and &gt;= are not read as &lt; or &gt;. = and &lt;&gt;
    /// compare the trimmed sides as text, which also works for dates, while &lt;, &lt;=, &gt; and
    /// &gt;= parse both sides as decimals. If parsing fails or no operator is present, the whole
    /// text goes to Evaluate. Example: 3 &lt; 10 gives -1.
    /// </summary>
    public static string Compare(string equation)
    {
        try
        {
            if (equation.Contains("<>"))
                return LeftNotEqualRight(equation);

            if (equation.Contains("<="))
                return LeftLessOrEqualRight(equation);

            if (equation.Contains(">="))
                return LeftGreaterOrEqualRight(equation);

            if (equation.Contains("<"))
                return LeftLessRight(equation);

            if (equation.Contains(">"))
                return LeftGreaterRight(equation);

            if (equation.Contains("="))
                return LeftEqualsRight(equation);
        }
        catch
        {
        }

				decimal result = MBString.Evaluate(ref equation);
        return result.ToString();
		}

    /// <summary>
    /// Splits at the first = and compares the trimmed text exactly and case-sensitively, so 1.0 and
    /// 1 are not equal.
    /// </summary>
    private static string LeftEqualsRight(string calc)
    {
        int pos = calc.IndexOf("=");

        string leftValue = calc.Substring(0, pos).Trim();
        string rightValue = calc.Substring(pos + 1).Trim();

        // cover string compare (incase the values are dates)
        if (leftValue == rightValue)
            return "-1";

        return "0";
    }

    private static string LeftNotEqualRight(string calc)
    {
        int pos = calc.IndexOf("<>");

        string leftValue = calc.Substring(0, pos).Trim();
        string rightValue = calc.Substring(pos + 2).Trim();

        // cover string compare (incase the values are dates)
        if (leftValue != rightValue)
            return "-1";

        return "0";
    }

    /// <summary>
    /// Parses both sides with the current culture. Non-numeric text throws, which Compare catches
    /// before falling back to Evaluate.
    /// </summary>
    private static string LeftLessRight(string calc)
    {
        int pos = calc.IndexOf("<");

        decimal leftValue = decimal.Parse(calc.Substring(0, pos));
        decimal rightValue = decimal.Parse(calc.Substring(pos + 1));

        if (leftValue < rightValue)
            return "-1";

        return "0";
    }

    private static string LeftLessOrEqualRight(string calc)
    {
        int pos = calc.IndexOf("<=");

        decimal leftValue = decimal.Parse(calc.Substring(0, pos));
        decimal rightValue = decimal.Parse(calc.Substring(pos + 2));

        if (leftValue <= rightValue)
            return "-1";

        return "0";
    }

    private static string LeftGreaterRight(string calc)
    {
        int pos = calc.IndexOf(">");

        decimal leftValue = decimal.Parse(calc.Substring(0, pos));
        decimal rightValue = decimal.Parse(calc.Substring(pos + 1));

        if (leftValue > rightValue)
            return "-1";

        return "0";
    }

    private static string LeftGreaterOrEqualRight(string calc)
    {
        int pos = calc.IndexOf(">=");

        decimal leftValue = decimal.Parse(calc.Substring(0, pos));
        decimal rightValue = decimal.Parse(calc.Substring(pos + 2));

        if (leftValue >= rightValue)
            return "-1";

        return "0";
    }

    /// <summary>
    /// Cleans an In List value by removing spaces before commas, leading commas and repeated
    /// commas. Example: a, ,b becomes a,,b and then a,b. A trailing comma is kept. Any other combo
    /// value is returned unchanged.
    /// </summary>
    public static string CleanInListText(string vbxText, string comboText)
    {
        // A blank middle item in an In List would otherwise return
        // multiple commas in a row to the stored value
        if (comboText == "In List")
        {
            while (vbxText.Contains(" ,"))
            {
                vbxText = vbxText.Replace(" ,", ",");
            }
        }
        else
            return vbxText;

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

    /// <summary>
    /// Keeps only characters that char.IsNumber accepts, so (12) 3-4 becomes 1234. Empty text is
    /// returned as is.
    /// </summary>
    public static string FormatPhoneWithOnlyNumbers(string phoneNumber)
    {
        if (phoneNumber.Length == 0)
            return phoneNumber;

        StringBuilder strippedPhone = new StringBuilder();
        char[]charArray = phoneNumber.ToCharArray();

        for (int i = 0; i < charArray.Length; i++)
        {
            if (char.IsNumber(charArray[i]))
                strippedPhone.Append(charArray[i].ToString());
        }

        return strippedPhone.ToString();
    }

    /// <summary>
    /// phoneListNumberOnly and phoneList are parallel lists. The first digits-only entry equal to
    /// the input selects the formatted entry at the same index, returned as an uppercase
    /// 14-character field padded with spaces. No match gives an empty string.
    /// </summary>
    public static string FindMatchingPhoneNumber(List<string> phoneListNumberOnly, List<string> phoneList, string strippedPhoneEntry)
    {
        string foundPhone = string.Empty;

        for (int i = 0; i < phoneListNumberOnly.Count; i++)
        {
            if (strippedPhoneEntry == phoneListNumberOnly[i])
            {
                foundPhone = Str_Pad_Wrd(phoneList[i], 14, false);
                break;
            }
        }

        return foundPhone;
    }

    /// <summary>
    /// Returns the last folder name of a path, ignoring one trailing separator. Example on Windows:
    /// root\data\name\ gives name.
    /// </summary>
    public static string GetCompanyNameFromPath(string dataPath)
    {
        string delim;
        string[] workArray;

        delim = Path.DirectorySeparatorChar.ToString();

        if (dataPath.EndsWith(delim))
            dataPath = dataPath.Substring(0, dataPath.Length - delim.Length);

        workArray = dataPath.Split(Path.DirectorySeparatorChar);
        return workArray[workArray.Length - 1];
    }

    /// <summary>
    /// Accepts a two-letter code for a state, DC or one of three territories, ignoring case. Every
    /// list entry is two letters followed by a comma. Matching the code plus a comma can therefore
    /// only hit a whole entry, never letters spanning two entries.
    /// </summary>
    public static bool IsUSAddress(string twoLetterAbbreviation)
    {
        bool result = false;

        string usStates = "AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NH,"
            + "NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,";

        if (twoLetterAbbreviation.Length == 2 && usStates.Contains(twoLetterAbbreviation.ToUpper() + ","))
            result = true;

        return result;
    }

    /// <summary>
    /// Same whole-entry check, against the Canadian province and territory codes.
    /// </summary>
    public static bool IsCanadaAddress(string twoLetterAbbreviation)
    {
        bool result = false;

        string canadaStates = "AB,BC,MB,NB,NL,NT,NS,NU,ON,PE,QC,SK,YT,";

        if (twoLetterAbbreviation.Length == 2 && canadaStates.Contains(twoLetterAbbreviation.ToUpper() + ","))
            result = true;

        return result;
    }

    /// <summary>
    /// Encrypts text with Rijndael and returns the cipher bytes as Base64. The UTF-16 bytes of the
    /// text are encrypted with a 32-byte key and a 16-byte IV, both derived from a fixed
    /// passphrase. Null or empty input returns an empty string. Any failure shows a message box and
    /// returns an empty string.
    /// </summary>
    public static string omEncryptEx(string strUnencryptedString)
    {
        if (string.IsNullOrEmpty(strUnencryptedString))
            return string.Empty;

        try
        {
            string strCryptSalt = @"CRYPT_PASSWORD_PLACEHOLDER";

            var cryptoAes = new RijndaelManaged();
            var plainBytes = Encoding.Unicode.GetBytes(strUnencryptedString);
            // The salt is the passphrase's length written as ASCII digits, so encryption and
            // decryption derive the same bytes.
            var saltBytes = Encoding.ASCII.GetBytes(strCryptSalt.Length.ToString());
            var key = new PasswordDeriveBytes(strCryptSalt, saltBytes);
            // The key is read before the IV from the same derivation stream. omDecryptEx must read
            // them in the same order and sizes to get the same pair.
            ICryptoTransform encryptor = cryptoAes.CreateEncryptor(key.GetBytes(32), key.GetBytes(16));

            var encryptBytes = new MemoryStream();
            var encryptStream = new CryptoStream(encryptBytes, encryptor, CryptoStreamMode.Write);

            encryptStream.Write(plainBytes, 0, plainBytes.Length);
            // Writes the final padded block; without it the array would miss the last block and
            // decryption would fail.
            encryptStream.FlushFinalBlock();

            byte[] cipherBytes = encryptBytes.ToArray();
            encryptBytes.Close();
            encryptStream.Close();

            return Convert.ToBase64String(cipherBytes);
        }
        catch(Exception ex)
        {
            MessageBox.Show("Unable to encrypt the data because of the following error: " + ex.Message);
        }

        return string.Empty;
    }

    /// <summary>
    /// Decrypts Base64 text produced by omEncryptEx, using the same derived key and IV, and returns
    /// the UTF-16 text. table and field serve only to name the data in the failure message, which
    /// KillDecryptMsg suppresses. Failure returns an empty string.
    /// </summary>
    public static string omDecryptEx(string strEncryptedString, string table, string field)
    {
        if (string.IsNullOrEmpty(strEncryptedString))
            return string.Empty;

        try
        {
            string strCryptSalt = @"CRYPT_PASSWORD_PLACEHOLDER";

            var cryptoAes = new RijndaelManaged();
            var plainBytes = Convert.FromBase64String(strEncryptedString);
            var saltBytes = Encoding.ASCII.GetBytes(strCryptSalt.Length.ToString());
            var key = new PasswordDeriveBytes(strCryptSalt, saltBytes);
            ICryptoTransform decryptor = cryptoAes.CreateDecryptor(key.GetBytes(32), key.GetBytes(16));
            var encryptBytes = new MemoryStream(plainBytes);
            var encryptStream = new CryptoStream(encryptBytes, decryptor, CryptoStreamMode.Read);
            
            // The plaintext is never longer than the ciphertext, so a buffer of the cipher length
            // holds it, and count gives how many bytes were produced.
            byte[] tmp = new byte[plainBytes.Length];
            int count = encryptStream.Read(tmp, 0, tmp.Length);

            encryptBytes.Close();
            encryptStream.Close();

            return Encoding.Unicode.GetString(tmp, 0, count);
        }
        catch 
        {
            if (!KillDecryptMsg)
                MessageBox.Show("Unable to decrypt the data for the " + field + " field in the " + table + " table.");
        }

        return string.Empty;
    }

    /// <summary>
    /// Wraps shortcut label text to 80 pixels times dpiFactor, e.g. 120 pixels at factor 1.5. Up to
    /// two breaks are taken at spaces and one at a slash, each on whatever text is left. The
    /// remainder is appended as the last line, with CRLF between lines.
    /// </summary>
    public static string WrapShortcutText(string text, Font font, double dpiFactor)
    {
        string returnString = string.Empty;
        int width = GetTextWidth(text, font);
        int targetDetailWidth = (int)(80 * dpiFactor);

        if (width > targetDetailWidth)
        {
            returnString = BreakTextOn(ref text, " ", width, font, targetDetailWidth);
            width = GetTextWidth(text, font);
            if (width > targetDetailWidth)
            {
                if (returnString != string.Empty && !returnString.EndsWith("\n"))
                    returnString = returnString + "\r\n";

                returnString = returnString + BreakTextOn(ref text, " ", width, font, targetDetailWidth);
            }

            width = GetTextWidth(text, font);
            if (width > targetDetailWidth)
            {
                if (returnString != string.Empty && !returnString.EndsWith("\n"))
                    returnString = returnString + "\r\n";

                returnString = returnString + BreakTextOn(ref text, "/", width, font, targetDetailWidth);
            }
        }

        if (text.Length > 0)
        {
            if (returnString.Length > 0)
                returnString = returnString + "\r\n" + text;
            else
                returnString = text;
        }

        return returnString;
    }

    /// <summary>
    /// Moves backward through delim positions until the text before one fits maxWidth, returns that
    /// left part and sets text to the part after the delimiter. If even the part before the first
    /// delimiter is too wide, that part is returned anyway. With no delimiter it returns an empty
    /// string and leaves text unchanged. A slash stays at the end of the left part.
    /// </summary>
    private static string BreakTextOn(ref string text, string delim, int width, Font font, int maxWidth)
    {
        string returnText = string.Empty;
        string line = text;
        int pos = text.Length;

        while (width > maxWidth)
        {
            pos = line.LastIndexOf(delim, pos - 1);
            if (pos <= -1)
                break;

            returnText = line.Substring(0, pos);
            text = line.Substring(pos + 1);
            width = GetTextWidth(returnText, font);
        }

        if (returnText.Length > 0 && delim == "/")
            returnText = returnText + delim;
        
        return returnText;
    }

    /// <summary>
    /// A non-empty user value wins. Otherwise a non-empty Canadian value is used, but only when
    /// isCanada; failing both, the library value is returned.
    /// </summary>
    public static string GetUserDefOrLocalizedDataIfExists(string libraryDef, string userDef, string canadaDef, bool isCanada)
    {
        if (userDef.Length > 0)
            return userDef;

        if (canadaDef.Length > 0)
        {
            if (isCanada)
                return canadaDef;
        }

        return libraryDef;
    }
    /// <summary>
    /// A 9-character US code becomes 12345-6789 style. A 6-character non-US code gets a space after
    /// the third character and is uppercased. Any other length is returned unchanged.
    /// </summary>
    public static string FormatPostalCode(string pCode, bool isUS)
    {
      if (isUS && pCode.Length == 9)
        return pCode.Substring(0,5) + '-' + pCode.Substring(5);
      if (!isUS && pCode.Length == 6)
        return (pCode.Substring(0, 3) + ' ' + pCode.Substring(3)).ToUpper();
      
      return pCode;
    }

    /// <summary>
    /// Returns the text after the last backslash, minus the part from the last dot. Example:
    /// dir\report.v2.txt gives report.v2. A dot at index 0 is kept, so .profile stays whole.
    /// </summary>
    public static string ParseFileName(string fileName)
    {
        string tmpStr = fileName.Substring(fileName.LastIndexOf("\\") + 1);
        if (tmpStr.LastIndexOf(".") > 0)
            tmpStr = tmpStr.Substring(0, tmpStr.LastIndexOf("."));

        return tmpStr;
    }

    /// <summary>
    /// Maps the text after the last dot of name to a display label. An unknown suffix is returned
    /// as is.
    /// </summary>
    public static string GetFormType(string name)
    {
        string formTypeText = name.Substring(name.LastIndexOf(".") + 1);

        switch (formTypeText)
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
                return formTypeText;
        }
    }

    /// <summary>
    /// Returns the trigger text before its last comma-space. When that is missing, or sits at index
    /// 0 or 1, it uses the text before the last space-on-space instead. Example: Daily at noon on
    /// weekdays gives Daily at noon. Null, empty or unmatched text gives an empty string.
    /// </summary>
    public static string GetScheduleFromTaskTrigger(string trigger)
    {
        string sched = string.Empty;

        if (!string.IsNullOrEmpty(trigger))
        {
            // Check for the last comma followed by a space
            int end = trigger.LastIndexOf(", ");
            if(end > 1)
            {
                sched = trigger.Substring(0, end);
            }
            else
            {
                // Non-OSHA
                end = trigger.LastIndexOf(" on ");
                if(end>1)
                    sched = trigger.Substring(0, end);
            }
        }

        return sched;
    }

		/// <summary>
		/// Luhn-style check on the first nine characters. Digits in positions 2, 4, 6 and 8 are
		/// doubled, and a doubled value of 10 or more has 9 subtracted, so 7 becomes 14 and then 5.
		/// The number is valid when the sum of all nine is a multiple of ten. Fewer than nine
		/// characters, or a non-digit, throws rather than returning false.
		/// </summary>
		public static bool IsValidCanadianSIN(string sin)
		{
			int mult = 1;

			int[] newNumberArray = new int[9];
			int loopCounter = 0;
			int workIntNumber = 0;
			int intNumber = 0;
			while (loopCounter < 9)
			{
				workIntNumber = int.Parse(sin.Substring(loopCounter, 1));
				intNumber = workIntNumber * mult;
				if (intNumber >= 10)
					intNumber -= 9;
				newNumberArray[loopCounter] = intNumber;
				loopCounter++;
				if (mult == 1)
					mult = 2;
				else
					mult = 1;
			}

			int checkSum = 0;
			for (int i = 0; i < newNumberArray.Length; i++)
			{
				checkSum += newNumberArray[i];
			}

			int remainder = 0;

			Math.DivRem(checkSum, 10, out remainder);

			return remainder == 0;
		}

    /// <summary>
    /// Parses each delimited field as a 64-bit integer, drops fields that do not parse, sorts
    /// numerically and rejoins with delim. Example: 10,9,x,2 gives 2,9,10. Duplicates are kept.
    /// </summary>
    public static string SortNumberString(string data, string delim)
    {
        string sSorted = string.Empty;
        string sData = string.Empty;

        List<Int64> vList = new List<Int64>();
        Int64 vInt = 0;

        while (data.Length > 0)
        {
            sData = Str_Nxt_Stx(ref data, delim);

            if (Int64.TryParse(sData, out vInt))
                vList.Add(vInt);
        }

        vList.Sort();

        for (int i = 0; i < vList.Count; i++)
            sSorted += vList[i].ToString() + delim;

        if (sSorted.Length == 0)
            return sSorted;

        return sSorted.Substring(0, sSorted.Length - 1);
    }

    /// <summary>
    /// Prior to MS SQL Server 2008 it converted to a varchar incorrectly. It would convert dates into dd/mm/yyyy 
    /// format overriding the SET DateFormat mm/dd/yyyy statement before it. This would cause a conversion error
    /// </summary>
    /// <param name="canadaPrompt"></param>
    /// <returns></returns>
    public static string FixCanadianPromptDateFormat(string canadaPrompt)
    {
        string fixThedate = canadaPrompt;

        // Rewrites only when the output format is month first, and the match on dd/mm/yyyy is
        // case-sensitive.
        if (canadaPrompt.Length > 0 && MBDate.OutputFormat == "MM/dd/yyyy")
            fixThedate = fixThedate.Replace("dd/mm/yyyy", "mm/dd/yyyy");

        return fixThedate;
    }

    /// <summary>
    /// Splits a space-separated name into first, middle, last and suffix, with the first word as
    /// the first name. A trailing Jr, Sr or roman numeral becomes the suffix. If a surname particle
    /// such as van or de appears among the middle words, it and everything after form the last
    /// name. Otherwise the last word is the last name and the words between are the middle name.
    /// Example: A B van C Jr. gives A, B, van C and Jr.
    /// </summary>
    public static void ParseNameIntoSegments(string fullName, out string firstName, out string middleName, out string lastName, out string suffix)
    {
        firstName = string.Empty;
        middleName = string.Empty;
        lastName = string.Empty;
        suffix = string.Empty;

        // Splits on single spaces, so two spaces in a row produce an empty word.
        string[] vArray = fullName.Split(' ');
        firstName = vArray[0];

        if (vArray.Length > 1)
        {
            int lcnt = vArray.Length - 1;
            int ucnt = vArray.GetUpperBound(0);

            switch (vArray[vArray.GetUpperBound(0)].ToLower())
            {
                case "jr.":
                case "jr":
                case "sr.":
                case "sr":
                case "ii":
                case "iii":
                case "iv":
                case "v":
                    suffix = vArray[vArray.GetUpperBound(0)];
                    lcnt = lcnt - 1;
                    ucnt = ucnt - 1;
                    break;
            }

            // lcnt > 1 means at least three words remain besides any suffix, leaving room for a
            // middle name.
            if (lcnt > 1)
            {
                int spot = 0;

                for (int i = 1; i < lcnt; i++)
                {
                    // A particle hits the switch's break and falls through to record spot. Any
                    // other word takes the default continue, and the search moves on.
                    switch (vArray[i].ToLower())
                    {
                        case "de":
                        case "del":
                        case "dela":
                        case "di":
                        case "el":
                        case "st":
                        case "st.":
                        case "van":
                            break;

                        default:
                            continue;
                    }

                    spot = i;

                    if (spot > 0)
                        break;
                }

                if (spot > 0)
                {
                    string space = string.Empty;

                    for (int i = 1; i < spot; i++)
                    {
                        middleName = middleName + space + vArray[i];
                        space = " ";
                    }

                    space = string.Empty;
                    for (int i = spot; i <= ucnt; i++)
                    {
                        lastName = lastName + space + vArray[i];
                        space = " ";
                    }
                }
                else
                {
                    string space = string.Empty;

                    for (int i = 1; i < ucnt; i++)
                    {
                        middleName = middleName + space + vArray[i];
                        space = " ";
                    }

                    lastName = vArray[ucnt];
                }
            }
            else
            {
                lastName = vArray[ucnt];
            }
        }

        // Trailing punctuation is cleaned from each part; the suffix is left as it was.
        firstName = MakeValidNameSegment(firstName);
        middleName = MakeValidNameSegment(middleName);
        lastName = MakeValidNameSegment(lastName);
    }

    /// <summary>
    /// Drops the last character when it is not a letter, hyphen, underscore, backtick, period,
    /// slash or backslash. Example: a trailing comma is removed, while a trailing period stays.
    /// </summary>
    private static string MakeValidNameSegment(string nameSegment)
    {
        string returnSegment = nameSegment;

        // if the name segment ends with a punctuation, remove that last character as 
        // it is not valid at the end of a name segment in most systems
        if(nameSegment.Length > 0 && Str_Not_Ins(nameSegment.Length - 1, nameSegment.ToUpper(), "ABCDEFGHIJKLMNOPQRSTUVWXYZ-_`./\\"))
            returnSegment = nameSegment.Substring(0, nameSegment.Length - 1);

        return returnSegment;
    }
	}

}
