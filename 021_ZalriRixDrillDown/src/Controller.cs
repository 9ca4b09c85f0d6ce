// Using Statements
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.StringUtilities;

// Namespaces
namespace ZalriRix.DrillDown
{
    // Controller class
    public class Controller
	{

        // Members
        private int mCount = 0; // Number of drilldown properties
        private int mZones = 0; // Number of mouse zones
        private eRowType mRowType;
        private List<DrillDownProperty> ddProperties = new List<DrillDownProperty>();
        private List<CalcFieldData> mCalcFieldData = null; // This is a list of CalcFieldData objects that will store the aggregate values for drilldown results.

        private MouseZone[] mMouseZones = new MouseZone[] { };

        private string mDrillablePageList = string.Empty;
        public string mstrSubtitle = string.Empty; // Store subtitle data to pass into CalcFieldData class
        public string mstrPrePrintDetail = string.Empty;
        public string mstrPageFeedDetail = string.Empty;
        public string mstrPageFeedPage = string.Empty;
        public Database Database;

        private string mReportForm = string.Empty; // Property that provides the drilldown form to open from where the drill down was initiated.

        public List<string> tablesAllowingDrillDown = new List<string>(); // List of tables written from Native Executable
        public List<string> tablesNotAllowingDrillDown = new List<string>(); // List of tables not allowing from Native Executable

        /// <summary>
        /// Constructor to set up a new controller...
        /// </summary>
        public Controller(Database database)
        {
            this.Database = database;
        }

        //Public Properties Here
        #region "Public Properties"
        /// <summary>
        /// Allows us to set the value for the currently previewed/printed row... required for preview since native doesn't track the current page but somewhere in our amp code, it does appear this data it's available.
        /// The value must be set so that app processes the row correctly.
        /// </summary>
        /// <value>The type of the row.</value>
        public eRowType rowType
        {
            get { return mRowType; }
            set { mRowType = value; }
        }

        /// <summary>
        /// Need access to the V4 report form open during the drilldown process...
        /// </summary>
        /// <value>The report form design.</value>
        public string ReportFormDesign
        {
            get
            {
                return mReportForm;
            }
            set
            {
                mReportForm = value;
            }
        }
        #endregion
        // Methods Below


        public void Init(bool isCanada)
        {
            // mCalcFieldData is replaced rather than only cleared, and so are the table lists.
            // Other objects that still hold the old table lists keep their contents.
            if (mCalcFieldData != null) { mCalcFieldData.Clear(); }
            mCalcFieldData = new List<CalcFieldData>();
            tablesAllowingDrillDown = new List<string>();
            tablesNotAllowingDrillDown = new List<string>();
            // This is a static reset, so it affects every Controller instance.
            CalcProcessing.mReportPage = 0; // Force this to zero to make sure we don't have a reportpage hold-over from a previous report.
            LicensingVersion.DefInstance.KillDefInstance();
            LicensingVersion.DefInstance.IsCanadaLicense = isCanada;
        }

        public void ClearMouseZones()
        {
            // Clear out all the previous mouse zone data.
            mMouseZones = new MouseZone[] { };
            mZones = 0;
        }

        public void AddToDrillablePageList(string Page)
        {

            if (mDrillablePageList == "")
            {
                mDrillablePageList = ",";
            }
            // Each page is stored wrapped in commas, as ",1,3,", so that looking up "1" can never
            // match "11". Pages that are already in the list are not added again.
            if (mDrillablePageList.IndexOf("," + Page + ",") + 1 == 0)
            {
                mDrillablePageList = mDrillablePageList + Page + ",";
            }

        }

        /// <summary>
        /// This gives false until AddToDrillablePageList has been called, because the list starts
        /// as an empty string.
        /// </summary>
        public bool ThisPageDrillable(int Page) { return mDrillablePageList.IndexOf("," + Page.ToString() + ",") >= 0; }

