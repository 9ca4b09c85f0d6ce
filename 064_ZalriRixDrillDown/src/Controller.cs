using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace ZalriRix.DrillDown
{
public class Controller
{
	// Local collection of drill down properties
	private DrillDownProperty[] ddProperties = new DrillDownProperty[0];

	private eRowType mRowType;

	public eRowType rowType
	{
		get { return mRowType; }
		set { mRowType = value; }
	}

	// Local collection of Mouse Zones
	private MouseZone[] mMouseZones = new MouseZone[0];

	private CalcFieldData[] mCalcFieldData;

	private int mCount;
	private int mZones;

	private string mDrillablePageList = String.Empty;
	private int mSearchPage = 0;
	private int mPageStart = 0, mPageEnd = 0;

	public string mstrSubtitle = String.Empty;
	public string mstrPrePrintDetail = String.Empty;
	public string mstrPageFeedDetail = String.Empty;
	public string mstrPageFeedPage = String.Empty;
	private string mReportForm = String.Empty;

	public string ReportFormDesign
	{
		get { return mReportForm; }
		set { mReportForm = value; }
	}

//   Code for Init() runs when a report is first opened.  Assorted Drill arrays are
//   set and the parameters are entered in the Licensing function.
	public void Init(System.Boolean isCanada) 
													// This is called when a report is opened
	{
					                                          // flush mCalcFieldData array
	  	if (mCalcFieldData != null) {
				                     // clear out the old data first
		Array.Clear(mCalcFieldData, 0, mCalcFieldData.Length);
  		}

		mCalcFieldData = new CalcFieldData[1];				// initialize with one element
		mSearchPage = 0;
        CalcProcessing.mReportPage = 0;

		LicensingVersion.DefInstance.KillDefInstance();

		LicensingVersion.DefInstance.IsCanadaLicense = isCanada;
	}

	// Method to clear collection array
	public void ClearMouseZones()
	{
					 // Flushes out the Mouse Zone array
		mMouseZones = new MouseZone[0];
		mZones = 0;
	}
	
	// Method to add report query page to drillable report character array
	public void AddToDrillablePageList(string Page)
	{
		if ((string) mDrillablePageList == "") 
		{
			mDrillablePageList = ",";
		}

		if (mDrillablePageList.IndexOf("," + Page + ",") + 1 == 0) 
		{
			mDrillablePageList = mDrillablePageList + Page + ",";
		}
	}

	// Method to get list of drillable pages of a report
	public bool ThisPageDrillable(int Page)
	{
		return (mDrillablePageList.IndexOf("," + Page + ",") >= 0);
	}


	// Pass in the parameters and create a New Drill Down Property Item
	public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row,
		int subtotalLevel, string reportRPF, string selectionCriteria, bool isLineDrill)
	{
		CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, selectionCriteria, 
			isLineDrill, eRowType.eUnKnown);
	}

	public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row,
		int subtotalLevel, string reportRPF, string selectionCriteria)
	{
		CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, selectionCriteria,
			false, eRowType.eUnKnown);
	}

	public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row,
		int subtotalLevel, string reportRPF)
	{
		CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, "", false, eRowType.eUnKnown);
	}

	public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row,
		int subtotalLevel)
	{
		CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, "", "", false, eRowType.eUnKnown);
	}

	public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int
		subtotalLevel, string reportRPF, string selectionCriteria, bool isLineDrill, eRowType rowType)
	{
		string strData = string.Empty;
		DrillDownProperty newDDProperty = new DrillDownProperty();
		CalcFieldData cfData = FindCalcFieldData(fieldName);

		if (cfData != null) {
			// For IF and normal calculations, an empty grid for this subtotal level means there is
			// nothing to drill to, so no property is added and mCount is left unchanged.
			if ((cfData.cfFieldType == CalcFieldType.eIf_Then_Else) |
				(cfData.cfFieldType == CalcFieldType.eNormalCalc)) {

			strData = cfData.GetIFGridData(subtotalLevel);

				if (strData.Length == 0) {
					return;
				}
			}
		}
		// Create the DrillDownProperty
		//-------------------------------------------
		mCount = mCount + 1;
		// The array is always kept one slot longer than mCount, so the last element stays null;
		// FindPropInCollection stops at Length - 2 for this reason.
		DrillDownProperty[] temp = new DrillDownProperty[mCount + 1];
		Array.Copy(ddProperties, temp, Math.Min(ddProperties.Length, temp.Length));
		ddProperties = temp;
		// The new property goes at mCount - 1, the last used slot; with mCount 3 the array has
		// length 4 and slots 0..2 are filled.
		ddProperties[mCount - 1] = newDDProperty.CreateNewDrillDownProperty(
			fieldName, Value, Left, Page, PageWidth, Row, reportRPF, selectionCriteria, isLineDrill);

		// Only field names whose seventh character is not a dot get grid data attached; names of
		// six characters or fewer never do.
		if (fieldName.Length > 6) {
			if (fieldName[6].ToString() != ".") {
				if (cfData != null)
				{
					if (cfData.cfFieldType == CalcFieldType.eQuery)
					{
						ddProperties[mCount - 1].ddGridString = cfData.GetSQLGridData(subtotalLevel);
					}
					else if ((cfData.cfFieldType == CalcFieldType.eIf_Then_Else) |
							(cfData.cfFieldType == CalcFieldType.eNormalCalc))
					{
						ddProperties[mCount - 1].ddGridString = strData;
					}
					ddProperties[mCount - 1].ddCalcFieldData = cfData;
					// This reads the rowType property, not the rowType parameter of this overload.
					if (rowType == eRowType.eSubtotal) 
					{
						string strGridFormat = cfData.cfGridFormat;
						ddProperties[mCount - 1].ddGridFormat = CalcProcessing.RemoveWhereDataFromFormat(ref strGridFormat);
					}
					else
					{
						ddProperties[mCount - 1].ddGridFormat = cfData.cfGridFormat;
					}
					ddProperties[mCount - 1].ddGridTag = cfData.cfGridTag;
					// This writes the title into the shared CalcFieldData object, so every
					// property pointing at the same field ends up with the latest subtitle.
					ddProperties[mCount - 1].ddCalcFieldData.cfTitle = mstrSubtitle;
				}
			}
		}
	}

	// Remove the last DrillDownProperty from the Collection
	public void RemoveLastProp()
	{
		// Shrinks the array back to mCount + 1, keeping the trailing null slot; calling this with
		// mCount at 0 asks for a zero-length array and leaves mCount at -1.
		mCount = mCount - 1;
		DrillDownProperty[] temp = new DrillDownProperty[mCount + 1];
		Array.Copy(ddProperties, temp, Math.Min(ddProperties.Length, temp.Length));
		ddProperties = temp;
	}

	// Find a particular Drill Down Property Item and return it
	public DrillDownProperty FindPropInCollection(int Left, int Page, int Row)
	{
		int I = 0;

		// A new page resets the cached range; on the same page the search resumes at mPageStart,
		// and if no item was found for that page the first time, later calls return null at once.
		if (Page != mSearchPage) {
			mSearchPage = Page;
		//  When looking for a specific page of items we can keep track of the 
		//  locations of these items in an array.  This will save us from going through
		//  the entire list of Drillable Objects ddProperties().
			mPageStart = -1; mPageEnd = -1;
			I = 0;
		} else {
			if (mPageStart > - 1) {
				I = mPageStart;
			} else {
				return null;
			}
		}

		// The scan assumes properties are stored in ascending page order; it stops at the first
		// item on a later page.
		for (int itens = I; itens <= ddProperties.Length - 2; itens++)
		{ // minus 2
			if (ddProperties[itens].ddPage == Page) {
				if (mPageStart == -1) {
					mPageStart = itens;
				}

				if (ddProperties[itens].ddRow == Row && ddProperties[itens].ddLeft == Left) {
					return ddProperties[itens];
				}
			} else if (ddProperties[itens].ddPage > Page && mPageEnd ==  - 1) {
					mPageEnd = itens;
					break;
			}
		}

		if (mPageStart > - 1) {
			// Second pass: when no exact Left match is found, any line-drill item on the same row
			// matches.
			for (int itens = mPageStart; itens <= ddProperties.Length - 2; itens++) {   // minus 2
				if (ddProperties[itens].ddPage == Page && ddProperties[itens].ddRow == Row &&
						ddProperties[itens].ddIsLineDrill) {
					return ddProperties[itens];
				}
			}
		}

		return null;
	} 

	// Moves the build a Mouse Zone array to get around the flickering of the cursor
	public void CreateMouseZone(int Top, int Left, int Width, int Height, int Page, 
								ref DrillDownProperty ddProperties)
	{
		MouseZone newMM = new MouseZone();
		MouseZone curMZ = new MouseZone();
		int Dst = 0;

		mZones = mZones + 1;
		MouseZone[] temp = new MouseZone[mZones + 1];
		Array.Copy(mMouseZones, temp, Math.Min(mMouseZones.Length, temp.Length));
		mMouseZones = temp;

			                       // Convert the current zone from 96 to 100 units
		Top  = (int)((System.Decimal)((System.Decimal)Top/96.0M)*100.0M);
		Left = (int)((System.Decimal)((System.Decimal)Left/96.0M)*100.0M);
		Width = (int)((System.Decimal)((System.Decimal)Width/96.0M)*100.0M);
		Height = (int)((System.Decimal)((System.Decimal)Height/96.0M)*100.0M);

		// Insertion sort step: zones with a smaller Left are shifted up one slot, keeping the
		// array in descending Left order.
		if (mZones > 1) {
			Dst = 1;                      // Start comparing at the last zone which is 2
			while (Left > mMouseZones[mZones - (Dst + 1)].mzLeft)
			{
				mMouseZones[mZones - Dst] = mMouseZones[mZones - (Dst + 1)];
				Dst = Dst + 1;

				// Stops once every existing zone has been shifted, so the new zone lands at index
				// 0.
				if (Dst == mZones) {
					break;
				}
			}
	                 // Now copy in the zone in the appropriate position
					// Copy the current one in the Array
	  		mMouseZones[mZones - Dst] = newMM.CreateNewMouseZoneProperty(Top, Left, Page, Height, Width,
					ddProperties);
		} else {		// This is the first zone.. Copy it in the First position of the Array
			mMouseZones[mZones - 1] = newMM.CreateNewMouseZoneProperty(Top, Left, Page, Height, Width, ddProperties);
		}
	}

	public MouseZone GetMouseZone(int mouseX, int mouseY, int Page)
	{
		MouseZone Value = null;
		for (int mzCount = 0; mzCount <= mZones - 1; mzCount++)
		{
	
			// The hit box is widened 8 units to the right and shifted down 3 units; the first
			// matching zone in array order wins.
			if (((mMouseZones[mzCount].mzPage == Page) && (mMouseZones[mzCount].mzLeft <= mouseX) &&
					(mouseX <= mMouseZones[mzCount].mzLeft + mMouseZones[mzCount].mzWidth + 8) &&
					(mouseY >= mMouseZones[mzCount].mzTop + 3)) && (mouseY <=
					mMouseZones[mzCount].mzTop + mMouseZones[mzCount].mzHeight + 3))
			{
				{
					Value = mMouseZones[mzCount];
					break;
				}
			}
		}
		return Value;
	}

	// Retrieve the smallest/largest Left for all the Zones of a row (Grid report only)
	// also returns width of largest left
	// -----------------------------------------
	public void GetLineLeftMinMax(int Row, int Page, ref int minLeft, ref int MaxLeft, ref int maxLeftWidth)
	{
		// Minimum
		minLeft = mMouseZones[0].mzLeft;

		// Maximum
		MaxLeft = 0;

		foreach (MouseZone mouseZone in mMouseZones)
		{
			// Null entries are skipped because the array keeps one trailing unused slot.
			if ((mouseZone != null) && (mouseZone.mzPage == Page) && (mouseZone.mzDrillDownProperties.ddRow == Row))
			{
				// Minimum
				if (mouseZone.mzLeft < minLeft)
				{
					minLeft = mouseZone.mzLeft;
				}

				// Maximum
				if (mouseZone.mzLeft > MaxLeft)
				{
					MaxLeft = mouseZone.mzLeft;
					maxLeftWidth = mouseZone.mzWidth;
				}
			}
		}
	}

	// Kill off the drillable Objects collection when Finished
	public void KillDrillArrays()
	{
		// Unlike Init and ClearMouseZones, these arrays are left with one null element rather than
		// being empty.
		mMouseZones = new MouseZone[1];
		mZones = 0;

		ddProperties = new DrillDownProperty[1];
		mCount = 0;

		mCalcFieldData = new CalcFieldData[1];
	}

	// This procedure dump the grid query format string into memory where it waits for the there 
	// Is Statement to be opened by the report grid then. Only the there is is used.  Switch of the
	// Format and fields as the format must follow the there is
	public void StoreTempGridFormat(string strFieldName, string strGridTag, string strGridFormat, 
		string[] drillFieldList, string[] ignoreFields, bool doColumnMath)
	{
		string strNextSTX = string.Empty;
		int intArrayIndex = 0;

		// Slot 0 is never used for field data; entries start at index 1, so lookups start at 1 and
		// 0 means not found.
		if (mCalcFieldData.GetUpperBound(0) == -1) 
		{
			intArrayIndex = 1;
		}
		else 
		{
			intArrayIndex = mCalcFieldData.GetUpperBound(0) + 1;
		}

		// resize the array to 1 bigger than the index
		Array.Resize<CalcFieldData>(ref mCalcFieldData, intArrayIndex + 1);

		// Now create an instance of an item at that index
		mCalcFieldData[intArrayIndex] = new CalcFieldData();
		mCalcFieldData[intArrayIndex].Init();
			
		mCalcFieldData[intArrayIndex].cfFieldName = strFieldName;
		mCalcFieldData[intArrayIndex].cfGridTag = strGridTag;
		mCalcFieldData[intArrayIndex].cfGridFormat = strGridFormat;
		mCalcFieldData[intArrayIndex].cfDoColumnMath = doColumnMath;

		// ignoreFields must be at least as long as drillFieldList, because it is read with the
		// same index.
		for (int I = 0; I <= drillFieldList.GetUpperBound(0); I++) 
		{
			strNextSTX = drillFieldList[I];

			// A single trailing comma is dropped; "a,b," becomes "a,b".
			if ((strNextSTX.Length > 0) && strNextSTX.EndsWith(","))
			{
				// trim the last character for better management later
				strNextSTX = strNextSTX.Substring(0, strNextSTX.Length - 1);
			}

			// value is being added in the calcFieldData element
			mCalcFieldData[intArrayIndex].SetDrillFieldsList(strNextSTX, I);

			strNextSTX = ignoreFields[I];

			if ((strNextSTX.Length > 0) && strNextSTX.EndsWith(","))
			{
				// trim the last character for better management later
				strNextSTX = strNextSTX.Substring(0, strNextSTX.Length - 1);
			}

			mCalcFieldData[intArrayIndex].SetIgnoreFieldsList(strNextSTX, I);
		}

		mCalcFieldData[intArrayIndex].cfTempFormatString = strGridFormat;
	}

	public int CalcFieldIndex(string strFieldName)
	{
		int intCalcFieldIndex = 0;

		// Slot 0 is unused, so an upper bound of 0 means no fields are stored.
		if (mCalcFieldData.GetUpperBound(0) > 0)
		{
			// do not decrease base as we are returning a base 0 array as a base 1 number
			for (int I = 1; I <= mCalcFieldData.GetUpperBound(0); I++)
			{
				// Field names are compared without regard to case.
				if ((mCalcFieldData[I].cfFieldName.ToUpper() == strFieldName.ToUpper()))
				{
					intCalcFieldIndex = I;
					break;
				}
			}
		}

		return intCalcFieldIndex;
	}

	public CalcFieldData FindCalcFieldData(string strFieldName)
	{
		CalcFieldData Value = null;
		if (mCalcFieldData.GetUpperBound(0) > 0) 
		{
			// do not decrease base as we are returning a base 0 array as a base 1 number
						for (int I = 1; I <= mCalcFieldData.GetUpperBound(0); I++) 
			{
				if (mCalcFieldData[I].cfFieldName.ToUpper() == strFieldName.ToUpper()) 
				{
					Value = mCalcFieldData[I];
					break;
				}
			}
		}
		return Value;
	}

	public void SetGridArrayData(string[] fieldData, string fieldName, string queryFields, int Row, 
		string[] fieldType, int queryCount)
	{
		CalcFieldData cfData = FindCalcFieldData(fieldName);
		// An unknown field name makes cfData null and this call throws.
		cfData.SetGridRowData(queryFields, fieldData, fieldType, Row, queryCount);
	}

	public void ClearGridData(int subtotalLevel)
	{
		// for a particular level of subtotal clear all the grid data against each calculated field...
    	for (int I = 0; I <= mCalcFieldData.Length - 1; I++)
		{
			if (mCalcFieldData[I] != null)
			{
				mCalcFieldData[I].ClearGridData(subtotalLevel);
			}
		}
	}
	
	public void AddIf(int Index, string strFieldName, string strIfStatement)
    {
		// An Index of 0 appends a new IF field; a nonzero Index adds the statement to that
		// existing entry.
		if (Index == 0)
		{
			if (mCalcFieldData.GetUpperBound(0) == -1)
			{
				Index = 1;
			}
			else
			{
				Index = mCalcFieldData.GetUpperBound(0) + 1;
			}

			CalcFieldData[] temp = new CalcFieldData[Index + 1];
			Array.Copy(mCalcFieldData, temp, Math.Min(mCalcFieldData.Length, temp.Length));
			mCalcFieldData = temp;

			mCalcFieldData[Index] = new CalcFieldData();
			mCalcFieldData[Index].Init();
		
			mCalcFieldData[Index].cfFieldName = strFieldName;
			mCalcFieldData[Index].cfFieldType = CalcFieldType.eIf_Then_Else;
		}
		mCalcFieldData[Index].AddIfStatement(strIfStatement);
    }

	public void AddSimpleCalc(int Index, string strFieldName, string strCalcExpression, string strFields, string[] fieldData)
	{
		if (Index == 0)
		{
			if (mCalcFieldData.GetUpperBound(0) == -1)
			{
				Index = 1;
			}
			else
			{
				Index = mCalcFieldData.GetUpperBound(0) + 1;
			}

			CalcFieldData[] temp = new CalcFieldData[Index + 1];
			Array.Copy(mCalcFieldData, temp, Math.Min(mCalcFieldData.Length, temp.Length));
			mCalcFieldData = temp;

			mCalcFieldData[Index] = new CalcFieldData();
			mCalcFieldData[Index].Init();
		
			mCalcFieldData[Index].cfFieldName = strFieldName;
			mCalcFieldData[Index].cfFieldType = CalcFieldType.eNormalCalc;
			mCalcFieldData[Index].cfResultFields = strCalcExpression;
			mCalcFieldData[Index].cfDoColumnMath = CalcProcessing.ShouldDoColumnMath(strCalcExpression);

			GenerateGridTagAndFormat(Index, strCalcExpression);
		}

		// Grid data is only added when a tag could be built from the expression.
		if ((Index > 0) && (mCalcFieldData[Index].cfGridTag.Length > 0)) 
		{
			AddDataToIfGrid(Index, strFields, fieldData, true);
		}
	}

	public void SetIfResults(int Index, string strFieldName, string strIfStatement, string reportFields, eRowType rowType)
    {
		int commaIndex = 0;
		string strData = string.Empty, strLast = string.Empty, strIfInstr = string.Empty, strIfData = string.Empty, 
			strThen = string.Empty, strElse = string.Empty;
		int ifNum = 0;

		string strSearch = strIfStatement.ToUpper();
		int commaIndex2 = strSearch.Length;
		         // The IF statements are reversed so we can pull the data sequentially.
		while (strSearch.LastIndexOf("IF(") >= 0)
		{
			ifNum = ifNum + 1;

			commaIndex2 = strSearch.LastIndexOf("IF(");
			commaIndex = strSearch.IndexOf(")", commaIndex2 + 3);
			strData = strSearch.Substring(commaIndex2 + 3, commaIndex - commaIndex2 - 3);

			// We can't print out a condition until later.
			// This stores the value as a boolean that we pop off when we get to 
			// it.
			if (strData == "-1")
			{
				mCalcFieldData[Index].set_IfResult(ifNum, true);
			}
			else
			{
				mCalcFieldData[Index].set_IfResult(ifNum, false);
			}
			// Keeps the text up to and including the "I" of the "IF(" just handled, so LastIndexOf
			// finds the one before it next.
			strSearch = strSearch.Substring(0, Math.Min(strSearch.Length, commaIndex2 + 1));
		}

		string strNewFields = mCalcFieldData[Index].GetIfData(ifNum);

		// We are going to drill to it.. It is a field that we want to display
		if (CalcProcessing.ResultsAreDrillWorthy(strNewFields, rowType))
		{
			mCalcFieldData[Index].cfResultFields = strNewFields;
			mCalcFieldData[Index].cfDoColumnMath = CalcProcessing.ShouldDoColumnMath(strNewFields);
						GenerateGridTagAndFormat(Index, strNewFields);
		}
		else
		{
			mCalcFieldData[Index].cfResultFields = "";
		}
    }


	private void GenerateGridTagAndFormat(int Index, string fieldList)
	{
		string strTotalsFormat = string.Empty;
		// An existing grid format is kept; the tag and format are built only once for each field.
		if (mCalcFieldData[Index].cfGridFormat.Length == 0)
		{
			string strPlusSign = String.Empty;
			mCalcFieldData[Index].cfGridTag = CalcProcessing.BuildGridTag(String.Empty, fieldList, 0, ref strPlusSign);
			if (mCalcFieldData[Index].cfGridTag.Length > 0)
			{
				string strFormat = mCalcFieldData[Index].cfGridTag;
				mCalcFieldData[Index].cfGridFormat = CalcProcessing.BuildFormatFromTag(ref strFormat);
				mCalcFieldData[Index].cfGridTag = strFormat;
			}
		}
	}

	public void AddDataToIfGrid(int Index, string strFields, string[] fieldData, bool isSimpleCalc)
    {
		string strTag = string.Empty, strNextTag = string.Empty, strGridString = string.Empty, strSeparater = string.Empty,
			strPlusSign = string.Empty;

		int fieldIndex = 0;
		if ((Index > 0) && (CalcProcessing.IsOkToAddGridData(mCalcFieldData[Index], 
			isSimpleCalc)))
		{
			// This is going to copy all the data out of our fieldDataArray into a grid
			// that will reside with the calculation.  Build the tag to use to retrieve
			// the values from the fieldData array.
			strTag = mCalcFieldData[Index].cfGridTag;
			while (strTag.Length > 0)
			{
				strNextTag = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTag, ",");
				// Tag parts of 13 characters are field names whose value is looked up in
				// fieldData; empty parts add a blank column; anything else is used as literal
				// text.
				strPlusSign = strNextTag.Substring(0, Math.Min(strNextTag.Length, 13));
				if (strPlusSign.Length == 13)
				{
					// The field's position is the number of commas before its lower-case name in
					// strFields, plus 1; for "a,b,fld" the field in the third place gives index 3.
					fieldIndex = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strFields.Substring(0, 
						Math.Min(strFields.Length, strFields.IndexOf(strPlusSign.ToLower()) + 1)), ",") + 1;

					if (fieldData[fieldIndex].Length > 0)
					{
						strGridString = strGridString + strSeparater + fieldData[fieldIndex];
					}
					else
					{
						// An empty value is shown as "0.00" so the column still holds a number.
						strGridString = strGridString + strSeparater + "0.00";
					}
					strSeparater = "\t";
				}
				else if (strPlusSign.Length == 0)
				{
					strGridString = strGridString + "\t";
				}
				else
				{
					strGridString = strGridString + strSeparater + strPlusSign + "\t";
					strSeparater = "\t";
				}
			}

			if (strGridString.Length > 0)
			{
				mCalcFieldData[Index].set_IfGridData(0, strGridString);
				mCalcFieldData[Index].IsOkToDrillToSubtotal = true;
			}
		}
    }

	public void AddDataToIfGrid(int Index, string strFields, string[] fieldData)
	{
		AddDataToIfGrid(Index, strFields, fieldData, false);
    }

	public string GetIFGridData(int Index, string strFieldName, int subtotalLevel)
    {
        // These will be stored by group number.
        if (Index > 0)
        {
			return mCalcFieldData[Index].get_IfGridData(subtotalLevel);
        }
        else
        {
			return "";
        }
    }

	public void StoreQueryGridData(string strCalcs)
    {
        // store all the fields for the world of a calculation that are query calcualtions
		// So the user can press a button and get a new view of the calcs after the grid data has been mined

		string strField = string.Empty, strCalcExp = string.Empty;
        int intCalcFieldIndex = 0;
		string strSearch = strCalcs;

		// strcalcs is "fieldIndex    calcExpFields   dec"
		// the query grid data will only happen for a er[] calculation which is a calcExpFields that
        // ends in ]
		if (strCalcs.IndexOf('[') + 1 == 0)
		{
            return;
        }

		while (strSearch.Length > 0)
		{
			strField = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strSearch, "\t");
			strCalcExp = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strSearch, "\t");
			        // If the calc expression field contains a [
					// Then it is a query.. it could also be a computetotal grid report too
					// But we don't handle computetotal now.. too much trouble.
			if (strCalcExp.IndexOf('[') >= 0)
			{
				intCalcFieldIndex = CalcFieldIndex(strField);
				if (intCalcFieldIndex > 0)
				{
					// here is where we mine the query grid data from the database..
					// If there are validation errors it will be shown as an error in the 
					// grid popup..
					mCalcFieldData[intCalcFieldIndex].GetSQLGridData(0);
				}
			}
		}
    }
}
}
