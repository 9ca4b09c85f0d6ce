/*
 * Collects one primary vendor's takeoff lines for export and merges duplicate parts into grid
 * rows. For Canadian exports it also totals the lines' sales tax, plus the GST and HST implied by
 * per-vendor rates. A caller sets the grid column positions with ConstructPO or ConstructRFP,
 * builds the field list and query with GetFieldList and BuildLinesSQL, loads rows with GetLines,
 * then merges them with CombineLikeParts, which asks an IExportLines parent to create each new
 * row. GetLines resets and refills the sums that the GetTotal methods return.
 */
using System;
using System.Globalization;
using ZalriRix.DataAccess;
using ODBC = NorveTor.SQL;


namespace ZalriRix.MasterBuilder.Takeoffs
{
	/// <summary>
	/// Percentage tax rates for one vendor, fixed at construction; the parameterless constructor
	/// leaves every rate zero and IsCompound false.
	/// </summary>
	public class VendorRates
	{
		public VendorRates() {}

		public VendorRates(decimal gstRate, decimal pstRate, decimal hstRate, bool compound)
		{
			gst = gstRate;
			pst = pstRate;
			hst = hstRate;
			isCompound = compound;
		}

		internal decimal GST
		{
			get
			{
				return gst;
			}
		}
		internal decimal PST
		{
			get
			{
				return pst;
			}
		}
		internal decimal HST
		{
			get
			{
				return hst;
			}
		}
		internal bool IsCompound
		{
			get
			{
				return isCompound;
			}
		}

		private decimal gst;
		private decimal pst;
		private decimal hst;
		private bool isCompound;
	}

	internal class ExportLines
	{
		/// <summary>
		/// Column indexes into the grid rows that CombineLikeParts fills. MergeLines and
		/// LookForNoteMatch read and write through them, so they must match the layout used by the
		/// parent's CreateLineItem.
		/// </summary>
		private int iQuantity = 0;
		private int iTotal = 0;
		private int iPart = 0;
		private int iDescription = 0;
		private int iPrice = 0;
		private int iAlphaPart = 0;
		private int iSubjectToPst = 0;
		private int iCostCode = 0;
		private int iNotes = 0;
		/// <summary>
		/// Chooses the Canadian field list and tax handling in GetFieldList and GetLines; only
		/// ConstructPO sets it.
		/// </summary>
		private bool isCanada = false;
		private int iTaxable = 0;

		/// <summary>
		/// Running sums from the most recent GetLines call.
		/// </summary>
		private decimal gstAmount;
		private decimal pstAmount;
		private decimal hstAmount;
		private decimal linesTotal;

		public void ConstructPO(int intPart, int intDescription, int intQuantity, int intPrice, int intTotal, int intSubjectToPst, int intCostCode, int intNotes, bool canadian, int intTaxable, int intAlphaPart)
		{
			this.iPart = intPart;
			this.iDescription = intDescription;
			this.iQuantity = intQuantity;
			this.iPrice = intPrice;
			this.iAlphaPart = intAlphaPart;
			this.iTotal = intTotal;
			this.iSubjectToPst = intSubjectToPst;
			this.iCostCode = intCostCode;
			this.iNotes = intNotes;
			this.isCanada = canadian;
			this.iTaxable = intTaxable;
		}

		/// <summary>
		/// Sets the same indexes as ConstructPO except alpha part and subject-to-PST, and leaves
		/// isCanada alone, so those keep whatever the instance already held.
		/// </summary>
		public void ConstructRFP(int intPart, int intDescription, int intQuantity, int intPrice, int intTotal, int intCostCode, int intNotes,  int intTaxable)
		{
			this.iPart = intPart;
			this.iDescription = intDescription;
			this.iQuantity = intQuantity;
			this.iPrice = intPrice;
			this.iTotal = intTotal;
			this.iCostCode = intCostCode;
			this.iNotes = intNotes;
			this.iTaxable = intTaxable;
		}

		/// <summary>
		/// Order matters because GetLines reads by 1-based position: the eleven base fields are
		/// indexes 1 to 11, the Canadian extras are 12 to 14, and otherwise taxdst is 12.
		/// </summary>
		public string GetFieldList()
		{
			string strFields = "prtnum,prtdsc,alpnum,untdsc,extqty,linprc,extttl,cstcde,csttyp,usrdf1,expnte";

			if (isCanada)
			{
				strFields += ",pstsbj,slstax,prmvnd";
			}
			else
			{
				strFields += ",taxdst";
			}
			return strFields;
		}