        /// <summary>
        /// This subroutine creates new DrillDownProperty objects (stored as class level arrays) to store the specific
        /// drilldown spots instantiated in the code's preview/printing process.
        /// </summary>
        public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int subtotalLevel, string reportRPF, string selectionCriteria, bool isLineDrill, eRowType rowType)
        {
            int Index = -1;
            string strTmp = string.Empty;
            DrillDownProperty DDOb = new DrillDownProperty();
            // For If/Then/Else and normal calcs, a field with no grid data at this subtotal level
            // gets no drill property at all. Returning here before mCount is incremented keeps
            // mCount equal to ddProperties.Count.
            Index = CalcFieldIndex(fieldName); // Loop through our current calculated fields to try and find a match.
            if (Index > -1)
            {
                switch (mCalcFieldData[Index].cfFieldType)
                {
                    case CalcFieldType.eIf_Then_Else:
                    case CalcFieldType.eNormalCalc:
                        strTmp = mCalcFieldData[Index].GetIFGridData(subtotalLevel);
                        if (strTmp.Length == 0)
                        {
                            return;
                        }
                        else
                        {
                            break;
                        }
                    default:
                        break;
                }
            }
            mCount = mCount + 1;
            ddProperties.Add(DDOb.CreateNewDrillDownProperty(fieldName, Value, Left, Page, PageWidth, Row, reportRPF, selectionCriteria, isLineDrill));
            // Grid data is attached only when the name has a 7th character and that character is
            // not a dot. A name of 6 characters or fewer, or a dotted name such as a plain table
            // field, keeps just its position data.
            if (fieldName.Length > 6)
            {
                if (fieldName[6].ToString() != "." && Index > -1)
                {
                    switch (mCalcFieldData[Index].cfFieldType)
                    {
                        case CalcFieldType.eQuery:
                            // We don't want to actually store all the grid data for every single mouse zone, so we will store a fieldName that we get when we initially parse our sql statement
                            // This reduces having 2 GB of grid data in memory to just a limited bit of strings...
                            ddProperties[mCount - 1].ddGridString = mCalcFieldData[Index].GetSQLGridData(subtotalLevel);
                            break;
                        case CalcFieldType.eIf_Then_Else:
                        case CalcFieldType.eNormalCalc:
                            ddProperties[mCount - 1].ddGridString = strTmp;
                            break;
                        default:
                            break;
                    }
                    ddProperties[mCount - 1].ddCalcFieldData = mCalcFieldData[Index];
                    // At this point, if we are populating drilldown from subtotals, we need to adjust the format string to exclude where clauses...
                    if (rowType == eRowType.eSubtotal)
                    {
                        string adjustedFormat = mCalcFieldData[Index].cfGridFormat;
                        // The format is passed by ref into a local, so any change
                        // RemoveWhereDataFromFormat makes to it does not reach cfGridFormat.
                        ddProperties[mCount - 1].ddGridFormat = CalcProcessing.RemoveWhereDataFromFormat(ref adjustedFormat);
                    }
                    else
                    {
                        ddProperties[mCount - 1].ddGridFormat = mCalcFieldData[Index].cfGridFormat;
                    }
                    ddProperties[mCount - 1].ddGridTag = mCalcFieldData[Index].cfGridTag;
                    // This writes to the shared CalcFieldData object itself, not to a copy. Every
                    // property pointing at this calc field sees the latest subtitle.
                    ddProperties[mCount - 1].ddCalcFieldData.cfTitle = mstrSubtitle; // When we have a generic summary (e.g., options for subtotals) what gets set up as the ddCalcFieldData).
                }
            }
        }

