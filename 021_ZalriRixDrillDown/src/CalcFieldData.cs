using System;
using System.Text;
using ZalriRix.DataAccess;
using StringUtilities = ZalriRix.StringUtilities;



namespace ZalriRix.DrillDown
{

public class CalcFieldData
{
	private string mFieldName = string.Empty;

	private CalcFieldType mCalcType;

	private string mGridTag = string.Empty;

	private string mGridFormat = string.Empty;

	private string mTitle = string.Empty;

	private string mWhereClause = string.Empty;

	private string mTempFormatString = string.Empty;

	private string mResultFields = string.Empty;

	/// <summary>
	/// True when grid results include recnum first
	/// </summary>
	private bool mGridContainsRecnum;

	private bool mDoColumnMath;

	private string[] mGridData;

	private string[] mGridSubData;

	//Stores the query column count because the grid might contain extra columns when the
	//drilldown is triggered on a non-queryable field.

	private int[] mQueryColumns;

	private string[] mDrillFieldList;

	//Stores the list of fields to ignore from the drilldown

	private string[] mIgnoreFieldList;

	private string[] mIfText;
	private string[] mThenText;
	private string[] mElseText;
	private bool[] mblnResult;

	//Stores the data for the if then else calc used in Inventory.



	//representing 4 levels of subtotaling

	private string[] mIfGridData;

	//True if subtotaling is not occuring at a level that would affect this calc field's rows.

	private bool mIsOkToDrillToSubtotal;

	private bool mCanDrill;

	public bool cfCanDrill
	{
		get
		{
			return (mCanDrill);
		}
		set
		{
			mCanDrill = value;
		}
	}

	public bool IsOkToDrillToSubtotal
	{
		get
		{
			return (mIsOkToDrillToSubtotal);
		}
		set
		{
			mIsOkToDrillToSubtotal = value;
		}
	}

	public bool cfDoColumnMath
	{
		get
		{
			return (mDoColumnMath);
		}
		set
		{
			mDoColumnMath = value;
		}
	}

	public string get_GridSubData(int Index)
	{
		return mGridSubData[Index];
	}



	public CalcFieldType cfFieldType
	{
		get
		{
			return mCalcType;
		}
		set
		{
			mCalcType = value;
		}
	}



	public string cfTempFormatString
	{
		get
		{
			return mTempFormatString;
		}
		set
		{
			mTempFormatString = value;
		}
	}

	public string cfFieldName
	{
		get
		{
			return (mFieldName);
		}
		set
		{
			mFieldName = value;
		}
	}

	public string cfWhereClause
	{
		get
		{
			return (mWhereClause);
		}
		set
		{
			mWhereClause = value;
		}
	}

	public string cfGridTag
	{
		get
		{
			return (mGridTag);
		}
		set
		{
			mGridTag = value;
		}
	}

	public string cfGridFormat
	{
		get
		{
			return (mGridFormat);
		}
		set
		{
			mGridFormat = value;
		}

	}

	public string cfTitle
	{
		get
		{
			return (mTitle);
		}
		set
		{
			mTitle = value;
		}
	}

	public bool cGridContainsRecnum
	{
		get
		{
			return (mGridContainsRecnum);
		}
	}

	public string cfResultFields
	{
		get
		{
			return (mResultFields);
		}
		set
		{
			if (mResultFields != value)
			{
				mResultFields = value;
				// Setting non-empty result fields clears the grid format, so the two are not used
				// together.
				if (value.Length > 0)
				{
					mGridFormat = "";
				}
			}
		}
	}



	public string get_IfText(int Index)
	{
		return mIfText[Index];
	}



	public void set_IfText(int Index, string Value)
	{
		mIfText[Index] = Value;
	}



	public string get_ThenText(int Index)
	{
		return mThenText[Index];
	}



	public void set_ThenText(int Index, string Value)
	{
		mThenText[Index] = Value;
	}



	public string get_ElseText(int Index)
	{
		return mElseText[Index];
	}



	public void set_ElseText(int Index, string Value)
	{
		mElseText[Index] = Value;
	}






	public bool get_IfResult(int Index)
	{
		return mblnResult[Index];
	}



	public void set_IfResult(int Index, bool Value)
	{
		mblnResult[Index] = Value;
	}



	public string get_IfGridData(int Index)
	{
		return mIfGridData[Index];
	}