		/// <summary>
		/// Selects the vendor's non-assembly lines with nonzero quantity for the job and can
		/// exclude cost type 4. It narrows by phase, item or task number according to the export
		/// mode; any other mode adds no filter.
		/// </summary>
		public string BuildLinesSQL(string strVendor, string strFields, string strJobNumber, bool blnIncludeSubs, enumExportMode intExportMode, string strPhaseItemOrTask, bool noSorting)
		{
			string strQuery = "Select " + strFields + " From tkflin Where recnum = " + ToSqlNumber(strJobNumber) + " And prmvnd = " + ToSqlNumber(strVendor) + " And asmnum = 0 And extqty <> 0";

			if (!blnIncludeSubs)
			{
				strQuery += " And csttyp <> 4";
			}
			if (intExportMode == enumExportMode.eByPhase)
			{
				strQuery = strQuery + " And phsnum = " + ToSqlNumber(strPhaseItemOrTask);
			}
			else if (intExportMode == enumExportMode.eByChangeOrder)
			{
				strQuery = strQuery + " And itmnum = " + ToSqlNumber(strPhaseItemOrTask);
			}
			else if (intExportMode == enumExportMode.eByTask)
			{
				strQuery = strQuery + " And tsknum = " + ToSqlNumber(strPhaseItemOrTask);
			}
			// The default order puts the same part, description and price next to each other,
			// which CombineLikeParts needs because it compares each line only with the last row it
			// started. noSorting instead follows phase, item and line order.
			if(noSorting)
			{
				strQuery += " Order by tkflin.phsnum, tkflin.itmnum, tkflin.linnum";
			}
			else
			{
				strQuery += " Order by tkflin.prtnum, tkflin.prtdsc, tkflin.linprc, tkflin.cstcde";
			}
			return strQuery;
		}

