/*
 * Parses a SELECT statement from the SQL child of a request node, rewrites its request-side table
 * and column names into the names the field library maps them to, checks query access for every
 * table and column, and runs the rewritten statement. load must run first: it fills the parallel
 * arrays mTableXmlNames and mTableNames through getTableNames and stores the rewritten text in
 * mStrSql, which execute then reads along with mTableNames. execute copies each result row into an
 * in-memory ADODB recordset typed from the field library and appends its persisted XML to the
 * response node. Failures are set on errHandler and returned as non-zero codes.
 */
using System;
using System.Xml;
using ADODB;

namespace ZalriRix.API
{
	internal class mbXMLSQLQryRequestHandler
	{
		#region -- class scope variables --
		public mbXMLSQLQryRequestHandler() : base()
		{
		}

		static mbXMLSQLQryRequestHandler()
		{
			// The static constructor runs before any instance exists, so an mbAPIGlobal is
			// constructed before the field initializers below call GetFldLib and GetSession.
			new mbAPIGlobal();
		}

		private System.Xml.XmlNode mQHNode;
		public void setQNode(System.Xml.XmlNode node)
		{
			// Only the first non-null node is kept; later calls leave the stored node unchanged.
			if (mQHNode==null) mQHNode = node;
		}
		public System.Xml.XmlNode getQNode()
		{
			return mQHNode;
		}
		private string mStrSql = String.Empty;
		/// <summary>
		/// Parallel arrays: entry k of mTableXmlNames is a table name as written in the request,
		/// and entry k of mTableNames is what mFldLib.Table returned for it; both start with one
		/// null slot.
		/// </summary>
		private string[] mTableXmlNames = new string[1];
		private string[] mTableNames = new string[1];
		private mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
		private mbAPISessionData mSession = mbAPIGlobal.GetSession();
		/// <summary>
		/// Width given to a text column when the field library reports no positive length, or when
		/// the field is not a string type at all.
		/// </summary>
		private const int MAX_RECORDSET_COLUMN_SIZE = 300;
		private const int COLUMN_DATE = 1;
		private const int COLUMN_TIME = 2;
		private const int COLUMN_OTHER = 3;
		#endregion

		#region -- class scope functions --
		/// <summary>
		/// Records the tables named between FROM and WHERE and rewrites those tokens in place, so
		/// the caller's token array ends up holding library table names. Commas and empty tokens
		/// are skipped, and tokens the field library does not know are left untouched. A table
		/// repeated with any casing is stored once and keeps its original token. A JOIN, INNER or
		/// LEFT token, or no known table at all, returns 12604; a fromPos of -1 returns 0 without
		/// touching the arrays.
		/// </summary>
		private int getTableNames(ref string[] sqlTokens, int fromPos, int wherePos)
		{
			int ret = 0;
			ret = 0;
			bool blnTableExists = false;
			string str = String.Empty;
			string tblName = String.Empty;
			
			if (fromPos==-1) return 0;

			// A missing WHERE token arrives as -1, so the scan runs to the last token; e.g. tokens
			// select, a, FROM, cust give fromPos 2 and a scan from 3 to 3.
			if (wherePos < fromPos) wherePos = sqlTokens.GetUpperBound(0) + 1;
			// Resetting here drops tables recorded by an earlier load on the same instance.
			mTableXmlNames = new string[1];
			mTableNames = new string[1];
			int tableCount = 0;
			for (int i = fromPos + 1; i <= wherePos - 1; i++)
			{
				str = sqlTokens[i];
				if (!String.Equals(str, ""))
				{
					if (String.Compare(str.ToLower(), "inner", true)==0 || String.Compare(str.ToLower(), "left", true)==0 || String.Compare(str.ToLower(), "join", true)==0)
					{
						return 12604;
					}
					if (String.Compare(str.ToLower(), ",")!=0)
					{
						tblName = mFldLib.Table(str);
						if (!String.Equals(tblName, ""))
						{
							blnTableExists = false;
							for (int j = 0; j <= tableCount - 1; j++)
							{
								if (String.Compare(tblName.ToLower(), mTableNames[j].ToLower())==0)
								{
									blnTableExists = true;
									break;
								}
							}
							if (!blnTableExists)
							{
								// Each new table grows both arrays by one slot and copies the old
								// entries, which keeps the two arrays the same length.
								string[] mTableXmlNamesNew = new string[tableCount + 1];
								if (this.mTableXmlNames!=null)
									Array.Copy(this.mTableXmlNames, mTableXmlNamesNew, Math.Min(this.mTableXmlNames.Length, mTableXmlNamesNew.Length));
								this.mTableXmlNames = mTableXmlNamesNew;

								string[] mTableNamesNew = new string[tableCount + 1];
								if (this.mTableNames!=null)
									Array.Copy(this.mTableNames, mTableNamesNew, Math.Min(this.mTableNames.Length, mTableNamesNew.Length));
								this.mTableNames = mTableNamesNew;
		
								mTableXmlNames[tableCount] = str;
								mTableNames[tableCount] = tblName;
								sqlTokens[i] = tblName;
								tableCount ++;
							}
						}
					}
				}
			}
			if (tableCount == 0)
			{
				ret = 12604;
			}
			return ret;
		}


