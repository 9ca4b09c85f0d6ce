using System;
using System.IO;
using System.Collections.Generic;

namespace ZalriRix.API
{
	internal class mbAPIDataHandler
	{
		#region "Private Definitions"
		mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
		string mStrPathName = mbAPIGlobal.GetDBPath();
		
		#endregion

		#region "Private Variables"
		
		private TableInfo mvarHeaderInfo = new TableInfo();
		private const string OBJECT_NAME = "Data Handler";
		private const int MAX_LINETABLES = 5; 
		private int mvarObjectIndex;
		private fieldinfo[] mvarHeader;
		private int mvarLinesTables;
		private TableInfo[] mvarLinesInfo;
		private LinesRowData[] mvarLinesRowInfo;
		private LinesData[] mvarLinesData;
		private string mvarObjName = string.Empty;
        private int mCurrentLine;
        private int rCode;
        private string [] mStrObjRefVals;
		//'----------------------------------------------
		// Keyset size is 10. Whenever we try to add more lines than allowed
		// the size of the array is doubled: 10 becomes 20, 20 becomes 40.
		//----------------------------------------------
		private const int INITIAL_LINEBUFFER_SIZE = 10;
		//'----------------------------------------------

        //'[ KeySet definitions

		//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
        private struct KeySetMappingInfo
		{
			//' Allocation length of nDataMappingArray 
			public int nAllocLength;

			//' Used Length of nDataMappingArray
			public int nUsedLength;

			//' This contains the entries to map from a data keyset index to DH current linenum
			public int[] nDataMappingArray;
		};
		//']
        private struct KeySetInfo
		{
			public string[] strKeys;
			public int nLines;
			public int nCurLineNum; //'Local linenum

			//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
			public KeySetMappingInfo currLineMapping; //' Maintains contents outside the container record.
			//']
		};

        //']

        private struct RowInfo
		{
			public bool bModified;
			public bool bDelete;
			public bool bAdded;
		};
        private struct TableInfo
		{
			public string name;
			public int index;
			public int FieldCount;
			public bool bModified;
			public int RowCount;
            public KeySetInfo[] keyset;

			//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
			public string ObjectName;
			//']
		};
        private struct fieldinfo
		{
			public string data;
			public bool bModified;
		};

        private struct LinesData
		{
			public fieldinfo[,] fieldData;
		};

        private struct LinesRowData
		{
			public RowInfo[] RowData;
		};
		
		//'----------------------------------------------
		// mStateHandler: Object State Handler, used to manage behaviour of various object
		// whenever validate or persist is called. Here its is declared only once because
		// there is no case where we will call different persist behaviour with same data handler
		// object.
		//----------------------------------------------
        private MBObjStateHandler mStateHandler;

		static mbAPIDataHandler()
		{
			new mbAPIGlobal();
		}

		/// <summary>
		/// Only the first handler is kept; later calls are ignored.
		/// </summary>
		public void setObjStateHandler(MBObjStateHandler o) {
			if(mStateHandler == null){
				mStateHandler = o;
			}
		}
		
		#endregion
		
		#region "Public Data Handler Interface"

		private ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor _monitor = new ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor();

		public string dataPath{
			get{
				return mStrPathName;
			}
		}
		
		public int CurrentLine {
			get{
				return mCurrentLine;
			}
			// Line numbers are 1-based; values below 1 are clamped to 1 so CurrentLine - 1 is
			// always a valid row index once a row exists.
			set{
				if (value < 1) {
					mCurrentLine = 1;

				} else {
					mCurrentLine = value;
				}
            }

		}
		
		
		public string strLabel = string.Empty;
		
		
		/// <summary>
		/// Get only:
		/// Returns the name of the header table of the object serviced by the data handler.
		/// </summary>
        public string HeaderTableName {
			get{
				return mvarHeaderInfo.name;
			}
		}
		
		/// <summary>
		/// Get only:
		/// Returns the number of fields in the Object Header table of the object serviced
		/// by the data handler.
		/// 
		/// </summary>
		public int HeaderFieldCount {
			get{
				return mvarHeaderInfo.FieldCount;
			}
		}
		