	public void set_IfGridData(int Index, string Value)
	{
		//Index is the subtotalLevel, and value is the data

		mIfGridData[0] = mIfGridData[0] + Value;
		if (!mDoColumnMath)
		{
			mIfGridData[0] = CalcProcessing.ProcessRowWithMath(mIfGridData[0], mGridFormat);
		}

		//Add an \r so that the next row is seperated from this one.
		mIfGridData[0] = mIfGridData[0] + "\r";
		//add the row data to all the subtotal caches.
		for (int x = 1; x <= 3; x++)
		{
			mIfGridData[x] = mIfGridData[x] + mIfGridData[0];
		}
	}

	/// <summary>
	/// Puts every array back to its starting size: two grid rows, four subtotal slots and one slot
	/// in each list.
	/// </summary>
	public void Init()
	{
		if (! (mGridData == null))
		{
Array.Clear(mGridData,0,mGridData.Length);
		}
		mGridData = new string[]{"",""};
		if (! (mGridSubData == null))
		{
Array.Clear(mGridSubData,0,mGridSubData.Length);
		}
		mGridSubData = new string[]{"","","",""};
		if (! (mQueryColumns == null))
		{
Array.Clear(mQueryColumns,0,mQueryColumns.Length);
		}
		mQueryColumns = new int[1];
		if (! (mDrillFieldList == null))
		{
Array.Clear(mDrillFieldList,0,mDrillFieldList.Length);
		}
		mDrillFieldList = new string[]{""};
		if (! (mIgnoreFieldList == null))
		{
Array.Clear(mIgnoreFieldList,0,mIgnoreFieldList.Length);
		}
		mIgnoreFieldList = new string[]{""};
		if (! (mIfText == null))
		{
Array.Clear(mIfText,0,mIfText.Length);
		}
		mIfText = new string[]{""};
		if (! (mThenText == null))
		{
Array.Clear(mThenText,0,mThenText.Length);
		}
		mThenText = new string[]{""};
		if (! (mElseText == null))
		{
Array.Clear(mElseText,0,mElseText.Length);
		}
		mElseText = new string[]{""};
		if (! (mblnResult == null))
		{
Array.Clear(mblnResult,0,mblnResult.Length);
		}
		mblnResult = new bool[1];
		if (! (mIfGridData == null))
		{
Array.Clear(mIfGridData,0,mIfGridData.Length);
		}
		mIfGridData = new string[]{"","","",""};

		mIsOkToDrillToSubtotal = false;
	}

	public void ClearGridData(int subtotalLevel)
	{
		//this routine will clear the grids data be in a state for the next run.  The default parameter
		//will clear the grid data for cache at the detail level.

		int x = 0;

		if (! (mGridData == null))
		{
Array.Clear(mGridData,0,mGridData.Length);
		}
		mGridData = new string[]{"",""};

		if (! (mQueryColumns == null))
		{
Array.Clear(mQueryColumns,0,mQueryColumns.Length);
		}
		mQueryColumns = new int[1];

		//clear the if cache stuff too.
		mIfGridData[0] = "";
		mGridSubData[0] = "";

		// Level 0 clears only the detail slots; a level of 1 or more also clears the subtotal
		// caches from that level up to 3.
		if (subtotalLevel >= 1)
		{
			//clear all that got dragged forward
			for (x = subtotalLevel; x <= 3; x++)
			{
				mIfGridData[x] = "";
				mGridSubData[x] = "";
			}

		}

	}

	public string GetGridRowData(int Index)
	{
		return mGridData[Index];
	}