		/// <summary>
		/// Maps one select-list or WHERE token to a field-library name and always returns 0. A
		/// token equal to a table's request name yields only that table name. An undotted token
		/// yields an unqualified column of the single table. A dotted token whose prefix matches a
		/// table yields Table.Column. Keywords, operators, literals, undotted names when several
		/// tables are present, and unknown columns leave both outputs empty, which the caller
		/// treats as keeping the token as written.
		/// </summary>
		private int translateSQLInput(ref string inpXmlName, ref string translatedColName, ref string translatedTableName)
		{
			int ret = 0;
			ret = 0;
			translatedColName = "";
			translatedTableName = "";
			int numOftables = mTableXmlNames.GetUpperBound(0);

			//find the table that the current data element belongs to
			int i,retPos;
			for (i=0;i<=numOftables;i++)
			{
				if (String.Compare(inpXmlName.ToLower(),mTableXmlNames[i].ToLower(), true)==0)
				{
					translatedTableName = mTableNames[i];
					return ret;
				}
			}			
			// pos is the one-based position of the first dot, or 0 when there is none. For
			// cust.name, IndexOf gives 4, so pos is 5; the prefix is the first 4 characters, and
			// the column is everything from index 5, which is name.
			int pos = inpXmlName.IndexOf(".") + 1;
			if (pos==0 && numOftables > 0)
			{
				return ret;
			}
			string tableName = String.Empty;
			string colName = String.Empty;
			if (pos==0)
			{
				tableName = mTableNames[0];
				colName = inpXmlName;
			}
			else
			{
				tableName = inpXmlName.Substring(0,Math.Min(inpXmlName.Length,pos - 1));
				colName = "";
				for (i=0;i<=numOftables;i++)
				{
					if (String.Compare(tableName.ToLower(),mTableXmlNames[i].ToLower(), true)==0)
					{
						tableName = mTableNames[i];
						colName = inpXmlName.Substring(inpXmlName.Length - Math.Min(inpXmlName.Length,inpXmlName.Length - pos));
						break;
					}
				}
				if (String.Equals(colName, ""))
				{
					return ret;
				}
			}
			translatedColName = mFldLib.@field(colName, tableName);

			if (!String.Equals(translatedColName, ""))
			{
				translatedTableName = tableName;
				if (!(pos==0))
				{
					translatedColName = translatedTableName + "." + translatedColName;
				}
			}
			return ret;
		}