		/// <summary>
		/// Appends each row at 1-based index lngLines, growing objLines by one per row and leaving
		/// index 0 empty.
		/// </summary>
		public void GetLines(string strQuery, string strFields, ref ExportLineItems[] objLines, System.Collections.Generic.Dictionary<decimal, VendorRates> rates, bool includeNotes, decimal taxDistrict)
		{
			string[] arrLine = new string[15];

			for (int i = 0; i < arrLine.Length; i++)
			{
				arrLine[i] = string.Empty;
			}
			int lngLines = 0;
			// The PST, GST, HST and line totals are reset here for each call.
			this.pstAmount = 0;
			this.gstAmount = 0;
			this.hstAmount = 0;
			this.linesTotal = 0;

            var results = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, strQuery).GetFieldData();
            foreach (string item in results)
			{
				arrLine = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
				lngLines++;
				Array.Resize(ref objLines,lngLines + 1);
				objLines[lngLines] = new ExportLineItems();
				objLines[lngLines].strPart = arrLine[1];
				objLines[lngLines].strDesc = arrLine[2];
				objLines[lngLines].strAlpha = arrLine[3];
				objLines[lngLines].strUnit = arrLine[4];
				objLines[lngLines].strQuantity = arrLine[5];
				objLines[lngLines].strPrice = arrLine[6];
				objLines[lngLines].strTotal = arrLine[7];
				objLines[lngLines].strCostCode = arrLine[8];
				objLines[lngLines].strCostType = arrLine[9];
				objLines[lngLines].strUserDef = arrLine[10];

				// arrLine[11] is expnte; without includeNotes, strNotes keeps its default.
				if(includeNotes)
				{
					objLines[lngLines].strNotes = arrLine[11];
				}

				// In the Canadian list, index 12 is pstsbj, 13 is slstax (summed as PST) and 14 is
				// prmvnd, which selects the vendor's GST and HST rates. Only Canadian exports add
				// to linesTotal.
				if(isCanada)
				{
					objLines[lngLines].strTaxDistrict = arrLine[12];
					this.pstAmount += ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[13]);
					AccumulateHeaderTaxAmounts(arrLine[14], rates, arrLine[7]);
					this.linesTotal += ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[7]);
				}
				else if(taxDistrict > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[12]) > 0)
				{
					// Outside Canada, index 12 is taxdst; a line is marked taxable only when both
					// the caller's district and the line's are positive.
					objLines[lngLines].strTaxable = "Y";
				}
			}
		}

		/// <summary>
		/// Adds the rate percentages of a nonzero line total to the GST and HST sums. Example: a
		/// total of 200 with GST 5 and HST 13 adds 10 and 26. No rates, a zero total or a vendor
		/// missing from the dictionary adds nothing; Decimal.Parse throws if the vendor field is
		/// not a number.
		/// </summary>
		private void AccumulateHeaderTaxAmounts(string vendor, System.Collections.Generic.Dictionary<decimal, VendorRates> vendorRates, string lineTotal)
		{
			if(vendorRates == null || vendorRates.Keys.Count == 0)
			{
				return;
			}

			decimal val = ZalriRix.StringUtilities.MBString.Str_Num_Val(lineTotal);
			if(val != 0)
			{
				VendorRates rateInfo;
				vendorRates.TryGetValue(Decimal.Parse(vendor), out rateInfo);
				if (rateInfo != null)
				{
					gstAmount += (val * rateInfo.GST) / 100;
					hstAmount += (val * rateInfo.HST) / 100;
				}
			}
		}


		internal decimal GetTotalGST()
		{
			return this.gstAmount;
		}

		internal decimal GetTotalPST()
		{
			return this.pstAmount;
		}

		internal decimal GetTotalHST()
		{
			return this.hstAmount;
		}

		internal decimal GetLinesTotal()
		{
			return this.linesTotal;
		}

		/// <summary>
		/// Builds a 22-column grid with one row per source line plus row 0. A new row is created
		/// through objParent whenever part, description (ignoring case), price, cost code or alpha
		/// part differs from the last row started; an equal line merges into that row. With notes
		/// included, an equal line merges only into an earlier row whose notes also match,
		/// otherwise it gets its own row and the tracked keys stay unchanged.
		/// </summary>
		public void CombineLikeParts(ref string[,] astrLineData, ExportLineItems[] objLines, bool blnIncludeNotes, IExportLines objParent)
		{
			string strPart = string.Empty;
			string strDesc = string.Empty;
			string strPrice = string.Empty;
			string strCode = string.Empty;
			string strAlpha = string.Empty;
			int lngLineRef = 0;
			int maxUpper = objLines.GetUpperBound(0);
			astrLineData = new string[maxUpper + 1 ,22];
			for (int i = 0; i < maxUpper + 1; i++)
			{
				for (int j = 0; j < 22; j++)
				{
					astrLineData[i,j] = string.Empty;
				}
			}
			int lngLineItems = 0;
			for (int lngObjectRef = 1;lngObjectRef <= maxUpper;lngObjectRef++)
			{
				if(strPart == objLines[lngObjectRef].strPart && strDesc.ToLower() == objLines[lngObjectRef].strDesc.ToLower() && strPrice == objLines[lngObjectRef].strPrice && strCode == objLines[lngObjectRef].strCostCode && strAlpha == objLines[lngObjectRef].strAlpha)
				{
					if(blnIncludeNotes)
					{
						lngLineRef = LookForNoteMatch(astrLineData, strPart, strDesc, strPrice, strCode, objLines[lngObjectRef].strNotes, lngLineItems, strAlpha);
						if(lngLineRef > 0)
						{
							MergeLines(astrLineData, objLines, lngObjectRef, lngLineRef);
						}
						else
						{
							lngLineItems++;
							objParent.CreateLineItem(objLines, ref astrLineData, lngObjectRef, lngLineItems);
						}
					}
					else
					{
						MergeLines(astrLineData, objLines, lngObjectRef, lngLineItems);
					}
				}
				else
				{
					lngLineItems++;
					objParent.CreateLineItem(objLines, ref astrLineData, lngObjectRef, lngLineItems);
					strPart = objLines[lngObjectRef].strPart;
					strDesc = objLines[lngObjectRef].strDesc;
					strPrice = objLines[lngObjectRef].strPrice;
					strCode = objLines[lngObjectRef].strCostCode;
					strAlpha = objLines[lngObjectRef].strAlpha;
				}
			}
			if(objLines != null)
			{
				Array.Clear(objLines, 0, objLines.Length);
			}
		}

		/// <summary>
		/// Adds quantity and total into the row; the merge keys already guarantee the other columns
		/// match.
		/// </summary>
		private void MergeLines(string[,] astrLineData, ExportLineItems[] objLines, int lngObjectRef, int lngLineRef)
		{
			astrLineData[lngLineRef, this.iQuantity] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLineRef, this.iQuantity]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strQuantity)).ToString();
			astrLineData[lngLineRef, this.iTotal] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLineRef, this.iTotal]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strTotal)).ToString();
		}

		/// <summary>
		/// Returns the first row from 1 to lngLineItems that matches part, price and cost code
		/// exactly and description, trimmed notes and alpha part ignoring case, or 0 when none
		/// does. Row 0 never holds a group, so 0 means no match.
		/// </summary>
		private int LookForNoteMatch(string [,] astrLineData, string strPart, string strDesc, string strPrice, string strCode, string strNote, int lngLineItems, string strAlphaPart)
		{
			int icomp = 0;
			for(int i = 1; i <= lngLineItems; i++)
			{
				if(astrLineData[i, this.iPart] == strPart && astrLineData[i, this.iDescription].ToLower() == strDesc.ToLower() && astrLineData[i, this.iPrice] == strPrice && astrLineData[i, this.iCostCode] == strCode && astrLineData[i, this.iNotes].ToLower().Trim() == strNote.ToLower().Trim() && astrLineData[i, this.iAlphaPart].ToLower() == strAlphaPart.ToLower())
				{
					icomp = i;
					break;
				}
			}
			return icomp;
		}

		/// <summary>
		/// Formats the parsed number with the invariant culture so the SQL text gets a plain number
		/// whatever the locale.
		/// </summary>
		private static string ToSqlNumber(string strValue)
		{
			return ZalriRix.StringUtilities.MBString.Str_Num_Val(strValue).ToString(CultureInfo.InvariantCulture);
		}
	}
}