	public string GetGridSubData(int Index)
	{
		return mGridSubData[Index];
	}
	public void SetGridRowData(string fieldList, string[] fieldData, string[] fieldType, int Row, int queryCount)
	{
		//This routine will replace the SQL fields(table.fieldname), with the actual
		//value of the field for this row.  At this point this row can only contain
		//the SQL fieldnames, so if this is the second level of the calc field,
		//don't do anything.

		string strTempField = "";
		int intPos = 0;
		StringBuilder strTempData = new StringBuilder();
		strTempData.Append("");
		string strDrillFields = "";

		string strTempFL = null;

		MiddleMan.FldPrp udtTableInfo = new MiddleMan.FldPrp();

		strTempFL = fieldList.ToLower();

		// Doesnt work at the subtotaling level. The original string has to still be in mGridData for the replaces.

		if (Row > mGridData.GetUpperBound(0))
		{
			string[] tmpArray = new string[Row + 1];
			Array.Copy(mGridData,tmpArray,Math.Min(mGridData.Length,tmpArray.Length));
			mGridData = tmpArray;
			mGridData[Row] = "";

			mGridData[Row] = mGridTag.Replace(",", "\t");

			//Added so that Non queryable fields are removed from the row data as well.
			strDrillFields = GetAllDrillFields(queryCount);
			mGridData[Row] = RemoveNonQueryFields(mGridData[Row], strDrillFields);

		}
		else if (Row == 1 && mGridData[Row].Length == 0)
		{
			mGridData[Row] = mGridTag.Replace(",", "\t");
		}

		// A trailing tab left by a tag that ends in a comma is trimmed so the row does not get an
		// empty last column.
		if (mGridData[Row].Substring(mGridData[Row].Length - Math.Min(mGridData[Row].Length,1)) == "\t")
		{
			mGridData[Row] = mGridData[Row].Substring(0, mGridData[Row].Length - 1);
		}



		int x = 1;
		while (strTempFL.Length > 0)
		{

			strTempField = StringUtilities.MBString.Str_Nxt_Stx(ref strTempFL, ",");

			// Only the first occurrence of the field name is replaced on each pass; a name that
			// appears twice in the row keeps its second copy.
			intPos = mGridData[Row].IndexOf(strTempField);

			if (intPos >= 0)
			{
				strTempData = new StringBuilder( mGridData[Row].Substring(0, Math.Min(mGridData[Row].Length,intPos)));
				// fieldData and fieldType are read from index 1 upward, one entry per
				// comma-separated name in fieldList, so both arrays must hold at least that many
				// entries plus one.
				if (fieldType[x] == "N")
				{
					if (StringUtilities.MBString.Str_Num_Val(fieldData[x]) != 0)
					{
						// A nonzero numeric value is formatted to the field's decimal places, e.g.
						// 1234.5 with FldDec 2 gives "1234.50"; FldDec 0 keeps the raw text.
						MiddleMan.Dbs_Get_Prp_New(ref strTempField, ref udtTableInfo);
						if (udtTableInfo.FldDec == 0)
						{
							strTempData.Append(fieldData[x]);
						}
						else
						{
							strTempData.Append(StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(fieldData[x]), udtTableInfo.FldDec));
						}
					}
					else
					{
						// A zero numeric value is written as "0.00" whatever the field's decimal
						// places are.
						strTempData.Append("0.00");
					}
				}
				else
				{
					strTempData.Append(fieldData[x]);
				}


				// Only the first 13 characters from the match are dropped and replaced, so each
				// queried field name in the row is taken to be 13 characters long, as in
				// "abcdef.ghijkl".
				mGridData[Row] = strTempData.ToString() + mGridData[Row].Substring(intPos + 13);
			}
			x++;
		}

	}
	private string GetAllDrillFields(int queryCount)
	{
		StringBuilder strFL = new StringBuilder();
		strFL.Append("");


		// Only the lists from index queryCount onward are joined, and they are joined with nothing
		// in between.
		for (int x = queryCount; x <= mDrillFieldList.GetUpperBound(0); x++)
		{
			strFL.Append(mDrillFieldList[x]);
		}

		return strFL.ToString();
	}

	public void UpdateGridRowData(string rowData, int Row)
	{
		//This is used primarily when this calc will be drilled on.
		mGridData[Row] = rowData;
	}