		/// <summary>
		/// Works like translateSQLInput but never matches a whole table token. With one table, any
		/// dot prefix goes unchecked and the column is qualified. With several tables, a dot and a
		/// known prefix are required; otherwise both outputs stay empty.
		/// </summary>
		private int translateSQLInputToColumnNames(ref string inpXmlName, ref string translatedColName, ref string translatedTableName)
		{
			int ret = 0;
			ret = 0;
			translatedColName = "";
			translatedTableName = "";
			if (inpXmlName=="")
			{
				return ret;
			}
			
			int numOftables = mTableXmlNames.GetUpperBound(0);
			string xmlTableName = String.Empty;
			string colName = String.Empty;
			string sqlFldPath = String.Empty;

			//find the table that the current column belongs to
			int pos = inpXmlName.IndexOf(".") + 1;
			//If the SQL has only one valid table, then the ambiguity is resolvable
			//even if the table name is not prefixed to the column name
			if (numOftables==0)
			{
				translatedTableName = mTableNames[0];

				if (pos==0)
				{
					sqlFldPath = "";
					colName = inpXmlName;
				}
				else
				{
					sqlFldPath = translatedTableName + ".";
					colName = inpXmlName.Substring(inpXmlName.Length - Math.Min(inpXmlName.Length,inpXmlName.Length - pos));
				}
			}
			else
			{
				if (pos==0)
				{
					return ret;
				}
				xmlTableName = inpXmlName.Substring(0,Math.Min(inpXmlName.Length,pos - 1));
				colName = inpXmlName.Substring(inpXmlName.Length - Math.Min(inpXmlName.Length,inpXmlName.Length - pos));

				for (int i=0;i<=mTableXmlNames.GetUpperBound(0);i++)
				{
					if (String.Compare(mTableXmlNames[i].ToLower(),xmlTableName.ToLower(), true)==0)
					{
						translatedTableName = mTableNames[i];
						break;
					}
				}
				if (String.Equals(translatedTableName, ""))
				{
					return ret;
				}
				sqlFldPath = translatedTableName + ".";
			}
			translatedColName = sqlFldPath + mFldLib.@field(colName, translatedTableName);

			return ret;
		}


		#endregion


