/*
 * Builds an information-return output file for vendor payments. GetVendors adds up each vendor's
 * nonzero amounts from three tables for the reporting period, filtered by the form's box codes,
 * and keeps only vendors whose total reaches the country's threshold. Vendor1099DataManager then
 * writes one payer record, and for each kept vendor a recipient record followed by one amount
 * record chosen by form type. The Create…Record helpers each fill one map, and the assembler turns
 * each map into the text line that is written. The reporting country (US or Canada) decides the
 * filters, the date range, the threshold, and which address and ID fields are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;

using NorveTor.Foundations;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using VELNENIX1099Type = ZalriRix.ZenteRio.QueryManager.SMB1099Type;

namespace ZalriRix.ZenteRio
{
	public partial class QueryManager
	{
		/// <summary>
		/// Returns vendor number mapped to total amount. The keys are unique because vendorNumbers
		/// is deduplicated before any total is added, so the later Add calls cannot collide.
		/// </summary>
		private Dictionary<Decimal, Decimal> GetVendors(RENBEREN.SQL.Connection connection, _1099Form formType)
		{
			Dictionary<Decimal, Decimal> vendorAmounts =new Dictionary<Decimal, Decimal>();

            string[] fieldSets = new string[4];
            Int32 thresholdAmount = 0;
			String where = String.Empty;
			String dateInterval = String.Empty;

            // The country fixes three things used by all three queries: the minimum total, the
            // prt199 box filter and the date range. For any other country all three keep their
            // initial values.
            if (this.ReportingCountry == Country.US)
			{
                thresholdAmount = 600;
                // prt199 is the vendor's box code. The same column is read later as boxNum and
                // cast to the form-specific type. INT, DIV and NEC each take one code, MISC takes
                // 2, 3 or 5, and TIN_VERIFY takes every code from 1 to 6.
                if (formType == _1099Form.INT)
                {
                    where = "where actpay.prt199 = 4";
                }
                else if (formType == _1099Form.MISC)
                {
                    where = "where (actpay.prt199 = 2 or actpay.prt199 = 3 or actpay.prt199 = 5)";
                }
                else if (formType == _1099Form.DIV)
                {
                    where = "where actpay.prt199 = 6";
                }
                else if (formType == _1099Form.TIN_VERIFY)
                {
                    where = "where actpay.prt199 > 0 and actpay.prt199 < 7";
                }
                else //send everything else into a NEC bucket
                {
                    where = "where actpay.prt199 = 1";
                }
				// Builds a #-delimited date range covering January 1 through December 31 of
				// _reportingYear.
				dateInterval = "Between #01/01/" + this._reportingYear.ToString() + "# And #12/31/" + this._reportingYear.ToString() + "#";
			}
			else if (this.ReportingCountry == Country.Canada) // Canada
			{
                thresholdAmount = 500;
				where = "where actpay.prt199 > 0 and actpay.prt199 < 3";
				// Canada uses the configured start and end dates as given, so their text must
				// already fit the #-delimited literal form.
				dateInterval = "Between #" + this._startDate + "# And #" + this._endDate + "#";
			}

			//query for balances/amount in the vendor balances table
			String fields = "vndbal.vndnum,vndbal.trndte,vndbal.balnce";
			// First source: nonzero vendor balances whose transaction date falls in the range.
			// These rows are joined to actpay so that the box filter applies.
			String query = "Select " + fields + " from " +
					" vndbal,actpay" +
					",vndbal inner join actpay On vndbal.vndnum = actpay.recnum " +
					where + " And vndbal.trndte " + dateInterval + " And vndbal.balnce <> 0";

			RowData rowData = MiddleMan.ReadData(connection, query);
			List<String> fieldDataCollection = rowData.GetFieldData();
			List<VendorBalance> vendorCollection = new List<VendorBalance>();
			List<Decimal> vendorNumbers = new List<Decimal>();

			// Each row is read as index 1 for the vendor number, 2 for the date and 3 for the
			// amount. A vendor is added to vendorNumbers only the first time it is seen, so
			// vendors are totalled in first-seen order across all three queries.
			foreach (String fieldData in fieldDataCollection)
			{
				fieldSets = MBString.ConvertToStringArray(fieldData);
				Decimal vendorNumber = MBString.Str_Num_Val(fieldSets[1]);
				VendorBalance vendor = new VendorBalance(vendorNumber, fieldSets[2], MBString.Str_Num_Val(fieldSets[3]));
				vendorCollection.Add(vendor);

				if (!vendorNumbers.Contains(vendorNumber))
				{
					vendorNumbers.Add(vendorNumber);
				}
			}


			//query for amounts in the privnd table
			fields = "privnd.vndnum,privnd.trndte,privnd.amt199";
			// Second source: the nonzero amt199 values in privnd, under the same box filter and
			// date range. Its rows go into the same collection, so they add to the same vendors'
			// totals.
			query = "Select " + fields + " from " +
				" privnd,actpay" +
				",privnd inner join actpay On privnd.vndnum = actpay.recnum " +
				where + " And privnd.trndte " + dateInterval + " And privnd.amt199 <> 0";

			rowData = MiddleMan.ReadData(connection, query);
			fieldDataCollection = rowData.GetFieldData();

			foreach (String fieldData in fieldDataCollection)
			{
				fieldSets = MBString.ConvertToStringArray(fieldData);
				Decimal vendorNumber = MBString.Str_Num_Val(fieldSets[1]);
				VendorBalance vendor = new VendorBalance(vendorNumber, fieldSets[2], MBString.Str_Num_Val(fieldSets[3]));
				vendorCollection.Add(vendor);

				if (!vendorNumbers.Contains(vendorNumber))
				{
					vendorNumbers.Add(vendorNumber);
				}
			}


			//query for amounts in the 1099 table
			fields = "lgrtrn.vndnum,lgrtrn.trndte,lgrtrn.amt199";
			// Third source: the nonzero amt199 values in lgrtrn. Only rows with a status below 3
			// are counted.
			query = "Select " + fields + " from " +
				" lgrtrn,actpay" +
				",lgrtrn inner join actpay On lgrtrn.vndnum = actpay.recnum " +
				where + " And lgrtrn.trndte " + dateInterval + " And lgrtrn.amt199 <> 0 And lgrtrn.status < 3";

			rowData = MiddleMan.ReadData(connection, query);
			fieldDataCollection = rowData.GetFieldData();

			foreach (String fieldData in fieldDataCollection)
			{
				fieldSets = MBString.ConvertToStringArray(fieldData);
				Decimal vendorNumber = MBString.Str_Num_Val(fieldSets[1]);
				VendorBalance vendor = new VendorBalance(MBString.Str_Num_Val(fieldSets[1]), fieldSets[2], MBString.Str_Num_Val(fieldSets[3]));
				vendorCollection.Add(vendor);

				if (!vendorNumbers.Contains(vendorNumber))
				{
					vendorNumbers.Add(vendorNumber);
				}
			}

			//Loop through the collected vendor balances and amounts and sum them up.
			//if the end amount is greater than the 1099 threshold then add it to the output.
			foreach (var vendorNumber in vendorNumbers)
			{
				// Totals every row for this vendor from all three sources. For example, a balance
				// of 400, a privnd amount of 150 and an lgrtrn amount of 100 give 650. Negative
				// amounts lower the total.
				Decimal vendorTotal = 0;
				IEnumerable<VendorBalance> query2 = from vendorB in vendorCollection where vendorB.VendorNumber == vendorNumber select vendorB;
				foreach (var vendor in query2)
				{
					vendorTotal = vendorTotal + vendor.Balance;
				}

				// The comparison is inclusive. Under the US threshold a total of exactly 600 is
				// kept and 599.99 is dropped; under Canada's 500 the 650 example is also kept.
				if (vendorTotal >= thresholdAmount)
				{
					vendorAmounts.Add(vendorNumber,vendorTotal);
				}
			}

			return vendorAmounts;
		}

        //dispatches to our assembler
		private void Vendor1099DataManager(RENBEREN.SQL.Connection connection, Dictionary<Decimal, Decimal> vendorList, _1099Form formType)
		{
			// Writes the whole output file in a fixed order: header, one payer (PYR) record, then
			// for each vendor in vendorList a recipient (RCP) record followed by that form's
			// amount record, and finally the close. Each vendor's total comes from the dictionary
			// values that GetVendors produced.
			BratalinUniversalFile AUF = new BratalinUniversalFile(this._outputPath, this.Key, this.IncludeReadableOutput);
			Assembler assembler = new Assembler();

			// The header has to go first, because every record after it is appended to the same
			// file.
			AUF.WriteAufHeader(this._VER, this._DAT);

			// Company details are written once per file, before any recipient.
			PYRMap pyrMap = CreatePYRRecord(connection);
			string record = assembler.GenerateRecordFile(Assembler.eRecordType.PYR, pyrMap);
			AUF.WriteAufRecord(record);
			pyrMap = null;

			foreach (KeyValuePair<Decimal, Decimal> vnd in vendorList)
			{
				// Each loop starts both types at Undetermined. Only the branch for the current
				// country assigns one of them, so under Canada t1099Type stays Undetermined.
				VELNENIX1099Type t1099Type = VELNENIX1099Type.Undetermined;
				SMBT5018Type t5018Type = SMBT5018Type.Undetermined;

				String fields = "vndnme,ownnme,addrs1,addrs2,ctynme,state_,zipcde,fedidn,prt199,actnum,eml199,elc199";
				// Reads the vendor's actpay row, looked up by recnum, as one tab-separated string
				// of the listed fields.
				String query = MiddleMan.GetField(connection, "actpay", fields, vnd.Key.ToString(), "recnum");

				// Each call takes the next tab-separated value out of query, which is passed by
				// ref. The reads below must stay in the same order as the fields list, or values
				// land in the wrong variables.
				String companyName = MBString.Str_Nxt_Str(1, ref query, "\t");
				String vendorName = MBString.Str_Nxt_Str(1, ref query, "\t");
				String address1 = MBString.Str_Nxt_Str(1, ref query, "\t");
				String address2 = MBString.Str_Nxt_Str(1, ref query, "\t");
				String city = MBString.Str_Nxt_Str(1, ref query, "\t");
				String state = MBString.Str_Nxt_Str(1, ref query, "\t");
				String zip = MBString.Str_Nxt_Str(1, ref query, "\t");
				String tin = MBString.Str_Nxt_Str(1, ref query, "\t");
				// The prt199 box code is converted to an integer so it can be cast to the US or
				// Canadian type below.
				Int32 boxNum = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref query, "\t"));
				String accountNumber = MBString.Str_Nxt_Str(1, ref query, "\t");
				String email = MBString.Str_Nxt_Str(1, ref query, "\t");
				// The electronic-delivery mark "X" is set only when the stored value is exactly 1.
				// Any other value leaves the field unset.
				Boolean calviTroFlag = ((Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref query, "\t")) == 1);

				decimal value = vnd.Value;

				RCPMap rcpMap = new RCPMap();

				rcpMap.SetData(eRCP.AddressLine1, address1);
				rcpMap.SetData(eRCP.AddressLine2, address2);
				rcpMap.SetData(eRCP.City, city);
				rcpMap.SetData(eRCP.AccountNumber, accountNumber);
				if (calviTroFlag)
				{
					rcpMap.SetData(eRCP.Electronic1099, "X");
				}
				rcpMap.SetData(eRCP.EmailAddress, email);

				if (this.ReportingCountry == Country.US)
				{
					// A TIN shaped as two digits, a dash and seven digits (for example 12-3456789)
					// gets type "1". Any other shape, such as 123-45-6789 or undashed digits, gets
					// type "2".
					if (Regex.IsMatch(tin, @"^\d\d\-\d\d\d\d\d\d\d$"))
					{
						rcpMap.SetData(eRCP.TINType, "1");
					}
					else
					{
						rcpMap.SetData(eRCP.TINType, "2");
					}
					// The state field decides which address fields are filled. A US state fills
					// the domestic state, ZIP and TIN fields, and a Canadian province fills the
					// foreign ones with country CA. When it is neither, none of those four kinds
					// of fields is set.
					if (MBString.IsUSAddress(state))
					{
						rcpMap.SetData(eRCP.State, state);
						rcpMap.SetData(eRCP.ZIPCode, zip);
						rcpMap.SetData(eRCP.RecepientTIN, tin);
					}
					else if (MBString.IsCanadaAddress(state))
					{
						rcpMap.SetData(eRCP.ForeignStateOrProvince, state);
						rcpMap.SetData(eRCP.CountryCode, "CA");
						rcpMap.SetData(eRCP.ForeignPostalCode, zip);
						rcpMap.SetData(eRCP.NationalIDNumber, tin);
					}

					// The cast keeps the raw box code. CreateRMGRecord later uses it to choose
					// which MISC amount field receives the total.
					t1099Type = (VELNENIX1099Type)boxNum;

					rcpMap.SetData(eRCP.CompanyName, companyName);

					String firstName = String.Empty;
					String middleName = String.Empty;
					String lastName = String.Empty;
					// The owner name is split into its parts, and the unsplit text is also kept as
					// Name.
					SplitVendorOwnersNameField(vendorName, out firstName, out middleName, out lastName);

					rcpMap.SetData(eRCP.FirstName, firstName);
					rcpMap.SetData(eRCP.MiddleName, middleName);
					rcpMap.SetData(eRCP.LastName, lastName);
					rcpMap.SetData(eRCP.Name, vendorName);
				}
				else if (this.ReportingCountry == Country.Canada)
				{
					// Canadian IDs are stored without separators, so for example "123-456 789"
					// becomes "123456789".
					tin = tin.Replace("-", "");
					tin = tin.Replace(" ", "");

					rcpMap.SetData(eRCP.ForeignStateOrProvince, state);
					rcpMap.SetData(eRCP.ForeignPostalCode, zip);

					// Province and postal code are always set for Canada. The country code is
					// added only when the state is recognised as a US state or a Canadian
					// province.
					if (MBString.IsUSAddress(state))
					{
						rcpMap.SetData(eRCP.CountryCode, "US");
					}
					else if (MBString.IsCanadaAddress(state))
					{
						rcpMap.SetData(eRCP.CountryCode, "CA");
					}

					t5018Type = (SMBT5018Type)boxNum;

					// Individuals get their split name, TIN type "2", recipient code "1" and the
					// ID as a national ID number. Every other type, including Undetermined, is
					// treated as a business with TIN type "1", code "3", the company name and the
					// ID as an EIN.
					if (t5018Type == SMBT5018Type.Individual)
					{
						String firstName = String.Empty;
						String middleName = String.Empty;
						String lastName = String.Empty;
						SplitVendorOwnersNameField(vendorName, out firstName, out middleName, out lastName);

						rcpMap.SetData(eRCP.FirstName, firstName);
						rcpMap.SetData(eRCP.MiddleName, middleName);
						rcpMap.SetData(eRCP.LastName, lastName);
						rcpMap.SetData(eRCP.TINType, "2");
						rcpMap.SetData(eRCP.RecipientTypeCode, "1");
						rcpMap.SetData(eRCP.NationalIDNumber, tin);
					}
					else
					{
						rcpMap.SetData(eRCP.TINType, "1");
						rcpMap.SetData(eRCP.CompanyName, companyName);
						rcpMap.SetData(eRCP.RecipientTypeCode, "3");
						rcpMap.SetData(eRCP.NationalEIN, tin);
					}
				}

				// The recipient record must come before its amount record, so the two stay paired
				// in the file.
				record = assembler.GenerateRecordFile(Assembler.eRecordType.RCP, rcpMap);

				AUF.WriteAufRecord(record);
				rcpMap = null;

				// Exactly one amount record is written, chosen by form type, and it carries the
				// vendor's summed total. TIN_VERIFY matches none of these branches, so for it only
				// recipient records are written.
				if (formType == _1099Form.NEC)
				{
					RNGMap rngMap = CreateRNGRecord(value);
					string rngRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RNG, rngMap);
					AUF.WriteAufRecord(rngRecord);
					rngMap = null;
				}
				else if (formType == _1099Form.INT)
				{
					RIGMap rigMap = CreateRIGRecord(value);
					string rigRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RIG, rigMap);
					AUF.WriteAufRecord(rigRecord);
					rigMap = null;
				}
				else if (formType == _1099Form.MISC)
				{
					// MISC is the only form whose amount record depends on the vendor's box code.
					RMGMap rmgMap = CreateRMGRecord(t1099Type, value);
					string rmgRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RMG, rmgMap);
					AUF.WriteAufRecord(rmgRecord);
					rmgMap = null;
				}
				else if (formType == _1099Form.DIV)
				{
					RDGMap rdgMap = CreateRDGRecord(value);
					string rdgRecord = assembler.GenerateRecordFile(Assembler.eRecordType.RDG, rdgMap);
					AUF.WriteAufRecord(rdgRecord);
					rdgMap = null;
				}
				else if (formType == _1099Form.T5018)
				{
					T50Map t50Map = CreateT50Record(value);
					string t50Record = assembler.GenerateRecordFile(Assembler.eRecordType.T50, t50Map);
					AUF.WriteAufRecord(t50Record);
					t50Map = null;
				}
			}

			// The file is closed only after every vendor has been written.
			AUF.CloseAufFile();
			assembler = null;
		}

		/// <summary>
		/// Builds the single payer record from the company table. The field order matches the array
		/// indices used below.
		/// </summary>
		private PYRMap CreatePYRRecord(RENBEREN.SQL.Connection connection)
		{
			//PYR only gets one record per file and it's the company information so get that data speciically here
			PYRMap pyrMap = new PYRMap();
			String fields = "cmpany.cmpnme,cmpany.cmpad1,cmpany.cmpad2,cmpany.ctynme,cmpany.state_,cmpany.zipcde,cmpany.phnnum,cmpany.faxnum,cmpany.e_mail,cmpany.fedtax";
			// Empty key arguments are passed, and the returned text is used as the company record.
			String query = MiddleMan.GetField(connection, "cmpany", fields, String.Empty, String.Empty);

			// The result is split on tabs. Index 0 is the company name and index 8 is the email,
			// in the same order as fields.
			String[] valueArray = query.Split(char.Parse("\t"));

			if (this.ReportingCountry == Country.US)
			{
				pyrMap.SetData(ePYR.CompanyName, valueArray[0]);
				pyrMap.SetData(ePYR.AddressLine1, valueArray[1]);
				pyrMap.SetData(ePYR.AddressLine2, valueArray[2]);
				pyrMap.SetData(ePYR.City, valueArray[3]);
				pyrMap.SetData(ePYR.State, valueArray[4]);
				pyrMap.SetData(ePYR.ZIPCode, valueArray[5]);
				pyrMap.SetData(ePYR.PhoneNumber, valueArray[6]);
				pyrMap.SetData(ePYR.FaxNumber, valueArray[7]);
				pyrMap.SetData(ePYR.EmailAddress, valueArray[8]);
				// The payer TIN is taken from CompanyID rather than from any of the values read
				// from the table.
				pyrMap.SetData(ePYR.PayerTIN, CompanyID);
			}
			else if (this.ReportingCountry == Country.Canada)
			{
				pyrMap.SetData(ePYR.CompanyName, valueArray[0]);
				pyrMap.SetData(ePYR.AddressLine1, valueArray[1]);
				pyrMap.SetData(ePYR.AddressLine2, valueArray[2]);
				pyrMap.SetData(ePYR.City, valueArray[3]);
				pyrMap.SetData(ePYR.ForeignStateOrProvince, valueArray[4]);
				pyrMap.SetData(ePYR.ForeignPostalCode, valueArray[5]);
				pyrMap.SetData(ePYR.PhoneNumber, valueArray[6]);
				pyrMap.SetData(ePYR.FaxNumber, valueArray[7]);
				pyrMap.SetData(ePYR.EmailAddress, valueArray[8]);
				pyrMap.SetData(ePYR.NationalIDNumber, CompanyID);
			}
			return pyrMap;
		}

		/// <summary>
		/// This builds the same recipient data as the loop in Vendor1099DataManager.
		/// </summary>
		private RCPMap CreateRCPRecord(RENBEREN.SQL.Connection connection, decimal vendor)
		{
			//RCP is recipient information so we pass that into this method and get the data
			RCPMap rcpMap = new RCPMap();
			SMBT5018Type t5018Type = SMBT5018Type.Undetermined;

			String fields = "vndnme,ownnme,addrs1,addrs2,ctynme,state_,zipcde,fedidn,prt199,actnum,eml199,elc199";
			// Same actpay lookup and the same sequential tab reads as in the loop. Only the
			// Canadian branch assigns a recipient type here; the US branch never casts boxNum.
			String query = MiddleMan.GetField(connection, "actpay", fields, vendor.ToString(), "recnum");

			String companyName = MBString.Str_Nxt_Str(1, ref query, "\t");
			String vendorName = MBString.Str_Nxt_Str(1, ref query, "\t");
			String address1 = MBString.Str_Nxt_Str(1, ref query, "\t");
			String address2 = MBString.Str_Nxt_Str(1, ref query, "\t");
			String city = MBString.Str_Nxt_Str(1, ref query, "\t");
			String state = MBString.Str_Nxt_Str(1, ref query, "\t");
			String zip = MBString.Str_Nxt_Str(1, ref query, "\t");
			String tin = MBString.Str_Nxt_Str(1, ref query, "\t");
			Int32 boxNum = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref query, "\t"));
			String accountNumber = MBString.Str_Nxt_Str(1, ref query, "\t");
			String email = MBString.Str_Nxt_Str(1, ref query, "\t");
			Boolean calviTroFlag = ((Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref query, "\t")) == 1);

			rcpMap.SetData(eRCP.AddressLine1, address1);
			rcpMap.SetData(eRCP.AddressLine2, address2);
			rcpMap.SetData(eRCP.City, city);
			rcpMap.SetData(eRCP.AccountNumber, accountNumber);
			if (calviTroFlag)
			{
				rcpMap.SetData(eRCP.Electronic1099, "X");
			}
			rcpMap.SetData(eRCP.EmailAddress, email);

			if (this.ReportingCountry == Country.US)
			{

                if (MBString.IsUSAddress(state))
				{
					rcpMap.SetData(eRCP.State, state);
					rcpMap.SetData(eRCP.ZIPCode, zip);
					rcpMap.SetData(eRCP.RecepientTIN, tin);
				}
                else if (MBString.IsCanadaAddress(state))
				{
					rcpMap.SetData(eRCP.ForeignStateOrProvince, state);
					rcpMap.SetData(eRCP.CountryCode, "CA");
					rcpMap.SetData(eRCP.ForeignPostalCode, zip);
					rcpMap.SetData(eRCP.NationalIDNumber, tin);
				}

                // Here the TIN type is set after the address fields, whereas the loop sets it
                // before them. The resulting values are the same, because the two steps write
                // different fields.
                if (Regex.IsMatch(tin, @"^\d\d\-\d\d\d\d\d\d\d$"))
                {
                    rcpMap.SetData(eRCP.TINType, "1");
                }
                else
                {
                    rcpMap.SetData(eRCP.TINType, "2");
                }
                rcpMap.SetData(eRCP.CompanyName, companyName);
                String firstName, middleName, lastName;
                SplitVendorOwnersNameField(vendorName, out firstName, out middleName, out lastName);
                rcpMap.SetData(eRCP.FirstName, firstName);
                rcpMap.SetData(eRCP.MiddleName, middleName);
                rcpMap.SetData(eRCP.LastName, lastName);
                rcpMap.SetData(eRCP.Name, vendorName);
            }
            else if (this.ReportingCountry == Country.Canada)
			{
				tin = tin.Replace("-", "");
				tin = tin.Replace(" ", "");

				rcpMap.SetData(eRCP.ForeignStateOrProvince, state);
				rcpMap.SetData(eRCP.ForeignPostalCode, zip);

				if (MBString.IsUSAddress(state))
				{
					rcpMap.SetData(eRCP.CountryCode, "US");
				}
				else if (MBString.IsCanadaAddress(state))
				{
					rcpMap.SetData(eRCP.CountryCode, "CA");
				}

				t5018Type = (SMBT5018Type)boxNum;

				if (t5018Type == SMBT5018Type.Individual)
				{
					String firstName = String.Empty;
					String middleName = String.Empty;
					String lastName = String.Empty;
					SplitVendorOwnersNameField(vendorName, out firstName, out middleName, out lastName);

					rcpMap.SetData(eRCP.FirstName, firstName);
					rcpMap.SetData(eRCP.MiddleName, middleName);
					rcpMap.SetData(eRCP.LastName, lastName);
					rcpMap.SetData(eRCP.TINType, "2");
					rcpMap.SetData(eRCP.RecipientTypeCode, "1");
					rcpMap.SetData(eRCP.NationalIDNumber, tin);
				}
				else
				{
					rcpMap.SetData(eRCP.TINType, "1");
					rcpMap.SetData(eRCP.CompanyName, companyName);
					rcpMap.SetData(eRCP.RecipientTypeCode, "3");
					rcpMap.SetData(eRCP.NationalEIN, tin);
				}
			}
			return rcpMap;
		}

		/// <summary>
		/// Puts the whole total into interest income, formatted by FormatDecimalValue.
		/// </summary>
		private RIGMap CreateRIGRecord(decimal amount)
		{
			RIGMap rigMap = new RIGMap();
			rigMap.SetData(eRIG.InterestIncome, FormatDecimalValue(amount));
			return rigMap;
		}

		/// <summary>
		/// Places the total in the field that matches the box type: rent, attorney proceeds or
		/// medical payments. For any other type the map is returned with no amount set.
		/// </summary>
		private RMGMap CreateRMGRecord(VELNENIX1099Type type, decimal amount)
		{
			RMGMap rmgMap = new RMGMap();
			if (type == VELNENIX1099Type.Rent)
			{
				rmgMap.SetData(eRMG.Rents, FormatDecimalValue(amount));
			}
			else if (type == VELNENIX1099Type.Attorney)
			{
				rmgMap.SetData(eRMG.ProceedsPaidToAttorney, FormatDecimalValue(amount));
			}
			else if (type == VELNENIX1099Type.Medical)
			{
				rmgMap.SetData(eRMG.MedicalPayments, FormatDecimalValue(amount));
			}
			return rmgMap;
		}

        /// <summary>
        /// Puts the whole total into nonemployee compensation.
        /// </summary>
        private RNGMap CreateRNGRecord(decimal amount)
		{
			RNGMap rngMap = new RNGMap();
			rngMap.SetData(eRNG.NonemployeeCompensation, FormatDecimalValue(amount));
			return rngMap;
		}

		/// <summary>
		/// Puts the whole total into total ordinary dividends.
		/// </summary>
		private RDGMap CreateRDGRecord(decimal amount)
		{
			RDGMap rdgMap = new RDGMap();
			rdgMap.SetData(eRDG.TotalOrdinaryDividends, FormatDecimalValue(amount));
			return rdgMap;
		}

		/// <summary>
		/// Puts the whole total into construction subcontractor payments for the Canadian T5018
		/// form.
		/// </summary>
		private T50Map CreateT50Record(decimal amount)
		{
			T50Map t50Map = new T50Map();
			t50Map.SetData(eT50.ConstructionSubcontractorPayments, FormatDecimalValue(amount));
			return t50Map;
		}
	}
}