	public string GetIFGridData(int subtotalLevel)
	{
		string strColTotals = "";
		if (mDoColumnMath)
		{
			// With column math on, an empty totals result means the rows were inconsistent, and
			// nothing is returned.
			strColTotals = CalcColumnTotal(mIfGridData[subtotalLevel]);
			if (strColTotals.Length > 0)
			{
				return mIfGridData[subtotalLevel] + "\r" + strColTotals + "\r";
			}
			else
			{
				return "";
			}
		}

		return mIfGridData[subtotalLevel];
	}
	public string GetSQLGridData(int subtotalLevel)
	{
		//This procedure will return the data in the cache for either the detail level or the subtotalLevel
		//and process it according to the grid format.

		int x = 0;

		StringBuilder strTempData = new StringBuilder();
		strTempData.Append("");

		decimal[] decColumnTotals = null;

		if (subtotalLevel == 0)
		{

			//most people will say huh? why this array?  Well.... this piece of beauty will give us
			//back the subtotals of a  column.  Since it already totals up the results of the columns
			//in the first iteration, add the subtotaling cache with the totaling string, and then
			//run the column totaling routine.

			decColumnTotals = new decimal[StringUtilities.MBString.Str_Ins_Cnt(mGridTag, ",") + 2];

			//Subtotal is easy, start at 1 cause 0 is just junk.
			//First total up all the columns, because we're gonna just do the math, and not lose
			//the results of the default format string math.
			for (x = 1; x <= mGridData.GetUpperBound(0); x++)
			{
				if (mGridData[x].Length > 0)
				{
					// Fields are removed from each row before it is totalled or formatted, and the
					// cleaned row is written back into mGridData.
					mGridData[x] = CalcProcessing.RemoveFields(mGridData[x]);
					if (mDoColumnMath)
					{
						strTempData.Append(mGridData[x] + "\r");
						AddToColumnArray(decColumnTotals, mGridData[x]);
					}
					else
					{
						strTempData.Append(CalcProcessing.ProcessRowWithMath(mGridData[x], mGridFormat));
					}
				}
			}

			if (strTempData.ToString().Length > 0)
			{
				//Add result string to all the subtotaling caches;
				for (x = 1; x <= 3; x++)
				{
					mGridSubData[x] = mGridSubData[x] + strTempData.ToString() + "\r";
				}
				if (mDoColumnMath)
				{
					strTempData.Append(GetColumnTotalsString(decColumnTotals) + "\r");
				}
			}
			//Return the results.

			return strTempData.ToString();
		}

		// For subtotal levels 1 to 3 the cached text is returned as it is, with column totals
		// recomputed from it when column math is on.
		if (mDoColumnMath)
		{
			return mGridSubData[subtotalLevel] + "\r" + CalcColumnTotal(mGridSubData[subtotalLevel]) + "\r";
		}
		else
		{
			return mGridSubData[subtotalLevel];
		}
	}

	private string CalcColumnTotal(string strData)
	{
		StringBuilder strTempData = new StringBuilder();
		strTempData.Append("");

		string strRowData = "";

		int inttemp = 0;

		string strField = "";
		string strSep = "";

		int intRow = 0;

		//Add one to the instr count since column count will be more than tags because computed
		//tags won't be counted.
		int colCount = StringUtilities.MBString.Str_Ins_Cnt(mGridTag, ",");
		if (!mGridTag.EndsWith(","))
		{
			colCount = colCount + 1;
		}

		decimal[] decColumnTotals = new decimal[colCount + 1];

		string strRecData = strData;
		while (strRecData.Length > 0)
		{
			strRowData = StringUtilities.MBString.Str_Nxt_Stx(ref strRecData, "\r");

			intRow = StringUtilities.MBString.Str_Ins_Cnt(strRowData, "\t") + 1;
			// If any row with more than one column has a different count from the tag, there is no
			// totals line at all and an empty string is returned.
			if (intRow != colCount && intRow > 1)
			{
				return "";
			}

			inttemp = 0;
			while (strRowData.Length > 0)
			{
				inttemp = inttemp + 1;
				strField = StringUtilities.MBString.Str_Nxt_Stx(ref strRowData, "\t");
				// Column totals are stored from index 1, so slot 0 is unused.
				decColumnTotals[inttemp] = decColumnTotals[inttemp] + StringUtilities.MBString.Str_Num_Val(strField);
			}
		}

		inttemp = 1;
		for (; inttemp <= colCount; inttemp++)
		{
			strTempData.Append(strSep + decColumnTotals[inttemp].ToString());
			strSep = "\t";

		}

		return strTempData.ToString() + "\r";

	}

	public int GetNumberOfRows()
	{
		
		// Row 0 is not a data row, so the upper bound equals the number of data rows.
		return mGridData.GetUpperBound(0);
		
	}

	private void AddToColumnArray(decimal[] columns, string rowData)
	{
		string strColData = "";
		string strColTemp = rowData;
		int x = 0;

		while (strColTemp.Length > 0)
		{
			// Unlike CalcColumnTotal, columns here are counted from index 0.
			strColData = StringUtilities.MBString.Str_Nxt_Str(1, ref strColTemp, "\t");
			columns[x] = columns[x] + StringUtilities.MBString.Str_Num_Val(strColData);
			x = x + 1;

		}
	}

	private string GetColumnTotalsString(decimal[] columns)
	{
		StringBuilder strTemp = new StringBuilder();
		strTemp.Append("");
		string strResult = "";
		string strTempField = "";
		string strTemp2 = "";

		// The last array slot is left out, and the leading "\r" plus the trailing "\r" added by
		// the caller leaves a blank line before the totals.
		for (int x = 0; x <= columns.GetUpperBound(0) - 1; x++)
		{
			strTemp2 = columns[x].ToString();

			strTemp.Append(strTemp2 + "\t");
		}

		return "\r" + strTemp.ToString().Substring(0, strTemp.ToString().Length - 1);
	}