		#region -- public functions --
		/// <summary>
		/// Validates and rewrites the statement in one pass and leaves it in mStrSql for execute.
		/// The first failing check sets its code on errHandler and returns it.
		/// </summary>
		public int load(System.Xml.XmlNode nodeCurrent, mbAPIErrorHandler errHandler)
		{
			int ret = 0;
			XmlElement nodeQ;
			bool blnHasAccess = false;

			try
			{
				nodeQ = (XmlElement) nodeCurrent.SelectSingleNode("./SQL");
				if (nodeQ == null)
				{
					ret = 12601;
					errHandler.SetError(ret);
					return ret;
				}

				string[] tmpSQLTokens = null;
				string str = String.Empty;
				string tmpSql1 = String.Empty;
				string tmpSql2 = String.Empty;
				string tableNames = String.Empty;
				int fromPos = 0;
				int wherePos = 0;
				int whereIndex = 0;
				str = nodeQ.InnerText;
				if ((String.Empty + str) == "")
				{
					ret = 12601;
					errHandler.SetError(ret);
					return ret;
				}
				// Both searches look for the keyword with a space on each side and give a
				// one-based position, or 0 when it is absent.
				fromPos = (str.ToLower().IndexOf(" from ".ToLower()) + 1);
				if (fromPos==0)
				{
					ret = 12604;
					errHandler.SetError(ret);
					return ret;
				}
				wherePos = (str.ToLower().IndexOf(" where ".ToLower()) + 1);
				if (wherePos==0)
				{
					tmpSql1 = str;
					tmpSql2 = "";
				}
				else
				{
					// For select a from t where b=1, wherePos is 16, so tmpSql1 is select a from t
					// with its trailing space and tmpSql2 starts at where. Only the part before
					// WHERE gets its commas padded.
					tmpSql1 = str.Substring(0, Math.Min(str.Length, wherePos));
					tmpSql2 = str.Substring(str.Length - Math.Min(str.Length, str.Length - wherePos));
					if (wherePos<fromPos)
					{
						ret = 12604;
						errHandler.SetError(ret);
						return ret;
					}
				}
				str = tmpSql1.Replace(",", " , ") + tmpSql2;
				// != becomes <> before = is padded, so it is not split into ! and =. Likewise <=
				// and >= are split here and rejoined by the Replace after the loop.
				str = str.Replace("!=", "<>");
				str = str.Replace("=", " = ");
				// Splitting on single spaces leaves empty tokens wherever spaces repeat; the loops
				// below skip them for translation but still append them.
				tmpSQLTokens = str.Split((' '));
				if (String.Compare(tmpSQLTokens[0].ToLower(), "select".ToLower(), true)!=0)
				{
					ret = 12602;
					errHandler.SetError(ret);
					return ret;
				}
				fromPos = -1;

				int i;
				// FROM and WHERE are located again as token indexes, because getTableNames works
				// on tokens rather than character positions.
				for (i=0;i<=tmpSQLTokens.GetUpperBound(0); i++)
				{
					if (String.Compare(tmpSQLTokens[i].ToUpper(), "FROM")==0)
					{
						fromPos = i;
						break;
					}
				}
				whereIndex = -1;
				if (wherePos != 0)
				{
					for (i=fromPos;i<=tmpSQLTokens.GetUpperBound(0); i++)
					{
						if (String.Compare(tmpSQLTokens[i].ToUpper(), "WHERE")==0)
						{
							whereIndex = i;
							break;
						}
					}
				}
				ret = getTableNames(ref tmpSQLTokens, fromPos, whereIndex);
				if (ret!=0)
				{
					errHandler.SetError(ret);
					return ret;
				}
				// Every table is checked for query access before any column is rewritten, and the
				// first denied table's request name goes to the error.
				for (i=0;i<=mTableXmlNames.GetUpperBound(0); i++)
				{
					blnHasAccess = mbAPIGlobal.hasObjAccess(mSession, mTableXmlNames[i], "Qry");
					if (! blnHasAccess)
					{						
						ret = 12801;
						errHandler.SetError(ret, mTableXmlNames[i]);
						return ret;
					}
				}
				tmpSql1 = tmpSQLTokens[0] + " ";
				string colName = String.Empty;
				string tableName = String.Empty;
				bool blnLiteral = false;
				str = String.Empty;
				bool blnComma = false;
				blnComma = true;
				int tmpCount = 0;
				bool blnResolveTable = false;
				blnResolveTable = false;
				int j;
				// Rebuilds the statement token by token after SELECT. A token starting with a
				// double quote opens a literal, and every token up to one ending with a quote
				// passes through untranslated. blnComma starts true, so a comma straight after
				// SELECT, or two commas in a row, gives 12604.
				for (i = 1;i<=tmpSQLTokens.GetUpperBound(0); i++)
				{
					if (!String.Equals(tmpSQLTokens[i].Trim(), ""))
					{
						if (String.Equals(tmpSQLTokens[i].Substring(0, Math.Min(tmpSQLTokens[i].Length, 1)), "\""))
						{
							blnLiteral = true;
						}
						if (blnLiteral)
						{
							if (String.Equals(tmpSQLTokens[i].Substring(tmpSQLTokens[i].Length - Math.Min(tmpSQLTokens[i].Length, 1)), "\""))
							{
								blnLiteral = false;
							}
						}
						else
						{
							str = tmpSQLTokens[i];
							if (String.Compare(str.ToLower(), ",".ToLower(), true)!=0)
							{
								blnComma = false;
								// A token ending in * is replaced by the explicit list of
								// accessible columns that getAllTableColumns builds.
								if (String.Compare(str.Substring(str.Length - Math.Min(str.Length, 1)).ToLower(), "*".ToLower(), true)==0)
								{
									//select all columns from a table
									ret = getAllTableColumns(ref str, ref colName);
									if (ret!=0)
									{
										errHandler.SetError(ret, str);
										return ret;
									}
								}
								else
								{
									ret = translateSQLInput(ref str, ref colName, ref tableName);

									if (ret!=0)
									{
										errHandler.SetError(ret, str);
										return ret;
									}

									// A token that named a whole table is replaced by that table's
									// name.
									if (String.Equals(colName, ""))
									{
										if (!String.Equals(tableName, ""))
										{
											colName = tableName;
										}
									}
									else
									{
										// An unqualified column is checked as table.column, and a
										// qualified one is checked as it stands.
										if (colName.IndexOf(".") + 1==0)
										{
											blnHasAccess = mbAPIGlobal.hasFldAccessWithDotName(mbAPIGlobal.GetSession(), tableName + "." + colName, "Qry");
										}
										else
										{
											blnHasAccess = mbAPIGlobal.hasFldAccessWithDotName(mbAPIGlobal.GetSession(), colName, "Qry");
										}
										if (!blnHasAccess)
										{
											ret = 12803;
											errHandler.SetError(ret, tableNames + "." + str);
											return ret;
										}
									}

									//lookup WHERE clause only
									if ((!blnResolveTable) && (i > fromPos) && (String.Compare(str.ToUpper(), "WHERE")==0))
									{
										blnResolveTable = true;
									}

									// For a date column in WHERE, the second non-empty token after
									// it is rewritten by convertLiteralDateInput; with tokens col,
									// =, value, that is the value. The main loop reaches that
									// token later and, if it is quoted, passes it through as a
									// literal.
									if (blnResolveTable && (!String.Equals(colName, "")) && (mFldLib.isDateType(tableName + "." + colName)))
									{
										tmpCount = 0;
										for (j = i + 1;j<=tmpSQLTokens.GetUpperBound(0); j++)
										{
											if (!String.Equals(tmpSQLTokens[j], ""))
											{
												tmpCount ++;
												if (tmpCount == 2)
												{
													tmpSQLTokens[j] = convertLiteralDateInput(ref tmpSQLTokens[j]);
													break;
												}
											}
										}
									}
								}
								// An empty colName means the token was not a known name, so it is
								// kept as written.
								if (!String.Equals(colName, "")) tmpSQLTokens[i] = colName;
							}
							else
							{
								if (blnComma)
								{
									ret = 12604;
									errHandler.SetError(ret);
									return ret;
								}
								blnComma = true;
							}
						}
					}
					tmpSql1 = tmpSql1 + tmpSQLTokens[i] + " ";
				}
				// Undoes the padding added before splitting, so = and commas come back without
				// surrounding spaces.
				tmpSql1 = tmpSql1.Replace(" = ", "=");
				tmpSql1 = tmpSql1.Replace(" , ", ",");
				this.mStrSql = tmpSql1;
				return ret;
			}
			catch (Exception e)
			{
				// Any exception raised while parsing is reported as 12604.
				ret = 12604;
				errHandler.SetError(ret);
				return ret;
			}
		}


