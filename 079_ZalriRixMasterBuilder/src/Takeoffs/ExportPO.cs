/*
 * Builds a purchase order for one job and vendor from takeoff lines and saves the header, its
 * lines and its tax totals in one database transaction. Construct must run first, because it loads
 * the job's tax district, address and department and stores the export options that later calls
 * read. SavedPO then fills a header array from the vendor record and gathers lines through
 * ExportLines, which hands rows back through CreateLineItem. It flattens those rows into a
 * tab-separated grid string, inserts the pchord parent and pcorln child rows, and writes tax and
 * totals onto the header. Each successful save appends to the list exposed by strExportList.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace ZalriRix.MasterBuilder.Takeoffs
{
	internal class ExportPO : IExportLines
	{
		private string mstrJobNumber = string.Empty;

		private string mstrTaxDistrict = string.Empty;

		private string mstrAddress1 = string.Empty;

		private string mstrAddress2 = string.Empty;

		private string mstrCity = string.Empty;

		private string mstrState = string.Empty;

		private string mstrZip = string.Empty;

		private string mstrDept = string.Empty;

		private string mstrAccount = string.Empty;

		private string mstrSubAccount = string.Empty;

		private string mstrCurrentUser = string.Empty;

		private string mstrDate = string.Empty;

		private string mstrEmployee = string.Empty;

		private int mintExportMode = 0;

		private bool mblnIncludeSubs = false;

		private bool mblnIncludeNotes = false;

		/// <summary>
		/// Comma-terminated list that grows by one entry per saved order. For example, vendor "100"
		/// with phase "2" in mode 1 adds "100,2,".
		/// </summary>
		private string mstrExportList = string.Empty;

		private int mintPeriod = 0;

		private bool isCanada;

		/// <summary>
		/// Tax totals set by BuildLinesDataArray and read by UpdateSalesTaxInHeader; each SavedPO
		/// call overwrites them.
		/// </summary>
		private decimal gstAmount;

		private decimal pstAmount;

		private decimal hstAmount;

		/// <summary>
		/// Vendor rates assigned only when isCanada is set; otherwise they keep their default zero,
		/// so IsSubjectTo leaves the GST and HST flags blank.
		/// </summary>
		private decimal gstRate;

		private decimal pstRate;

		private decimal hstRate;

		private bool isPstCompounded;

		public string strExportList
		{
			get
			{
				return mstrExportList;
			}
		}

		public void Construct(Connection connection, string strThisJob, int intByPhaseItemTask, string strIncludeSub, bool blnIncludeNote, string strCurrentUser, int intPeriod, string strDate, string strEmployee, bool IsCanada)
		{
			mstrJobNumber = strThisJob;
			// The seven tab-separated values are taken in the same order as this column list, so
			// the two lists must stay aligned.
			string text = MiddleMan.GetField(connection, "actrec", "slstax,addrs1,addrs2,ctynme,state_,zipcde,dptmnt", mstrJobNumber, "recnum");
			mstrTaxDistrict = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrAddress1 = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrAddress2 = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrCity = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrState = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrZip = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrDept = MBString.Str_Nxt_Str(1, ref text, "\t");
			mintExportMode = intByPhaseItemTask;
			// Only an exact uppercase "Y" turns on subcontractor lines.
			mblnIncludeSubs = (strIncludeSub == "Y");
			mblnIncludeNotes = blnIncludeNote;
			mstrCurrentUser = strCurrentUser;
			mintPeriod = intPeriod;
			mstrDate = strDate;
			mstrEmployee = strEmployee;
			isCanada = IsCanada;
		}

		/// <summary>
		/// Returns false after logging and showing the message when a SQLException occurs; the
		/// transaction is then disposed without Commit. Other exception types are not caught here.
		/// </summary>
		public bool SavedPO(Connection connection, string strListText, string strSubTotal)
		{
			string[] astrHeaderData = null;
			string[,] astrLineData = null;
			string[] array = new string[22];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = string.Empty;
			}
			ExportUtils exportUtils = new ExportUtils();
			exportUtils.intExportMode = mintExportMode;
			// The phase, item or task and the vendor are both parsed from the same list text, and
			// which of the three is used depends on the export mode.
			string phaseItemOrTask = exportUtils.GetPhaseItemOrTask(strListText);
			string strVendor = exportUtils.GetVendor(strListText);
			exportUtils = null;
			// Canadian rates are read for each order's vendor and cached once per vendor in the
			// shared vendorRates dictionary, keyed by the numeric vendor number. Later orders for
			// the same vendor reuse the cached entry.
			if (isCanada)
			{
				gstRate = default(decimal);
				pstRate = default(decimal);
				hstRate = default(decimal);
				CanadaSalesTax.GetVendorCanadaSalesTaxRates(connection, MBString.Str_Num_Val(strVendor), out gstRate, out pstRate, out hstRate, out isPstCompounded);
				// The key check keeps Add from throwing on a repeat vendor; an existing cache
				// entry is not refreshed with the rates just read.
				if (!Frm9_5.DefInstance.vendorRates.ContainsKey(MBString.Str_Num_Val(strVendor)))
				{
					Frm9_5.DefInstance.vendorRates.Add(MBString.Str_Num_Val(strVendor), new VendorRates(gstRate, pstRate, hstRate, isPstCompounded));
				}
			}
			// The header must be built before the lines, because it sets mstrAccount and
			// mstrSubAccount, which CreateLineItem copies into every row.
			BuildHeaderDataArray(connection, strVendor, phaseItemOrTask, strSubTotal, ref astrHeaderData, mstrEmployee);
			BuildLinesDataArray(strVendor, phaseItemOrTask, ref astrLineData, Frm9_5.DefInstance.vendorRates);
			decimal subjectToSalesTax = default(decimal);
			// subjectToSalesTax returns the sum of line totals marked taxable, and only the
			// non-Canadian tax calculation uses it.
			string text = ConvertToString(astrLineData, out subjectToSalesTax);
			try
			{
				using (Transaction transaction = connection.BeginTransaction())
				{
					List<RecordDataInfo> list = new List<RecordDataInfo>();
					// Header slots follow enumPOHeader, so index 40 is the task and index 8 the
					// phase.
					list.Add(new RecordDataInfo("ordnum", astrHeaderData[2]));
					list.Add(new RecordDataInfo("orddte", astrHeaderData[3]));
					list.Add(new RecordDataInfo("vndnum", astrHeaderData[4]));
					list.Add(new RecordDataInfo("odrdby", astrHeaderData[6]));
					list.Add(new RecordDataInfo("jobnum", astrHeaderData[7]));
					list.Add(new RecordDataInfo("phsnum", astrHeaderData[8]));
					list.Add(new RecordDataInfo("tsknum", astrHeaderData[40]));
					list.Add(new RecordDataInfo("dscrpt", astrHeaderData[10]));
					list.Add(new RecordDataInfo("docsrc", astrHeaderData[12]));
					list.Add(new RecordDataInfo("taxdst", astrHeaderData[13]));
					list.Add(new RecordDataInfo("ordtrm", astrHeaderData[18]));
					list.Add(new RecordDataInfo("ordtyp", astrHeaderData[19]));
					list.Add(new RecordDataInfo("status", astrHeaderData[20]));
					list.Add(new RecordDataInfo("addrs1", astrHeaderData[21]));
					list.Add(new RecordDataInfo("addrs2", astrHeaderData[22]));
					list.Add(new RecordDataInfo("ctynme", astrHeaderData[23]));
					list.Add(new RecordDataInfo("state_", astrHeaderData[24]));
					list.Add(new RecordDataInfo("zipcde", astrHeaderData[25]));
					list.Add(new RecordDataInfo("subttl", astrHeaderData[31]));
					list.Add(new RecordDataInfo("pchbal", astrHeaderData[34]));
					list.Add(new RecordDataInfo("entdte", astrHeaderData[35]));
					list.Add(new RecordDataInfo("usrnme", astrHeaderData[36]));
					string idnum;
					// Returns the new record number and outputs the internal id; the child lines
					// link to both through _idref and recnum.
					decimal poPurchaseOrderNumber = MiddleMan.AddNewParentRecord(transaction, "pchord", list, out idnum);
					// These 22 columns follow the order in which ConvertToString writes each row's
					// fields. The pstsbj column receives line column 12, which holds the tax
					// district in Canadian mode.
					string gridColumns = "prtnum,prtdsc,alpnum,untdsc,linqty,linprc,extttl,rcvdte,currnt,cancel,gstsbj,pstsbj,hstsbj,cstcde,csttyp,taxabl,invloc,lgract,subact,usrdf1,ntetxt,_idnum";
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("_idref", idnum);
					dictionary.Add("recnum", poPurchaseOrderNumber.ToString());
					DBFunctions.SaveNewGridFromString(transaction, "pcorln", gridColumns, text, dictionary);
					// The tax update runs inside the same transaction, so a failure here also
					// discards the header and lines.
					UpdateSalesTaxInHeader(transaction, isCanada, poPurchaseOrderNumber.ToString(), strVendor, subjectToSalesTax);
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return false;
			}
			// The list only grows after a commit, so failed orders are left out.
			mstrExportList = mstrExportList + strVendor + ",";
			if (mintExportMode > 0)
			{
				mstrExportList = mstrExportList + phaseItemOrTask + ",";
			}
			return true;
		}

		/// <summary>
		/// Reads the subtotal back inside the transaction and writes the tax fields and purchase
		/// total. For a Canadian example with subtotal 100, GST 5, PST 7 and HST 0, it gives pchttl
		/// 112, expcst 107 (subtotal plus PST) and slstax 5 (GST plus HST).
		/// </summary>
		private void UpdateSalesTaxInHeader(Transaction transaction, bool isCanada, string recordNumber, string vendor, decimal subjectToSalesTax)
		{
			decimal num = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "pchord", "subttl", recordNumber, "recnum"));
			if (isCanada)
			{
				decimal value = num + gstAmount + pstAmount + hstAmount;
				decimal value2 = num + pstAmount;
				decimal value3 = gstAmount + hstAmount;
				string value4 = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t", gstAmount, pstAmount, hstAmount, value2, value3, value);
				// Field names and values are both tab-separated with a trailing tab and must match
				// position by position.
				MiddleMan.IsUpdatedField(transaction, "pchord", "gstamt\tpstamt\thstamt\texpcst\tslstax\tpchttl\t", value4, recordNumber, "recnum", false);
				return;
			}
			// Outside Canada, tax comes from the ledger calculation on the taxable amount for this
			// job, tax district, period and current fiscal year. The purchase total is the
			// subtotal plus that tax.
			decimal num2 = LedgerProcessor.Lgr_Clc_Stx(transaction, subjectToSalesTax, MBString.Str_Num_Val(mstrJobNumber), MBString.Str_Num_Val(mstrTaxDistrict), string.Empty, 0, default(decimal), default(decimal), mintPeriod, PeriodHelper.GetCurrentFiscalYear(transaction));
			decimal value5 = num + num2;
			string value6 = string.Format("{0}\t{1}\t", num2, value5);
			MiddleMan.IsUpdatedField(transaction, "pchord", "slstax\tpchttl\t", value6, recordNumber, "recnum", false);
		}

		private void BuildHeaderDataArray(Connection connection, string strVendor, string strPhaseItemTask, string strSubTotal, ref string[] astrHeaderData, string strEmployee)
		{
			string text = string.Empty;
			// Uses 41 slots so that index 40 (task) is valid; every slot starts empty so unset
			// columns save as empty strings.
			astrHeaderData = new string[41];
			for (int i = 0; i < astrHeaderData.Length; i++)
			{
				astrHeaderData[i] = string.Empty;
			}
			text = MiddleMan.GetField(connection, "actpay", "orddsc,ordtyp,duedte,lgrdft", strVendor, "recnum");
			string text2 = MBString.Str_Nxt_Str(1, ref text, "\t");
			if (text2.Length == 0)
			{
				// A vendor with no order description gets the text "Purchase Order" instead.
				text2 = "Purchase Order";
			}
			string text3 = MBString.Str_Nxt_Str(1, ref text, "\t");
			string text4 = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrAccount = MBString.Str_Nxt_Str(1, ref text, "\t");
			mstrSubAccount = string.Empty;
			// A sub-account is used only when the vendor's default ledger account has subact equal
			// to "2"; the job's department then serves as the sub-account.
			if (mstrAccount.Length > 0 && MiddleMan.GetField(connection, "lgract", "subact", mstrAccount, "recnum") == "2")
			{
				mstrSubAccount = mstrDept;
			}
			astrHeaderData[2] = MiddleMan.GetNextField(connection, "pchord.ordnum");
			astrHeaderData[3] = MBDate.CurDte();
			astrHeaderData[4] = strVendor;
			astrHeaderData[6] = strEmployee;
			astrHeaderData[7] = mstrJobNumber;
			// Mode 1 fills the phase column and mode 3 the task column. Any other mode clears
			// both.
			switch (mintExportMode)
			{
			case 1:
				astrHeaderData[8] = strPhaseItemTask;
				break;
			case 3:
				astrHeaderData[40] = strPhaseItemTask;
				break;
			default:
				astrHeaderData[8] = "";
				astrHeaderData[40] = "";
				break;
			}
			astrHeaderData[10] = text2;
			astrHeaderData[12] = "2";
			astrHeaderData[13] = mstrTaxDistrict;
			astrHeaderData[18] = text4;
			astrHeaderData[19] = text3;
			astrHeaderData[20] = "2";
			astrHeaderData[21] = mstrAddress1;
			astrHeaderData[22] = mstrAddress2;
			astrHeaderData[23] = mstrCity;
			astrHeaderData[24] = mstrState;
			astrHeaderData[25] = mstrZip;
			astrHeaderData[31] = strSubTotal;
			// The subtotal is also written as the starting balance.
			astrHeaderData[34] = strSubTotal;
			astrHeaderData[35] = mstrDate;
			astrHeaderData[36] = mstrCurrentUser;
		}

		/// <summary>
		/// Reads the vendor's lines for this job through ExportLines, keeps its GST, PST and HST
		/// totals, and combines like parts into astrLineData.
		/// </summary>
		private void BuildLinesDataArray(string strVendor, string strPhaseItemOrTask, ref string[,] astrLineData, Dictionary<decimal, VendorRates> rates)
		{
			string strFields = string.Empty;
			string text = string.Empty;
			ExportLineItems[] udtLines = null;
			ExportLines exportLines = new ExportLines();
			exportLines.ConstructPO(1, 2, 5, 6, 7, 12, 14, 21, isCanada, 16, 3);
			strFields = exportLines.GetFieldList();
			text = exportLines.BuildLinesSQL(strVendor, strFields, mstrJobNumber, mblnIncludeSubs, (enumExportMode)mintExportMode, strPhaseItemOrTask, false);
			exportLines.GetLines(text, strFields, ref udtLines, rates, mblnIncludeNotes, MBString.Str_Num_Val(mstrTaxDistrict));
			gstAmount = exportLines.GetTotalGST();
			pstAmount = exportLines.GetTotalPST();
			hstAmount = exportLines.GetTotalHST();
			// This instance is passed as the IExportLines handler while like parts are combined
			// into rows.
			exportLines.CombineLikeParts(ref astrLineData, udtLines, mblnIncludeNotes, this);
		}

		/// <summary>
		/// Copies one source line into row lngLineRef, using the column slots that ConvertToString
		/// reads. In Canadian mode column 12 gets the line's tax district; otherwise column 16 gets
		/// its taxable flag.
		/// </summary>
		public void CreateLineItem(ExportLineItems[] udtLines, ref string[,] astrLineData, int lngObjectRef, int lngLineRef)
		{
			astrLineData[lngLineRef, 1] = udtLines[lngObjectRef].strPart;
			astrLineData[lngLineRef, 2] = udtLines[lngObjectRef].strDesc;
			astrLineData[lngLineRef, 3] = udtLines[lngObjectRef].strAlpha;
			astrLineData[lngLineRef, 4] = udtLines[lngObjectRef].strUnit;
			astrLineData[lngLineRef, 5] = udtLines[lngObjectRef].strQuantity;
			astrLineData[lngLineRef, 6] = udtLines[lngObjectRef].strPrice;
			astrLineData[lngLineRef, 7] = udtLines[lngObjectRef].strTotal;
			astrLineData[lngLineRef, 14] = udtLines[lngObjectRef].strCostCode;
			astrLineData[lngLineRef, 15] = udtLines[lngObjectRef].strCostType;
			astrLineData[lngLineRef, 18] = mstrAccount;
			astrLineData[lngLineRef, 19] = mstrSubAccount;
			astrLineData[lngLineRef, 20] = udtLines[lngObjectRef].strUserDef;
			if (mblnIncludeNotes)
			{
				astrLineData[lngLineRef, 21] = udtLines[lngObjectRef].strNotes;
			}
			if (isCanada)
			{
				astrLineData[lngLineRef, 12] = udtLines[lngObjectRef].strTaxDistrict;
			}
			else
			{
				astrLineData[lngLineRef, 16] = udtLines[lngObjectRef].strTaxable;
			}
		}

		/// <summary>
		/// Starts at row 1 and skips rows whose description is empty; each kept row ends with a
		/// carriage return. For example, with two rows totalling 50 and 30 where only the first has
		/// taxable "y" or "Y", subjectToSalesTax is 50.
		/// </summary>
		private string ConvertToString(string[,] astrLineData, out decimal subjectToSalesTax)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(string.Empty);
			subjectToSalesTax = default(decimal);
			if (astrLineData != null)
			{
				for (int i = 1; i <= astrLineData.GetUpperBound(0); i++)
				{
					if (astrLineData[i, 2].Length > 0)
					{
						stringBuilder.Append(astrLineData[i, 1] + "\t");
						stringBuilder.Append(astrLineData[i, 2] + "\t");
						stringBuilder.Append(astrLineData[i, 3] + "\t");
						stringBuilder.Append(astrLineData[i, 4] + "\t");
						stringBuilder.Append(astrLineData[i, 5] + "\t");
						stringBuilder.Append(astrLineData[i, 6] + "\t");
						stringBuilder.Append(astrLineData[i, 7] + "\t");
						stringBuilder.Append("\t\t\t");
						decimal num = MBString.Str_Num_Val(astrLineData[i, 7]);
						// The GST and HST flags depend only on the vendor's rates, so they are the
						// same on every row of one order.
						if (IsSubjectTo("gst"))
						{
							stringBuilder.Append("Y\t");
						}
						else
						{
							stringBuilder.Append("\t");
						}
						stringBuilder.Append(astrLineData[i, 12] + "\t");
						if (IsSubjectTo("hst"))
						{
							stringBuilder.Append("Y\t");
						}
						else
						{
							stringBuilder.Append("\t");
						}
						stringBuilder.Append(astrLineData[i, 14] + "\t");
						stringBuilder.Append(astrLineData[i, 15] + "\t");
						stringBuilder.Append(astrLineData[i, 16] + "\t");
						if (astrLineData[i, 16].ToUpper() == "Y")
						{
							subjectToSalesTax += num;
						}
						stringBuilder.Append("\t");
						stringBuilder.Append(astrLineData[i, 18] + "\t");
						stringBuilder.Append(astrLineData[i, 19] + "\t");
						stringBuilder.Append(astrLineData[i, 20] + "\t");
						// Without notes, an extra empty field is written in place of the note
						// text.
						if (mblnIncludeNotes)
						{
							stringBuilder.Append(astrLineData[i, 21]);
						}
						else
						{
							stringBuilder.Append("\t");
						}
						stringBuilder.Append("\t");
						stringBuilder.Append("\r");
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Any tax type other than "hst" is checked against the GST rate.
		/// </summary>
		private bool IsSubjectTo(string taxType)
		{
			if (taxType == "hst")
			{
				return hstRate > decimal.Zero;
			}
			return gstRate > decimal.Zero;
		}

		/// <summary>
		/// Names the header array slots. Slots 32 and 33 are not filled by BuildHeaderDataArray;
		/// the sales tax and total are written by UpdateSalesTaxInHeader.
		/// </summary>
		private enum enumPOHeader
		{
			ePO_RecordNumber = 1,
			ePO_Number = 2,
			ePO_CurrentDate = 3,
			ePO_Vendor = 4,
			ePO_Employee = 6,
			ePO_JobNumber = 7,
			ePO_Phase = 8,
			ePO_Description = 10,
			ePO_DocSource = 12,
			ePO_TaxDistrict = 13,
			ePO_Terms = 18,
			ePO_Type = 19,
			ePO_Status = 20,
			ePO_Address1 = 21,
			ePO_Address2 = 22,
			ePO_City = 23,
			ePO_State = 24,
			ePO_Zip = 25,
			ePO_Subtotal = 31,
			ePO_SalesTax = 32,
			ePO_Total = 33,
			ePO_Balance = 34,
			ePO_EntryDate = 35,
			ePO_User = 36,
			ePO_Task = 40
		}
	}
}