	public void SetDrillFieldsList(string fieldList, int Index)
	{
		//Accepts a comma delimited list of fields that the drilldown should be triggered from.
		if (Index > mDrillFieldList.GetUpperBound(0))
		{
			string[] tmpArray = new string[Index + 1];
			Array.Copy(mDrillFieldList,tmpArray,Math.Min(mDrillFieldList.Length,tmpArray.Length));
			mDrillFieldList = tmpArray;
		}
		mDrillFieldList[Index] = fieldList.ToLower();
	}
	public string GetDrillFieldsList(int Index)
	{
		//Returns the comma, delimited list of drill from field names
		if ((mDrillFieldList.GetUpperBound(0) >= Index))
		{
			return mDrillFieldList[Index];
		}
		else
		{
			return "";
		}
	}

	public void SetIgnoreFieldsList(string fieldList, int Index)
	{
		//Accepts a comma delimited list of fields that the drilldown should ignore.
		if (Index > mIgnoreFieldList.GetUpperBound(0))
		{
			string[] tmpArray = new string[Index + 1];
			Array.Copy(mIgnoreFieldList,tmpArray,Math.Min(mIgnoreFieldList.Length,tmpArray.Length));
			mIgnoreFieldList = tmpArray;
		}

		mIgnoreFieldList[Index] = fieldList;
	}

	public string GetIgnoreFieldsList(int Index)
	{
		//Returns the comma, delimited list of ignored field names
		if ((mIgnoreFieldList.GetUpperBound(0) >= Index))
		{
			return mIgnoreFieldList[Index];
		}
		else
		{
			return "";
		}
	}

	public string[] GetDrillFields()
	{

		return mDrillFieldList;
	}

	public string[] GetIgnoreFields()
	{

		return mIgnoreFieldList;
	}

	public void AddIfStatement(string strIfThenElse)
	{

		//This procedure will parse the if statement, and return the 3 pieces, data, true
		//and false value.  Keeping in mind that true and false can also be if statements.  All
		//results will be stored in an array, and if any of the data is a result of another if
		// it will be reference by §<index>, meaning re-call this routine with the value.
		//in front of the value is an if, from then on it's numeric, so convert it and pass to the routine.

		int intArrayLocation = 0;

		int intIf = 0;

		int intThen = 0;
		int intElse = 0;
		int intClosePos = 0;

		string strIfData = "";

		string strThenText = "";

		string strElseText = "";

		int intOrder = 0;


		// An empty array starts storage at slot 1, otherwise new ifs go after the existing
		// entries; slot 0 is not filled here.
		if (mIfText.GetUpperBound(0) == -1)
		{
			intArrayLocation = 1;
		}
		else
		{
			intArrayLocation = mIfText.GetUpperBound(0) + 1;
		}


		string tempString = strIfThenElse.ToUpper();
		while (tempString.LastIndexOf("IF(") >= 0)
		{

			//Re-size the array to hold the next if delcaration.
			string[] tmpArray = new string[intArrayLocation + 1];
			Array.Copy(mIfText,tmpArray,Math.Min(mIfText.Length,tmpArray.Length));
			mIfText = tmpArray;
			string[] tmpArray2 = new string[intArrayLocation + 1];
			Array.Copy(mThenText,tmpArray2,Math.Min(mThenText.Length,tmpArray2.Length));
			mThenText = tmpArray2;
			string[] tmpArray3 = new string[intArrayLocation + 1];
			Array.Copy(mElseText,tmpArray3,Math.Min(mElseText.Length,tmpArray3.Length));
			mElseText = tmpArray3;
			bool[] tmpArray4 = new bool[intArrayLocation + 1];
			Array.Copy(mblnResult,tmpArray4,Math.Min(mblnResult.Length,tmpArray4.Length));
			mblnResult = tmpArray4;

			intOrder = intOrder + 1;
			// The last "IF(" is always the innermost one, so each pass parses an if that has no
			// nested if left inside it.
			intIf = tempString.LastIndexOf("IF(");
			intElse = tempString.IndexOf("ELSE(", intIf);
			intClosePos = tempString.IndexOf(")", intElse);
			strIfData = tempString.Substring(intIf, intClosePos + 1 - intIf);

			//if the ThenText isn't another if statment, then just stick the data in the
			//array, otherwise save the original if statement, then we'll call this routine
			//later.


			intThen = strIfData.IndexOf("THEN(") + 1;
			intElse = strIfData.IndexOf("ELSE(") + 1;

			//Need complete text of Then.
			mIfText[intArrayLocation] = strIfData.Substring(3, intThen - 5);
			// An empty branch such as "THEN()" is stored as an empty string instead of being
			// parsed.
			if (strIfData[intThen + 4].ToString() == ")")
			{
				mThenText[intArrayLocation] = "";
			}
			else
			{
				strThenText = strIfData.Substring(intThen + 4, (intElse - intThen - 6));
				mThenText[intArrayLocation] = ParseField(strThenText);
			}

			if (strIfData[intElse + 4].ToString() == ")")
			{
				mElseText[intArrayLocation] = "";
			}
			else
			{
				strElseText = strIfData.Substring(intElse + 4, strIfData.Length - intElse - 5);
				mElseText[intArrayLocation] = ParseField(strElseText);
			}



			// When the innermost if starts at position 0 or 1, it is taken as the whole expression
			// and parsing stops.
			if (intIf > 1)
			{

				//This replaces the neted if statement with the 3 sub statements in it's place
				tempString = tempString.Substring(0, Math.Min(tempString.Length,intIf)) + Convert.ToString((char) (167)) + intArrayLocation + tempString.Substring(intClosePos + 1);
				intArrayLocation = intArrayLocation + 1;
			}
			else
			{
				tempString = "";
			}
		}
	}