		/// <summary>
		/// Rewrites a token holding a 10-character hyphenated date through fmtXMLDate2MBDate,
		/// keeping whatever precedes and follows it. With a leading quote, quotePos is 2, the
		/// hyphens must sit at indexes 5 and 8, and the slice starts at index 1. Without a quote,
		/// the hyphens must sit at 4 and 7, and the slice starts at 0. The caller passes only
		/// non-empty tokens, since str[0] needs one character. Any other token comes back
		/// unchanged.
		/// </summary>
		private string convertLiteralDateInput(ref string str)
		{
			string retStr = "";
			int quotePos = 0;
			char qChar1 = str[0];
			if (String.Equals(qChar1.ToString(), "\""))
			{
				quotePos = 2;
			}
			else
			{
				quotePos = 1;
			}

			if (str.Length >= quotePos + 9 && String.Equals((str[quotePos + 3]).ToString(), "-") && String.Equals((str[quotePos + 6]).ToString(), "-"))
			{
				retStr = str.Substring(0, Math.Min(str.Length, quotePos - 1)) + mbAPIGlobal.fmtXMLDate2MBDate((str.Substring(quotePos - 1, 10))) + str.Substring(str.Length - Math.Min(str.Length, str.Length - 10 - (quotePos - 1)));
			}
			else
			{
				retStr = str;
			}
			if (!String.Equals(retStr, ""))
			{
				retStr.Replace("\"", "#");
			}
			return retStr;
		}
		/// <summary>
		/// Runs mStrSql and appends the result to nodeResp as persisted ADODB XML. If that XML
		/// fails to parse, the whole recordset is built again with blnMemoFound set, so every value
		/// passes through fixStringData. blnStreamOpen allows only that one retry.
		/// </summary>
		public int execute(XmlElement nodeResp, mbAPIErrorHandler errHandler)
		{
			int ret = 0;

			try
			{
				mbAPIResultset queryResultset = null;

				int fldCount = 0;
				string str = String.Empty;
				int tmpCol = 0;
				int tmpSize = 0;
				string tmpColName = String.Empty;
				bool blnMemoFound = false;
				bool blnStreamOpen = false;
				int numTries = 0;
				blnStreamOpen = true;
				blnMemoFound = false;
				queryResultset = new mbAPIResultset();
				queryResultset.openSQL(mStrSql);
				ADODB.Stream tmpStream = null;
				XmlDocument tmpDoc = null;
				while (true)
				{
					ADODB.Recordset rsQueryResult = new ADODB.Recordset();
					ADODB.DataTypeEnum dataType = ADODB.DataTypeEnum.adChar;
					byte scale = 0;
					fldCount = queryResultset.FieldCount;
					string colName = String.Empty;
					string strTablePrefix = String.Empty;
					// Indexed from 1 like the result fields, so slot 0 is unused.
					int[] colType = new int[queryResultset.FieldCount + 1];
					numTries = 1;
					for (;numTries <= queryResultset.FieldCount; numTries++)
					{
						str = queryResultset.getFieldName(numTries).Trim();
						// The SQL Server cursor names every column with its table; the columns of a
						// query of one table come back without it, as the file engine gave them.
						if (str.IndexOf(".") + 1 == 0 || mTableNames.GetUpperBound(0) == 0)
						{
							str = mTableNames[0] + "." + str.Substring(str.IndexOf(".") + 1);
							strTablePrefix = "";
						}
						else
						{
							strTablePrefix = mFldLib.getObjNameByTable(str.Substring(0, Math.Min(str.Length, 6))) + "_";
						}
						colType[numTries] = COLUMN_OTHER;
						if (mFldLib.isMemoType(str))
						{
							tmpCol = 1;
							// A memo column is sized to its longest value over all rows, and is at
							// least 1 wide.
							for (int rowIndex = 1; rowIndex <= queryResultset.RowCount; rowIndex++)
							{
								tmpSize = queryResultset.GetField(rowIndex, numTries).Length;
								if (tmpSize > tmpCol) tmpCol = tmpSize;
							}
							dataType = ADODB.DataTypeEnum.adChar;
						}
						else if (mFldLib.isNumType(str))
						{
							scale = Convert.ToByte(mFldLib.DecimalChars(str));
							if (scale < 0) scale = 0;
							dataType = ADODB.DataTypeEnum.adDecimal;
							tmpCol = 8;
						}
						else if (mFldLib.isDateType(str))
						{
							colType[numTries] = COLUMN_DATE;
							tmpCol = 10;
							dataType = ADODB.DataTypeEnum.adDBDate;
						}
						else if (mFldLib.isTimeType(str))
						{
							colType[numTries] = COLUMN_TIME;
							tmpCol = 10;
							dataType = ADODB.DataTypeEnum.adDBTime;
						}
						else
						{
							dataType = ADODB.DataTypeEnum.adChar;
							if (mFldLib.isStringType(str))
							{
								tmpCol = mFldLib.length(str);
								if (tmpCol < 1)
								{
									tmpCol = MAX_RECORDSET_COLUMN_SIZE;
								}
							}
							else
							{
								tmpCol = MAX_RECORDSET_COLUMN_SIZE;
							}
						}
						colName = strTablePrefix + mFldLib.XmlTag(str.Trim());

						try
						{
							// If appending throws a DataException, the field is appended again
							// with its one-based column number as a suffix, e.g. NAME_3.
							rsQueryResult.Fields.Append(colName, dataType, tmpCol, ADODB.FieldAttributeEnum.adFldIsNullable, System.Reflection.Missing.Value);
							rsQueryResult.Fields[numTries - 1].NumericScale = scale;
						}
						catch (System.Data.DataException )
						{
							rsQueryResult.Fields.Append(colName + "_" + Convert.ToString(numTries).Trim(), dataType, tmpCol, ADODB.FieldAttributeEnum.adFldIsNullable, System.Reflection.Missing.Value);
						}
					}
					// Opened with no source, so the recordset exists only in memory.
					rsQueryResult.Open(System.Reflection.Missing.Value, System.Reflection.Missing.Value, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockUnspecified, 0);

					numTries = 1;
					for (;numTries <= queryResultset.RowCount; numTries++)
					{
						rsQueryResult.AddNew(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
						for (tmpSize = 1; tmpSize <= fldCount; tmpSize++)
						{
							tmpColName = queryResultset.GetField(numTries, tmpSize);
							if (blnMemoFound) tmpColName = mbAPIGlobal.fixStringData(tmpColName);
							// Date and time values are converted to XML form. An empty converted
							// value leaves the field unset rather than storing an empty string.
							// Values the field rejects are skipped silently.
							if (colType[tmpSize] != COLUMN_OTHER)
							{
								if (colType[tmpSize] == COLUMN_DATE)
								{
									tmpColName = mbAPIGlobal.fmtMBDate2XMLDate(tmpColName);
								}
								else if (colType[tmpSize] == COLUMN_TIME)
								{
									tmpColName = mbAPIGlobal.fmtMBTime2XMLTime(tmpColName);
								}
								if (String.Equals(tmpColName, ""))
								{
									continue;
								}
							}
							try
							{
								rsQueryResult.Fields[tmpSize - 1].Value = tmpColName;
							}
							catch
							{
							}
						}
					}
					tmpStream = new ADODB.Stream();
					rsQueryResult.Save(tmpStream, ADODB.PersistFormatEnum.adPersistXML);
					str = tmpStream.ReadText(tmpStream.Size);
					tmpDoc = new XmlDocument();
					try
					{
						// Set before parsing, so that a failed parse makes the next pass clean
						// every value.
						blnMemoFound = true;
						tmpDoc.PreserveWhitespace = true;
						tmpDoc.LoadXml((str));
						break;
					}
					catch (System.Exception )
					{
						if (blnStreamOpen)
						{
							blnStreamOpen = false;
							continue;
						}
						break;
					}
				}
				tmpStream.Close();
				nodeResp.AppendChild(nodeResp.OwnerDocument.ImportNode(tmpDoc.DocumentElement, true));		
				tmpDoc = null;
				return ret;
			}
			catch (Exception e)
			{
				ret = 12604;
				errHandler.SetError(ret);
				return ret;
			}
		}


		/// <summary>
		/// Always returns 0.
		/// </summary>
		public int validate(mbAPIErrorHandler errHandler)
		{
			return 0;
		}
		#endregion
		#region -- helper functions --

		/// <summary>
		/// Expands a * token into a comma-separated list of the table's fields that the session may
		/// query, prefixed with two spaces, and returns it in colNames. With one table, the token
		/// must be exactly * and the names stay unqualified. With several tables, it must be name.*
		/// with a known request table name, and the names are qualified, e.g. T.A,T.B. A wrong
		/// shape returns 12604. If no field is accessible, the method returns 0 with colNames
		/// empty, and the caller keeps the * token.
		/// </summary>
		private int getAllTableColumns(ref string inputStr, ref string colNames)
		{
			int result = 0;
			int pos = 0;
			bool blnHasAccss = false;
			string name1 = String.Empty;
			string name2 = String.Empty;
			int i = mTableNames.GetUpperBound(0);
			colNames = "";
			result = 0;
			string tableName = "";
			//Parse the element name into table name and field name
			//table name='*' or table name.field name ='*'
			if (i==0)
			{
				name2="";
				if (inputStr.Length > 1)
				{
					return 12604;
				}
				else
				{
					tableName = mTableNames[0];
				}
			}
			else
			{
				if (inputStr.Length < 3)
				{
					return 12604;
				}
				pos = inputStr.IndexOf(".") + 1;
				// A token with no dot gives pos 0, so any token of three or more characters fails
				// here; for cust.*, pos is 5 and exactly one character follows.
				if (inputStr.Length - pos > 1)
				{
					return 12604;
				}
				name1 = inputStr.Substring(0, Math.Min(inputStr.Length, pos - 1));
				for (int j = 0; j <= i; j ++)
				{
					if (String.Compare(name1.ToLower(), mTableXmlNames[j].ToLower(), true)==0)
					{
						tableName = mTableNames[j];
						break;
					}
				}
				if (String.Equals(tableName, ""))
				{
					return 12604;
				}
				name2 = tableName + ".";
			}
			
			//put all fields from the specified table into the select clause
			pos = mFldLib.GetFirstTableIndex(tableName);
			// Walks the field library's entries for the table, starting at its first index and
			// covering TableRecords entries, and skips those with an empty XML tag.
			for (;pos <= mFldLib.GetFirstTableIndex(tableName) + mFldLib.TableRecords(tableName) - 1; pos++)
			{
				string tempName = mFldLib.field("", "", pos);
				if (!String.Equals(mFldLib.XmlTag("", pos), ""))
				{
					blnHasAccss = mbAPIGlobal.hasFldAccessWithDotName(mSession, tableName + "." + tempName, "Qry");
					if (blnHasAccss)
					{
						colNames = colNames + (name2) + mFldLib.field("", "", pos) + ",";
					}
				}
			}

			if (colNames.Length > 0)
			{
				colNames = "  " + colNames.Substring(0, colNames.Length - 1);
			}
			return result;
		}
		#endregion

	}
}