        public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int subtotalLevel, string reportRPF, string selectionCriteria, bool isLineDrill)
        {
            CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, selectionCriteria, isLineDrill, eRowType.eUnKnown);
        }

        public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int subtotalLevel, string reportRPF, string selectionCriteria)
        {
            CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, selectionCriteria, false, eRowType.eUnKnown);
        }

        public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int subtotalLevel, string reportRPF)
        {
            CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, reportRPF, "", false, eRowType.eUnKnown);
        }

        public void CreateNewProp(string fieldName, string Value, int Left, int Page, float PageWidth, int Row, int subtotalLevel)
        {
            CreateNewProp(fieldName, Value, Left, Page, PageWidth, Row, subtotalLevel, "", "", false, eRowType.eUnKnown);
        }

        public void RemoveLastProp()
        {
            // The caller must only use this right after a successful CreateNewProp. On an empty
            // list, mCount goes to -1 and RemoveAt throws.
            mCount = mCount - 1;
            ddProperties.RemoveAt(mCount); // Don't add to this property when indicating this is a userdef function 
        }

        public DrillDownProperty FindPropInCollection(int Left, int Page, int Row)
        {
            // Loop through the master collection of ddProperties...
            bool found = ddProperties.Any(prp => prp.ddPage == Page);
            if (found)
            {
                var matchedTestDrillProps = ddProperties.Where(ddProps => ddProps.ddPage == Page && ddProps.ddRow == Row && ddProps.ddLeft == Left).FirstOrDefault();
                if (matchedTestDrillProps != null)
                {
                    return matchedTestDrillProps;
                }
                var matchedDrillProps = ddProperties.Where(ddProps => ddProps.ddPage == Page && ddProps.ddRow == Row && ddProps.ddIsLineDrill).FirstOrDefault();
                if (matchedDrillProps != null)
                {
                    return matchedDrillProps;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the mouse zone.
        /// </summary>
        /// <param name="Top">Top.</param>
        /// <param name="Left">Left.</param>
        /// <param name="Width">Width.</param>
        /// <param name="Height">Height.</param>
        /// <param name="Page">Page.</param>
        /// <param name="ddProperties">Dd properties.</param>
        public void CreateMouseZone(int Top, int Left, int Width, int Height, int Page, ref DrillDownProperty ddProperties)
        {
            MouseZone MZOb = new MouseZone();
            MouseZone tmpMZ = new MouseZone();
            int X = 0;
            mZones = mZones + 1;
            // Resize our mouse zones array... 
            MouseZone[] tmpZoneArray = new MouseZone[mZones + 1];
            // Array.Copy carries the existing zones into an array one longer than the zone count.
            // With 3 zones stored and a fourth added, mZones becomes 4 and the new array has 5
            // slots. The last slot stays null, so loops over the whole array must skip nulls.
            Array.Copy(mMouseZones, tmpZoneArray, Math.Min(mMouseZones.Length, tmpZoneArray.Length));
            mMouseZones = tmpZoneArray;
            // Convert pixels to percentages
            Top = (int)((Decimal)Top / 96 * 100);
            Left = (int)((Decimal)Left / 96 * 100);
            Width = (int)((Decimal)Width / 96 * 100);
            Height = (int)((Decimal)Height / 96 * 100);
            // This is an insertion step that keeps the zones ordered by descending mzLeft. Zones
            // with a smaller Left are shifted one slot toward the end until the new zone's place
            // is found. If the new Left is equal to an existing one, the new zone goes after it.
            // Reaching X == mZones means the new zone becomes the first element.
            if (mZones > 1)
            {
                X = 1;
                while (Left > mMouseZones[mZones - (X + 1)].mzLeft)
                {
                    mMouseZones[mZones - X] = mMouseZones[mZones - (X + 1)];
                    X = X + 1;
                    if (X == mZones)
                    {
                        break;
                    }
                }
                mMouseZones[mZones - X] = (MZOb.CreateNewMouseZoneProperty(Top, Left, Page, Height, Width, ddProperties));
            }
            else
            {
                mMouseZones[mZones - 1] = (MZOb.CreateNewMouseZoneProperty(Top, Left, Page, Height, Width, ddProperties));
            }
        }

        /// <summary>
        /// Gets the mouse zone.
        /// </summary>
        /// <returns>The mouse zone.</returns>
        /// <param name="mouseX">Mouse x.</param>
        /// <param name="mouseY">Mouse y.</param>
        /// <param name="Page">Page.</param>
        public MouseZone GetMouseZone(int mouseX, int mouseY, int Page)
        {
            MouseZone Zone = null;
            for (int X = 0; X <= mZones - 1; X++)
            {
                if (mMouseZones[X].mzPage == Page)
                {
                    // The hit test adds 8 units of slack on the right edge and shifts the vertical
                    // band down by 3. A click just past the printed value still counts as inside
                    // the zone. The first zone in array order that matches wins, which is the one
                    // with the largest Left when zones overlap.
                    if (mMouseZones[X].mzLeft <= mouseX && mouseX <= (mMouseZones[X].mzLeft + mMouseZones[X].mzWidth + 8))
                    {

                        if (mouseY >= (mMouseZones[X].mzTop + 3) && mouseY <= (mMouseZones[X].mzTop + mMouseZones[X].mzHeight + 3))
                        {
                            Zone = mMouseZones[X];
                            break;
                        }

                    }

                }
            }
            return Zone;
        }
        /// <summary>
        /// Gets the line left minimum max.
        /// </summary>
        /// <param name="Row">Row.</param>
        /// <param name="Page">Page.</param>
        /// <param name="minLeft">Minimum left.</param>
        /// <param name="MaxLeft">Max left.</param>
        /// <param name="maxLeftWidth">Max left width.</param>
        public void GetLineLeftMinMax(int Row, int Page, ref int minLeft, ref int MaxLeft, ref int maxLeftWidth)
        {
            // This reads slot 0 without a check, so at least one zone must exist. After
            // KillDrillArrays slot 0 is null, and after ClearMouseZones the array is empty, so
            // calling this then will throw. minLeft starts from zone 0 even if that zone is on
            // another page or row, so it can end up lower than any zone on the requested line.
            minLeft = mMouseZones[0].mzLeft;
            MaxLeft = 0;
            foreach (var MZ in mMouseZones)
            {
                if (MZ != null && MZ.mzPage == Page && MZ.mzDrillDownProperties.ddRow == Row)
                {
                    if (MZ.mzLeft < minLeft) { minLeft = MZ.mzLeft; }
                    // maxLeftWidth is only assigned when a zone beats MaxLeft. If no zone on the
                    // row has a positive Left, the caller's value is left unchanged.
                    if (MZ.mzLeft > MaxLeft)
                    {
                        MaxLeft = MZ.mzLeft;
                        maxLeftWidth = MZ.mzWidth;
                    }
                }
            }
        }

        public void KillDrillArrays()
        {
            // This leaves a single null slot, while ClearMouseZones leaves an empty array. In both
            // cases mZones is 0, so GetMouseZone does not look at any slot.
            mMouseZones = new MouseZone[1];
            mZones = 0;
            ddProperties = new List<DrillDownProperty>();
            mCount = 0;
            mCalcFieldData = new List<CalcFieldData>();
        }

        public void StoreTempGridFormat(string strFieldName, string strGridTag, string strGridFormat, string[] drillFieldList, string[] ignoreFields, bool doColumnMath)
        {
            string strWork = string.Empty;
            int intCFCol = 0;
            // The new item always lands at the index equal to the old Count, whichever branch
            // runs. The same pattern is used in AddIf and AddSimpleCalc.
            if (mCalcFieldData.Count == 0) { intCFCol = 0; }
            else { intCFCol = mCalcFieldData.Count; }
            mCalcFieldData.Add(new CalcFieldData());
            mCalcFieldData[intCFCol].Init();
            mCalcFieldData[intCFCol].cfFieldName = strFieldName;
            mCalcFieldData[intCFCol].cfGridTag = strGridTag;
            mCalcFieldData[intCFCol].cfGridFormat = strGridFormat;
            mCalcFieldData[intCFCol].cfDoColumnMath = doColumnMath;
            // ignoreFields is indexed with drillFieldList's bounds, so it must have at least as
            // many entries. A single trailing comma is trimmed from each entry, for example "a,b,"
            // becomes "a,b".
            for (int N = 0; N <= drillFieldList.GetUpperBound(0); N++)
            {
                strWork = drillFieldList[N];
                if (strWork.Length > 0)
                {
                    if (strWork.EndsWith(","))
                    {
                        strWork = strWork.Substring(0, strWork.Length - 1);
                    }
                }

                mCalcFieldData[intCFCol].SetDrillFieldsList(strWork, N);
                strWork = ignoreFields[N];
                if (strWork.Length > 0)
                {
                    if (strWork.EndsWith(","))
                    {
                        strWork = strWork.Substring(0, strWork.Length - 1);
                    }
                }

                mCalcFieldData[intCFCol].SetIgnoreFieldsList(strWork, N);
            }
            mCalcFieldData[intCFCol].cfTempFormatString = strGridFormat;
        }

        public int CalcFieldIndex(string strFieldName)
        {
            int rs = -1;
            if (mCalcFieldData.Count > 0)
            {
                for (int N = 0; N < mCalcFieldData.Count; N++)
                {
                    // Names are compared without regard to case, and the first match wins if a
                    // name is duplicated.
                    if (mCalcFieldData[N].cfFieldName.ToUpper() == strFieldName.ToUpper())
                    {
                        rs = N;
                        break;
                    }
                }
            }
            return rs;
        }

        public CalcFieldData FindCalcFieldData(string strFieldName)
        {
            CalcFieldData rs = null;
            if (mCalcFieldData.Count > 0)
            {
                var matchedFields = mCalcFieldData.Where(calcField => calcField.cfFieldName.ToUpper() == strFieldName.ToUpper()).FirstOrDefault();
                rs = matchedFields;
            }
            return rs;
        }

        public void SetGridArrayData(string[] fieldData, string fieldName, string queryFields, int Row, string[] fieldType, int queryCount)
        {
            CalcFieldData calcField = FindCalcFieldData(fieldName);
            // If no calc field has this name, calcField is null and this call throws.
            calcField.SetGridRowData(queryFields, fieldData, fieldType, Row, queryCount); // always set the next set of grid data as a "new" Right but we do allow overwriting on same line
        }

        public void ClearGridData(int subtotalLevel)
        {
            for (int X = 0; X < mCalcFieldData.Count; X++)
            {
                if (mCalcFieldData[X] != null)
                {
                    mCalcFieldData[X].ClearGridData(subtotalLevel);
                }
            }
        }

        /// <summary>
        /// Pass -1 to create a new If/Then/Else entry. Any other Index must refer to an existing
        /// entry, and the statement is appended to it.
        /// </summary>
        public void AddIf(int Index, string strFieldName, string strIfStatement)
        {
            if (Index == -1)
            {
                // We just found the IfStatement for first time and need to add the class level object to our collection.
                if (mCalcFieldData.Count == 0) { Index = 0; }
                else { Index = mCalcFieldData.Count; }
                mCalcFieldData.Add(new CalcFieldData());
                mCalcFieldData[Index].Init();
                mCalcFieldData[Index].cfFieldName = strFieldName;
                mCalcFieldData[Index].cfFieldType = CalcFieldType.eIf_Then_Else;
            }
            mCalcFieldData[Index].AddIfStatement(strIfStatement);
        }

        public void AddSimpleCalc(int Index, string strFieldName, string strCalcExpression, string strFields, string[] fieldData)
        {
            if (Index == -1)
            {
                // We just found the Simple Calc for first time, so store
                if (mCalcFieldData.Count == 0) { Index = 0; }
                else { Index = mCalcFieldData.Count; }
                mCalcFieldData.Add(new CalcFieldData());
                mCalcFieldData[Index].Init();
                mCalcFieldData[Index].cfFieldName = strFieldName;
                mCalcFieldData[Index].cfFieldType = CalcFieldType.eNormalCalc;
                mCalcFieldData[Index].cfResultFields = strCalcExpression;
                // Grid tag and format are built only when the entry is first created. Data rows
                // are added only when a tag was produced.
                mCalcFieldData[Index].cfDoColumnMath = CalcProcessing.ShouldDoColumnMath(strCalcExpression);
                GenerateGridTagAndFormat(Index, strCalcExpression); // Build out the grid Tag and Format for column specifications...
            }
            if (Index >= 0)
            {
                if (mCalcFieldData[Index].cfGridTag.Length > 0) { AddDataToIfGrid(Index, strFields, fieldData, true); }
            }
        }

        public void SetIfResults(int Index, string strFieldName, string strIfStatement, string reportFields, eRowType rowType)
        {
            int pos = 0;
            string temp = string.Empty;
            int intTFCount = 0;
            string strWork = string.Empty;
            string strReturnFields = string.Empty;
            string strTempFormatString = string.Empty;
            string strTempTag = string.Empty;
            int ndx = 0;
            strIfStatement = strIfStatement.ToUpper();
            int JCount = 0;
            int endPosition = strIfStatement.Length;
            // The innermost, last IF( is handled first and gets result number 1, working outward
            // from there. A "-1" between IF( and the next ")" counts as true. For example,
            // "IF(0)...IF(-1)" sets result 1 to true and result 2 to false. A missing ")" makes
            // pos -1, and Substring then throws.
            while (strIfStatement.LastIndexOf("IF(") >= 0)
            {
                JCount += 1;
                endPosition = strIfStatement.LastIndexOf("IF(");
                pos = strIfStatement.IndexOf(")", endPosition + 3);
                temp = strIfStatement.Substring(endPosition + 3, pos - endPosition - 3);
                if (temp == "-1")
                {
                    mCalcFieldData[Index].set_IfResult(JCount, true);
                }
                else
                {
                    mCalcFieldData[Index].set_IfResult(JCount, false);
                }
                // The string is cut to end at the "I" of the IF( just handled. That stops
                // LastIndexOf from finding the same IF( again, so the loop always ends.
                strIfStatement = strIfStatement.Substring(0, Math.Min(strIfStatement.Length, endPosition + 1));
            }
            string ifData = mCalcFieldData[Index].GetIfData(JCount);
            if (CalcProcessing.ResultsAreDrillWorthy(this, ifData, rowType))
            {
                mCalcFieldData[Index].cfResultFields = ifData;
                mCalcFieldData[Index].cfDoColumnMath = CalcProcessing.ShouldDoColumnMath(ifData);
                GenerateGridTagAndFormat(Index, ifData);
            }
            else
            {
                // When the results are not drill-worthy, cfResultFields is cleared and the
                // existing tag and format are kept.
                mCalcFieldData[Index].cfResultFields = "";
            }
            return;
        }
        /// <summary>
        /// Generates the grid tag and format.
        /// </summary>
        /// <param name="intCFIndex">Int CF index.</param>
        /// <param name="fieldList">Field list.</param>
        private void GenerateGridTagAndFormat(int intCFIndex, string fieldList)
        {
            string strTempTag = string.Empty;
            // Handle the creation of the grid tag and grid format data...
            if (mCalcFieldData[intCFIndex].cfGridFormat.Length == 0)
            {
                string RPF_Fields = "";
                mCalcFieldData[intCFIndex].cfGridTag = CalcProcessing.BuildGridTag(this, "", fieldList, 0, ref RPF_Fields);
                if (mCalcFieldData[intCFIndex].cfGridTag.Length > 0)
                {
                    strTempTag = mCalcFieldData[intCFIndex].cfGridTag;
                    // BuildFormatFromTag may rewrite the tag through ref, so the adjusted tag is
                    // stored back.
                    mCalcFieldData[intCFIndex].cfGridFormat = CalcProcessing.BuildFormatFromTag(ref strTempTag);
                    mCalcFieldData[intCFIndex].cfGridTag = strTempTag;
                }
            }
        }
        /// <summary>
        /// Adds the data to if grid.
        /// </summary>
        public void AddDataToIfGrid(int Index, string strFields, string[] fieldData, bool isSimpleCalc)
        {
            string gridTag = string.Empty;
            int fIndex = 0;
            string fieldChunk = string.Empty;
            string delimiter = string.Empty;
            string strResult = string.Empty;
            if (Index >= 0)
            {
                bool isValidDataToAdd = CalcProcessing.IsOkToAddGridData(mCalcFieldData[Index], isSimpleCalc);
                {
                    if (isValidDataToAdd)
                    {
                        gridTag = mCalcFieldData[Index].cfGridTag;
                        while (gridTag.Length > 0)
                        {
                            string sItem = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref gridTag, ",");
                            // A 13-character chunk is treated as a field name. Its column number
                            // is the count of commas before its lowercase position in strFields. A
                            // field missing from strFields gives IndexOf -1, which takes a
                            // zero-length prefix and so maps to column 1. Empty values are shown
                            // as "0.00".
                            fieldChunk = sItem.Substring(0, Math.Min(sItem.Length, 13));
                            if (fieldChunk.Length == 13)
                            {
                                fIndex = (MBString.Str_Ins_Cnt(strFields.Substring(0, Math.Min(strFields.Length, strFields.IndexOf(fieldChunk.ToLower()) + 1)), ",") + 1);
                                if (fieldData[fIndex].Length > 0)
                                {
                                    strResult += delimiter + fieldData[fIndex];
                                }
                                else { strResult = strResult + delimiter + "0.00"; }
                                delimiter = System.Convert.ToChar(9).ToString();
                            }
                            else if (fieldChunk.Length == 0)
                            {
                                // An empty tag item adds a bare tab, which keeps later columns
                                // aligned.
                                strResult = strResult + System.Convert.ToChar(9).ToString();
                            }
                            else
                            {
                                // Other text is written out literally, followed by a tab.
                                strResult = strResult + delimiter + fieldChunk + System.Convert.ToChar(9).ToString();
                                delimiter = System.Convert.ToChar(9).ToString();
                            }
                        }
                        if (strResult.Length > 0)
                        {
                            // The result is always stored at level 0, whatever the subtotal level.
                            mCalcFieldData[Index].set_IfGridData(0, strResult);
                            mCalcFieldData[Index].IsOkToDrillToSubtotal = true;
                        }
                    }
                }
            }
        }

        public void AddDataToIfGrid(int Index, string strFields, string[] fieldData)
        {
            AddDataToIfGrid(Index, strFields, fieldData, false);
        }

        /// <summary>
        /// Gets the i f grid data.
        /// </summary>
        /// <returns>The i f grid data.</returns>
        /// <param name="Index">Int CF index.</param>
        /// <param name="strFieldName">String field name.</param>
        /// <param name="subtotalLevel">Subtotal level.</param>
        public string GetIFGridData(int Index, string strFieldName, int subtotalLevel)
        {
            if (Index >= 0)
            {
                return mCalcFieldData[Index].get_IfGridData(subtotalLevel);
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Stores the query grid data.
        /// </summary>
        /// <param name="strCalcs">String distribution calcs.</param>
        public void StoreQueryGridData(string strCalcs)
        {
            // Strings with no "[" are skipped entirely. The loop reads tab-separated name and
            // result pairs, and for each result that contains "[" it runs GetSQLGridData at level
            // 0. The returned value is not used.
            if (strCalcs.IndexOf('[') + 1 == 0)
            {
                return;
            }
            string strWork = string.Empty;
            string strResult = string.Empty;
            int ndx = 0;
            string strData = strCalcs;
            string strName = string.Empty;
            while (strData.Length > 0)
            {
                strName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strData, System.Convert.ToChar(9).ToString());
                strResult = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref strData, System.Convert.ToChar(9).ToString());
                if (strResult.IndexOf('[') >= 0)
                {
                    ndx = CalcFieldIndex(strName);
                    if (ndx >= 0)
                    {
                        mCalcFieldData[ndx].GetSQLGridData(0);
                    }
                }
            }
        }

    }

}