	private string ParseField(string strElement)
	{
		//Since we don't know if the thenText or ElseText is a if statment (starts with if, then needs to be
		//parsed out), it could be just "", or it could be one of the table fields, which also need to be parsed.
		//Therefore test the the value and return back in original form if it's a if or "".

		string retstring = "";

		string temp = "";

		string strElem = "";


		retstring = strElement;

		strElem = strElement.Replace("\"", "");

		// A field reference is 13 characters followed directly by "[SELECT", with a dot at
		// position 6, e.g. "abcdef.ghijkl[SELECT..."; only then is it cut down to the bare field
		// name.
		if (strElem.ToUpper().IndexOf("[SELECT") + 1 == 14)
		{
			temp = strElem.Substring(0, Math.Min(strElem.Length,13));
			if (temp[6].ToString() == ".")
			{
				retstring = temp;
			}
		}

		return retstring;
	}

	public string GetIfData(int Index)
	{
		string retstring = "";

		if (mblnResult[Index])
		{
			retstring = mThenText[Index];
		}
		else
		{
			retstring = mElseText[Index];
		}

		// A result starting with character 167 points at another if entry by number, so it is
		// resolved again until it yields plain text.
		while (retstring.Substring(0, Math.Min(retstring.Length,1)) == Convert.ToString((char) (167)))
		{
			retstring = GetIfData((int) (StringUtilities.MBString.Str_Num_Val(retstring.Substring(1))));
		}

		return retstring;
	}

	public void SetGridContainsRecnum(string strQuery)
	{
		//1)  Goal:  To know at which datapoint the recnum will be inserted

		//For in memory queries the recnum is inserted once the run is processed.  However,
		//we need the positions of everything else prior to the in memory run.
		//2)  To accomplish this in memory recnum are always inserted in the second position, unless
		//the query doesn't include a recnum at all.

		int intFromPos = strQuery.ToUpper().IndexOf("FROM ") + 1;

		string strTable = strQuery.Substring(intFromPos + 4, 6);

		// The grid holds a recnum only when "<table>.RECNUM" appears in the select part before
		// FROM.
		mGridContainsRecnum = strQuery.Substring(0, Math.Min(strQuery.Length,intFromPos)).ToUpper().IndexOf((strTable + ".RECNUM").ToUpper()) >= 0;
	}

	private string RemoveNonQueryFields(string strRow, string fieldList)
	{
		string strCurrField = "";

		string strTemp = "";

		string strTempRow = strRow;

		string strRowOut = strRow;

		const string strSep = ".";



		while (strTempRow.Length > 0)
		{
			strCurrField = CalcProcessing.GetNextField(ref strTempRow, strSep);
			//If the field in the row are not in the queried list, then remove it.
			if (fieldList.IndexOf(strCurrField) + 1 == 0)
			{
				strRowOut = strRowOut.Replace(strCurrField, "");
			}
		}

		return strRowOut;
	}

} // End Class
} // End Namespace
