/*
 * Translates between XML request and response elements and a data handler that holds one header
 * row plus any number of line tables. getXMLFromDatahandler writes the handler's header and line
 * values as child elements of a given element. processRqObj handles requests. For Mod, Del and Qry
 * it first loads the handler from the request's ObjectRef keys. For Add, AddNext and Mod it then
 * walks the request node with fmtObjNode2DataHandler, which calls fmtLineNode2DH for line
 * elements, and that calls back into fmtObjNode2DataHandler for each line's fields. The handler is
 * shared across these calls, and its CurrentLine decides which line row receives field values;
 * nonzero int results are error codes, also passed to the error handler in several paths.
 */
using System;
using System.Xml;

namespace ZalriRix.API
{
		internal class mbXMLDataRequestHelper
	{
		/// <summary>
		/// Runs once, before the class is first used; the created instance is not kept, so only the
		/// work done by the mbAPIGlobal constructor matters here.
		/// </summary>
		static mbXMLDataRequestHelper() 
		{
			mbAPIGlobal m = new mbAPIGlobal();
		}
		/// <summary>
		/// Appends header fields, then one element per line row, under xmlCurrElem and returns that
		/// same element. Values that are empty, have no XML tag, or that the session may not query
		/// are skipped. If an exception is caught, the method returns null rather than a partly
		/// built element.
		/// </summary>
		public XmlElement getXMLFromDatahandler(mbAPIDataHandler dh ,  XmlElement xmlCurrElem ) 
		{
			XmlElement retEle = null;
    		bool inmbValueCatcher = false,
				 blOkToCont2appendHdr= true;
			
			string sValue = string.Empty;
			bool bHdrBlankChildren = false;
    		try	{
				inmbValueCatcher = true;
        
					XmlElement mbHdrRef2AppendTo = null, 
								objIDelem = null, 	
								subelem = null, 
								subelemval    = null;
					mbAPIFieldLibrary fldLib  = null;
					string sFldTag = string.Empty;
					//determine the header fields ..., i.e. fields in driving mb header object.
        
					XmlDocument xmlDoc = null;
        
					sValue = string.Empty;
					bHdrBlankChildren = false;
					inmbValueCatcher = false;
        
					XmlElement lineRef2AppendTo = null;
					bool inScope2Read = false;
					xmlDoc = xmlCurrElem.OwnerDocument;
					// The header ObjectRef is appended first and filled with the header key
					// values; it is kept so each line's ObjectRef can later have the header keys
					// stripped against it.
					mbHdrRef2AppendTo = xmlDoc.CreateElement ("ObjectRef");
					xmlCurrElem.AppendChild(mbHdrRef2AppendTo);
					mbAPIGlobal.fmtObjRefNode(mbHdrRef2AppendTo, dh.getKeyVals(), dh.HeaderTableName );
					
					fldLib = mbAPIGlobal.GetFldLib();            
					
					// Field metadata is addressed as the table's first index plus the field's
					// position, e.g. first index 40 and header field 3 gives index 43 for the tag
					// and type checks.
					int iFirstHdrFldIdx = fldLib.GetFirstTableIndex(dh.HeaderTableName);
					for (int iHFldPtr = 0; iHFldPtr <= dh.HeaderFieldCount-1; iHFldPtr++)
					{
						sValue= dh.get_HeaderData(iHFldPtr);
						if (sValue!="")
						{
							// A field with no XML tag, after trimming, is never written out.
							sFldTag = fldLib.XmlTag ("", iFirstHdrFldIdx + iHFldPtr).Trim();
							if (sFldTag != "")
							{
								// Reading out is permitted only where the session has "Qry" access
								// to this table.field name.
								inScope2Read = mbAPIGlobal.hasFldAccessWithDotName(mbAPIGlobal.GetSession(), 
									dh.get_HeaderTableDotFieldName(iHFldPtr),
									"Qry");
								if (inScope2Read)
								{
									if (fldLib.isDateType("", iFirstHdrFldIdx + iHFldPtr))
									{
										// Date and time values are converted from the handler's
										// format to XML form before being written; other types
										// pass through unchanged.
										sValue = mbAPIGlobal.fmtMBDate2XMLDate(sValue);
									}
									else if (fldLib.isTimeType("", iFirstHdrFldIdx + iHFldPtr))
									{
										sValue = mbAPIGlobal.fmtMBTime2XMLTime(sValue);
									}
									subelemval =  xmlDoc.CreateElement (sFldTag);
									inmbValueCatcher = true;
									blOkToCont2appendHdr = false;
									bHdrBlankChildren = false;
									// A tag ending in "Ref" gets its value wrapped in a nested
									// ObjectID element, e.g. <XRef><ObjectID>v</ObjectID></XRef>;
									// other tags carry the value as text.
									if (sFldTag.EndsWith ("Ref"))	
									{
										subelem = xmlDoc.CreateElement ("ObjectID");
										subelem.InnerText = sValue;
										subelemval.AppendChild (subelem);
									}
									else
									{
										subelemval.InnerText = sValue;
									}
									inmbValueCatcher = false;
									blOkToCont2appendHdr = true;
									xmlCurrElem.AppendChild (subelemval);
								}
							}
														
						}
					} // next each potential header element
        
					// The key field elements are removed only after all header fields have been
					// appended.
					mbAPIGlobal.removeKeyFieldFromXml(xmlCurrElem);
					
					string sTbl = string.Empty;
					string sDataObj = string.Empty;
					for (int iTblPtr = 0; iTblPtr <= dh.LinesTableCount - 1; iTblPtr++)
					{
						sTbl = dh.get_LinesTableName(iTblPtr);						
						sDataObj = dh.get_LinesObjectName(iTblPtr);
        
						// Each row becomes an element named by the lines object name, holding its
						// own ObjectRef followed by the row's field elements.
						for (int iRowPtr = 0; iRowPtr <= dh.get_LinesRowCount(iTblPtr)-1; iRowPtr++)
						{
							subelem = xmlDoc.CreateElement (sDataObj);
							
							xmlCurrElem.AppendChild (subelem);
							lineRef2AppendTo = xmlDoc.CreateElement ("ObjectRef");

							subelem.AppendChild (lineRef2AppendTo);
							dh.CurrentLine = iRowPtr+1;
							mbAPIGlobal.fmtObjRefNode (lineRef2AppendTo, dh.getKeyVals (sTbl), sTbl);

							
							// Field indexes are rebased on the line table, because line fields are
							// addressed from that table's first index.
							iFirstHdrFldIdx = fldLib.GetFirstTableIndex(sTbl);
							for (int iHFldPtr = 0; iHFldPtr <= dh.get_LinesFieldCount(iTblPtr)-1; iHFldPtr++)
							{
								sValue = dh.get_LinesData(iTblPtr, iRowPtr, iHFldPtr);
								if (sValue != "")
								{
									sFldTag = fldLib.XmlTag ("", iFirstHdrFldIdx + iHFldPtr).Trim();
									if (sFldTag != "")
									{
										inScope2Read = mbAPIGlobal.hasFldAccessWithDotName(mbAPIGlobal.GetSession(),
											dh.get_LinesTableDotFieldName(iTblPtr, iHFldPtr), "Qry");
										if (inScope2Read)
										{
											if (fldLib.isDateType("", iFirstHdrFldIdx + iHFldPtr))
											{
												sValue = mbAPIGlobal.fmtMBDate2XMLDate(sValue);
											}
											else if (fldLib.isTimeType("", iFirstHdrFldIdx + iHFldPtr))
											{
												sValue = mbAPIGlobal.fmtMBTime2XMLTime(sValue);
											}
											subelemval =  xmlDoc.CreateElement (sFldTag);
											inmbValueCatcher = true;
											blOkToCont2appendHdr = false;
											bHdrBlankChildren = false;
											if (sFldTag.EndsWith ("Ref"))	
											{
												objIDelem = xmlDoc.CreateElement ("ObjectID");
												objIDelem.InnerText = sValue;
												subelemval.AppendChild (objIDelem);
											}
											else
											{
												subelemval.InnerText = sValue;
											}

											inmbValueCatcher = false;
											blOkToCont2appendHdr = true;
											subelem.AppendChild (subelemval);
										}
									}
								}      // only appear true fields and only if thay have a value!
							} // next each potential line element
												
							
							mbAPIGlobal.removeKeyFieldFromXml(subelem);
							// The comparison ignores case; attdtl lines keep the header key values
							// in their ObjectRef, while every other table has them removed.
							if (sTbl.ToLower() != "attdtl")
							{
								mbAPIGlobal.removeHeaderKeyFromLineXml (mbHdrRef2AppendTo, lineRef2AppendTo);
							}
						} // next each line in table . . .
					} // next each line table under the object . . .

					fldLib = null;
					retEle = xmlCurrElem;
			}
			catch (Exception e)
			{
				if (!inmbValueCatcher && !blOkToCont2appendHdr)
				{
					throw e;
				}
				else if (blOkToCont2appendHdr)
				{
					retEle = null;
					return retEle;
					
				}
				else if ((inmbValueCatcher || (!blOkToCont2appendHdr)))
				{
					if (bHdrBlankChildren)
					{
						sValue = "";
					}
					else
					{
						sValue = mbAPIGlobal.fixStringData(sValue);
					}
					bHdrBlankChildren = true;
				}
			}
			return retEle;
			
		}
		/// <summary>
		/// Returns 0 on success, 12802 when the ObjectRef keys could not load the handler, or the
		/// code from fmtObjNode2DataHandler. A request without an ObjectRef skips the load step,
		/// and Qry or Del never reach field mapping.
		/// </summary>
		public int processRqObj   (XmlNode oNode, string strObj, string strVerb, ref mbAPIDataHandler dh, mbAPIErrorHandler errHandler)
		{
			int retVal = 0;
			XmlNode refNode = null;
			if ((strVerb == "Mod") || (strVerb == "Del") || (strVerb == "Qry"))
			{
				refNode = oNode.SelectSingleNode ("./ObjectRef");
				if (refNode != null)
				{
					if (!(readDHFromObjRefNode (refNode, dh, strObj)))
					{
						retVal = 12802;
						errHandler.SetError(retVal);
						return retVal;
					}
				}
			}
			// Mod passes through both steps: the record is read by its keys first, then the
			// request fields are applied over it.
			if ((strVerb == "Add") || (strVerb=="AddNext") || (strVerb=="Mod"))
			{
				retVal = fmtObjNode2DataHandler(oNode, strObj, strVerb, ref  dh, errHandler);
			}						
			return retVal;
		}
		/// <summary>
		/// Maps each element child of oNode into the handler. Line elements are handed to
		/// fmtLineNode2DH. Every other element needs access for strVerb, and the first failure
		/// stops with 12803. Ref elements set key or reference fields, and the remaining elements
		/// set plain fields. Returns 0, or the first nonzero code.
		/// </summary>
		public int fmtObjNode2DataHandler(XmlNode oNode,string strObj, string strVerb, ref mbAPIDataHandler dh, mbAPIErrorHandler errHandler) 
		{
			int retVal = -1;
			mbAPIFieldLibrary fldLib = mbAPIGlobal.GetFldLib();
			string strLineTbl = string.Empty;
			string strTbl = fldLib.Table(strObj);
			XmlNode node = null;
			string strDHFldName = string.Empty;
			string strFldName = string.Empty;
			string strValue = string.Empty;
			bool inScope = false;
			string strRefObj = "";
			int children = oNode.ChildNodes.Count;
			string strLnsVerb = string.Empty;
			XmlNode refNode = null;
			for (int i = 0; i <= (children-1); i++)
			{			
				node = oNode.ChildNodes.Item(i);
				if (node.NodeType == XmlNodeType.Element)
				{
					// isLineNode returns the line object name, not its table, and the line's own
					// verb taken from the tag suffix; both are passed on.
					if (isLineNode(node, ref strLineTbl, ref strLnsVerb))
					{
						retVal = fmtLineNode2DH(node, strLineTbl, strLnsVerb, ref dh, errHandler);
						if (retVal != 0)
						{
							errHandler.SetError(retVal,strLineTbl);
							return retVal;
						}
						continue;
					}
					else
					{
						strDHFldName = node.Name;
						// The access check runs before the Ref test, so an ObjectRef element is
						// itself checked under the name "ObjectRef".
						inScope = mbAPIGlobal.hasFldAccess (mbAPIGlobal.GetSession(), strObj, strDHFldName, strVerb);
						if (!(inScope))
						{
							retVal = 12803;
							errHandler.SetError(retVal, strObj +" " + strDHFldName);
							return retVal;
						}
						if (isRefNode(node,  ref strRefObj)) 
						{
							if (strDHFldName == "ObjectRef")
							{
								// The ObjectRef keys are copied into the handler only when adding;
								// for Mod the record was already read by processRqObj.
								if ((strVerb=="Add")||(strVerb=="AddNext"))
								{
									putObjRef2DH (node, strTbl, ref dh);
								}
							}
							else
							{
								// A Ref element whose name maps to no field, or which has no
								// ObjectID child, is ignored.
								strFldName = fldLib.field(strDHFldName, strTbl);
								if (strFldName.Trim().Length>0)
								{
									refNode = node.SelectSingleNode ("ObjectID");
									if (refNode != null)
									{
										strValue = refNode.InnerText;
										mbAPIGlobal.putDHField(strTbl, strFldName, strValue, dh);
									}
								}
							}
							continue;
						}
						// if get here, is a simple data element...
						strFldName = fldLib.field (strDHFldName, strTbl);

						// Fields of color type are never set from the request.
						if (!fldLib.isColorType(String.Format("{0}.{1}",strTbl,strFldName)))
						 {
						    strValue = node.InnerText;
						    mbAPIGlobal.putDHField (strTbl, strFldName, strValue, dh);
						 }
					}
				}
			}
			retVal = 0;
			return retVal;
		}
		/// <summary>
		/// Returns 0 on success, 12805 when a Mod or Del line cannot be located, or the code from
		/// fmtObjNode2DataHandler. Verbs other than Add, AddNext, Mod and Del change nothing and
		/// return 0.
		/// </summary>
		public int fmtLineNode2DH(XmlNode node, string strLineObj, string strLineVerb, ref mbAPIDataHandler dh, mbAPIErrorHandler errHandler) 
		{
			string [] strKeys = new String[1];
			int retVal = 0;
			string strLineTbl = mbAPIGlobal.GetFldLib().Table(strLineObj);
			int iCnt = 0;
			int iArrayPtr = 0;
			XmlNode objRefNode = null;
			int iRowPtr = 0;


			if ((strLineVerb == "Add") || (strLineVerb=="AddNext"))
			{
				/**
				 * add the line row; an attdtl line is followed by an atchmt row
				 */
				while (true) 
				{
					// A row is appended, and CurrentLine is pointed at the new last row so field
					// writes go to it.
					dh.AddLines (strLineTbl, 1, true);
					iCnt = dh.getLinesRowCount (strLineTbl);
					dh.CurrentLine = iCnt;

					strKeys = dh.getKeyVals(strLineTbl);
					//Keys need to be evaluated for the object route and is referencing a Wip_type as well as Wipmat_num and Wipmat_ref
					//Only the Wipmat_ref is a needed in a key value.
					if (String.Compare(strLineTbl.ToLower(), "routin") ==0) 
					{
						// For routin, key slot 1 takes header field 0 and the array is cut by one
						// from the end, e.g. [_, a, b, c] becomes [_, hdr, b].
						strKeys[1] = dh.get_HeaderData(0);
						String[] sKy = new String[strKeys.GetUpperBound(0)];
						if (strKeys!= null)
						{
							Array.Copy(strKeys,sKy,Math.Min(strKeys.Length, sKy.Length));
						}
						strKeys = sKy;
					}
					else
					{
						dh.bldImplicitLinesKeys (strLineTbl, ref strKeys);
					}
					// Only attdtl goes round a second time: its row receives the keys and this
					// node's fields, then an atchmt row is added, and the code after the loop
					// fills that row from the same node.
					if (strLineTbl != "attdtl") break;
					putImplictLinesKeys2DH (strLineTbl, ref dh, strKeys);
					retVal = fmtObjNode2DataHandler (node, strLineObj, strLineVerb, ref dh, errHandler);
					strLineTbl = "atchmt";
				}				
				putImplictLinesKeys2DH (strLineTbl, ref dh, strKeys);
				retVal = fmtObjNode2DataHandler (node, strLineObj, strLineVerb, ref dh, errHandler);
				strKeys = new String[1];
				// The query keys are registered only when they hold more than slot 0; findKeyset
				// returns 0 for a new keyset, which is added, and otherwise that keyset's count is
				// increased.
				strKeys = dh.bldLinesQryKeys (strLineTbl);
				if (strKeys.GetUpperBound(0)>0)
				{
					iRowPtr = dh.findLineTable(strLineTbl);
					iArrayPtr = dh.findKeyset (strLineTbl, ref strKeys);
					if (iArrayPtr==0)
					{
						dh.addKeyset (iRowPtr, strKeys); 
					}
					else
					{
						dh.incrementKeysetCount (iRowPtr, iArrayPtr);
					}
				}
			}			
			else if ((strLineVerb == "Mod") || ( strLineVerb=="Del") )
			{
					
				objRefNode = node.SelectSingleNode ("ObjectRef");
				strKeys = objRefNode2Keys (objRefNode, strLineTbl);			
				//Keys need to be evaluated for the object route and is referencing a Wip_type as well as Wipmat_num and Wipmat_ref
				//Only the Wipmat_ref is a needed in a key value.
				if (String.Compare(strLineTbl.ToLower(), "routin") ==0) 
				{
					// Without an ObjectRef no routing line can be identified, reported as 12805.
					if (strKeys == null)
					{
						return 12805;
					}
					strKeys[1] = dh.get_HeaderData(0);
					String[] sKy = new String[strKeys.GetUpperBound(0)];
					if (strKeys!= null)
					{
						Array.Copy(strKeys,sKy,Math.Min(strKeys.Length, sKy.Length));
					}
					strKeys = sKy;
				}
				else
				{
					dh.bldImplicitLinesKeys (strLineTbl, ref strKeys);
				}
				
				// A row pointer of 0 means no existing line matched these keys.
				iRowPtr = dh.findLinesRowByKeyVals(strLineTbl, strKeys);
				if (iRowPtr == 0) 
				{
					return 12805;
				}
				if (strLineVerb == "Del")
				{
					// Del only marks the row as deleted and returns; no request fields are applied
					// to it.
					dh.setRowDeleted (dh.findLineTable(strLineTbl), iRowPtr);
					return 0;
				}

				//set the rowptr in dh so that moded lines are routed to
				// retrieved line from xml request.
				dh.CurrentLine = iRowPtr;
				retVal = fmtObjNode2DataHandler (node, strLineObj, strLineVerb, ref dh, errHandler);
			}
			return retVal;
		}
		/// <summary>
		/// Copies ObjectRef key values into the handler's key fields, up to the shorter of the two
		/// arrays, starting at index 1. Null or empty values are skipped, each written field is
		/// marked modified, and the first failed put stops with -3.
		/// </summary>
		public int putObjRef2DH  (XmlNode node, string strTbl, ref mbAPIDataHandler dh) 
		{
			int retVal = 0;
			string [] keys = new String[1];
			keys = objRefNode2Keys (node, strTbl);
			string [] defs = new String[1];
			defs = mbAPIGlobal.GetFldLib().KeyFieldDef(strTbl);
			int iUpper = keys.GetUpperBound(0);
			if (iUpper > defs.GetUpperBound(0))
			{
				iUpper = defs.GetUpperBound(0);
			}
			for (int i=1; i<= iUpper; i++)
			{
				if ( keys[i] != null)
				{
					if (keys[i].Length>0)
					{
						if (!(mbAPIGlobal.putDHField(strTbl, defs[i], keys[i], dh, false, true)))
						{
							retVal = -3;
							break;
						}
						dh.setFieldModified (strTbl + "." + defs[i]);
					} // i.e. value is non blank - can be put into mb
				}
			}
			return retVal;

		}
		/// <summary>
		/// Returns null unless the node is an ObjectRef; otherwise returns an array parallel to the
		/// table's key definitions, with slot 0 unused. Each child element whose mapped field
		/// equals a key definition fills that slot, with dates converted from XML form; unmatched
		/// slots remain null.
		/// </summary>
		public string[] objRefNode2Keys(XmlNode tnode, string strTbl) 
		{
			string [] retVal = new String[1];
			if (tnode == null)
			{
				return null;
			}
			if (tnode.Name != "ObjectRef")   
			{
				return null;
			}
			string [] defs = mbAPIGlobal.GetFldLib().KeyFieldDef(strTbl);
			retVal = new String[defs.GetUpperBound(0)+1];

			// matching keys retVal1..n are blank and left that way unless
			// we get a correspondingly named xml element in the request.

			string strElemName=string.Empty;
			string strMBFldName=string.Empty;
			foreach (XmlNode node in tnode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					strElemName = node.Name;
					strMBFldName = mbAPIGlobal.GetFldLib().field(strElemName, strTbl);
					if (strMBFldName.Length>0)
					{
						for (int iFldPtr = 1; iFldPtr <= defs.GetUpperBound(0); iFldPtr++)
						{
							if (defs[iFldPtr] == strMBFldName)
							{
								if (mbAPIGlobal.GetFldLib().isDateType(strTbl + "." + strMBFldName))
								{
									retVal [iFldPtr] = mbAPIGlobal.fmtXMLDate2MBDate(node.InnerText);
								}
								else
								{
									retVal[iFldPtr] = node.InnerText;
								}
								break;
							}//end if found match - stop searching.
						} // next possible key in this table (MB object type.)
					}
				}
			}
			return retVal;

		}
		/// <summary>
		/// Builds an ordered key set from the ObjectRef and reads the handler with it, returning
		/// the result of ReadByObjRef or false on any mismatch.
		/// </summary>
		public bool readDHFromObjRefNode(XmlNode tnode,mbAPIDataHandler dh, string strObj) 
		{
			bool retVal = false;
			// The parent element's name must begin with strObj, so a parent named strObj+"Mod"
			// passes this check.
			if (tnode.ParentNode.Name.Substring(0, Math.Min(tnode.ParentNode.Name.Length, strObj.Length)) != strObj)  
			{
				return retVal;
			}
			if (tnode.Name != "ObjectRef")   
			{
				return retVal;
			}
			int iNode = tnode.ChildNodes.Count;
			if (iNode<1) 
			{
				return retVal;
			}
			string strTbl = mbAPIGlobal.GetFldLib().Table (strObj);
			string [] defs = mbAPIGlobal.GetFldLib().KeyFieldDef(strTbl);
			// Sized by the child count, which includes non-element nodes, so it has room for every
			// element.
			string [] keys = new String[iNode+1];
			string strElemName=string.Empty;
			string strFldName=string.Empty;
			string strKeyVal=string.Empty;
			int iNodePtr=0;


			foreach (XmlNode node in tnode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					iNodePtr++;
					if (iNodePtr > defs.GetUpperBound(0))
					{
						break;
					}
					strElemName = node.Name;
					strFldName = mbAPIGlobal.GetFldLib().field (strElemName, strTbl);
					// Key elements must appear in key order: the nth element must map to the nth
					// key definition, otherwise the read is refused.
					if (strFldName != defs[iNodePtr])
					{
						return false;
					}
					strKeyVal = node.InnerText;
					if (strKeyVal.Trim().Length == 0)
					{
						// The first blank value ends the key list, and the handler reads with only
						// the keys collected before it.
						break; // simply drop off of tree and let Dh take what it got.
					}
					if (mbAPIGlobal.GetFldLib().isDateType(strTbl + "." + strFldName))
					{
						strKeyVal = mbAPIGlobal.fmtXMLDate2MBDate(strKeyVal);
					}
					else if (mbAPIGlobal.GetFldLib().isTimeType(strTbl + "." + strFldName))
					{
						strKeyVal = mbAPIGlobal.fmtXMLTime2MBTime(strKeyVal);
					}
					// Each value is converted to handler date or time form and then formatted as
					// an SQL value before it is stored.
					strKeyVal = mbAPIGlobal.fmtSqlValue (strKeyVal, strTbl, strFldName);
					keys[iNodePtr] = strKeyVal;
				}
			}
			retVal = dh.ReadByObjRef (ref keys);
			return retVal;
		}		
		/// <summary>
		/// Writes strVals[1..n] into the table's implicit key fields, where n is the smaller of the
		/// two upper bounds. Returns false without writing when the handler is null or strVals
		/// holds only slot 0.
		/// </summary>
		public bool putImplictLinesKeys2DH(string strLineTbl, ref mbAPIDataHandler dh, string[] strVals)
		{
			if (dh==null)
			{
				return false;
			}
			if (strVals.GetUpperBound(0)<1)
			{
				return false;
			}
			string [] defs = dh.bldImplicitLinesDefs(strLineTbl);
			int iStrValsLen = strVals.GetUpperBound(0);
			if (iStrValsLen > defs.GetUpperBound (0))
			{
				iStrValsLen = defs.GetUpperBound(0);
			}
			for (int i=1; i<=iStrValsLen; i++)
			{
				mbAPIGlobal.putDHField (strLineTbl, defs[i], strVals[i], dh);

			}
			return true;
		}
		/// <summary>
		/// Any tag ending in "Ref" counts, and the object name is the tag minus that suffix, e.g.
		/// "XRef" gives "X".
		/// </summary>
		public bool isRefNode(XmlNode aNode, ref string strObj) 
		{
			bool retVal = false;
			strObj = "";
			string strTag=aNode.Name;
			if (strTag.EndsWith ("Ref")) 
			{
				retVal = true;
				strObj = strTag.Substring (0, strTag.Length-3);
			}
			return retVal;
		}
		/// <summary>
		/// Splits a tag into object and verb suffix, e.g. "ItemAdd" gives "Item" and "Add". Tags
		/// ending in "Ref" are never lines, the seven-letter "AddNext" is tested before the
		/// three-letter suffix, and the result is true only when the verb is valid and the object
		/// is a line-table object.
		/// </summary>
		public bool isLineNode(XmlNode aNode,  ref string strObj, ref string strVerb) 
		{
			bool retVal = false;
			strObj = "";
			strVerb = "";
			if (aNode == null) return retVal;
			if (isRefNode(aNode, ref strObj)) return retVal;
			string strTag=aNode.Name;
			if (strTag.EndsWith ("AddNext"))
			{
				strVerb = "AddNext";
				strTag = strTag.Substring (0, strTag.Length-7);
			}
			else
			{
				strVerb = strTag.Substring (strTag.Length -  Math.Min (strTag.Length,3));
				strTag = strTag.Substring (0, strTag.Length - strVerb.Length);
			}
			if (!(mbAPIGlobal.isDHVerb (strVerb)))
			{
				strVerb = "";
				return retVal;
			}
			if (mbAPIGlobal.GetFldLib().isLineTblObj (strTag))
			{
				retVal = true;
				strObj = strTag;
			}
			return retVal;
		}
		/// <summary>
		/// Appends an ObjectRef built from the handler's object values and header table to the
		/// response node; a null node leaves the response unchanged.
		/// </summary>
		public void addObjRefResp(XmlNode rNode, mbAPIDataHandler dh) 
		{
			if (rNode == null) return;
			XmlDocument oDoc = rNode.OwnerDocument;
			XmlNode oNode = oDoc.CreateNode(XmlNodeType.Element, "ObjectRef","");
			mbAPIGlobal.fmtObjRefNode(oNode, dh.getObjVals (), dh.HeaderTableName);
			rNode.AppendChild(oNode);
		}
	}
}
