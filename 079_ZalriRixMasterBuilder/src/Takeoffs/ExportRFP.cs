/*
 * Creates and saves one accounting request for proposal (RFP) for a single vendor on a job,
 * optionally limited to one phase. Construct must run first: it loads the job's tax district and
 * address from actrec and stores the export options in fields that every later method reads.
 * SavedRFP builds a header array and has ExportLines query and merge the takeoff lines, calling
 * back into CreateLineItem to place each line's fields. It then flattens the lines into
 * tab-separated text, summing the taxable totals, and writes the header, lines and sales tax in
 * one transaction. Each successful save appends the vendor, and the phase when exporting by phase,
 * to strExportList.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Takeoffs
{
	internal class ExportRFP : IExportLines
	{

		#region Enums
		/// <summary>
		/// Values index astrHeaderData, which has 31 slots. Slots 0, 5, 11–13, 21–22 and 28–30 are
		/// never filled. RecordNumber, SalesTax and Total are declared but left empty by
		/// BuildHeaderDataArray and are not inserted by SavedRFP.
		/// </summary>
		private enum enumRFPHeader
		{
			eRFP_RecordNumber = 1,
			eRFP_Number,
			eRFP_CurrentDate,
			eRFP_Vendor,
			eRFP_Employee = 6,
			eRFP_JobNumber,
			eRFP_Phase,
			eRFP_Description,
			eRFP_TaxDistrict,
			eRFP_Status = 14,
			eRFP_Type,
			eRFP_Address1,
			eRFP_Address2,
			eRFP_City,
			eRFP_State,
			eRFP_Zip,
			eRFP_EntryDate = 23,
			eRFP_User,
			eRFP_Subtotal,
			eRFP_SalesTax,
			eRFP_Total
		}

		/// <summary>
		/// Column indexes into the second dimension of astrLineData, from Part = 3 to Notes = 14.
		/// ConvertToString reads columns 3 to 14 by literal number, so these values must keep their
		/// current order and positions.
		/// </summary>
		private enum enumLines
		{
			eLine_Part = 3,
			eLine_Description,
			eLine_Alpha,
			eLine_Unit,
			eLine_Quantity,
			eLine_Price,
			eLine_Total,
			eLine_CostCode,
			eLine_CostType,
			eLine_Taxable,
			eLine_UserDef,
			eLine_Notes
		}

		#endregion
		#region Class Variables

		private string mstrJobNumber = string.Empty;
		/// <summary>
		/// Holds the job's slstax value. A numeric value above 0 turns on the sales tax calculation
		/// in UpdateSalesTaxInHeader.
		/// </summary>
		private string mstrTaxDistrict = string.Empty;
		private string mstrAddress1 = string.Empty;
		private string mstrAddress2 = string.Empty;
		private string mstrCity = string.Empty;
		private string mstrState = string.Empty;
		private string mstrZip = string.Empty;
		private string mstrDept = string.Empty;
		private bool mblnIncludeSubs;
		private bool mblnIncludeNotes;
		private string mstrCurrentUser = string.Empty;
		/// <summary>
		/// Holds an enumExportMode value, and the code only ever compares it against eByJob. Set by
		/// Construct.
		/// </summary>
		private int mintExportMode;
		private int mintPeriod;
		private string mstrDate = string.Empty;
		private string mstrEmployee = string.Empty;
		/// <summary>
		/// Grows by one entry per successful SavedRFP call and is never reset within an instance.
		/// </summary>
		private string mstrExportList = string.Empty;

		#endregion

		#region Properties
		/// <summary>
		/// Comma-terminated list of the vendors saved so far, each followed by its phase in
		/// by-phase mode. For example, vendors 12 and 15 on phase 3 give "12,3,15,3,".
		/// </summary>
		public string strExportList
		{
			get { return mstrExportList; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Must run before SavedRFP, because the header, the line query and the tax step all read
		/// the fields set here. Only an exact "Y" in strIncludeSub turns on subs, so "y" counts as
		/// off.
		/// </summary>
		public void Construct(RENBEREN.SQL.Connection connection, string strThisJob, bool blnByPhase, string strIncludeSub, bool blnIncludeNotes, string strCurrentUser, int intPeriod, string strDate, string strEmployee)
		{
			mstrJobNumber = strThisJob;

			// The seven columns come back as one tab-separated string in the listed order. Each
			// Str_Nxt_Str call passes it by ref and takes the next value, so the assignments below
			// must keep the same order as the column list.
			string addressData = MiddleMan.GetField(connection, "actrec", "slstax,addrs1,addrs2,ctynme,state_,zipcde,dptmnt", mstrJobNumber, "recnum");

			mstrTaxDistrict = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrAddress1 = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrAddress2 = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrCity = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrState = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrZip = MBString.Str_Nxt_Str(1, ref addressData, "\t");
			mstrDept = MBString.Str_Nxt_Str(1, ref addressData, "\t");

			// Later checks test "mode > by job" to mean by-phase, so eByPhase must rank above eByJob.
			if (blnByPhase)
				mintExportMode = (int)enumExportMode.eByPhase;
			else
				mintExportMode = (int)enumExportMode.eByJob;

			mblnIncludeSubs = strIncludeSub == "Y";
			mblnIncludeNotes = blnIncludeNotes;
			mstrCurrentUser = strCurrentUser;
			mintPeriod = intPeriod;
			mstrDate = strDate;
			mstrEmployee = strEmployee;
		}

		/// <summary>
		/// Creates an Accounting RFP
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="strListText"></param>
		/// <param name="strSubTotal"></param>
		/// <param name="noSorting"></param>
		/// <returns></returns>
		public bool SavedRFP(RENBEREN.SQL.Connection connection, string strListText, string strSubTotal, bool noSorting)
		{
			string[] astrHeaderData = null;
			string[,] astrLineData = null;

			// In by-phase mode the list text starts with "phase;" before the vendor, and the
			// vendor is read up to "-". For example, "4;117-..." gives phase "4" and vendor "117".
			// In by-job mode the phase stays empty.
			ExportUtils udtExportUtils = new ExportUtils();
			udtExportUtils.intExportMode = mintExportMode;
			string strPhase = udtExportUtils.GetPhaseItemOrTask(strListText);
			string strVendor = udtExportUtils.GetVendor(strListText);
			udtExportUtils = null;

			// The header and lines are built on the plain connection before the transaction opens,
			// including the fetch of the next request number.
			BuildHeaderDataArray(connection, strVendor, strPhase, strSubTotal, ref astrHeaderData, mstrEmployee);
			BuildLinesDataArray(ref strVendor, ref astrLineData, strPhase, noSorting);
			decimal subjectToSalesTax;
			// Besides the line text, this returns the sum of the totals of lines marked taxable,
			// which the sales tax step uses.
			string strLineItems = this.ConvertToString(astrLineData, out subjectToSalesTax);
			try
			{
				// The header insert, the line insert and the tax update commit together. A
				// SQLException skips Commit, is logged and shown, and makes the method return
				// false without touching strExportList. Other exception types are not caught here.
				using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
				{
					// Only the header values up to Subtotal are inserted. The slstax and reqttl
					// columns are filled afterwards by UpdateSalesTaxInHeader.
					System.Collections.Generic.List<RecordDataInfo> dic = new System.Collections.Generic.List<RecordDataInfo>();
					dic.Add(new RecordDataInfo("reqnum", astrHeaderData[(int)enumRFPHeader.eRFP_Number]));
					dic.Add(new RecordDataInfo("reqdte", astrHeaderData[(int)enumRFPHeader.eRFP_CurrentDate]));
					dic.Add(new RecordDataInfo("vndnum", astrHeaderData[(int)enumRFPHeader.eRFP_Vendor]));
					dic.Add(new RecordDataInfo("empnum", astrHeaderData[(int)enumRFPHeader.eRFP_Employee]));
					dic.Add(new RecordDataInfo("jobnum", astrHeaderData[(int)enumRFPHeader.eRFP_JobNumber]));
					dic.Add(new RecordDataInfo("phsnum", astrHeaderData[(int)enumRFPHeader.eRFP_Phase]));
					dic.Add(new RecordDataInfo("dscrpt", astrHeaderData[(int)enumRFPHeader.eRFP_Description]));
					dic.Add(new RecordDataInfo("taxdst", astrHeaderData[(int)enumRFPHeader.eRFP_TaxDistrict]));
					dic.Add(new RecordDataInfo("status", astrHeaderData[(int)enumRFPHeader.eRFP_Status]));
					dic.Add(new RecordDataInfo("reqtyp", astrHeaderData[(int)enumRFPHeader.eRFP_Type]));
					dic.Add(new RecordDataInfo("addrs1", astrHeaderData[(int)enumRFPHeader.eRFP_Address1]));
					dic.Add(new RecordDataInfo("addrs2", astrHeaderData[(int)enumRFPHeader.eRFP_Address2]));
					dic.Add(new RecordDataInfo("ctynme", astrHeaderData[(int)enumRFPHeader.eRFP_City]));
					dic.Add(new RecordDataInfo("state_", astrHeaderData[(int)enumRFPHeader.eRFP_State]));
					dic.Add(new RecordDataInfo("zipcde", astrHeaderData[(int)enumRFPHeader.eRFP_Zip]));
					dic.Add(new RecordDataInfo("entdte", astrHeaderData[(int)enumRFPHeader.eRFP_EntryDate]));
					dic.Add(new RecordDataInfo("usrnme", astrHeaderData[(int)enumRFPHeader.eRFP_User]));
					dic.Add(new RecordDataInfo("subttl", astrHeaderData[(int)enumRFPHeader.eRFP_Subtotal]));

					string pk = string.Empty;
					// Returns the new record number and passes out the key that the line rows
					// reference.
					decimal rfpRec = MiddleMan.AddNewParentRecord(transaction, "reqprp", dic, out pk);

					// The column order must match the order in which ConvertToString writes each
					// row's values.
					string strVariableList = "prtnum,prtdsc,alpnum,untdsc,linqty,linprc,extttl,cstcde,csttyp,taxabl,usrdf1,ntetxt,_idnum";
					// These two values are applied to every line row and tie each line to the
					// header just inserted.
					System.Collections.Generic.Dictionary<string, string> dicConstantData = new System.Collections.Generic.Dictionary<string, string>();
					dicConstantData.Add("_idref", pk);
					dicConstantData.Add("recnum", rfpRec.ToString());
					DBFunctions.SaveNewGridFromString(transaction, "rqprln", strVariableList, strLineItems, dicConstantData);

					// Runs inside the same transaction, so it reads back the subttl just written.
					UpdateSalesTaxInHeader(transaction, rfpRec.ToString(), subjectToSalesTax);

					transaction.Commit();
				}
			}
			catch (RENBEREN.SQL.Exceptions.SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return false;
			}

			mstrExportList = mstrExportList + strVendor + ",";

			// The phase is listed only in by-phase mode, matching the header's phsnum, which stays
			// empty in by-job mode.
			if (mintExportMode > (int)enumExportMode.eByJob)
				mstrExportList = mstrExportList + strPhase + ",";

			return true;
		}

		/// <summary>
		/// Reads the stored subtotal and computes tax on the taxable amount only when the tax
		/// district is above 0; otherwise the tax is 0. It then writes slstax and reqttl as
		/// subtotal plus tax. Example: subttl 1000 with a calculated tax of 30 gives slstax 30 and
		/// reqttl 1030.
		/// </summary>
		private void UpdateSalesTaxInHeader(RENBEREN.SQL.Transaction transaction, string record, decimal subjectToSalesTax)
		{
			decimal subTotal;
			decimal dblTax;

			subTotal = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "reqprp", "subttl", record, "recnum"));

			dblTax = new decimal();
			if (MBString.Str_Num_Val(mstrTaxDistrict) > 0)
			{
				dblTax = LedgerProcessor.Lgr_Clc_Stx(transaction, subjectToSalesTax, MBString.Str_Num_Val(mstrJobNumber),
					MBString.Str_Num_Val(mstrTaxDistrict), string.Empty, 0, 0, 0, mintPeriod, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(transaction));
			}

			subTotal += dblTax;
			// The tab-separated values and the trailing tab mirror the field list passed to
			// IsUpdatedField.
			string rfpValues = String.Format("{0}\t{1}\t", dblTax, subTotal);

			MiddleMan.IsUpdatedField(transaction, "reqprp", "slstax\treqttl\t",
				rfpValues, record, "recnum", false);
		}

		/// <summary>
		/// Builds the array of header data
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="strVendor"></param>
		/// <param name="strPhase"></param>
		/// <param name="strSubTotal"></param>
		/// <param name="astrHeaderData"></param>
		/// <param name="strEmployee"></param>
		private void BuildHeaderDataArray(RENBEREN.SQL.Connection connection, string strVendor, string strPhase, string strSubTotal, ref string[] astrHeaderData, string strEmployee)
		{
			string strListTitle;
			// The description and document type come from the vendor's actpay record, not from the
			// job.
			string rfpData = MiddleMan.GetField(connection, "actpay", "rfpdsc,rfptyp", strVendor, "recnum");
			strListTitle = MBString.Str_Nxt_Str(1, ref rfpData, "\t");
			// An empty description falls back to "Request for Proposal", and a type with numeric
			// value 0 falls back to "1".
			if (strListTitle.Length == 0)
				strListTitle = "Request for Proposal";
			string strDocType = MBString.Str_Nxt_Str(1, ref rfpData, "\t");
			if (MBString.Str_Num_Val(strDocType) == 0)
				strDocType = "1";

			// Every slot starts as an empty string, so the unused slots hold "" rather than null.
			astrHeaderData = new string[31];
			for (int i = 0; i < astrHeaderData.Length; i++)
				astrHeaderData[i] = string.Empty;

			astrHeaderData[(int)enumRFPHeader.eRFP_Number] = MiddleMan.GetNextField(connection, "reqprp.reqnum");
			astrHeaderData[(int)enumRFPHeader.eRFP_CurrentDate] = MBDate.CurDte();
			astrHeaderData[(int)enumRFPHeader.eRFP_Vendor] = strVendor;
			astrHeaderData[(int)enumRFPHeader.eRFP_Employee] = strEmployee;
			astrHeaderData[(int)enumRFPHeader.eRFP_JobNumber] = mstrJobNumber;

			// In by-job mode the Phase slot stays empty.
			if (mintExportMode > (int)enumExportMode.eByJob)
				astrHeaderData[(int)enumRFPHeader.eRFP_Phase] = strPhase;

			astrHeaderData[(int)enumRFPHeader.eRFP_Description] = strListTitle;
			astrHeaderData[(int)enumRFPHeader.eRFP_TaxDistrict] = mstrTaxDistrict;
			astrHeaderData[(int)enumRFPHeader.eRFP_Status] = "1";
			astrHeaderData[(int)enumRFPHeader.eRFP_Type] = strDocType;
			astrHeaderData[(int)enumRFPHeader.eRFP_Address1] = mstrAddress1;
			astrHeaderData[(int)enumRFPHeader.eRFP_Address2] = mstrAddress2;
			astrHeaderData[(int)enumRFPHeader.eRFP_City] = mstrCity;
			astrHeaderData[(int)enumRFPHeader.eRFP_State] = mstrState;
			astrHeaderData[(int)enumRFPHeader.eRFP_Zip] = mstrZip;
			astrHeaderData[(int)enumRFPHeader.eRFP_EntryDate] = mstrDate;
			astrHeaderData[(int)enumRFPHeader.eRFP_User] = mstrCurrentUser;
			astrHeaderData[(int)enumRFPHeader.eRFP_Subtotal] = strSubTotal;
		}

		/// <summary>
		/// Builds the array of line data
		/// </summary>
		/// <param name="strVendor"></param>
		/// <param name="astrLineData"></param>
		/// <param name="strPhase"></param>
		private void BuildLinesDataArray(ref string strVendor, ref string[,] astrLineData, string strPhase, bool noSorting)
		{
			string strFieldList = string.Empty;
			string strSQL = string.Empty;
			ExportLineItems[] udtLines = null;

			ExportLines cExportLines = new ExportLines();
			// Only eight column positions are passed here. Alpha, Unit, CostType and UserDef are
			// placed by CreateLineItem when CombineLikeParts calls back through this instance.
			cExportLines.ConstructRFP(
				(int)enumLines.eLine_Part, (int)enumLines.eLine_Description, (int)enumLines.eLine_Quantity, (int)enumLines.eLine_Price,
				(int)enumLines.eLine_Total, (int)enumLines.eLine_CostCode, (int)enumLines.eLine_Notes, (int)enumLines.eLine_Taxable);

			strFieldList = cExportLines.GetFieldList();
			strSQL = cExportLines.BuildLinesSQL(strVendor, strFieldList, mstrJobNumber, mblnIncludeSubs,
				(enumExportMode)mintExportMode, strPhase, noSorting);
			// Fills udtLines from the generated SQL, passing the job's tax district as a number.
			cExportLines.GetLines(strSQL, strFieldList, ref udtLines, null, mblnIncludeNotes,
				MBString.Str_Num_Val(mstrTaxDistrict));
			cExportLines.CombineLikeParts(ref astrLineData, udtLines, mblnIncludeNotes, this);
		}

		/// <summary>
		/// Adds a line item to the lines data array
		/// </summary>
		/// <param name="udtLines"></param>
		/// <param name="astrLineData"></param>
		/// <param name="lngObjectRef"></param>
		/// <param name="lngLineRef"></param>
		public void CreateLineItem(ExportLineItems[] udtLines, ref string[,] astrLineData, int lngObjectRef, int lngLineRef)
		{
			astrLineData[lngLineRef, (int)enumLines.eLine_Part] = udtLines[lngObjectRef].strPart;
			astrLineData[lngLineRef, (int)enumLines.eLine_Description] = udtLines[lngObjectRef].strDesc;
			astrLineData[lngLineRef, (int)enumLines.eLine_Alpha] = udtLines[lngObjectRef].strAlpha;
			astrLineData[lngLineRef, (int)enumLines.eLine_Unit] = udtLines[lngObjectRef].strUnit;
			astrLineData[lngLineRef, (int)enumLines.eLine_Quantity] = udtLines[lngObjectRef].strQuantity;
			astrLineData[lngLineRef, (int)enumLines.eLine_Price] = udtLines[lngObjectRef].strPrice;
			astrLineData[lngLineRef, (int)enumLines.eLine_Total] = udtLines[lngObjectRef].strTotal;
			astrLineData[lngLineRef, (int)enumLines.eLine_CostCode] = udtLines[lngObjectRef].strCostCode;
			astrLineData[lngLineRef, (int)enumLines.eLine_CostType] = udtLines[lngObjectRef].strCostType;
			astrLineData[lngLineRef, (int)enumLines.eLine_UserDef] = udtLines[lngObjectRef].strUserDef;

			if (mblnIncludeNotes)
				astrLineData[lngLineRef, (int)enumLines.eLine_Notes] = udtLines[lngObjectRef].strNotes;

			astrLineData[lngLineRef, (int)enumLines.eLine_Taxable] = udtLines[lngObjectRef].strTaxable;


		}

		/// <summary>
		/// Converts the contents of the string array to a string for insert into sql later
		/// </summary>
		/// <param name="astrLineData"></param>
		/// <returns></returns>
		private string ConvertToString(string[,] astrLineData, out decimal subjectToSalesTax)
		{
			// Rows start at 1, so row 0 is skipped, and rows with an empty description are skipped
			// too. A null array gives an empty string and a zero taxable sum.
			System.Text.StringBuilder strbTemp = new System.Text.StringBuilder();
			strbTemp.Append(System.String.Empty);
			subjectToSalesTax = new decimal();
			if (astrLineData != null)
			{
				for (int i = 1; i <= astrLineData.GetUpperBound(0); i++)
				{
					if (astrLineData[i, 4].Length > 0)
					{
						strbTemp.Append(astrLineData[i, 3] + "\t");
						strbTemp.Append(astrLineData[i, 4] + "\t");
						strbTemp.Append(astrLineData[i, 5] + "\t");
						strbTemp.Append(astrLineData[i, 6] + "\t");
						strbTemp.Append(astrLineData[i, 7] + "\t");
						strbTemp.Append(astrLineData[i, 8] + "\t");
						strbTemp.Append(astrLineData[i, 9] + "\t");
						strbTemp.Append(astrLineData[i, 10] + "\t");
						strbTemp.Append(astrLineData[i, 11] + "\t");
						strbTemp.Append(astrLineData[i, 12] + "\t");
						// The Y/N test ignores case, and column 9, the line total, is what counts.
						// For example, rows of 100 marked "y" and 50 marked "N" give 100.
						if (astrLineData[i, 12].ToUpper() == "Y")
							subjectToSalesTax += MBString.Str_Num_Val(astrLineData[i, 9]);
						strbTemp.Append(astrLineData[i, 13] + "\t");
						if (mblnIncludeNotes)
							strbTemp.Append(astrLineData[i, 14]);
						else
							strbTemp.Append("\t");
						strbTemp.Append("\t");
						// Each row ends with a carriage return, which separates the records that
						// SaveNewGridFromString reads.
						strbTemp.Append("\r");
					}
				}
			}
			return strbTemp.ToString();
		}
		#endregion
	}
}