		/// <summary>
		/// Get only:
		/// Returns the full name of fields in the Object Header table in TABLE.FIELD format
		/// of the object serviced
		/// by the data handler. Index must be less than the number of records in the
		/// Header table.
		/// </summary>
		/// <param name="index"></param>
		public string get_HeaderTableDotFieldName(int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (index >= 0 && index <= mvarHeaderInfo.FieldCount - 1) {
				functionReturnValue = mFldLib.TableDotField(index + mvarHeaderInfo.index);
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the name of fields in the Object Header table of the object serviced
		/// by the data handler. Index must be less than the number of records in the
		/// Header table.
		/// </summary>
		/// <param name="index"></param>
		public string get_HeaderFieldName(int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (index >= 0 && index <= mvarHeaderInfo.FieldCount - 1) {
				functionReturnValue = mFldLib.field("", "", index + mvarHeaderInfo.index);
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Get only:
		/// Returns the whether the Object Header table has been modified. Before work is
		/// saved to the database this property should be examined.
		/// </summary>
		public bool HeaderModifiedTable {
			get {
				return mvarHeaderInfo.bModified;
			}
		}
		
		/// <summary>
		/// Get only:
		/// Returns the whether a specific field in the Object Header table has been modified.
		/// </summary>
		/// <param name="index"></param>
		public bool get_HeaderFieldModified(int index) {
            bool functionReturnValue = false;
			if (index >= 0 && index <= mvarHeaderInfo.FieldCount - 1) {
				functionReturnValue = mvarHeader[index].bModified;
			}
            return functionReturnValue;
		}
		
		/// <summary>
		/// Read only:
		/// Gets the data in the indexed field of the Header table of the database object being serviced
		/// by the data handler.
		/// </summary>
		/// <param name="index"></param>
		public string get_HeaderData(int index) {
            string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (index >= 0 && index <= mvarHeaderInfo.FieldCount - 1) {
				functionReturnValue = mvarHeader[index].data;
			}
            return functionReturnValue;
		}
		
		/// <summary>
		/// Get only:
		/// Returns the number of lines tables in the object being serviced by the data handler.
		/// </summary>
		public int LinesTableCount {
			get {
				return mvarLinesTables;
			}
		}

		/// <summary>
		/// Get only:
		/// Returns the table name of the lines table in the object being serviced by the data handler.
		/// The index must be less than the number of lines tables.
		/// </summary>
		/// <param name="index"></param>
		public string get_LinesTableName(int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (mvarLinesTables > 0 && index >= 0 && index < mvarLinesTables) {
				functionReturnValue = mvarLinesInfo[index].name;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the object name of the lines table in the object being serviced by the data handler.
		/// The index must be less than the number of lines tables.
		/// </summary>
		/// <param name="index"></param>
		public string get_LinesObjectName(int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (mvarLinesTables > 0 && index >= 0 && index < mvarLinesTables) {
				functionReturnValue = mvarLinesInfo[index].ObjectName;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the number of fields in a lines table in the object being serviced
		/// by the data handler. 
		/// The index must be less than the number of lines tables.
		/// </summary>
		/// <param name="index"></param>
		public int get_LinesFieldCount(int index) {
			int functionReturnValue = 0;
			functionReturnValue = -1;
			if (mvarLinesTables > 0 && index >= 0 && index < mvarLinesTables) {
				functionReturnValue = mvarLinesInfo[index].FieldCount;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the number of rows of one line table in the object being serviced
		/// by the data handler. 
		/// The index must be less than the number of lines tables.
		/// </summary>
		/// <param name="index"></param>
		public int get_LinesRowCount(int index)	{
			int functionReturnValue = 0;
			functionReturnValue = -1;
			if (mvarLinesTables > 0 && index >= 0 && index < mvarLinesTables) {
				functionReturnValue = mvarLinesInfo[index].RowCount;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the full name of fields in a lines table in TABLE.FIELD format of the object 
		/// serviced by the data handler.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="index"></param>
		public string get_LinesTableDotFieldName(int intLinesTable, int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			// Bounds use <= on table and field counts, so an index one past the end is accepted;
			// this reads the empty spare slot or the extra field column.
			if (intLinesTable >= 0 && intLinesTable <= mvarLinesTables && mvarLinesTables > 0 && index >= 0 && index <= mvarLinesInfo[intLinesTable].FieldCount) {
				functionReturnValue = mFldLib.TableDotField(index + mvarLinesInfo[intLinesTable].index);
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns the name of fields in a lines table in the object being serviced
		/// by the data handler. 
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="index"></param>
		public string get_LinesFieldName(int intLinesTable, int index)	{
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && index >= 0 && index <= mvarLinesInfo[intLinesTable].FieldCount) {
				functionReturnValue = mFldLib.field("", "", index + mvarLinesInfo[intLinesTable].index);
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Get only:
		/// Returns whether a lines table n has been modified in the object being serviced
		/// by the data handler. Before the object work is saved it is important to look at
		/// this property.
		/// </summary>
		/// <param name="intLinesTable"></param>
		public bool get_LinesModified(int intLinesTable) {
			bool functionReturnValue = false;
			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0) {
				functionReturnValue = mvarLinesInfo[intLinesTable].bModified;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns weather a lines row has been modified in the object being serviced
		/// by the data handler.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="lngRow"></param>
		public bool get_LinesRowModified(int intLinesTable, int lngRow) {
			bool functionReturnValue = false;
			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && lngRow >= 0 && lngRow < mvarLinesInfo[intLinesTable].RowCount) {
				functionReturnValue = mvarLinesRowInfo[intLinesTable].RowData[lngRow].bModified;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Get only:
		/// Returns weather a lines field has been modified in the object being serviced
		/// by the data handler.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="lngRow"></param>
		/// <param name="index"></param>
		public bool get_LinesFieldModified(int intLinesTable, int lngRow, int index) {
			bool functionReturnValue = false;
			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && lngRow >= 0 && lngRow < mvarLinesInfo[intLinesTable].RowCount && index >= 0 && index <= mvarLinesInfo[intLinesTable].FieldCount - 1) {
				functionReturnValue = mvarLinesData[intLinesTable].fieldData[index, lngRow].bModified;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Read only:
		/// Returns data for a field in a lines table in an object being serviced by the
		/// data handler.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="lngRow"></param>
		/// <param name="index"></param>
		public string get_LinesData(int intLinesTable, int lngRow, int index) {
			string functionReturnValue = string.Empty;
			functionReturnValue = "";
			if (intLinesTable >= 0 && intLinesTable <= mvarLinesTables && mvarLinesTables > 0 && lngRow >= 0 && lngRow <= mvarLinesInfo[intLinesTable].RowCount - 1 && index >= 0 && index <= mvarLinesInfo[intLinesTable].FieldCount) {
				functionReturnValue = mvarLinesData[intLinesTable].fieldData[index, lngRow].data;
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Get only:
		/// Returns the name of the object being serviced by the data handler.
		/// </summary>
		public string ObjName {
			get {
				return mvarObjName;
			}
		}

        #endregion

		#region "Public Data Handler Utility Functions"

		/// <summary>
		/// Check if a table belongs to lines and is a valid for this object.
		/// </summary>
		/// <param name="strTbl"></param>
		public bool isLineTable(string strTbl) {
			for (int i = 0; i <= mvarLinesTables - 1; i++) {
				if (string.Compare(mvarLinesInfo[i].name.ToLower(), strTbl.ToLower()) == 0) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the number of linestable rows loaded by the data handler
		/// </summary>
		/// <param name="strLTable"></param>
		public int getLinesRowCount(string strLTable) {
			int functionReturnValue = 0;
			for (int i = 0; i <= mvarLinesTables - 1; i++) {
				if (mvarLinesInfo[i].name == strLTable) {
					functionReturnValue = mvarLinesInfo[i].RowCount;
				}
			}
			return functionReturnValue;
		}

        /// <summary>
        /// nRow is 1-based, like CurrentLine.
        /// </summary>
        public bool isNewLinesRow(int intLinesTable, int nRow)
        {
            bool functionReturnValue = false;
            int intRow = nRow - 1;

            if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && intRow >= 0 && intRow < mvarLinesInfo[intLinesTable].RowCount)
            {
                functionReturnValue = mvarLinesRowInfo[intLinesTable].RowData[intRow].bAdded;
            }
            return functionReturnValue;
        }

		/// <summary>
		/// Checks if a line row has been marked for delete.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="nRow"></param>
		public bool isRowDeleted(int intLinesTable, int nRow) {
			bool functionReturnValue = false;
			int intRow = nRow - 1;

			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && intRow >= 0 && intRow < mvarLinesInfo[intLinesTable].RowCount) {
				functionReturnValue = mvarLinesRowInfo[intLinesTable].RowData[intRow].bDelete;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Sets a line row for deletion
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="nRow"></param>
		public bool setRowDeleted(int intLinesTable, int nRow) {
			bool functionReturnValue = false;
			int intRow = nRow - 1;

			if (intLinesTable >= 0 && intLinesTable < mvarLinesTables && mvarLinesTables > 0 && intRow >= 0 && intRow < mvarLinesInfo[intLinesTable].RowCount) {
				mvarLinesRowInfo[intLinesTable].RowData[intRow].bDelete = true;
				mvarLinesInfo[intLinesTable].bModified = true;
				functionReturnValue = true;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Returns table index in a lines array
		/// </summary>
		/// <param name="strTableName"></param>
		public int findLineTable(string strTableName) {
			int functionReturnValue = 0;
			functionReturnValue = -1;
			for (int i = 0; i <= mvarLinesTables - 1; i++) {
				if (string.Compare(get_LinesTableName(i).ToLower(), strTableName.ToLower()) == 0) {
					return i;
				}
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Returns the index of header fields (data is preloaded: we need some functions that deal with this directly
		/// rather than indexing it) so index of the header dataset is directly stored.
		/// </summary>
		/// <param name="strTableDotField"></param>
		public int findHdrFld(string strTableDotField) {
			int functionReturnValue = 0;
			functionReturnValue = -1;
			// The name must contain a dot; without one Substring throws.
			string strTableName = strTableDotField.Substring(0, strTableDotField.IndexOf('.'));
			string strFieldName = strTableDotField.Substring(strTableDotField.IndexOf('.') + 1);
			if (strTableName.ToUpper() == mvarHeaderInfo.name.ToUpper()) {
				for (int i = 0; i <= mvarHeaderInfo.FieldCount - 1; i++) {
					if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarHeaderInfo.index + i)) {
						return i;
					}
				}
			}
			return functionReturnValue;
		}
		
		/// <summary>
		///  As with findHrdFld, the lines tables have to be directly mapped - since the Linesdata[] dataset
		/// is the preloaded dataset - not recindex[]
		/// </summary>
		/// <param name="strLinesTable"></param>
		/// <param name="strColumnName"></param>
		public int findLinesFld(string strLinesTable, string strColumnName) {
			int functionReturnValue = 0;
			string strTableName = string.Empty;
			string strFieldName = string.Empty;
			functionReturnValue = -1;
            string strTableDotField = (strLinesTable + "." + strColumnName).ToUpper();

			for (int i = 0; i <= mvarLinesTables - 1; i++) {
				if (string.Compare(strLinesTable.ToLower(), mvarLinesInfo[i].name.ToLower()) == 0) {
					for (int j = 0; j <= mvarLinesInfo[i].FieldCount - 1; j++) {
						if (strTableDotField == mFldLib.TableDotField(mvarLinesInfo[i].index + j)) {
							return j;
						}
					}
				}
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Checks if an instance of a db object exists. The key vals for an object must be filled
		/// in by other client code.
		/// Returns true/flase depending on whether a valid instance index is found.
		/// </summary>
		/// <param name="strTable"></param>
		/// <param name="r"></param>
        public bool isExistingInstance(string strTable, int r)
        {
			bool functionReturnValue = false;
			int intTblIndex = 0;
			if (isLineTable(strTable)) {
				if (r < 1) return functionReturnValue;
				intTblIndex = findLineTable(strTable);
				if (r > mvarLinesInfo[intTblIndex].RowCount) return functionReturnValue;
				mCurrentLine = r;
			}
			mbAPIResultset rs = new mbAPIResultset();
            putObjRef(strTable, ref rs);
            if (rs.RowCount > 0)
            {
                functionReturnValue = true;
            }
            return functionReturnValue;
        }
		
		/// <summary>
		/// Checks if linestables tables have any instances for the db object; a lines table is
		/// checked at its current line.
		/// Returns true/flase depending on whether instance indices are found.
		/// </summary>
		/// <param name="strTable"></param>
        public bool isExistingInstance(string strTable)
        {
			return isExistingInstance(strTable, mCurrentLine);;
		}
		#endregion

		#region "mbAPIDataHandler Support Routines"

		/// <summary>
		/// Always returns false, even on success; callers cannot use the result to tell success
		/// from failure.
		/// </summary>
		public bool Init(string strObjectType) {
            mvarObjectIndex = mFldLib.getObjIndex(strObjectType);
			
			// An object index of 0 means the object type is unknown to the field library.
			if (mvarObjectIndex == 0) {
				return false;
			}
            
			mvarObjName = strObjectType;
            mvarHeaderInfo.name = mFldLib.Table("", mvarObjectIndex);
			mvarHeaderInfo.index = mFldLib.GetFirstTableIndex(mvarHeaderInfo.name);
			mvarHeaderInfo.FieldCount = mFldLib.TableRecords(mvarHeaderInfo.name);
			
			if (mvarHeaderInfo.FieldCount < 1) {
				return false;
			}
			
			mvarHeader = new fieldinfo[mvarHeaderInfo.FieldCount];
			for (int i = 0; i < mvarHeader.Length; i++)
			{
				mvarHeader[i].data = "";
			}
			
            mvarHeaderInfo.keyset = new KeySetInfo[1];
            mvarHeaderInfo.keyset[0].strKeys = new string[1];
            mvarHeaderInfo.keyset[0].nLines = 0;
            mvarHeaderInfo.keyset[0].nCurLineNum = 0;
			initialiseKeysetMapping(ref mvarHeaderInfo.keyset[0].currLineMapping, 0);
            string[] strLinesTableNames = mFldLib.LinesTables(strObjectType);

			//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
			string[] strLinesObjectNames = mFldLib.LinesTablesObjNames(strObjectType);
			//']

			mvarLinesTables = strLinesTableNames.GetUpperBound(0);
			
			// One extra slot is allocated past the last lines table; loops that run to
			// mvarLinesTables inclusive read this empty slot, which is why AddLines checks name
			// for null.
			mvarLinesInfo = new TableInfo[mvarLinesTables + 1];
			mvarLinesRowInfo = new LinesRowData[mvarLinesTables + 1];
			mvarLinesData = new LinesData[mvarLinesTables + 1];
			
			int intLTableFieldCount = 0;
			for (int i = 0; i <= mvarLinesTables - 1; i++) {
				mvarLinesInfo[i].name = strLinesTableNames[i + 1];

				//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
				mvarLinesInfo[i].ObjectName = strLinesObjectNames[i + 1];
				//']
				
				mvarLinesInfo[i].index = mFldLib.GetFirstTableIndex(mvarLinesInfo[i].name);
				mvarLinesInfo[i].FieldCount = mFldLib.TableRecords(mvarLinesInfo[i].name);
				mvarLinesInfo[i].RowCount = 0;
				
				if (mvarLinesInfo[i].FieldCount < 1) {
					return false;
				}
				intLTableFieldCount = mvarLinesInfo[i].FieldCount;
				
				// Fields are the first dimension and rows the second, with one extra field slot;
				// ArrayResize can then grow the row count.
				mvarLinesData[i].fieldData = new fieldinfo[intLTableFieldCount + 1, 1];
				for (int j = 0; j < intLTableFieldCount + 1; j++)
				{
					mvarLinesData[i].fieldData[j, 0].data = "";
				}
				
				mvarLinesRowInfo[i].RowData = new RowInfo[1];
				mvarLinesInfo[i].keyset = new KeySetInfo[1];
				mvarLinesInfo[i].keyset[0].strKeys = new string[1];
				mvarLinesInfo[i].keyset[0].nLines = 0;
                mvarLinesInfo[i].keyset[0].nCurLineNum = 0;
				initialiseKeysetMapping(ref mvarLinesInfo[i].keyset[0].currLineMapping, 0);
			}
			// The setter clamps values below 1, so this leaves CurrentLine at 1.
			CurrentLine = 0;
			return false;
		}

		/// <summary>
		/// Fill in with zeroes/spaces the data elements of all fields of the
		/// header table of the object.
		/// </summary>		
		/// <returns></returns>
		public bool ZeroOutHeader() {
			return true;
		}
		
		/// <summary>
		/// Fill in with zeroes/spaces the data elements of all fields of a specified
		/// row of a lines table.
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <param name="lngLinesRow"></param>
		/// <returns></returns>
		public bool ZeroOutLines(int intLinesTable, int lngLinesRow) {
			return true;
		}
		
		/// <summary>
		/// Zeroes out all fields of a lines table
		/// </summary>
		/// <param name="intLinesTable"></param>
		/// <returns></returns>
		public bool ZeroOutLines(int intLinesTable) {
			return ZeroOutLines(intLinesTable, 0);
		}

		/// <summary>
		/// Adds the specified number, and type of lines rows to a lines table associated
		/// with the object being serviced by the data handler.
		/// bNew is set to true when a new row is added
		/// </summary>
		/// <param name="strTable"></param>
		/// <param name="lngNumberOfLines"></param>
		/// <param name="bNew"></param>
		public bool AddLines(string strTable, int lngNumberOfLines, bool bNew) {
			int intOldRowCount = 0;
			int intFieldCount = 0;
			int intNewRowCount = 0;
			
			for (int i = 0; i <= mvarLinesTables; i++)
			{
				if (mvarLinesInfo[i].name != null && mvarLinesInfo[i].name.ToUpper() == strTable.ToUpper())
				{
					if (lngNumberOfLines < 1)
					{
						lngNumberOfLines = 1;
					}
					
					intOldRowCount = mvarLinesInfo[i].RowCount;
					mvarLinesInfo[i].RowCount = mvarLinesInfo[i].RowCount + lngNumberOfLines;
					intFieldCount = mvarLinesInfo[i].FieldCount;
					intNewRowCount = mvarLinesInfo[i].RowCount;
					
					RowInfo[] introwdata = new RowInfo[intNewRowCount];
					if (mvarLinesRowInfo[i].RowData != null)
					{
						Array.Copy(mvarLinesRowInfo[i].RowData, introwdata, Math.Min(mvarLinesRowInfo[i].RowData.Length, introwdata.Length));
					}
					mvarLinesRowInfo[i].RowData = introwdata;
					
					int[] intsize = new int[2];
					intsize[0] = intFieldCount + 1;
					intsize[1] = intNewRowCount;
					mvarLinesData[i].fieldData = (fieldinfo[,])mbAPIGlobal.ArrayResize(mvarLinesData[i].fieldData, intsize);
					// Only the last new row's fields are blanked; other added rows keep whatever
					// ArrayResize gives them.
					if (intNewRowCount > 1)
					{
						for (int j = 0; j < intFieldCount + 1; j++)
						{
							mvarLinesData[i].fieldData[j,intNewRowCount - 1].data = "";
						}
					}
					
					if (bNew)
					{
						for (int intRowCount = intOldRowCount; intRowCount <= intNewRowCount - 1; intRowCount++)
						{
							mvarLinesRowInfo[i].RowData[intRowCount].bAdded = true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Method overload, calls the base one with a value of bNew set to false.
		/// Adds the specified number, and type of lines rows to a lines table associated
		/// with the object being serviced by the data handler.
		/// </summary>
		/// <param name="strTable"></param>
		/// <param name="lngNumberOfLines"></param>
		public bool AddLines(string strTable, int lngNumberOfLines) {
			return AddLines(strTable, lngNumberOfLines, false);
		}

		/// <summary>
		/// Gets data from the specified field in the record pointer
		/// </summary>
		/// <param name="strTableDotField"></param>
		public string GetValue(string strTableDotField) {
            string functionReturnValue = string.Empty;
			functionReturnValue = "";
			string strTableName = strTableDotField.Substring(0, strTableDotField.IndexOf('.'));
			string strFieldName = strTableDotField.Substring(strTableDotField.IndexOf('.') + 1);
			
			if (strTableName.ToUpper() == mvarHeaderInfo.name.ToUpper())
			{
				for (int i = 0; i <= mvarHeaderInfo.FieldCount - 1; i++)
				{
					if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarHeaderInfo.index + i))
					{
						return mvarHeader[i].data;
					}
				}
			} else {
				for (int i = 0; i <= mvarLinesTables; i++) {
					if (mvarLinesInfo[i].RowCount > 0 && mvarLinesInfo[i].name.ToUpper() == strTableName.ToUpper()) {
						for (int j = 0; j <= mvarLinesInfo[i].FieldCount - 1; j++) {
							if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarLinesInfo[i].index + j))	{
								// Lines values come from the current line; a table with no rows is
								// skipped and an empty string returned.
								return mvarLinesData[i].fieldData[j, mCurrentLine - 1].data;
							}
						}
					}
				}
			}

			//in CSBR-7753 getValue was returning nothing so if there is no value send it back nothing because some instances dont have values
			return functionReturnValue;
		}
		
		/// <summary>
		/// Inserts data into a record.
		/// </summary>
		/// <param name="strTableDotField"></param>
		/// <param name="strData"></param>
		/// <param name="bOnLoad"></param>
		public bool PutValue(string strTableDotField, string strData, bool bOnLoad) {
			bool functionReturnValue = false;
			string strTableName = mbAPIString.GetTable(strTableDotField);
			string strFieldName = mbAPIString.GetField(strTableDotField);
			
			if (strData == null)
			{
				strData = "";
			}
			functionReturnValue = true;

			if (strTableName.ToUpper() == mvarHeaderInfo.name.ToUpper()) {
				for (int i = 0; i <= mvarHeaderInfo.FieldCount - 1; i++) {
					if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarHeaderInfo.index + i)) {
						// Writing the same value again is a no-op, so it never sets the modified
						// flags.
						if (mvarHeader[i].data == strData)
						{
							return functionReturnValue;
						}
						
						mvarHeader[i].data = strData;
						if (!bOnLoad) {
							mvarHeaderInfo.bModified = true;
							mvarHeader[i].bModified = true;
						}
						return functionReturnValue;
					}
				}
			} else {
				for (int i = 0; i <= mvarLinesTables - 1; i++) {
					if (mvarLinesInfo[i].name.ToUpper() == strTableName.ToUpper()) {
						for (int j = 0; j <= mvarLinesInfo[i].FieldCount - 1; j++) {
							if (string.Compare(strTableDotField.ToLower(), mFldLib.TableDotField(mvarLinesInfo[i].index + j).ToLower()) == 0) {
								// Assumes CurrentLine points at an existing row of this table; a
								// row that does not exist throws.
								if (mvarLinesData[i].fieldData[j, CurrentLine - 1].data != null) {
									// Lines values are compared trimmed and case-insensitive, so a
									// change only in case or surrounding spaces is not recorded.
									if (string.Compare(mvarLinesData[i].fieldData[j, CurrentLine - 1].data.Trim().ToLower(), strData.Trim().ToLower()) == 0) {
										return functionReturnValue;
									}
								}
								
								mvarLinesData[i].fieldData[j, CurrentLine - 1].data = strData;
								if (!bOnLoad) {
									mvarLinesRowInfo[i].RowData[CurrentLine - 1].bModified = true;
									mvarLinesData[i].fieldData[j, CurrentLine - 1].bModified = true;
								}
								if (!bOnLoad) {
									mvarLinesInfo[i].bModified = true;
								}
								return functionReturnValue;
							}
						}
					}
				}
			}
			// False means the field was not found in the header or any lines table.
			return false;
		}
		
		/// <summary>
		/// Inserts data into a record.
		/// </summary>
		/// <param name="strTableDotField"></param>
		/// <param name="strData"></param>
		public bool PutValue(string strTableDotField, string strData) {
			return PutValue(strTableDotField, strData, false);
		}
		
		/// <summary>
		/// Sets the modified setting of a specified field
		/// </summary>
		/// <param name="strTableDotField"></param>
		public bool setFieldModified(string strTableDotField) {
			bool functionReturnValue = false;
			string strTableName = mbAPIString.GetTable(strTableDotField);
			string strFieldName = mbAPIString.GetField(strTableDotField);
			
			if (strTableName.ToUpper() == mvarHeaderInfo.name.ToUpper()) {
				for (int i = 0; i <= mvarHeaderInfo.FieldCount - 1; i++) {
					if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarHeaderInfo.index + i)) {
						mvarHeaderInfo.bModified = true;
						mvarHeader[i].bModified = true;
						return true;
					}
				}
			} else {
				for (int i = 0; i <= mvarLinesTables - 1; i++) {
					if (mvarLinesInfo[i].name.ToUpper() == strTableName.ToUpper()) {
						for (int j = 0; j <= mvarLinesInfo[i].FieldCount - 1; j++) {
							if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarLinesInfo[i].index + j)) {
								// The lines branch marks only the row and field, not the table,
								// and falls through to return false even when the field was found.
								mvarLinesRowInfo[i].RowData[CurrentLine - 1].bModified = true;
								mvarLinesData[i].fieldData[j, CurrentLine - 1].bModified = true;
								break;
							}
						}
					}
				}
			}
			return functionReturnValue;
		}

		private bool SecurityCheck() {
			return false;
		}
		
		/// <summary>
		/// Saves a DataHandler representation of any object to the database
		/// ie calls SaveData
		/// This function basically manages a standard transaction
		/// </summary>
		public bool WriteData() {
			bool functionReturnValue = false;
            string strToOpen = mvarHeaderInfo.name;

            for (int i = 0; i <= mvarLinesTables - 1; i++) {
				strToOpen = strToOpen + "," + mvarLinesInfo[i].name;
			}
			
			bool bTranActive = false;
			// Tables whose names include "prmchg" are saved without a transaction, so a failed
			// save there rolls back a transaction that was never begun.
			if (strToOpen.ToLower().IndexOf("prmchg", 0) == -1) {
				bTranActive = mbAPIdbs.Dbs_BeginTran(strToOpen);
				if (!bTranActive) {
					return functionReturnValue;
				}
			}
			
			decimal lgrRec = 0;
			if (SaveData(lgrRec) > 0) {
				bTranActive = mbAPIdbs.Dbs_CommitTran();
				if (bTranActive) {
					functionReturnValue = true;
					// The refresh is published only after a successful commit, so the dispatch
					// board never sees uncommitted data.
					if (mStateHandler.publishData()) // publish refresh message to update open jobs
					{					
						ZalriRix.RefreshManager.RefreshMessage m = new ZalriRix.RefreshManager.RefreshMessage(mbAPIGlobal.DtaPth,
							ZalriRix.RefreshManager.DispatchBoardRefreshArea.ServiceWorkOrders,
							ZalriRix.RefreshManager.NotificationCause.Saved);
                        // Key arrays are 1-based, so index 1 is the first key value and index 0 is
                        // unused.
                        if (mStrObjRefVals != null && mStrObjRefVals.Length >= 2)
                        {
                            m.WorkOrderNumber = mStrObjRefVals[1];
                        }
						_monitor.Update(m);
					}
				}
			} else {
				bTranActive = mbAPIdbs.Dbs_RollBackTran();
			}
			return functionReturnValue;
		}

        mbAPIResultset aRes;
		
		/// <summary>
		/// Loads the header by key values. Exactly one matching row is required; zero or several
		/// return false.
		/// </summary>
		public bool ReadByObjRef(ref string[] strVals) {
            aRes = new mbAPIResultset();
			int intRowCount = aRes.readTableByObjRef(mvarHeaderInfo.name, strVals);
            switch (intRowCount)
            {
                case 0:
                    aRes = null;
                    return false;

                case 1:
                    CurrentLine = 1;
                    for (int i = 1; i <= aRes.FieldCount; i++)
                    {
                        // Values are put with bOnLoad true so loading does not mark fields or
                        // tables as modified.
                        if (!(PutValue(aRes.getFieldName(i), aRes.GetField(1, i), true)))
                        {
                            aRes = null;
                            return false;
                        }
                    }
                    break;
                  
                default:
                    //'More than one row returned. Flag error!!
                    aRes = null;
                    return false;

            }
			
			int lRowCount = 0;
			string[] lstrKeyVals = new string[1];
			
		    List<decimal> slrRecList = new List<decimal>();
			int slrRowCount = 0;
			int j = 0;
			string[] slrVals = new string[1];
			
			for (int i = 0; i <= mvarLinesTables - 1; i++) {
                aRes = null;
                aRes = new mbAPIResultset();

				// attdtl is skipped here because it is read through the atchmt records below, not
				// by header keys.
				if (mvarLinesInfo[i].name.ToLower() != "attdtl") {
					lstrKeyVals = new string[getKeyVals(mvarHeaderInfo.name).GetUpperBound(0) + 1];
					bldImplicitLinesKeys(mvarLinesInfo[i].name, ref lstrKeyVals);
					
					lRowCount = aRes.readTableByObjRef(mvarLinesInfo[i].name, lstrKeyVals);
					if (lRowCount > 0) {
						if (mvarLinesInfo[i].name.ToLower() != "atchmt") {
							AddLines(mvarLinesInfo[i].name, lRowCount);
							
							for (int j2 = 1; j2 <= lRowCount; j2++) {
								CurrentLine = j2;
								for (int iF = 1; iF <= aRes.FieldCount; iF++) {
									if (!(PutValue(aRes.getFieldName(iF), aRes.GetField(j2, iF), true)))
									{
										return false;
									}
                                }

                                lstrKeyVals = new string[1];
                                // Each loaded row is counted into the keyset for its key values,
                                // which seeds line numbering for rows added later.
                                lstrKeyVals = bldLinesQryKeys(mvarLinesInfo[i].name);
                                if (lstrKeyVals.GetUpperBound(0) > 0)
                                {
                                    int nIndex = findKeyset(mvarLinesInfo[i].name, ref lstrKeyVals);
                                    if (nIndex == 0)
                                    {
                                        addKeyset(i, lstrKeyVals);
                                    }
                                    else
                                    {
                                        incrementKeysetCount(i, nIndex);
                                    }
                                }

                            }
						} else {
							//'No key vals for reading attachment layer 2 data
							//'Get attachment detail recnum array.
							for (int j2 = 1; j2 <= lRowCount; j2++)	{
								// The first field of each atchmt row is taken as the attdtl record
								// number to read.
								slrRecList.Add(ZalriRix.StringUtilities.MBString.Str_Num_Val(aRes.GetField(j2, 1)));
							}
							aRes = null;
							aRes = new mbAPIResultset();
							slrRowCount = 0;

							foreach (decimal slrRec in slrRecList) {
								slrVals = new string[2];
								slrVals[1] = slrRec.ToString();
								
								lRowCount = aRes.readTableByObjRef("attdtl", slrVals);

								if (lRowCount > 0)
								{
                                    slrRowCount++;
									AddLines("attdtl", lRowCount);
									
									for (j = 1; j <= lRowCount; j++)
									{
										// slrRowCount counts attdtl reads that return rows; each
										// gets its own line, and when one read returns several
										// rows they are written to that same line, so the last row
										// wins.
										CurrentLine = slrRowCount;
										for (int iF = 1; iF <= aRes.FieldCount; iF++) {
											if (aRes.getFieldName(iF) == "attdtl.target") { //' Put path into target field so It 's accessible.
												// The stored target is relative to the database
												// path, so the path is prepended to make the loaded
												// value a usable file path.
												if (!PutValue(aRes.getFieldName(iF), mbAPIGlobal.GetDBPath() + aRes.GetField(j, iF), true))
												{
													return false;
												}
											} else {
												if (!PutValue(aRes.getFieldName(iF), aRes.GetField(j, iF), true))
												{
													return false;
												}
	                                        }
										}
                                    }
                                }
                            }
                        }
					}
				}
			}
			aRes = null;
			return true;
		}

        public decimal SaveData(decimal LgrRec) {
			decimal functionReturnValue = 0;
			int intExistingRec = 0;
			int intSaveState = 0;
			
            string strObj = string.Empty;
            string strFr = string.Empty;
            string strTo = string.Empty;
            mbCodeBase.Data4 ptData4 = null;
            decimal hRecnum = 0;
			
			string strTbl = mvarHeaderInfo.name.ToLower();
			mbCodeBase.Data4 ptrData4 = dhOpen(strTbl);
			if (ptrData4 == null) {
				return functionReturnValue;
			}
			
			int dhResult = mbAPIdbs.d4lockFile(ptrData4);
			if (dhResult != 0) {
				return functionReturnValue;
			}

			// Header key values are taken SQL-formatted (cfmt 1) because findRec passes them into
			// an object reference query.
			string[] strHVals = getKeyVals(strTbl, 1);
			intExistingRec = findRec(strTbl, strHVals);
			
			// findRec returning 0 means no stored header matches the keys, so a new record is
			// created.
			if (intExistingRec == 0) {
				intSaveState = -1;	//' New Layer One Record
				
				// The new record number is the last record's first field plus one; bottom
				// returning 3 means the table is empty and numbering starts at 1. Any other result
				// unlocks and aborts.
				dhResult = ptrData4.bottom();
				switch (dhResult) {
				case 0: //'More than one, get last
					hRecnum = (decimal)(new mbCodeBase.Field4(ptrData4, 1).getDouble() + 1);
					break;
				case 3: //'Empty Table, start over with record 1
					hRecnum = 1;
					break;
				default:
					mbAPIdbs.d4unlock(ptrData4);
                    return functionReturnValue;
				}
			
				// The key is assigned before appendStart so the key field is already set in the
				// header data that the field loop then writes.
				putKeyVal(strTbl, hRecnum.ToString());
			
				dhResult = ptrData4.appendStart(0);
				if (dhResult != 0) {
					mbAPIdbs.d4unlock(ptrData4);
					return 0;
				}
			
				ptrData4.blank();
			} else if (ptrData4.recNo() != intExistingRec) {
				dhResult = ptrData4.go(intExistingRec);
				if (dhResult != 0) {
					mbAPIdbs.d4unlock(ptrData4);
					return 0;
				}
			}
			
			if (HeaderModifiedTable) {
				for (int i = 0; i <= HeaderFieldCount - 1; i++) {
					// A new record writes every header field; an existing one writes only fields
					// flagged as modified.
					if (intSaveState == -1 || get_HeaderFieldModified(i)) { //' Call for new record or read through has modified field
						strFr = get_HeaderFieldName(i) ;

                        strTo = HeaderTableName;
						strObj = get_HeaderData(i);
						
						// strTo is HeaderTableName and strTbl is its lower-case form, so a header
						// name that is not all lower case writes no fields here.
						if (strTo == strTbl && strFr.Length > 0) {
							mbAPIdbs.Dbs_Asg_Fld(ptrData4, strFr, strObj);
						}
					}
				}
			}
			
			if (intSaveState == -1) {
				dhResult = ptrData4.append();
			}
			
			// The lock is released whether or not flush succeeded; only a failed flush reports an
			// error and returns 0.
			dhResult = ptrData4.flush();
			mbAPIdbs.d4unlock(ptrData4);
			if (dhResult != 0) {
				mbAPIdbs.Dbs_Cbs_Err("DH.SaveData");
				return 0;
			}
			
			// The returned record number is what WriteData tests with "> 0" to decide between
			// commit and rollback.
			functionReturnValue = ptrData4.recNo();

			// Kept so WriteData can send the work order number (key value at index 1) in the
			// refresh message.
			mStrObjRefVals = putObjRefVals(strTbl);

            string strLTbl = string.Empty;
            string strLTblDotFld = string.Empty;
            string strData = string.Empty;
			string strQry = string.Empty;
			int intRC = 0;
			double [] intLocArr = new double[512 + 1];
			string strSql = string.Empty;
			bool bAdd = false;
			int intReplCntr = 0;
            Dictionary<int, string> dicrecnum = new Dictionary<int, string>();
			string strRecnum = string.Empty;
            string strLines = string.Empty;
            string strAtlTbl = string.Empty;
            string strAtlDotFld = string.Empty;
            string strAtlData = string.Empty;
			for (int i = 0; i <= LinesTableCount - 1; i++) {
				if (get_LinesModified(i)){
					strLTbl = get_LinesTableName(i);
					ptData4 = mbAPIdbs.Dbs_Opn_Tbl(0, mStrPathName, get_LinesTableName(i));
					dhResult = mbAPIdbs.d4lockFile(ptData4);
					
					// Attachment tables are always appended rather than matched to existing
					// records; atchmt rows get fresh record numbers through putKeyVal.
					if (string.Compare(strLTbl.ToLower(), "atchmt") == 0 || string.Compare(strLTbl.ToLower(), "attdtl") == 0) {
						mCurrentLine = 0;
						for (int j = 0; j <= get_LinesRowCount(i) - 1; j++) {
							mCurrentLine = mCurrentLine + 1;
							if (string.Compare(strLTbl.ToLower(), "atchmt") == 0) {
								//'set these to null and then putKeyVal will place their correct values depending on the existing record.
								PutValue("atchmt.recnum", "");
								putKeyVal(get_LinesTableName(i), "");
								// The new atchmt.recnum is remembered by line number so the attdtl
								// row at the same line can be given the same recnum later in this
								// loop; this relies on atchmt being saved before attdtl in the
								// lines table order.
								dicrecnum.Add(mCurrentLine, GetValue("atchmt.recnum"));
							}
							if (string.Compare(strLTbl.ToLower(), "attdtl") == 0) { //' if deleted
								if (isRowDeleted(i, mCurrentLine)) {
									decimal attachmentDetailRecord = ZalriRix.StringUtilities.MBString.Str_Num_Val(GetValue("attdtl.recnum"));
									string attachmentDirectory = GetValue("attdtl.target"); //' get the attachment value
									deleteAttachmentData(attachmentDetailRecord, attachmentDirectory);
								} else { //' else its added or edited
                                    string strRecNum = string.Empty;
                                    // An attdtl row with no matching atchmt line in this save is
                                    // not written.
                                    if (dicrecnum.TryGetValue(mCurrentLine, out strRecNum))
                                    {
                                        //' set attdtl.recnum
                                        PutValue("attdtl.recnum", strRecNum);
                                        //' set attdtl.attusr to the current user
                                        PutValue("attdtl.attusr", mbAPIGlobal.GetSession().userName);
                                        //' set attdtl.attdte to current date
                                        PutValue("attdtl.attdte", (mbAPIGlobal.CurDte()));
										//'CSBR-6856 copy attachment file
										string target = GetValue("attdtl.target");

										bool netResource = false;
										// The path is converted to UNC before copying so the
										// stored location is reachable from other machines when
										// the source is on a network drive.
										string convertedUNC = ZalriRix.FileUtilities.PathUtils.ConvertAttachmentPathToUNC(target, ref netResource);
                                     
										if (!SaveCopyOfAttachmentFile(ref convertedUNC)) {
											mbAPIdbs.Dbs_Cbs_Err("DH.SaveData");
											return 0;
										}

                                        //'strip off DBPath
                                        if (convertedUNC.Contains(mbAPIGlobal.GetDBPath()))
                                        {
                                            convertedUNC = convertedUNC.Substring(mbAPIGlobal.GetDBPath().Length);
                                        }

                                        PutValue("attdtl.target",convertedUNC); // to new attachment location
                                        //' write the attdtl record
                                        dhResult = ptData4.bottom();
                                        dhResult = ptData4.appendStart(0);
                                        ptData4.blank();
                                        for (int k = 0; k <= get_LinesFieldCount(i) - 1; k++)
                                        {
                                            strLTblDotFld = get_LinesFieldName(i, k);
                                            strData = get_LinesData(i, mCurrentLine - 1, k);
                                            mbAPIdbs.Dbs_Asg_Fld(ptData4, strLTblDotFld, strData);
                                        }
                                        dhResult = ptData4.append();
                                    }
								}
							}else {
                                dhResult = ptData4.bottom();
                                dhResult = ptData4.appendStart(0);
                                ptData4.blank();
                                for (int k = 0; k <= get_LinesFieldCount(i) - 1; k++)
                                {
                                    strLTblDotFld = get_LinesFieldName(i, k);
                                    strData = get_LinesData(i, mCurrentLine - 1, k);
                                    mbAPIdbs.Dbs_Asg_Fld(ptData4, strLTblDotFld, strData);
                                }
                                dhResult = ptData4.append();
							}
						}
					} else { //'Create a recArray for linkage to existing entries in the lines table data.
						string[] lines2LevelWithOutKeys = new string[getKeyVals(mvarHeaderInfo.name).GetUpperBound(0) + 1];
						bldImplicitLinesKeys(mvarLinesInfo[i].name, ref lines2LevelWithOutKeys);
                        strQry = mbAPIGlobal.fmtObjRefSql(get_LinesTableName(i), ref lines2LevelWithOutKeys);
                        strSql = mbAPIdbs.Dbs_Bld_Flds(strQry);
                        intSaveState = 0;
						intRC = mbAPIdbs.Dbs_Sql_Cbs(strQry, ref strAtlTbl, ref strAtlDotFld, ref strAtlData, ref strLines);
						// An empty strAtlTbl means the query could not be reduced to an AND
						// filter, so every record in the lines table is collected by a full scan
						// instead of a filtered relation.
						if (strAtlTbl == "") {//' If generated query relies on OR some Sage LineTable Queries
							intRC = ptData4.top();
							while (intRC == 0) {
								intSaveState = intSaveState + 1;
								// intLocArr starts with 513 slots (index 0 unused) and grows one
								// slot at a time past that, so large line tables are still fully
								// recorded.
								if (intSaveState > intLocArr.GetUpperBound(0)) {
									double[] size = new double[intSaveState + 1];
									Array.Copy(intLocArr, size, Math.Min(intLocArr.Length, size.Length));
									intLocArr=size;
                                }
								intLocArr[intSaveState] = ptData4.recNo();
								intRC = ptData4.skip(1);
							}
						} else {	//' The query relies on AND clause
                            mbCodeBase.Relate4set rs = new mbCodeBase.Relate4set(ptData4);
							rs.querySet(strAtlTbl);
							intRC = rs.top();
							while (intRC == 0) {
								intSaveState = intSaveState + 1;
								if (intSaveState > intLocArr.GetUpperBound(0)) {
									double[] size = new double[intSaveState + 1];
									Array.Copy(intLocArr, size, Math.Min(intLocArr.Length, size.Length));
									intLocArr = size;
                                }
								intLocArr[intSaveState] = ptData4.recNo();
								intRC = rs.skip(1);
                            }
							// The relation is freed only on this path; the full-scan path opens
							// none.
							dhResult = rs.free(0);
                        }

                        mCurrentLine = 0;
						intReplCntr = 0;
						for (int j = 0; j <= get_LinesRowCount(i) - 1; j++) {
                            mCurrentLine++;
                            
							if (mCurrentLine > get_LinesRowCount(i)) {
								break;
                            }
							
							bAdd = false;
							// intLocArr is 1-based and holds intSaveState existing record numbers,
							// so row j maps to intLocArr[j + 1]; once j reaches intSaveState there
							// is no existing record left and a new one is appended.
							if (j >= intSaveState) {//' intLocArrs ubound is one based so there will never be an j = inLocArr.GetUpperBound(0)
								dhResult = ptData4.appendStart(0);
								if (dhResult != 0) {
									mbAPIdbs.Dbs_Cbs_Err("DH.SaveData");
									return 0;
								}
								bAdd = true;
								strRecnum = "";
							} else {
								// An existing record is reused in position order and recalled in
								// case it was marked deleted by an earlier save, so line rows
								// overwrite the stored rows one for one.
								dhResult = ptData4.go((int)intLocArr[j + 1]);
								strRecnum = (j + 1).ToString();
								ptData4.recall();
							}
							
                            // Rows marked deleted are skipped without writing, and intReplCntr
                            // counts them so the trailing stored records that are no longer needed
                            // can be deleted afterwards.
                            while (isRowDeleted(i, mCurrentLine))
                            {
                                intReplCntr = intReplCntr + 1;
                                mCurrentLine++;
                            }
							if (mCurrentLine > get_LinesRowCount(i)) {
								break;
							}

							intExistingRec = ptData4.recNo();
							putKeyVal(get_LinesTableName(i), strRecnum);
							if (intExistingRec > 0) {
								dhResult = ptData4.go(intExistingRec);
							}

							for (int k = 0; k <= get_LinesFieldCount(i) - 1; k++) {
								strLTblDotFld = get_LinesFieldName(i, k);
								strData = get_LinesData(i, mCurrentLine - 1, k);
								mbAPIdbs.Dbs_Asg_Fld(ptData4, strLTblDotFld, strData);
							}
							if (bAdd) {
                                dhResult = ptData4.append();
							}
                        }

						//We ignore the deleted lines, so we have to minus the lines that are marked as deleted
                        for (int k = get_LinesRowCount(i) - intReplCntr + 1; k <= intSaveState; k++) {
							dhResult = ptData4.go((int)intLocArr[k]);
							// The record is blanked before deleteRec so its key values no longer
							// match the line query if the deleted record is later read or
							// recalled.
							ptData4.blank();
							ptData4.deleteRec();
                        }
					}

	                dhResult = ptData4.flush();
					dhResult = mbAPIdbs.d4unlock(ptData4);
				}
			}
			mbAPIdbs.Dbs_Cbs_Err("DH.SaveData");
			return functionReturnValue;
		}		
		
		/// <summary>
		/// Saves a DataHandler representation of any object to the database
		/// ie. calls SaveData. 
		/// If a new record is saved to the db, the function returns its instance number.
		/// If a previously saved record is modified, the function returns its instance number.
		/// </summary>
		public decimal SaveData() {
			return SaveData(0);
		}
		
        //'[ For service invoices, so that when they are deleted, the attachments associated with it are deleted as well.
        private bool deleteAttachmentData(decimal attachmentDetailRecord, string attachmentDirectory)
        {
            // Deletes the attdtl and atchmt records with the same record number in one
            // transaction, then removes the attachment folder from disk even if the commit failed.
            bool isSuccessful = false;

            isSuccessful = mbAPIdbs.Dbs_BeginTran("atchmt,attdtl");
            if (isSuccessful)
            {
                //Delete Attachment Detail
                string attachmentDetailSelectStatement = "Select recnum from attdtl Where recnum = " + attachmentDetailRecord.ToString();
                ZalriRix.DB.CBFunctions.Dbs_Qry_Del(dataPath, "attdtl", attachmentDetailSelectStatement);

                //Delete Attachment
                attachmentDetailSelectStatement = "Select recnum from atchmt Where recnum = " + attachmentDetailRecord.ToString();
                ZalriRix.DB.CBFunctions.Dbs_Qry_Del(dataPath, "atchmt", attachmentDetailSelectStatement);

                isSuccessful = mbAPIdbs.Dbs_CommitTran();

                RemoveAttachedDirectory(attachmentDirectory);
            }

            return isSuccessful;
        }
        //']

        public bool deleteData()
		{
			string xstrCurrentValue = string.Empty;
			string[] objtables = mbAPIGlobal.getObjTables(this);
			string allobjtables = string.Empty;
			for (int i = 0; i < objtables.Length; i++)
			{
				allobjtables = allobjtables + objtables[i] + ",";
			}
			if (allobjtables.Length > 0)
			{
				allobjtables = allobjtables.Substring(0, allobjtables.Length - 1);
			}
			bool tranBegun = mbAPIdbs.Dbs_BeginTran(allobjtables);
			if (!tranBegun)
			{
				return false;
			}

			//' Needs to delete the lines first before it gets the list of object recnums to delete
			string[] keys = new string[4];
			keys = getKeyVals(objtables[0], 1);
            for (int i = 1; i <= objtables.GetUpperBound(0); i++) {
				if (getLinesRowCount(objtables[i]) > 0) {
                    // attdtl rows are removed one by one through deleteAttachmentData so their
                    // copied files are also deleted; each call runs its own transaction inside the
                    // one begun above.
                    if (string.Compare(objtables[i].ToLower(), "attdtl") == 0) {
                            mCurrentLine = 0;
                            for (int r = 0; r <= getLinesRowCount(objtables[i]) - 1; r++) {
                                mCurrentLine = mCurrentLine + 1;
                                decimal attachmentDetailRecord = ZalriRix.StringUtilities.MBString.Str_Num_Val(GetValue("attdtl.recnum"));
                                string attachmentDirectory = GetValue("attdtl.target");//' get the attachment directory
                            
                                deleteAttachmentData(attachmentDetailRecord, attachmentDirectory);
                            }
                        
                        }
					else {
						xstrCurrentValue = mbAPIGlobal.fmtObjRefSql(objtables[i], ref keys);
						ZalriRix.DB.CBFunctions.Dbs_Qry_Del(dataPath, objtables[i], xstrCurrentValue);
                    }
                }
                               
            }
			
			//' Then revert back to the header key
			xstrCurrentValue = mbAPIGlobal.fmtObjRefSql(objtables[0], ref keys);
			ZalriRix.DB.CBFunctions.Dbs_Qry_Del(dataPath, objtables[0], xstrCurrentValue);

			bool tranCommitted = mbAPIdbs.Dbs_CommitTran();
			//        If work order is deleted fire a signal to client side dispatch board controller object manager
			if (tranCommitted && mStateHandler.publishData())
			{
                ZalriRix.RefreshManager.RefreshMessage m = new ZalriRix.RefreshManager.RefreshMessage(mbAPIGlobal.DtaPth, 
                        ZalriRix.RefreshManager.DispatchBoardRefreshArea.ServiceWorkOrders, 
                        ZalriRix.RefreshManager.NotificationCause.Deleted);
                
				if (keys != null && keys.Length >= 2)
                {
                    m.WorkOrderNumber = keys[1];
                }

				_monitor.Update(m);
			}
			return tranCommitted;
		}

		#endregion

		#region "Date Handler Functions" 

		/// <summary>
		/// Opens up header table associated with the db object being serviced by the data handler.
		/// </summary>
		/// <param name="strHdrTbl"></param>
        public mbCodeBase.Data4 dhOpen(string strHdrTbl) {
			string strPathName = mStrPathName;
			mbCodeBase.Data4 result = mbAPIdbs.Dbs_Opn_Tbl(0, strPathName, strHdrTbl);
			return result;
		}
		
		/// <summary>
		/// Creates a list of empty strings, of the correct size for a docuement ref
		/// for the lines table
		/// </summary>
		/// <param name="strLineTbl"></param>
		public string[] bldLinesQryKeys(string strLineTbl) {
            string[] strRet = new string[1];
			
			//' This gets the linenum,lineprt values from the lineprt table
			string[] key = bldLinesQryDefs(strLineTbl);
			int i = key.GetUpperBound(0);
			
			if (i > 0) {
				strRet = getKeyVals(strLineTbl);
				if (i != strRet.GetUpperBound(0)) {
					string[] sa_strRet = new string[i + 1];
					if (strRet != null) {
						Array.Copy(strRet, sa_strRet, Math.Min(strRet.Length, sa_strRet.Length));
					}
					strRet = sa_strRet;
				}
			} else {
				strRet = new string[1];
			}
			return strRet;
		}
		
		/// <summary>
		/// Returns an array of key values of a lines table in descending order. If a lines table
		/// only takes part in its own keyset, then extract the two value from the LineIndex array.
		/// </summary>
		/// <param name="strLineTbl"></param>
		public string[] bldLinesQryDefs(string strLineTbl)
		{
            string[] sa_ret = null;
            string[] strRet = new string[1];
			if (!isLineTable(strLineTbl) && ObjName != "DailyPayroll") {
                return strRet;
            }
            if (mFldLib.getIndex(strLineTbl + ".linnum") == 0) {
                return strRet;
            }
            
			switch (ObjName) {
			case "DailyPayroll":
				strRet = mFldLib.KeyFieldDef(HeaderTableName);
				sa_ret = new string[strRet.GetUpperBound(0)];
				if (strRet != null) {
					Array.Copy(strRet, sa_ret, Math.Min(strRet.Length, sa_ret.Length));
				}
				strRet = sa_ret;
				break;
			case "Takeoff":
			case "Budget":
			case "Proposal":
			case "Unitary Proposal":
				
				strRet = mFldLib.KeyFieldDef(strLineTbl);
				string[] sa_ret2 = new string[strRet.GetUpperBound(0)];
				if (strRet != null) {
					Array.Copy(strRet, sa_ret2, Math.Min(strRet.Length, sa_ret2.Length) );
				}
				strRet = sa_ret2;
				break;
			default:
				strRet = mFldLib.KeyFieldDef(HeaderTableName);
				break;
			}
			
			return strRet;
		}
		
        public bool bldImplicitLinesKeys(string strLineTbl, ref string[] strVals)
		{
			bool functionReturnValue = false;
			
			if (!isLineTable(strLineTbl) && ObjName != "DailyPayroll") {
				return functionReturnValue;
			}
			
			if (strLineTbl != "atchmt" && strLineTbl != "attdtl") {
				string[] strHKeyVals = getKeyVals(HeaderTableName, 1);
				string[] strDir = bldImplicitLinesDefs(strLineTbl);

				int intN = strDir.GetUpperBound(0);
				if (intN == 0 || intN > strHKeyVals.GetUpperBound(0) || (intN > strVals.GetUpperBound(0)) ) {
					return functionReturnValue;
                }
			
				for (int i = 1; i <= intN; i++) {
					strVals[i] = strHKeyVals[i];
				}

				// routin lines get one extra key naming the header table as the owning table.
				if (strLineTbl == "routin")	{
					string[] sa_strVals = new string[intN + 2];
					if (strVals != null) {
						Array.Copy(strVals, sa_strVals, Math.Min(strVals.Length, sa_strVals.Length) );
					}
					strVals = sa_strVals;
					strVals[intN + 1] = mbAPIGlobal.fmtSqlValue(mvarHeaderInfo.name, strLineTbl, "routbl");
				}
			} else if (strLineTbl == "atchmt") {
				//' srvjob, reccln
                strVals = new string[4];
				strVals[1] = GetValue("attdtl.recnum");
				strVals[2] = "srvinv";
                strVals[3] = GetValue("srvinv.recnum");
            } else if (string.IsNullOrEmpty(strVals[1])) {
                strVals = new string[2];
				strVals[1] = GetValue("attdtl.recnum");
            }
			
			return true;
		}
		
		public string[] bldImplicitLinesDefs(string strLineTbl) 
		{
            string[] functionReturnValue = null;
			string[] sa_functionReturnValue = new string[1];
			
			if (strLineTbl == "dlypyr") {
				sa_functionReturnValue = mFldLib.KeyFieldDef(strLineTbl);
				string[] sa_sa_functionReturnValue = new string[sa_functionReturnValue.GetUpperBound(0) ];
				if (sa_functionReturnValue != null) {
					Array.Copy(sa_functionReturnValue, sa_sa_functionReturnValue, Math.Min(sa_functionReturnValue.Length, sa_sa_functionReturnValue.Length));
				}
				sa_functionReturnValue = sa_sa_functionReturnValue;
			}
			
			int intN = 0;
			if (isLineTable(strLineTbl)) {
				functionReturnValue = mFldLib.KeyFieldDef(HeaderTableName);
				intN = functionReturnValue.GetUpperBound(0) ;
				sa_functionReturnValue = mFldLib.KeyFieldDef(strLineTbl);
				//A sepcial case have been added to support Service invoice attachments, which don't require detail line numbers.
                if (!(strLineTbl == "atchmt")) {
                    string[] name = new string[intN + 1];
                    if (sa_functionReturnValue != null) {
                        Array.Copy(sa_functionReturnValue, name, Math.Min(sa_functionReturnValue.Length, name.Length));
                    }
                    sa_functionReturnValue = name;
                }
			} else {
				//'non-valid implicitly linked lines table
                sa_functionReturnValue = new string[1];
			}
			return sa_functionReturnValue;
		}

		/// <summary>
		/// For line tables, assigns the link to the header key and the next line number within the
		/// matching keyset; for atchmt it also allocates a record number and links to srvinv and
		/// reccln.
		/// </summary>
		public bool putKeyVal(string strTblName, string strRecnum) {
			bool functionReturnValue = false;
			string strPayDate = string.Empty;
			string strQry = string.Empty;
			int intCount = 0;

            if (strTblName == "dlypyr") {
				// The header field index is offset into mvarHeader from the field library's header
				// index.
				strPayDate = get_HeaderData((mvarHeaderInfo.index - 1) + mFldLib.getIndex("dlypyr.paydte"));
				// Daily payroll lines are numbered by counting existing rows with the same pay
				// date and adding one.
				strQry = "Select linnum From dlypyr " + " Where paydte = #" + strPayDate.Replace("#", "") + "#";
				intCount = ZalriRix.DB.CBFunctions.Dbs_Qry_Cnt(dataPath, strQry);
				intCount = intCount + 1;
				functionReturnValue = PutValue("dlypyr.linnum", intCount.ToString() );
                // lineid gets a new GUID as 32 upper-case hex characters with no dashes.
                string strAdjdPrcUID = System.Guid.NewGuid().ToString();
                strAdjdPrcUID = strAdjdPrcUID.Replace("-", "").ToUpper();
                functionReturnValue = PutValue("dlypyr.lineid", strAdjdPrcUID);
                return functionReturnValue;
			}
			
			if (string.Compare(strTblName.ToLower(), "routin") == 0) {
				PutValue("routin.routbl", HeaderTableName);
            } else if (string.Compare(strTblName.ToLower(), "atchmt") == 0) {
				//' attachment recnum field is a required index - am going to assign its value from numbering our own instances
				string attachmentRecord = GetValue("atchmt.recnum");
				if (attachmentRecord.Length == 0) {
					mbCodeBase.Data4 attachmentRecordTable = dhOpen("atchmt");
					attachmentRecordTable.select("recnum");
					string lastUsedAttachmentRecord = string.Empty;
					// Deleted records at the end are skipped backwards so the next number follows
					// the highest live record; if all are deleted numbering restarts at 1.
					if (attachmentRecordTable.bottom() == 0) {
						int rCode = 0;
						while (rCode == 0) {
							if (attachmentRecordTable.deleted() == 1) {
								rCode = attachmentRecordTable.skip(-1);
							} else {
								lastUsedAttachmentRecord = (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Fld_Val(0, attachmentRecordTable, "recnum", 0)) + 1).ToString();
								break;
							}
                        }
						
						if (lastUsedAttachmentRecord.Length == 0) {
							lastUsedAttachmentRecord = "1";
						}
                    //' here we have the highest record number, but we have to skip the DELETED ones because we have no packing routine to keep
                    //' all existing data joined sequentially.
                    } else {
                    	//' empty table case
						lastUsedAttachmentRecord = "1";
                    }

                    PutValue("atchmt.recnum", lastUsedAttachmentRecord);
                }

				PutValue("atchmt.tblnme", "srvinv");
				PutValue("atchmt.tblrec", GetValue("srvinv.recnum"));
				PutValue("atchmt.prntbl", "reccln");
				PutValue("atchmt.prnrec", GetValue("srvinv.clnnum"));
			}
			
			string keyReference = string.Empty;
            if (!isLineTable(strTblName)) {
				if (strRecnum.Length > 0) {
					keyReference = mFldLib.KeyFieldName(strTblName);
					if (keyReference.Length > 0 && GetValue(keyReference).Length == 0) {
						PutValue(keyReference, strRecnum);
					}
				}
				return functionReturnValue;
			}
			
            string tableDotField = string.Empty;
            string rkNums = string.Empty;
            string tblKeyField = string.Empty;

            if (string.Compare(strTblName.ToLower(), "atchmt") != 0 && string.Compare(strTblName.ToLower(), "attdtl") != 0) {
                if (strRecnum.Length == 0) {
                    tblKeyField = mFldLib.KeyFieldName(HeaderTableName ); 
                    if (tblKeyField.Trim().Length > 0) {
                        if (string.Compare(strTblName.ToLower(), "routin") == 0)  {
                            tableDotField = "routin.rourec";
                        }
						else {
							tableDotField = mFldLib.KeyFieldName(strTblName);
						}

						rkNums = GetValue(tblKeyField);
						PutValue(tableDotField, rkNums);
                    }
				}

					string[] s22 = new string[1];
					s22 = bldLinesQryKeys(strTblName);
					int ksi = findKeyset(strTblName, ref s22);
					if (ksi == 0) {
						ksi = addKeyset(findLineTable(strTblName), s22);
					}
					// The line number is per keyset: the keyset's current line number plus one,
					// which is then stored back.
					int ncln = advanceKeysetLine(strTblName, ksi);
					PutValue(strTblName + ".linnum", ncln.ToString().Trim());
            }

            return true;

		}

		/// <summary>
		/// Calls putKeyVal with an empty record number
		/// </summary>
		/// <param name="strTblName"></param>
		public bool putKeyVal(string strTblName) {
			return putKeyVal(strTblName, "");
		}
		
		/// <summary>
		/// Returns an SQL string which can be used to retrieve instanced
		/// records from the Layer 2 objects
		/// </summary>
		public string objRefSql(string strTblName) {
			string[] intKeyVals = new string[4];
			intKeyVals = getKeyVals(strTblName, 1);
			string[] strKeyList = mFldLib.KeyFieldDef(strTblName);
			string strKeys = string.Empty;


            for (int i = 1; i <= strKeyList.GetUpperBound(0); i++) {
				if (strKeys.Length == 0 ) {
					strKeys = " ";
				} else {
					strKeys = strKeys + ", ";
				}
				strKeys = strKeys + strTblName + "." + strKeyList[i];
			}
			strKeys = strKeys + " ";

			string strSqlStr = string.Empty;
			strSqlStr = mbAPIGlobal.fmtObjRefSql(strTblName, ref intKeyVals, strKeys);
			return strSqlStr;
		}

		/// <summary>
		/// Returns all matching keyvals
		/// </summary>
		/// <param name="strTblName"></param>
		private string[] putObjRefVals(string strTblName) {
			return getKeyVals(strTblName);
		}
		
        /// <summary>
        /// Opens a resultset for the record matching the current key values of a table.
        /// </summary>
        /// <param name="strTblName"></param>
        /// <param name="rs"></param>
        public void putObjRef(string strTblName, ref mbAPIResultset rs) {
			string[] intKeyVals = new string[4];
			intKeyVals = getKeyVals(strTblName, 1);
			string[] strKeyList = mFldLib.KeyFieldDef(strTblName);
			string strKeys = string.Empty ;

            for (int i = 1; i <= strKeyList.GetUpperBound(0); i++) {
				if (strKeys.Length == 0) {
					strKeys = " ";
				} else {
					strKeys = strKeys + ", ";
				}
				strKeys = strKeys + strTblName + "." + strKeyList[i] ;
            }
			strKeys = strKeys + " ";
			
            string strSqlStr = mbAPIGlobal.fmtObjRefSql(strTblName, ref intKeyVals, strKeys);
            if (strSqlStr.Length > 0) {
                rs = null;
                rs = new mbAPIResultset();
                bool bWithUI = true;
                rCode = rs.openSQL(strSqlStr, bWithUI);
            }
        }

		private string[] getLineKeyValsForIndex(string lineTbl, int lineIndex, int cfmt)
		{
            string[] curVals = null;
			int curline = mCurrentLine;
			mCurrentLine = lineIndex;
			curVals = getKeyVals(lineTbl, cfmt);
			mCurrentLine = curline;
			return curVals;
		}

		private string[] getLineKeyValsForIndex(string lineTbl, int lineIndex)
		{
			return getLineKeyValsForIndex(lineTbl, lineIndex, 0);
        }

        /// <summary>
        /// Returns list of key vals for current line
        /// cFmt = 0 - Normal (in dictionary order)
        /// 1 - SQL Formatted (ie surrounded by quotes or # signs etc)
        /// 2 - Raw Formatted
        /// </summary>
        /// <param name="strTbl"></param>
        /// <param name="cfmt"></param>
        public string[] getKeyVals(string strTbl, int cfmt)
        {
            // Results are 1-based: index 0 stays null and key i of the table goes at index i.
            string[] functionReturnValue = new string[1];
            string[] sa_functionReturnValue = new string[1];

            if (strTbl.Length == 0)
            {
                strTbl = mvarHeaderInfo.name;
            }
			
			//2012/02/08 CSBR-7213
			if (isLineTable(strTbl))
			{
				// A lines table with no loaded rows returns null rather than an empty array;
				// callers that call GetUpperBound on the result will throw.
				if (getLinesRowCount(strTbl) == 0)
				{
					return null;
				}
			}

            sa_functionReturnValue = mFldLib.KeyFieldDef(strTbl);

			string strKey = string.Empty;

			string strKeyVal = string.Empty;
			
            for (int i = 1; i <= sa_functionReturnValue.GetUpperBound(0); i++)
            {
                strKey = sa_functionReturnValue[i];
                strKeyVal = GetValue(strTbl + "." + strKey) ;

				switch (cfmt) {
				case 1:
					strKeyVal = mbAPIGlobal.fmtSqlValue(strKeyVal, strTbl, strKey);
					break;
				case 2:

					strKeyVal = mbAPIGlobal.fmtRawValue(strKeyVal, strTbl, strKey);
					break;
				case 0:

					// Format 0 normalises numeric keys through Str_Num_Val so "007" and "7"
					// compare equal.
					if (mbAPIGlobal.GetFldLib().isNumType(strTbl + "." + strKey)) {
						strKeyVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(strKeyVal).ToString(); 
                    }
					break;

			}

                string[] sa_ret = new string[i + 1];
                if (functionReturnValue != null)
                {
                    Array.Copy(functionReturnValue, sa_ret, Math.Min(functionReturnValue.Length, sa_ret.Length));
                }
                functionReturnValue = sa_ret;
                functionReturnValue[i] = strKeyVal;
            }
			return functionReturnValue;
		}

		public string[] getKeyVals(string strTbl) {
			return getKeyVals(strTbl, 0);
		}

		public string[] getKeyVals() {
			return getKeyVals("", 0);
		}

		/// <summary>
		/// For the given lines table and keyvals find the current line in the DH
		/// </summary>
		/// <param name="strLineTbl"></param>
        /// <param name="strVals"></param>
		public int findLinesRowByKeyVals(string strLineTbl, string[] strVals) {
			int functionReturnValue = 0;
			int j;
			//'Check current line matching
			int k = -1;

            for (j = 0; j <= mvarLinesTables; j++) {
				if (strLineTbl == mvarLinesInfo[j].name) {
					k = j;
					break;
                }
			}
			
			if (k < 0) {
				return functionReturnValue;
            }
			
			int n = strVals.GetUpperBound(0);
			bool fnd = false;
			string[] s = new string[1];

            for (int i = 0; i <= mvarLinesInfo[k].RowCount - 1; i++) {
				fnd = false;
				s = new string[1];
				s = getLineKeyValsForIndex(mvarLinesInfo[k].name, i + 1);
				for (j = 1; j <= n; j++)
				{
					// Only indices 1 to n are compared, since index 0 of key arrays is unused; fnd
					// true means a mismatch.
					if (s[j] != strVals[j])
					{
						fnd = true;
						break;
                    }
				}
				if (!fnd) {
					functionReturnValue = i + 1;
					break;
				}
			}
			
			return functionReturnValue;
		}

		public int findKeyset(string strLineTable, ref string[] strVals) {
			int functionReturnValue = 0;
			try { 
				int lt = 0;

				lt = findLineTable(strLineTable);
				if (lt < 0) {
					return 0 ;
                }
				// Keyset slot 0 is a placeholder created by Init, so real keysets start at 1 and a
				// return of 0 means not found.
				for (int i = 1; i <= mvarLinesInfo[lt].keyset.GetUpperBound(0); i++) {
					if (mbAPIGlobal.matchStringArrays(strVals, mvarLinesInfo[lt].keyset[i].strKeys)) {
						functionReturnValue = i;
						break;
                    }
				}
			} catch {}
			return functionReturnValue;
		}

		public bool incrementKeysetCount(int iLineTable, int iKeyset) {
			bool functionReturnValue = false;
			try {
				if (iLineTable < 0 || iLineTable >= mvarLinesTables ) {
					return functionReturnValue;
                }
				
				if (iKeyset < 1 || iKeyset > mvarLinesInfo[iLineTable].keyset.GetUpperBound(0)) {
					return functionReturnValue;
                }
				mvarLinesInfo[iLineTable].keyset[iKeyset].nLines = mvarLinesInfo[iLineTable].keyset[iKeyset].nLines + 1;

				//'[ Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
				setKeysetMapping(ref mvarLinesInfo[iLineTable].keyset[iKeyset].currLineMapping, mCurrentLine);
				//']
				
				functionReturnValue = true;
			} catch {}
			return functionReturnValue;
		}

		/// <summary>
		/// Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
		/// Find the current line of the DH table that corresponds to a keyset index for a particular lines table keyset
        /// </summary>
        /// <param name="strLineTable"></param>
        /// <param name="keysetIndex"></param>
        /// <param name="lineIndex"></param>
		public int getDHCurrentLineForKeysetIndex(string strLineTable, int keysetIndex, int lineIndex) {
			int functionReturnValue = 0;
			int lt = findLineTable(strLineTable);
			functionReturnValue = -1;
			if (lt < 0) {
				return functionReturnValue;
			}
			// The keyset and the line index are both 1-based; index 0 of the mapping returns 0.
			if (keysetIndex > mvarLinesInfo[lt].keyset.GetUpperBound(0)) {
				return functionReturnValue;
			}
			if (lineIndex > mvarLinesInfo[lt].keyset[keysetIndex].currLineMapping.nUsedLength) {
				return functionReturnValue;
			}
			return mvarLinesInfo[lt].keyset[keysetIndex].currLineMapping.nDataMappingArray[lineIndex];
		}
	
	    //' Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
		private void setKeysetMapping(ref KeySetMappingInfo curr, int index ){
			// The mapping buffer doubles when full; the slot count is nAllocLength + 1 because
			// index 0 is unused. For example 10 used of 10 grows to 20, an array of 21.
			if (curr.nUsedLength == curr.nAllocLength) {
				curr.nAllocLength = curr.nAllocLength * 2;
				int [] newbuf = new int[curr.nAllocLength + 1];
				if (curr.nDataMappingArray != null) {
					Array.Copy(curr.nDataMappingArray, newbuf, Math.Min(curr.nDataMappingArray.Length, newbuf.Length));
				}
				curr.nDataMappingArray = newbuf;
			}
			curr.nUsedLength = curr.nUsedLength + 1;
			curr.nDataMappingArray[curr.nUsedLength] = index;
        }
        
        //' Added for CSBR-7269: Grouping of Work Instructions/Operations with Select Test in DD
        private void initialiseKeysetMapping(ref KeySetMappingInfo curr, int initialLength) {
			curr.nAllocLength = initialLength;
			curr.nUsedLength = 0;
			curr.nDataMappingArray = new int[initialLength + 1];
        }

		public int addKeyset(int iLineTable, string[] strVals) {
			int functionReturnValue = 0;
			try {
				if (iLineTable < 0 || iLineTable >= mvarLinesTables) {
					return functionReturnValue;
				}
				int curMax = 0;
				curMax = mvarLinesInfo[iLineTable].keyset.GetUpperBound(0) + 1;
				KeySetInfo[] kvs = new KeySetInfo[curMax + 1];
				if (mvarLinesInfo[iLineTable].keyset != null) {
					Array.Copy(mvarLinesInfo[iLineTable].keyset, kvs, Math.Min(mvarLinesInfo[iLineTable].keyset.Length, kvs.Length));
				}
				mvarLinesInfo[iLineTable].keyset = kvs;
				mvarLinesInfo[iLineTable].keyset[curMax].strKeys = strVals;
				mvarLinesInfo[iLineTable].keyset[curMax].nLines = 1;
				mvarLinesInfo[iLineTable].keyset[curMax].nCurLineNum = 0;

				// New keysets start with a 10-entry mapping; the header keyset and slot 0 start at
				// 0 and would double 0 to 0.
				initialiseKeysetMapping(ref mvarLinesInfo[iLineTable].keyset[curMax].currLineMapping, INITIAL_LINEBUFFER_SIZE);
				setKeysetMapping(ref mvarLinesInfo[iLineTable].keyset[curMax].currLineMapping, mCurrentLine);
				functionReturnValue = curMax;
			} catch {}
			return functionReturnValue;
		}
		public int getKeysetCount(string strTbl, string[] strKeyVals) {
			int index = findKeyset(strTbl, ref strKeyVals);
			return getKeysetCountByIndex(strTbl, index);
		}
		public int getKeysetCountByIndex(string strTbl, int index) {
			if (index < 0) {
				return 0;
            }
			// findKeyset returns 0, never a negative, when nothing matches, so this reads the
			// placeholder keyset.
			return mvarLinesInfo[findLineTable(strTbl)].keyset[index].nLines;
		}
		public int findKeysetLineNum(string strTbl, string[] strKeyVals) {
            int index = findKeyset(strTbl, ref strKeyVals);
			if (index < 0) {
				return 0;
            }
            return mvarLinesInfo[findLineTable(strTbl)].keyset[index].nCurLineNum;
		}
		public int getKeysetLineNum(string strTbl, int k) {
			int functionReturnValue = 0;
			try { 
				int lt = 0;
				lt = findLineTable(strTbl);
				if (lt > -1) {
					functionReturnValue = mvarLinesInfo[lt].keyset[k].nCurLineNum;
				}
			} catch {}
			return functionReturnValue;
        }

		public bool setKeysetLineNum(string strTbl, int k, int n) {
			bool functionReturnValue = false;
			try {
				int lt = 0;
				lt = findLineTable(strTbl);
				if (lt > -1) {
					mvarLinesInfo[lt].keyset[k].nCurLineNum = n;
					functionReturnValue = true;
				}
			} catch {}
			return functionReturnValue;
		}
		public int advanceKeysetLine(string strTblName, int iKeyset) {
			int nline = 0;
			nline = getKeysetLineNum(strTblName, iKeyset);
			nline = nline + 1;
			setKeysetLineNum(strTblName, iKeyset, nline) ;
			return nline;
		}
		/// <summary>
		/// Returns the highest keyset index of a lines table
		/// </summary>
		/// <param name="strTblName"></param>
		public int getKeysetSize(string strTblName) {
			int size = 0;
			int maxkeynum = 0;
			try {
				size = findLineTable(strTblName);
				if (size > -1) {
					maxkeynum = mvarLinesInfo[size].keyset.GetUpperBound(0);
                }
			} catch {}
			return maxkeynum;
        }

        public string[] getKeysetVals(string strTable, int ksi) {
            string[] functionReturnValue = new string[1];
			int lt = findLineTable(strTable);
			if (lt < 0) {
				return functionReturnValue;
            }
			if (ksi < 1 || ksi > mvarLinesInfo[lt].keyset.GetUpperBound(0)) {
				return functionReturnValue;
            }
            functionReturnValue = new string[mvarLinesInfo[lt].keyset[ksi].strKeys.Length];
			mvarLinesInfo[lt].keyset[ksi].strKeys.CopyTo(functionReturnValue, 0);
			return functionReturnValue;
		}

		public int findRec(string strTbl, string[] strVals) {
            int functionReturnValue = 0;

            int rc = 0;
			string[] objectType = new string[2];
			string[] strKeyVals = new string [3];

			string[] xstrKeyList = mFldLib.KeyFieldDef(strTbl);
			string xstrKeys = string.Empty;
            for (int i = 1; i <= xstrKeyList.GetUpperBound(0); i++) {
				if (xstrKeys.Length > 0) {
					xstrKeys = xstrKeys + ", ";
				}
				xstrKeys = xstrKeys + " " + strTbl + "." + xstrKeyList[i];
		    }

			string xstrSqlStr = mbAPIGlobal.fmtObjRefSql(strTbl, ref strVals, xstrKeys);

			if (xstrSqlStr.Trim().Length == 0) {
				return functionReturnValue;
            }

			int hh = 0;
			xstrKeys = mbAPIdbs.Dbs_Bld_Flds(xstrSqlStr);
			int ww = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(xstrKeys, ",") + 1;

			objectType = new string[ww + 1];
			// At most 10 key values fit the query buffers.
			int MAX = 10;
			int[] lpView = new int[MAX + 1];
            strKeyVals = new string[MAX + 1];
            int NumLog = 0;
            bool bView = true;

            rc = mbAPIdbs.Dbs_Opn_Qry(-1, mStrPathName, xstrSqlStr, objectType, ref xstrKeys, ref NumLog, ref lpView, ref strKeyVals, ref hh, bView);

            // -1 from the query means a record matched, and the table's current record number is
            // then returned.
            if (rc == -1) {
                mbCodeBase.Data4 hTable4 = dhOpen(strTbl);
                int lxRecnum = hTable4.recNo() ;
                if (lxRecnum > 0) {
                    functionReturnValue = lxRecnum;
                }
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Checks whether the object is locked against modification or deletion.
		/// </summary>
		/// <param name="strObjName"></param>
		/// <param name="strVerb"></param>
		public bool isLockedObj(string strObjName, string strVerb)
		{
			bool functionReturnValue = false;
			if (mFldLib.isLineTblObj(strObjName)) {
				return functionReturnValue;
			}
			
			if (!(strVerb == "Mod" || strVerb == "Del")) {
				return functionReturnValue;
			}

			string strM = mFldLib.Table(strObjName);
			
            int nLocked = 0;
			
			if (mFldLib.isField(strM + ".lckedt")) {
				nLocked = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(GetValue(strM + ".lckedt"));
				// A lock flag that was changed in this edit does not block, so the object can be
				// saved while unlocking.
				if (nLocked == 1 && get_HeaderFieldModified(findHdrFld(strM + ".lckedt"))) {
					return false;
                }
				functionReturnValue = nLocked == 1;
			}
			return functionReturnValue;
		}

		public decimal GetColumnTotal(string strTableDotField) {
            decimal functionReturnValue = 0;
            functionReturnValue = 0;
			string strTableName = strTableDotField.Substring(0, strTableDotField.IndexOf('.') );
			string strFieldName = strTableDotField.Substring(strTableDotField.IndexOf('.') + 1);
            for (int i = 0; i <= mvarLinesTables - 1; i++) {
				if (mvarLinesInfo[i].RowCount > 0 && mvarLinesInfo[i].name.ToUpper() == strTableName.ToUpper() ) {
                    for (int j = 0; j <= mvarLinesInfo[i].FieldCount - 1; j++) {
						if (strTableDotField.ToUpper() == mFldLib.TableDotField(mvarLinesInfo[i].index + j)) {
                            for (int k = 0; k <= mvarLinesInfo[i].RowCount - 1; k++) {
								functionReturnValue = functionReturnValue + ZalriRix.StringUtilities.MBString.Str_Num_Val(mvarLinesData[i].fieldData[j, k].data);
							}
							return functionReturnValue;
						}
					}
				}
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Validate field entry
		/// </summary>
		/// <param name="intFieldIndex"></param>
		/// <param name="strValue"></param>
		public bool FieldValidate(int intFieldIndex, ref string strValue) {
			bool functionReturnValue = false;
			string strTel = string.Empty;

            functionReturnValue = true;
			// A blank value passes unless the field is required.
			if (strValue.Trim() == "") {
				if (mFldLib.Required("", intFieldIndex) == 1) {
					return false;
	            }
                return true;
            }

            // Had to add "I" to fix this behaviour: CSBR-7082 (Book-766:Number index value accepts only '0' and not '1' when imported).
			var type = mFldLib.FieldType("", intFieldIndex);
			switch (type) {
				case "A": //' BSB
					if (mbAPIdbs.Frm_Vld_Bnk(ref strValue) != 0) {
						functionReturnValue = false;
					}
					break;
				case "B": 
					if (mbAPIdbs.Frm_Vld_Drt(strValue) != 0) {
						functionReturnValue = false;
					}
					break;
				case "C": 
					if (mbAPIdbs.ValidateCharacter(ref strValue, intFieldIndex) != 0) {
						functionReturnValue = false;
	                }
					break;
				case "D":
					strValue = ZalriRix.DateUtilities.MBDate.FormatDate(strValue);
					if (strValue == String.Empty) {
						functionReturnValue = false;
					}
					break;
				case "F": 
					if (strValue.Trim().Length > 0) {
						if (!Mod_fil.Exist(strValue)) {
							functionReturnValue = false;
						}
					}
					break;
				case "I": 
					// Integer fields allow only the digits 0 to 9; signs and separators are
					// rejected.
					if (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, strValue, "0123456789")) {
						functionReturnValue = false;
					}
					break;
				case "M": 
					functionReturnValue = true;
					break;
				case "N": 
				case "X": 
					if (mbAPIdbs.ValidateNumber(ref strValue, intFieldIndex) != 0) {
						functionReturnValue = false;
					}
					break;
				case "G": //' SOCIAL SECURITY CHECKING......
					if (mbAPIdbs.Frm_Vld_Soc(ref strValue)) {
						functionReturnValue = false;
					}
					break;
				case "P": 
					//'[ Validate and formatting of a phone number
					strTel = mbAPIdbs.Frm_fmt_Phn(ref strValue);
					if (strTel == "") {
						functionReturnValue = false;
						break;
					}
					strValue = strTel;
					break;

				case "R": //' Format terms
					strValue = strValue.ToUpper();
					if (mbAPIdbs.ValidateTerms(ref strValue)) {
						functionReturnValue = false;
					}
					break;

				case "S": 
					int statelistindex = mFldLib.RequiredQuickListMatch("", intFieldIndex);
					string tableDotField = mFldLib.TableDotField(intFieldIndex);

					if (mbAPIdbs.Frm_Vld_Ste(ref strValue, statelistindex, tableDotField) != 0) {
						functionReturnValue = false;
					}
					break;

				case "T": 
					if (mbAPIdbs.Frm_Vld_Tim(ref strValue) != 0) { //' Format time
						functionReturnValue = false;
					}
					break;

				case "Y": 
					if (mbAPIdbs.Frm_Vld_Yes(ref strValue) != 0) {
						functionReturnValue = false;
					}
					break;

				case "Z": //postal code
					var isUK = false;
					// Edition 0 is treated as the UK edition for postal code formatting.
					if ((int) Mod_Gate.GetProductEdition() == 0) {
                        isUK = true;
					}

					strValue = ZalriRix.StringUtilities.MBString.FormatPostalCode(strValue, isUK);
					// A result of 0 from the quick-list check is treated as invalid, unlike the
					// other checks where non-zero fails.
					if (mbAPIdbs.Frm_Txt_Qlt(mFldLib.TableDotField(intFieldIndex), mFldLib.RequiredQuickListMatch("", intFieldIndex), ref strValue) == 0) {
						functionReturnValue = false;
					}
					break;
            }
			
			return functionReturnValue;
		}

		public int validateObject(string strVerb, mbAPIErrorHandler eh) {
			int functionReturnValue = 0;
			if (!mbAPIGlobal.isDHVerb(strVerb)) {
				functionReturnValue = 12800;
				eh.SetError(functionReturnValue);
				return functionReturnValue;
			}
            
			// Queries check only job-level access; lock and reference checks apply to changes.
			if (strVerb == "Qry") {
                //keeping the job-level security here means that the user will have to enter the wo/job number first before appearing
                //modified to not displaying any data.
				if (mbAPIGlobal.UserSubjectToJobLevelSecurity && BlockAccessToJobRelatedData()) {
				    functionReturnValue = 14202;
				    eh.SetError(functionReturnValue);
				    // Access errors return -1 after setting error 14202, not the error number.
				    return -1;
				}
				return 0;
            }
			
			if (isLockedObj(ObjName, strVerb)) {
				functionReturnValue = 12804;
				eh.SetError(functionReturnValue, ObjName);
				return functionReturnValue;
			}
            int lvr = 0;

            if (strVerb == "Del") {
				lvr = validateDeleteReferences(eh);
				
                if (lvr != 0) {
                    return lvr;
                }
				//When any user preforms (on any database) an update to any records that are linked to a job
				//need to make sure that the current users has access to the job that will be updated
				if (mbAPIGlobal.UserSubjectToJobLevelSecurity &&  BlockAccessToJobRelatedData()) {
					functionReturnValue = 14202;
					eh.SetError(functionReturnValue);
					return -1;
				}
				if (ObjName.ToUpper() == "SUBCONTRACT" ||ObjName.ToUpper() == "CHANGEORDER") {

					return mStateHandler.validateObj(strVerb, eh);
				}
				return lvr;

			}
			return mStateHandler.validateObj(strVerb, eh);
        }
        
		/// <summary>
		/// Returns true when the header or any lines row holds a job reference the user may not
		/// access. The job link is recnum for the job table, otherwise the field
		/// GetFieldRelatedToJob reports.
		/// </summary>
		private bool BlockAccessToJobRelatedData()  
		{
			bool accessDenied = false;
			string keyField = string.Empty;
			
			//'The keyfield will be to "recnum" in the case of the job or out-of-job workorder (instantiation for unattached complaint/incident).
			//'Otherwise, a foreign key will be assigned that will correspond to a link object (bldt, reccln etc).
			if (mbAPIGlobal.UserSubjectToJobLevelSecurity)
            {
				if(this.HeaderTableName.ToUpper() == "ACTREC")//'Object is a job
				{
					keyField = "recnum";
				}
				else //'Object is not a job
				{
					//'Get the key relation to job (if any exists).
					keyField = ZalriRix.DB.DataFunctions.GetFieldRelatedToJob(this.HeaderTableName);
				}								
			}

			if (keyField.Length > 0)
			{
                for (int headerIndex = 0; headerIndex <= this.HeaderFieldCount - 1; headerIndex++)
                {
                    string tableDotField = this.get_HeaderTableDotFieldName(headerIndex);
                    string fieldValue = this.get_HeaderData(headerIndex);

                    if (tableDotField.ToUpper() == this.HeaderTableName.ToUpper() + "." + keyField.ToUpper())
                    {
                        if (!ZalriRix.DB.DataFunctions.HasAccessToJobRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValue)))
                        {
                            return true;
                        }
                    }
                } 
			}

			//'Check for recordset changes. 
                for (int linesIndex = 0; linesIndex <= this.LinesTableCount - 1; linesIndex++)
				{
					keyField = string.Empty;
					if (mbAPIGlobal.UserSubjectToJobLevelSecurity) {
						//'Get the key relation to job (if any exists).
						keyField = ZalriRix.DB.DataFunctions.GetFieldRelatedToJob(this.get_LinesTableName(linesIndex));
					}

                    if (keyField.Length > 0)
					{
                        for (int linesRow = 0; linesRow <= this.get_LinesRowCount(linesIndex) - 1; linesRow++)
                        {
                            for (int linesField = 0; linesField <= this.get_LinesFieldCount(linesIndex) - 1; linesField++)
                            {
                                string fieldValue = this.get_LinesData(linesIndex, linesRow, linesField);
                                string tableDotField = this.get_LinesTableDotFieldName(linesIndex, linesField);

                                if (tableDotField.ToUpper() == this.get_LinesTableName(linesIndex).ToUpper() + "." + keyField.ToUpper())
                                {
                                    if (!ZalriRix.DB.DataFunctions.HasAccessToJobRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(fieldValue)))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
				}

			return accessDenied;
		}

		public int validateFields(string strVerb, mbAPIErrorHandler eh) {
			return mStateHandler.validateFields(strVerb, eh);
		}

        public string[] getObjVals() {
			// Valid only after a save, because mStrObjRefVals is set by SaveData.
			string[] sa_objVals = new string[mStrObjRefVals.Length];
			mStrObjRefVals.CopyTo(sa_objVals, 0);
			return sa_objVals;
		}

		/// <summary>
		/// Calculates the global fields, then the fields of the object state handler
		/// </summary>
		/// <param name="errHandler"></param>
		public int calculateFields(mbAPIErrorHandler errHandler) {
			int functionReturnValue = 0;
			functionReturnValue = calculateFieldsGlobal();
			if (functionReturnValue != 0)
			{
				return functionReturnValue;
			}
			return mStateHandler.calculateFields(errHandler);
		}
		
		public int calculateFieldsGlobal() {
			string currDteFld = string.Empty;

			if (mFldLib.isField(mvarHeaderInfo.name + ".usrnme")) {
				if (mFldLib.isField(mvarHeaderInfo.name + ".entdte")) {
					// The entry date is filled only while it is empty, so the user and date are
					// stamped once on entry; edit-date fields are stamped on every call.
					if (string.Compare(GetValue(mvarHeaderInfo.name + ".entdte").ToLower(), "") == 0) {
						currDteFld = mvarHeaderInfo.name + ".entdte";
					} else {
						currDteFld = "";
                    }
                } else if (mFldLib.isField(mvarHeaderInfo.name + ".edtdte")) {
					currDteFld = mvarHeaderInfo.name + ".edtdte";
				} else if (mFldLib.isField(mvarHeaderInfo.name + ".lstedt")) {
					currDteFld = mvarHeaderInfo.name + ".lstedt";
				} else {
					currDteFld = "";
                }
            
				if (string.Compare(currDteFld.ToLower(), "") != 0) {
					PutValue(mvarHeaderInfo.name + ".usrnme", mbAPIGlobal.GetSession().userName );
					PutValue(currDteFld, mbAPIGlobal.CurDte());
				}
			}
			return 0;
		}
		
		/// <summary>
		/// search for records in root objects with parent (header object) reference
		/// </summary>
        private int validateDeleteReferences(mbAPIErrorHandler eh)
        {
            int functionReturnValue = 0;
            string strTbl = string.Empty;

            string[] keyValues = getKeyVals("", 1);
            functionReturnValue = 0;

            string strQry = string.Empty;
            mbAPIResultset cRs = new mbAPIResultset();
            string[] lstrDepList = mFldLib.ObjDepList("", mvarObjectIndex);

            for (int i = 1; i <= lstrDepList.GetUpperBound(0); i++)
            {
                // The table name is taken as the first 6 characters of the dependency field name.
                strTbl = lstrDepList[i].Substring(0, Math.Min(lstrDepList[i].Length, 6));
                if (!isLineTable(strTbl))
                {
                    // keyValues[1] is the SQL-formatted first header key; any row in a dependent
                    // table that references it blocks the delete with error 14053.
                    strQry = "select " + lstrDepList[i] + " from " + strTbl + " where " + lstrDepList[i] + " = " + keyValues[1];
                    bool bWithUI = true;
                    cRs.openSQL(strQry, bWithUI);
                    if (cRs.RowCount > 0)
                    {
                        eh.SetError(14053, lstrDepList[i]);
                        functionReturnValue = 14053;
                        break;
                    }
                }
            }
		return functionReturnValue;
		}

		public enumErrorNumber postGLTrans()
		{
			enumErrorNumber functionReturnValue = enumErrorNumber.eInternalError;
			GLObjStateHandler xCounter = null ;
			if (mbAPIGlobal.isGLObj(mvarObjName)) {
				// The direct cast throws if the state handler is not a GLObjStateHandler, so the
				// null check catches only a missing handler.
				xCounter = (GLObjStateHandler) mStateHandler;
				if (xCounter != null) {
                    functionReturnValue = (enumErrorNumber)(xCounter.postTrans());
                }
			}
			return functionReturnValue;
		}

        public enumErrorNumber postGLCalcs() {
            enumErrorNumber functionReturnValue = enumErrorNumber.eInternalError;
            GLObjStateHandler xCounter = null;
            if (mbAPIGlobal.isGLObj(mvarObjName)) {
                xCounter = (GLObjStateHandler)mStateHandler;
                if (xCounter != null)
                {
                    functionReturnValue = xCounter.postCalcs();
                }
            }
            return functionReturnValue;
        }
        #endregion

        #region CSBR 6856, 8159, 8316

        /// <summary>
        /// Save a copy of the attachment file in the Attachments directory.
        /// </summary>
        /// <param name="attachmentFileLocation">Address of the file to be attached</param>
        /// <returns>False when the file could not be copied.</returns>
        internal bool SaveCopyOfAttachmentFile(ref string attachmentFileLocation)
        {	
                     
            string targetLocation = "";
            string targetDirectory = "";
            
            // The generated directory must not already exist, so a fresh random folder name is
            // drawn until an unused one is found; each attachment copy then lives alone in its own
            // folder, which is what lets RemoveAttachedDirectory delete the whole folder.
            do
            {
                targetLocation = mbAPIGlobal.GetDBPath() + BuildTargetPath(Path .GetFileName(attachmentFileLocation));
                targetDirectory = Path.GetDirectoryName(targetLocation);
            }
            while (Directory.Exists(targetDirectory));           
                    
            Directory.CreateDirectory(targetDirectory);

            // A failed copy returns false and leaves the ref argument as it was, so the caller
            // fails the save instead of storing a path to a copy that does not exist.
            try{File.Copy (attachmentFileLocation, targetLocation);}
            catch{return false;}    

            // The ref argument is replaced with the copy's full path, so the caller stores the
            // copy's location rather than the source file.
            attachmentFileLocation = targetLocation;
            return true;
        }

        internal void RemoveAttachedDirectory(string target)
        {
            // The file deletion is limited to paths containing \Attachments\ that exist as files,
            // and the whole parent directory is deleted, which relies on each copy having its own
            // folder.
            if (target.Contains("\\Attachments\\")  && File.Exists(target)
                   && ZalriRix.FileUtilities.PathUtils.IsValidPathAndFileName(target))
            {
                try
                { 
                    // Clearing attributes first keeps a read-only file from making the recursive
                    // delete fail.
                    File.SetAttributes(target, FileAttributes.Normal);
                    Directory.Delete(Path.GetDirectoryName(target), true);
                }

                catch
                { 
                    //write out filename
                    try
                    {
                        // On failure the target path is appended to a log file under the
                        // database's Attachments folder; any error while logging is ignored.
                        StreamWriter sw = new StreamWriter(Path.Combine(mbAPIGlobal.GetDBPath(), @"Attachments\AttachmentRemovalError.log"), true, System.Text.Encoding.Default);
                        sw.WriteLine(target);
                        sw.Close();
                        sw.Dispose();
                    }
                    catch{}
                }
           }
        }

        /// <summary>
        /// Builds a path relative to the database path: Attachments\Clients\Service
        /// Invoices\&lt;first 8 chars of a random file name&gt;\&lt;fileName&gt;, for example
        /// Attachments\Clients\Service Invoices\k3x9q2ab\invoice.pdf.
        /// </summary>
        private string BuildTargetPath(string fileName){	
            //Attachments\Clients\SERVICE INVOICES\555\
			string path = string.Empty; 
			path = @"Attachments"; 
			path = Path.Combine(path, @"Clients"); 
			path = Path.Combine(path, @"Service Invoices"); 
			// Path.GetRandomFileName returns an 8.3-style name such as "k3x9q2ab.tmz"; taking the
			// first 8 characters drops the dot and extension so it can serve as a folder name.
			string rand = Path.GetRandomFileName(); 
			if (rand.Length >= 8)
			{
				rand = rand.Substring(0, 8);
			}
			path = Path.Combine(path, rand);
			return Path.Combine(path, fileName);
        }
        #endregion
    }
}
