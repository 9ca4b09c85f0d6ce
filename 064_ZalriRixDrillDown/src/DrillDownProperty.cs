/*
 * Holds the data for one drill-down target: the field name and value, its position on a page, a
 * report path, selection criteria, grid strings and a CalcFieldData. CreateNewDrillDownProperty is
 * an instance method that fills and returns a separate new object, leaving the instance it is
 * called on unchanged. The shorter overloads all end in the nine-argument version with defaults
 * filled in. The factory never sets the grid strings or the action, so they stay empty until set
 * through their properties.
 */
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.DrillDown
{
	public class DrillDownProperty
	{
		public string ddGridTag
		{
			get
			{
				return mGridTag;
			}
			set
			{
				mGridTag = value;
			}
		}

		public string ddGridFormat
		{
			get
			{
				return mGridFormat;
			}
			set
			{
				mGridFormat = value;
			}
		}

		public string ddGridString
		{
			get
			{
				return mGridString;
			}
			set
			{
				mGridString = value;
			}
		}

		public CalcFieldData ddCalcFieldData
		{
			get
			{
				return mCalcFieldData;
			}
			set
			{
				mCalcFieldData = value;
			}
		}
		public string ddFieldName
		{
			get
			{
				return mFieldName;
			}
			set
			{
				mFieldName = value;
			}
		}
		public string ddValue
		{
			get
			{
				return mValue;
			}
			set
			{
				mValue = value;
			}
		}
		public int ddPage
		{
			get
			{
				return mPage;
			}
			set
			{
				mPage = value;
			}
		}
		public int ddLeft
		{
			get
			{
				return mLeft;
			}
			set
			{
				mLeft = value;
			}
		}
		public float ddPageWidth
		{
			get
			{
				return mPageWidth;
			}
			set
			{
				mPageWidth = value;
			}
		}
		public int ddRow
		{
			get
			{
				return mRow;
			}
			set
			{
				mRow = value;
			}
		}
		public string ddAction
		{
			get
			{
				return mAction;
			}
			set
			{
				mAction = value;
			}
		}
		public string ddReportRPF
		{ //Report Path & File Name; eg: "C:\AcctMgmt\Reports\CompDet.rpt"
			get
			{
				return mReportRPF;
			}
			set
			{
				mReportRPF = value;
			}
		}
		public string ddSelectionCriteria
		{
			get
			{
				return mSelectionCriteria;
			}
			set
			{
				mSelectionCriteria = value;
			}
		} //Where we can pass the Report Selection Criteria
		public bool ddIsLineDrill
		{
			get
			{
				return mIsLineDrill;
			}
			set
			{
				mIsLineDrill = value;
			}
		}
		/// <summary>
		/// Builds a new object from the arguments, storing the value in a normalised form and
		/// attaching a fresh CalcFieldData.
		/// </summary>
		public DrillDownProperty CreateNewDrillDownProperty(string strFieldName, string strValue, int lngLeft, int intPage, float sngPageWidth, int lngRow, string strReportRPF, string strSelectionCriteria, bool blnIsLineDrill)
		{
			DrillDownProperty tDrillDownProperty = new DrillDownProperty();
			tDrillDownProperty.ddFieldName = strFieldName;
			// A value that MBDate.MbIsDate accepts as a date is kept as written. Any other value
			// goes through MBString.Str_Num_Val, and the result is stored back as text.
			if (MBDate.MbIsDate(strValue))
			{
				tDrillDownProperty.ddValue = strValue;
			}
			else
			{
				tDrillDownProperty.ddValue = MBString.Str_Num_Val(strValue).ToString();
			}
			tDrillDownProperty.ddLeft = lngLeft;
			tDrillDownProperty.ddPage = intPage;
			tDrillDownProperty.ddPageWidth = sngPageWidth;
			tDrillDownProperty.ddRow = lngRow;
			tDrillDownProperty.ddReportRPF = strReportRPF;
			tDrillDownProperty.ddSelectionCriteria = strSelectionCriteria;
			tDrillDownProperty.ddIsLineDrill = blnIsLineDrill;
			// Only the factory attaches a CalcFieldData. A DrillDownProperty created directly with
			// new keeps ddCalcFieldData null.
			CalcFieldData tCalcFieldData = new CalcFieldData();
			tDrillDownProperty.ddCalcFieldData = tCalcFieldData;
			return tDrillDownProperty;
		}
		/// <summary>
		/// Passes false for line drill, so the result matches the full overload with that flag off.
		/// </summary>
		public DrillDownProperty CreateNewDrillDownProperty(string strFieldName, string strValue, int lngLeft, int intPage, float sngPageWidth, int lngRow, string strReportRPF, string strSelectionCriteria)
		{
			return CreateNewDrillDownProperty(strFieldName, strValue, lngLeft, intPage, sngPageWidth, lngRow, strReportRPF, strSelectionCriteria, false);
		}
		/// <summary>
		/// Empty selection criteria and line drill off.
		/// </summary>
		public DrillDownProperty CreateNewDrillDownProperty(string strFieldName, string strValue, int lngLeft, int intPage, float sngPageWidth, int lngRow, string strReportRPF)
		{
			return CreateNewDrillDownProperty(strFieldName, strValue, lngLeft, intPage, sngPageWidth, lngRow, strReportRPF, "", false);
		}
		/// <summary>
		/// Empty report path and criteria, and line drill off.
		/// </summary>
		public DrillDownProperty CreateNewDrillDownProperty(string strFieldName, string strValue, int lngLeft, int intPage, float sngPageWidth, int lngRow)
		{
			return CreateNewDrillDownProperty(strFieldName, strValue, lngLeft, intPage, sngPageWidth, lngRow, "", "", false);
		}
		/// <summary>
		/// The string fields start empty, so their getters return empty text rather than null until
		/// a setter stores null.
		/// </summary>
		private string mFieldName = string.Empty;
		private string mValue = string.Empty;
		private int mPage;
		private float mPageWidth;
		private int mLeft;
		private int mRow;
		private string mAction = string.Empty;
		private string mReportRPF = string.Empty;
		private string mSelectionCriteria = string.Empty;
		private bool mIsLineDrill;
		private string mGridString = string.Empty;
		private string mGridFormat = string.Empty;
		private string mGridTag = string.Empty;
		private CalcFieldData mCalcFieldData;
	}
}
