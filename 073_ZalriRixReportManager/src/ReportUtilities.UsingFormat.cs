/*
 * Prepares report line formats and page content for screen, print and Excel output. The many
 * Rpt_Usg_Str overloads fill in defaults and forward to one full overload. The
 * ModifyLineFormatForExcel family rewrites a tab-delimited line format by replacing its row-type
 * field and adding GUIDs for Excel formula fields. The shared _currentReportGuids list is checked
 * by the GUID generator, read back through the GetLast* helpers and reset with ClearReportGUIDS,
 * while BuildHorizontalExcelFormula leaves its last formula in _lastHorizontalFormula.
 * Rpt_Fnd_Pos, Rpt_Vld_Opr and Rpt_Evl_Wrd scan calculation expressions, treating text between the
 * GlobalValues.CHR163/CHR164 characters as quoted. Rpt_Rvw_Pge turns the objects on one page of
 * GlobalValues.ObjDta into marker-delimited rows, formats text as number or date, and appends the
 * page to _reportPages.
 */
#region Using directives

using System;
using System.IO;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using ZalriRix.PrintingUtilities;

#endregion

namespace ZalriRix.ReportManager
{
	public partial class ReportUtilities
	{
		/// <summary>
		/// Each Rpt_Usg_Str overload supplies defaults for what it omits and forwards to the full
		/// overload. The defaults are noPageFeed false, no drill-down controller, an empty
		/// formula-field list, an empty GUID formula and row type NotSpecified. Where noPageFeed or
		/// the controller is a local here, any change the full overload makes through ref is
		/// discarded.
		/// </summary>
		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, Controller drillDownController, string excelFormulaFields)
		{
			bool noPageFeedNeeded = false;
			string excelGUIDFormula = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, Controller drillDownController, PageObject.eRowType newExcelRowType)
		{
			bool noPageFeedNeeded = false;
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, newExcelRowType);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, PageObject.eRowType newExcelRowType) 
		{
			bool noPageFeedNeeded = false;
			Controller drillDownController = null;
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields,
				excelGUIDFormula, newExcelRowType);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, string excelFormulaFields)
		{
			bool noPageFeedNeeded = false;
			Controller drillDownController = null;
			string excelGUIDFormula = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields,
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, string excelFormulaFields, string excelGUIDFormula)
		{
			bool noPageFeedNeeded = false;
			Controller drillDownController = null;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields,
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, string excelFormulaFields, PageObject.eRowType newExcelRowType)
		{
			bool noPageFeedNeeded = false;
			Controller drillDownController = null;
			string excelGUIDFormula = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, newExcelRowType);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, string excelFormulaFields, string excelGUIDFormula, 
			PageObject.eRowType newExcelRowType)
		{
			bool noPageFeedNeeded = false;
			Controller drillDownController = null;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields,
				excelGUIDFormula, newExcelRowType);
		}

		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, Controller drillDownController)
		{
			bool noPageFeedNeeded = false;
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		/// <summary>
		/// This overload and the next pass the caller's own noPageFeed variable by ref, so a
		/// page-feed decision made by the full overload is seen by the caller.
		/// </summary>
		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, ref bool noPageFeed)
		{
			Controller drillDownController = null;
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeed, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		/// <summary>
		/// The controller is also passed by ref, so if the full overload replaces it, the caller's
		/// variable follows.
		/// </summary>
		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, ref bool noPageFeed, ref Controller drillDownController)
		{
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeed, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		/// <summary>
		/// Plainest form: every optional input takes its default.
		/// </summary>
		public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr)
		{
			Controller drillDownController = null;
			bool noPageFeedNeeded = false;
			string excelGUIDFormula = string.Empty;
			string excelFormulaFields = string.Empty;
			Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeedNeeded, ref drillDownController, excelFormulaFields, 
				excelGUIDFormula, PageObject.eRowType.NotSpecified);
		}

		/// <summary>
		/// Convenience form that leaves the formula-field list empty, so only the row-type override
		/// can apply.
		/// </summary>
		private static void ModifyLineFormatForExcel(ref string LinFmt, PageObject.eRowType newExcelRowType)
		{
			ModifyLineFormatForExcel(ref LinFmt, newExcelRowType, string.Empty);
		}

		/// <summary>
		/// Convenience form with row type NotSpecified, so only the GUID insertion can apply.
		/// </summary>
		private static void ModifyLineFormatForExcel(ref string LinFmt, string excelFormulaFields)
		{
			ModifyLineFormatForExcel(ref LinFmt, PageObject.eRowType.NotSpecified, excelFormulaFields);
		}

		private static void ModifyLineFormatForExcel(ref string LinFmt, PageObject.eRowType newExcelRowType, string excelFormulaFields)
		{
			//begin override excel row type for onscreen and row expansion object build-----------------------
			if (newExcelRowType != PageObject.eRowType.NotSpecified)
			{
				// NotSpecified means the row type already in the format is kept.
				ModifyRowTypeForExcel(newExcelRowType, ref LinFmt);
			}
			//end override excel row type for onscreen and row expansion object build-------------------------

			//begin add excel formula fields
			if (excelFormulaFields.Length > 0)
			{				
				// An empty field list skips the GUID pass entirely.
				InsertExcelFieldGUIDs(excelFormulaFields, ref LinFmt);
			}
			//end add excel formula fields
		}

		private static void ModifyRowTypeForExcel(PageObject.eRowType newExcelRowType, ref string LinFmt)
		{
			int reportVersion = 0;
			string newFmt = string.Empty;

			// GetReportVersion decides which of the two row-type encodings is written.
			reportVersion = GetReportVersion();

			// Version 1 reports store the row type as a number from 1 to 10, and other versions
			// store the enum name. For example, Detail becomes "5" under version 1 and "Detail"
			// otherwise. A type missing from the switch leaves newFmt empty, so the field is
			// written blank.
			if (reportVersion == 1)
			{
				switch (newExcelRowType)
				{
					case PageObject.eRowType.Report:
						newFmt = "1";
						break;
					case PageObject.eRowType.ReportHeader:
						newFmt = "2";
						break;
					case PageObject.eRowType.PageHeader:
						newFmt = "3";
						break;
					case PageObject.eRowType.GroupHeader:
						newFmt = "4";
						break;
					case PageObject.eRowType.Detail:
						newFmt = "5";
						break;
					case PageObject.eRowType.GroupFooter:
						newFmt = "6";
						break;
					case PageObject.eRowType.PageFooter:
						newFmt = "7";
						break;
					case PageObject.eRowType.ReportFooter:
						newFmt = "8";
						break;
					case PageObject.eRowType.Watermark:
						newFmt = "9";
						break;
					case PageObject.eRowType.Blank:
						newFmt = "10";
						break;
				}
			}
			else
			{
				newFmt = newExcelRowType.ToString();
			}

			// Each Str_Nxt_Stx call takes the next tab-delimited piece off the front of the copy.
			// The first piece is kept, the second (the old row type) is dropped, and the rest is
			// reattached. So "0\tDetail\tA\tB" with Report under version 1 becomes "0\t1\tA\tB".
			string lineFormatString = LinFmt;
			string groupIndentStr = MBString.Str_Nxt_Stx(ref lineFormatString, "\t");
			MBString.Str_Nxt_Stx(ref lineFormatString, "\t");
			LinFmt = groupIndentStr + "\t" + newFmt + "\t" + lineFormatString;
		}

		/// <summary>
		/// Walks the comma-separated field list and, for each name found anywhere in the format,
		/// lets InsertExcelFieldGUID edit the working copy. The match is a plain substring search,
		/// so a name contained in a longer name also counts. The caller's LinFmt is replaced only
		/// after the whole list is processed.
		/// </summary>
		private static void InsertExcelFieldGUIDs(string listofFields, ref string LinFmt)
		{
			string tmpString = LinFmt;
			int pos = 0;

			// listofFields is a local parameter, so consuming it here leaves the caller's string
			// intact.
			while (listofFields.Length > 0)
			{
				string fieldToMatch = MBString.Str_Nxt_Stx(ref listofFields, ",");
				pos = tmpString.IndexOf(fieldToMatch);

				if (pos >= 0)
				{
					InsertExcelFieldGUID(ref tmpString, fieldToMatch);
				}				
			}

			LinFmt = tmpString;
		}

		/// <summary>
		/// Processes the list left to right, building guidsUsed from key to GUID. A key with an
		/// entry in formulaMap is a formula: references to keys already placed, written between
		/// GlobalValues.CHR167 characters, are rewritten to those keys' GUIDs before
		/// InsertExcelFormulaGUID places it. So a formula can only resolve fields or formulas
		/// listed before it. For "A,B,T", where T's formula names A and B, T ends up referring to
		/// A's and B's GUIDs. A key with no formula is placed as a plain field.
		/// </summary>
		private static void BuildHorizontalExcelFormula(string listofFields, Dictionary<string,string> formulaMap, ref string tmpString)
		{
			Dictionary<string, string> guidsUsed = new Dictionary<string, string>();
			while (listofFields.Length > 0)
			{
				string formulaKey = MBString.Str_Nxt_Stx(ref listofFields, ",");
				string origFormula = GetFormulaFromExcelMap(formulaKey, formulaMap);

				if (origFormula.Length > 0)
				{					
					foreach (KeyValuePair<string,string> kv in guidsUsed)
					{
						string fieldName = kv.Key;						
						origFormula = origFormula.Replace(GlobalValues.CHR167 + fieldName + GlobalValues.CHR167, GlobalValues.CHR167 + kv.Value + GlobalValues.CHR167);

					}

					string guid = InsertExcelFormulaGUID(formulaKey, origFormula, ref tmpString);

					if (guid.Length > 0)
					{
						// Dictionary.Add throws on a key listed twice. Only formulas that received
						// a GUID are recorded, and the last one stays in _lastHorizontalFormula
						// for GetLastHorizontalFormula.
						guidsUsed.Add(formulaKey, guid);
						ReportUtilities._lastHorizontalFormula = origFormula; 					    
					}
				}
				else
				{
					// Unlike the formula branch, the field's GUID is stored even when it comes
					// back empty.
					string guid = InsertExcelFieldGUID(ref tmpString, formulaKey);
					guidsUsed.Add(formulaKey, guid);
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any listed field appears, wrapped in CHR167 characters, inside
		/// the formula of a different map entry. The entry whose key equals the field is skipped,
		/// and an empty list gives false.
		/// </summary>
		private static bool FieldExistsInExcelFormula(string listofFields, Dictionary<string, string> formulaMap)
		{
			bool exists = false;

			while (listofFields.Length > 0)
			{
				string fieldToMatch = MBString.Str_Nxt_Stx(ref listofFields, ",");

				foreach (KeyValuePair<string, string> kv in formulaMap)
				{
					if (fieldToMatch != kv.Key) //ignore the current formula we're checking
					{
						if (kv.Value.Contains(GlobalValues.CHR167 + fieldToMatch + GlobalValues.CHR167))
						{
							exists = true;
							break;
						}
					}
				}

				if(exists)
				{
					break;
				}
			}
			return exists;
		}

		/// <summary>
		/// A missing key yields an empty string, which BuildHorizontalExcelFormula reads as "plain
		/// field, not a formula".
		/// </summary>
		private static string GetFormulaFromExcelMap(string key, Dictionary<string, string> formulaMap)
		{
			string formula;
			if (formulaMap.TryGetValue(key, out formula))
			{
				return formula;
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds an uppercase hex id. Guid.ToString() gives 36 characters including four dashes,
		/// so removing the dashes leaves 32. A candidate of any other length, or one already
		/// present in _currentReportGuids, sets matchFound and keeps the loop running. The id is
		/// not added to the list here.
		/// </summary>
		private static string Create_Excel_ReportField_GUID()
		{
			string guid = string.Empty;
			bool matchFound = false;

			do
			{
				Guid tmpGuid = System.Guid.NewGuid();
				string tmpGuidStr = tmpGuid.ToString();
				guid = tmpGuidStr.Replace("-", "");
				guid = guid.ToUpper();

				if (guid.Length != 32)
				{
					matchFound = true;
				}
				else if (_currentReportGuids != null)
				{
					foreach (string currentGuid in _currentReportGuids)
					{
						if (guid == currentGuid)
						{
							matchFound = true;
							break;
						}
					}
				}
			} while (matchFound);

			return guid;
		}

		/// <summary>
		/// Returns the shared list itself rather than a copy, so later additions or
		/// ClearReportGUIDS show through to the caller.
		/// </summary>
		public static List<string> GetReportGUIDS()
		{
			return _currentReportGuids;
		}

		/// <summary>
		/// Returns the last id in the list, or an empty string when none has been recorded.
		/// </summary>
		public static string GetLastReportGUID()
		{
			string lastGUID = string.Empty;
			foreach (string guid in _currentReportGuids)
			{
				lastGUID = guid;
			}

			return lastGUID;
		}

		public static string GetLastHorizontalFormula()
		{
			return ReportUtilities._lastHorizontalFormula;
		}
		/// <summary>
		/// Joins the last lastAddedGUIDS ids, each followed by a comma. With [A,B,C] and 2, the
		/// start index is 1 and the result is "B,C,". A count larger than the list gives an empty
		/// string, as does 0.
		/// </summary>
		public static string GetLastReportGUIDs(int lastAddedGUIDS)
		{
			string lastGUIDS = string.Empty;
			int guidsCount = _currentReportGuids.Count - lastAddedGUIDS;
			if (guidsCount >= 0)
			{
				for (int i = guidsCount; i < _currentReportGuids.Count; i++)
				{
					lastGUIDS += _currentReportGuids[i] + ",";
				}
			}
			return lastGUIDS;
		}

		public static void ClearReportGUIDS()
		{
			_currentReportGuids.Clear();
		}

		/// <summary>
		/// Sets BgnPst and StpPst around the operator at OprPst so that the range covers its
		/// operands. Characters in charactersToIgnore (CHR166, blank, digits, arithmetic and
		/// comparison signs, comma, dot) are passed over. CHR163, CHR164 and double quotes toggle a
		/// quoted state in which parentheses are not counted. Any other character outside quotes
		/// and outside an open group collapses that side of the range onto OprPst.
		/// </summary>
		public static void Rpt_Fnd_Pos(int OprPst, string ClcExp, ref int BgnPst, ref int StpPst) 
		{
			// Given a position find start and end (can't include process of adjacent word)
			//   such that start and end are all included in a word
			bool isInWordCompare = false;
			int leftParenCount = 0,
				rightParenCount = 0;

			BgnPst = 0;
			StpPst = 0;

			string charactersToIgnore = GlobalValues.CHR166 + " */,=<>0123456789+-.";

			// When Str_Not_Ins returns false for the ignorable set plus parentheses, the whole
			// expression becomes the range.
			if (!MBString.Str_Not_Ins(0, ClcExp, charactersToIgnore + "()")) 
			{
				BgnPst = 0;
				StpPst = ClcExp.Length-1;
				return;
			}

			// An "=" comparison involving CHR164 text inside parentheses is settled by
			// IsValidWordCompare before any scanning.
			if (IsValidWordCompare(OprPst, ClcExp, ref BgnPst, ref StpPst)) 
			{
				return;
			}

			// Backward scan: BgnPst follows i, so running off the front leaves 0. The scan stops
			// at the "(" that balances the ")" characters seen so far. For "x(1+2)" with OprPst 3,
			// the '1' is skipped and the "(" at index 1 ends the scan with BgnPst 1.
			for (int i = OprPst - 1 ; i >= 0 ; i--) 
			{

				BgnPst = i;
				if (charactersToIgnore.IndexOf(ClcExp[i].ToString()) == -1) 
				{
					if (ClcExp[i].ToString() == GlobalValues.CHR163 || ClcExp[i].ToString() == GlobalValues.CHR164 || ClcExp[i].ToString() == "\"")
					{
						isInWordCompare = !isInWordCompare;
						continue;
					}

					if (ClcExp[i].ToString() == "(") 
					{
						if (isInWordCompare) continue;
						leftParenCount += 1;

						// If more ")" then "(", not a valid expression
						if (leftParenCount != rightParenCount + 1) continue;

						break;
					}
					else if (ClcExp[i].ToString() == ")") 
					{
						if (isInWordCompare) continue;
						rightParenCount += 1;
					}
					else if (rightParenCount == 0 && !isInWordCompare) 
					{
						// An operand character reached with no open group means the left side is a
						// bare word. Both ends shrink to OprPst and the method returns without a
						// forward scan.
						BgnPst = OprPst;
						StpPst = OprPst;
						return;
					}
				}
			} // For I = OprPst - 1 to 0 Step -1

			// The counters and quote state are reset so the forward scan does not inherit the
			// backward one's state.
			isInWordCompare = false;
			leftParenCount = 0;
			rightParenCount = 0;

			// The forward scan mirrors the backward one: StpPst follows i and ends at the ")" that
			// closes one more group than the scan opened. In the example, '2' is skipped and the
			// ")" at index 5 gives StpPst 5. If the text ends first, StpPst is left at the last
			// index scanned.
			for (int i = OprPst + 1 ; i <= ClcExp.Length-1 ; i++) 
			{

				StpPst = i;
				if (charactersToIgnore.IndexOf(ClcExp[i].ToString()) == -1) 
				{
					if (ClcExp[i].ToString() == GlobalValues.CHR163 || ClcExp[i].ToString() == GlobalValues.CHR164 || ClcExp[i].ToString() == "\"")
					{
						isInWordCompare = !isInWordCompare;
						continue;
					}

					if (ClcExp[i].ToString() == ")") 
					{
						if (!isInWordCompare) 
						{
							rightParenCount += 1;

							if (rightParenCount == leftParenCount + 1) 
								return;
						}
					}
					else if (ClcExp[i].ToString() == "(") 
					{
						if (!isInWordCompare) 
						{
							leftParenCount += 1;
						}
					}
					else if (leftParenCount == 0 && !isInWordCompare) 
					{
						// Only StpPst collapses here; BgnPst keeps what the backward scan found.
						StpPst = OprPst;
						return;
					}
				}
			} // For I = OprPst + 1 to ClcExp.Length-1
		} // Rpt_Fnd_Pos

		/// <summary>
		/// Applies only when the character at OprPst is "=". It finds the nearest "(" to the left
		/// and ")" to the right, and notes whether a CHR164 appears in the text scanned on either
		/// side. When all three are found, it returns true with that parenthesised span as the
		/// range. Otherwise it returns false and leaves BgnPst and StpPst untouched.
		/// </summary>
		private static bool IsValidWordCompare(int OprPst, string ClcExp, ref int BgnPst, ref int StpPst)
		{
			bool formula_exists = false;
			if (ClcExp[OprPst].ToString() == "=")
			{
				int BgnParent = -1;
				int EndParent = -1;
				bool is_char_164 = false;

				for (int i = OprPst - 1; i >= 0; i--)
				{
					if (ClcExp[i].ToString() == GlobalValues.CHR164)
						is_char_164 = true;

					if (ClcExp[i].ToString() == "(")
					{
						BgnParent = i;
						break;
					}
				}

				for (int i = OprPst + 1; i < ClcExp.Length; i++)
				{
					if (ClcExp[i].ToString() == GlobalValues.CHR164)
						is_char_164 = true;

					if (ClcExp[i].ToString() == ")")
					{
						EndParent = i;
						break;
					}
				}

				if (is_char_164 && BgnParent > -1 && EndParent > -1)
				{
					formula_exists = true;
					BgnPst = BgnParent;
					StpPst = EndParent;
				}
			}

			return formula_exists;
		}

		/// <summary>
		/// Evaluates one comparison and returns "-1" for true and "0" for false. After all CHR164
		/// characters are removed, the first "=", "&lt;" or "&gt;" is the operator. A "&lt;"
		/// followed by "&gt;", or with "&gt;" two characters before it, is read as "&lt;&gt;". With
		/// no operator at all, the result is "0".
		/// </summary>
		public static string Rpt_Evl_Wrd(string EvlWrd)
		{
			// Remove all chr(164)
			const string RetNeg = "-1";
			const string RetPos = "0";

			int TstPst = 0;
			string RltOpr = string.Empty;
			string FrtWrd = string.Empty;
			string ScnWrd = string.Empty;
			string Rsl = RetPos;

			EvlWrd = EvlWrd.Replace(GlobalValues.CHR164, "");
			TstPst = MBString.Str_Ins_Tbl(0, EvlWrd, "=<>");
			if (TstPst > -1)
			{
				while (MBString.Str_Ins_Cnt(EvlWrd.Substring(0, Math.Min(EvlWrd.Length, TstPst)), GlobalValues.CHR164) % 2 != 0)
				{
					TstPst = MBString.Str_Ins_Tbl(TstPst + 1, EvlWrd, "=<>");
				} // TstPst <> -1
			} // TstPst > -1
			else
			{
				TstPst = -1;
			}

			if (TstPst != -1)
			{
				RltOpr = EvlWrd[TstPst].ToString();
				if (RltOpr == "<")
				{
					if (TstPst + 1 < EvlWrd.Length && EvlWrd[TstPst+1].ToString() == ">") { RltOpr = "<>"; }
					else if (TstPst >= 2 && EvlWrd[TstPst-2].ToString() == ">") { RltOpr = "<>"; }
				}    // RltOpr = <

				FrtWrd = EvlWrd.Substring(0, Math.Min(EvlWrd.Length, TstPst)).Trim();
				// The right side starts after the whole operator. For "a<>b", TstPst is 1, RltOpr
				// is "<>", FrtWrd is "a" and ScnWrd is "b".
				ScnWrd = EvlWrd.Substring(TstPst+RltOpr.Length).Trim();

				// Each side is normalised so that an empty side, or a pair of double quotes with
				// or without a blank between them, compares as "0". This makes "" = (empty)
				// evaluate to "-1".
				if (FrtWrd == GlobalValues.CHR164 + GlobalValues.CHR164) {FrtWrd = "0";}
				if (FrtWrd == "\"\"") {FrtWrd = "0";}
				if (FrtWrd == "\" \"") {FrtWrd = "0";}
				if (FrtWrd == "") {FrtWrd = "0";}

				if (ScnWrd == GlobalValues.CHR164 + GlobalValues.CHR164) {ScnWrd = "0";}
				if (ScnWrd == "\"\"") {ScnWrd = "0";}
				if (ScnWrd == "\" \"") {ScnWrd = "0";}
				if (ScnWrd == "") {ScnWrd = "0";}

				// "=" and "<>" compare the strings exactly, so "abc = abc" gives "-1". "<" uses
				// string.CompareTo, which compares as text, so "10" < "9" is true.
				switch (RltOpr)
				{
					case "=":
						if (FrtWrd == ScnWrd) { Rsl = RetNeg; }
						break;
					case "<>":
						if (FrtWrd != ScnWrd) { Rsl = RetNeg; }
						break;
					case "<":
						if (FrtWrd.CompareTo(ScnWrd) < 0) { Rsl = RetNeg; }
						break;
					case ">":
						if (ScnWrd == "0" & FrtWrd != "0")
						{
							if (FrtWrd.Length > 0)
							{
								Rsl = RetNeg;
							}
						}
						else
						{
							if (FrtWrd == "0" & ScnWrd != "0")
							{
								if (ScnWrd.Length > 0)
								{
									Rsl = RetNeg;
								}
							}
							else if (FrtWrd != ScnWrd)
							{
								Rsl = RetNeg;
							}
						}
						break;
				}    // Select Case RltOpr
			}    // If TstPst <> -1 Then

			if (Rsl == RetNeg) { return RetNeg; }
			return RetPos;
		}	// Rpt_Evl_Wrd

		/// <summary>
		/// Returns the index of the next operator at or after LstVld that lies outside a quoted
		/// run, or -1 if there is none. An operator counts as quoted when the number of CHR164 plus
		/// CHR163 characters up to and including it is odd. In CHR164 a+b CHR164 + c, the first "+"
		/// has one marker before it and is skipped, while the second has two and is returned.
		/// </summary>
		public static int Rpt_Vld_Opr(string ClcExp, int LstVld) 
		{
			// If the operator is contained within a chr(164) skip to the next one

			int VldPst = MBString.Str_Ins_Tbl(LstVld, ClcExp, "=<>+-*/");
			if (VldPst != -1) 
			{ 
				while ((MBString.Str_Ins_Cnt(ClcExp.Substring(0, Math.Min(ClcExp.Length, VldPst + 1)), GlobalValues.CHR164) + MBString.Str_Ins_Cnt(ClcExp.Substring(0, Math.Min(ClcExp.Length, VldPst + 1)), GlobalValues.CHR163)) % 2 == 1) 
				{
					// When no further operator exists, the search returns -1 and the prefix taken
					// becomes empty. Its marker count is then even and the loop ends with -1.
					VldPst = MBString.Str_Ins_Tbl(VldPst + 1, ClcExp, "=<>+-*/");
				}
			}
			return VldPst;
		}	// Rpt_Vld_Opr

		/// <summary>
		/// Same as the full overload, with isGanttChart false.
		/// </summary>
		public static void Rpt_Rvw_Pge(ref string temp, bool replace, int displayPage, int printedPage)
		{
			Rpt_Rvw_Pge(ref temp, replace, displayPage, printedPage, false);
		}

		/// <summary>
		/// Builds one page of ReportRows: a "-*Page*-" marker and the printed page number come
		/// first. Then each GlobalValues.ObjDta entry whose Row equals displayPage adds a marker
		/// row followed by tab-separated properties from GetPropertyString. The field order inside
		/// each block is fixed by the overload used. The finished page goes to _reportPages with
		/// _reportVersion, and the ref temp text is cleared.
		/// </summary>
		public static void Rpt_Rvw_Pge(ref string temp, bool replace, int displayPage, int printedPage, bool isGanttChart) 
		{
			string LinStr = string.Empty;
			int TxtWdt = 0;
			float TxtLmt = 0;
			bool wasReformatted = false;
			ReportRows reportRows = new ReportRows();

			reportRows.Add("-*Page*-"); 
			reportRows.Add(printedPage.ToString());

			foreach (PageObject objectDataInfo in GlobalValues.ObjDta)
			{
				if (objectDataInfo.Row == displayPage)
				{
					switch (objectDataInfo.Type)
					{
						case PageObject.eElementType.Box:
							reportRows.Add("-*Box*-");
							reportRows.Add(GetPropertyString(objectDataInfo.DashStyle,
								objectDataInfo.LineWidth,
								objectDataInfo.Left,
								objectDataInfo.Width,
								objectDataInfo.Top,
								objectDataInfo.Height,
								objectDataInfo.RuleSpace,
								objectDataInfo.ForeColor,
								objectDataInfo.BackColor));
							break;
						case PageObject.eElementType.Detail:
							// Gantt and Excel output bracket detail text with "~*Detail*~", giving
							// it a marker distinct from ordinary text blocks; other output uses
							// "-*Text*-".
							if (isGanttChart|| GlobalValues.IsExcelOutput)
							{
								reportRows.Add("~*Detail*~");
							}
							else
							{
								reportRows.Add("-*Text*-");
							}
							reportRows.Add(objectDataInfo.Font.Name);
							reportRows.Add(GetPropertyString(objectDataInfo.Font.Size,
								objectDataInfo.ForeColor,
								objectDataInfo.BackColor,
								objectDataInfo.IsItalic,
								objectDataInfo.IsBold,
								objectDataInfo.IsUnderline,
								objectDataInfo.Top,
								objectDataInfo.Left,
								objectDataInfo.Width,
								objectDataInfo.Height,
								objectDataInfo.Alignment));
							// The pending detail text in temp is split on GlobalValues.CrtLnf, and
							// each non-empty line becomes a row. temp is cleared only at the end
							// of the method, so every Detail object on the page receives the same
							// text.
							string detailText = temp;
							while (detailText.Length > 0)
							{
								string detailLine = MBString.Str_Nxt_Str(1, ref detailText, GlobalValues.CrtLnf);
								if (detailLine.Length > 0)
								{
									reportRows.Add(detailLine);
								}
							}
							if (isGanttChart|| GlobalValues.IsExcelOutput)
							{
								reportRows.Add("~*Detail*~");
							}
							else
							{
								reportRows.Add("-*Text*-");
							}
							break;
						case PageObject.eElementType.Line:
							reportRows.Add("-*Line*-");
							reportRows.Add(GetPropertyString(objectDataInfo.DashStyle,
								objectDataInfo.LineWidth,
								objectDataInfo.Left,
								objectDataInfo.Width,
								objectDataInfo.Top,
								objectDataInfo.Height,
								objectDataInfo.ForeColor));
							break;
						case PageObject.eElementType.Picture:
							reportRows.Add("-*Picture*-");
							// A ":" as the second character marks a path with a drive letter,
							// which is used as is. Any other path is prefixed with
							// GlobalValues.RptDrv.
							if (objectDataInfo.Path.Substring(1, 1) == ":")
							{
								reportRows.Add(objectDataInfo.Path);
							}
							else
							{
								reportRows.Add(GlobalValues.RptDrv + objectDataInfo.Path);
							}

							reportRows.Add(GetPropertyString(objectDataInfo.Top,
								objectDataInfo.Left,
								objectDataInfo.Width,
								objectDataInfo.Height));
							break;
					}

					// Text objects are handled after the switch, which has no Text case.
					if (objectDataInfo.Type == PageObject.eElementType.Text)
					{
						if (replace)
						{
							// With replace set, the text is evaluated against the global field
							// list and data through Rpt_Evl_Str, and GlobalValues.FrmClc is passed
							// by ref. Without replace, the stored text is used unchanged.
							LinStr = Rpt_Evl_Str(GlobalValues.GlbFld, objectDataInfo.Text, GlobalValues.GlbDta, ref GlobalValues.FrmClc);
							wasReformatted = false;
							if ((LinStr != null) && (LinStr.Length > 0))
							{
								// A "|" in the evaluated text becomes a line break. A "|" in the
								// format becomes a comma before FormatLineText applies it.
								LinStr = LinStr.Replace("|", GlobalValues.CrtLnf);
								if ((objectDataInfo.Format != null) && (objectDataInfo.Format.Length > 0))
								{
									string format = objectDataInfo.Format.Replace("|", ",");
									LinStr = FormatLineText(LinStr, format);
								}
								// For text with ".nte" at index 6 or ending in "nte", the line is
								// measured in the object's font. If it is wider than the printer's
								// printable width minus the object's Left, it is word-wrapped to
								// that limit.
								if ((objectDataInfo.Text.IndexOf(".nte") == 6) || (objectDataInfo.Text.EndsWith("nte")))
								{
									TxtWdt = MBString.GetTextWidth(LinStr, objectDataInfo.Font);
									PrintDocument printDocument = PrinterSetup.GetDocument();
									TxtLmt = printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Width - objectDataInfo.Left;
									if (TxtWdt > TxtLmt)
									{
										LinStr = MBString.Str_Wrd_Wrp(LinStr, (int)TxtLmt, objectDataInfo.Font);
									}
								}
								//if the excel row contains a carriage return (from a drilldown or something)
								//reformat the row type so that the text starts on the next excel row
								if (GlobalValues.IsExcelOutput)
								{
									// In Excel output a CRLF splits the text. The first piece
									// opens a "-*Text*-" block with the object's font and
									// position, later pieces follow as plain rows, and one closing
									// marker ends the block. counter is still 0 when the header is
									// written, so the top is the object's own Top.
									if (LinStr.IndexOf("\r\n") > -1)
									{
										int counter = 0;
										wasReformatted = true;
										string tmp = string.Empty;
										while (LinStr.Length > 0)
										{
											tmp = MBString.Str_Nxt_Str(1, ref LinStr, "\r\n");
											if (counter == 0)
											{
												reportRows.Add("-*Text*-");
												reportRows.Add(objectDataInfo.Font.Name);
												reportRows.Add(GetPropertyString(objectDataInfo.Font.Size,
															objectDataInfo.ForeColor,
															objectDataInfo.BackColor,
															objectDataInfo.Font.Italic,
															objectDataInfo.Font.Bold,
															objectDataInfo.Font.Underline,
															(objectDataInfo.Top + (counter * objectDataInfo.Height)),
															objectDataInfo.Left,
															objectDataInfo.Width,
															objectDataInfo.Height,
															objectDataInfo.Alignment));
												reportRows.Add(tmp);
											}
											else
											{
												reportRows.Add(tmp);
											}
											counter += 1;
										}
										reportRows.Add("-*Text*-");
									}
								}
							}
						}
						else
						{
							LinStr = objectDataInfo.Text;
						}

						// Text already written as a split block is not written again, and empty
						// text produces no block at all.
						if (wasReformatted == false)
						{
							if (LinStr.Length > 0)
							{
								reportRows.Add("-*Text*-");
								reportRows.Add(objectDataInfo.Font.Name);
								reportRows.Add(GetPropertyString(objectDataInfo.Font.Size,
									objectDataInfo.ForeColor,
									objectDataInfo.BackColor,
									objectDataInfo.Font.Italic,
									objectDataInfo.Font.Bold,
									objectDataInfo.Font.Underline,
									objectDataInfo.Top,
									objectDataInfo.Left,
									objectDataInfo.Width,
									objectDataInfo.Height,
									objectDataInfo.Alignment));
								reportRows.Add(LinStr);
								reportRows.Add("-*Text*-");
							}
						}
					}
				}
			}

			_reportPages.AddPage(reportRows, _reportVersion);
			temp = string.Empty;
		} // Rpt_Rvw_Pge

		/// <summary>
		/// Picture block: top, left, width and height joined by tabs with no trailing tab, so 10,
		/// 20, 30, 40 gives "10\t20\t30\t40".
		/// </summary>
		public static string GetPropertyString(int top, int left, int width, int height)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(top.ToString() + "\t");
			sb.Append(left.ToString() + "\t");
			sb.Append(width.ToString() + "\t");
			sb.Append(height.ToString());
			return sb.ToString();
		}

		/// <summary>
		/// Line block: dash style name, line width, left, width, top, height and color. Here left
		/// and width come before top, and colors are converted with ColorConverter.ConvertToString.
		/// </summary>
		public static string GetPropertyString(System.Drawing.Drawing2D.DashStyle dashStyle, int lineWidth, int left, int width, int top, int height, Color color)
		{
			ColorConverter converter = new ColorConverter();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(dashStyle.ToString() + "\t");
			sb.Append(lineWidth.ToString() + "\t");
			sb.Append(left.ToString() + "\t");
			sb.Append(width.ToString() + "\t");
			sb.Append(top.ToString() + "\t");
			sb.Append(height.ToString() + "\t");
			sb.Append(converter.ConvertToString(color));
			return sb.ToString();
		}

		/// <summary>
		/// Text block of eleven fields ending in the alignment name. The booleans print as True or
		/// False.
		/// </summary>
		public static string GetPropertyString(float fontSize, Color foreColor, Color backColor, bool isItalic, bool isBold, bool isUnderline, int top, int left, int width, int height, PageObject.eAlignment alignment)
		{
			ColorConverter converter = new ColorConverter();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(fontSize.ToString() + "\t");
			sb.Append(converter.ConvertToString(foreColor) + "\t");
			sb.Append(converter.ConvertToString(backColor) + "\t");
			sb.Append(isItalic.ToString() + "\t");
			sb.Append(isBold.ToString() + "\t");
			sb.Append(isUnderline.ToString() + "\t");
			sb.Append(top.ToString() + "\t");
			sb.Append(left.ToString() + "\t");
			sb.Append(width.ToString() + "\t");
			sb.Append(height.ToString() + "\t");
			sb.Append(alignment.ToString());

			return sb.ToString();
		}

		/// <summary>
		/// Box block: like the Line form, with the rule spacing added before the colors and a
		/// background color appended.
		/// </summary>
		public static string GetPropertyString(System.Drawing.Drawing2D.DashStyle dashStyle, float lineWidth, int left, int width, int top, int height, int lineSpace, Color foreColor, Color backColor)
		{
			ColorConverter converter = new ColorConverter();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(dashStyle.ToString() + "\t");
			sb.Append(lineWidth.ToString() + "\t");
			sb.Append(left.ToString() + "\t");
			sb.Append(width.ToString() + "\t");
			sb.Append(top.ToString() + "\t");
			sb.Append(height.ToString() + "\t");
			sb.Append(lineSpace.ToString() + "\t");
			sb.Append(converter.ConvertToString(foreColor) + "\t");
			sb.Append(converter.ConvertToString(backColor));
			return sb.ToString();
		}
		/// <summary>
		/// True only when both strings are non-null and non-empty.
		/// </summary>
		private static bool IsOKtoFormat(string lineText, string format)
		{
			if ((lineText != null) && (format != null))
			{
				if ((format.Length > 0) && (lineText.Length > 0))
				{
					return true;
				}
			}
			return false;
		}

		//===============================================
		//=======Format Report Text as Number ===========
		//===============================================
		private static string FormatLineText(string lineText, string format)
		{
			// A "#" marks a numeric format: text that parses as a decimal is formatted as a
			// number, any other text is returned unchanged, and the date check is not reached.
			// Without "#", text that MBDate.MbIsDate accepts is formatted as a date.
			if (format.IndexOf("#") > -1)
			{
				decimal d = new decimal(0);
				if (decimal.TryParse(lineText, out d))
				{
					return FormatAsNumber(lineText, format);
				}
				else
				{
					return lineText;
				}
			}
			else if (MBDate.MbIsDate(lineText))
			{
				return FormatAsDate(lineText, format);
			}
			else
			{
				return lineText;
			}
		}

		private static string FormatAsNumber(string lineText, string format)
		{
			decimal d = new decimal(0);
			// FormatLineText has already confirmed the parse. For example, "1234.5" with
			// "#,##0.00" gives "1,234.50" under a culture with comma grouping and a dot decimal.
			decimal.TryParse(lineText, out d);

			return d.ToString(format);
		}

		private static string FormatAsDate(string lineText, string format)
		{
			format = FixedCanadianDateFormat(format);

			DateTime d = MBDate.Parse(lineText);
			// Lowercase "m" means minutes in .NET format strings, so every "m" becomes "M" (month)
			// after the Canadian swap. For example, "dd/mm/yyyy" becomes "dd/MM/yyyy".
			format = format.Replace("m", "M");
			return d.ToString(format);
		}

		//
		//For Canadian version, if OutputFormat is dd/MM/yyyy, but report date format is MM/dd/yyyy,
		//then need to use ModifiedOutputFormat to override date format specified in reports, 
		//but still need to set format specified for fields using v15 mm/dd/yyyy for Sage 50 US to mm/dd/yyyy for Canada
		private static string FixedCanadianDateFormat(string format)
		{
			string modifiedFormat = format;

			// Applies only in the Canada version, when MBDate.OutputFormat is "MM/dd/yyyy" and the
			// format contains "dd"; each day-first pattern is rewritten month-first. The
			// replacements run in order, and "dd/mm/yy" also matches inside "dd/mm/yyyy", so the
			// longer pattern is already converted by the first step.
			if (GlobalValues.IsCanadaVersion && MBDate.OutputFormat == "MM/dd/yyyy" && modifiedFormat.Contains("dd"))
			{
				modifiedFormat = modifiedFormat.Replace("dd/mm/yy", "mm/dd/yy");
				modifiedFormat = modifiedFormat.Replace("dd/mm/yyyy", "mm/dd/yyyy");
				modifiedFormat = modifiedFormat.Replace("dd mmm, yy", "mmm dd, yy");
				modifiedFormat = modifiedFormat.Replace("dd mmm, yyyy", "mmm dd, yyyy");
				modifiedFormat = modifiedFormat.Replace("dd mmmm, yyyy", "mmmm dd, yyyy");
				modifiedFormat = modifiedFormat.Replace("ddd, dd mmmm, yyyy", "ddd, mmmm dd, yyyy");
				modifiedFormat = modifiedFormat.Replace("dddd, dd mmmm, yyyy", "dddd, mmmm dd, yyyy");
				modifiedFormat = modifiedFormat.Replace("dd-mm-yyyy", "mm-dd-yyyy");
			}
			return modifiedFormat;
		}
	}
}
