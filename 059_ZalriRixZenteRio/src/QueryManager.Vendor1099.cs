/*
 * Collects vendor payment totals and writes them as 1099 (US) or T5018 (Canada) records, and also
 * holds small code-lookup helpers. GetVendors runs three queries on the vendor transaction tables,
 * sums the amounts per vendor and keeps only vendors whose total reaches the country's minimum.
 * Its result has the vendor-number-to-amount shape that Vendor1099DataManager takes. That method
 * writes a universal file in a fixed order: a header, one payer record, then for each vendor a
 * recipient record followed by its form record. All of these methods read class state:
 * ReportingCountry, _dataPath and the reporting period fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.Reporting;
using ZalriRix.DB;
using ZalriRix.StringUtilities;


// Code to manage and run query commands.
// Wraps any database query code used elsewhere.
// Currently all code is aimed at 1099 reporting.

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Sale Harbor

        /// <summary>
        /// Only offer codes 1, 6, 7, 8 and 9 are checked, and for them any nonzero share fails;
        /// every other code passes. For example, (6, 12.50) returns false and (2, 12.50) returns
        /// true.
        /// </summary>
        private bool IsValidEmployeeShareForOfferOfCoverage(int offerOfCoverage, decimal shareOfPremium)
        {
            bool validated = true;

            switch (offerOfCoverage)
            {
                case 1:
                case 6:
                case 7:
                case 8:
                case 9:
                    //Employee Share of minimum premium should be 0
                    if (shareOfPremium != 0) { validated = false; }
                    break;
            }

            return validated;
        }

        /// <summary>
        /// Maps indexes 1 through 9 to the codes "2A" through "2I" in order. Any other index,
        /// including 0, returns an empty string, so callers should check for empty.
        /// </summary>
        private string GetSafeHarborCode(int offerIndex)
        {
            string safeHarborCode = string.Empty;

            switch (offerIndex)
            {
                case 1: safeHarborCode = "2A"; break;
                case 2: safeHarborCode = "2B"; break;
                case 3: safeHarborCode = "2C"; break;
                case 4: safeHarborCode = "2D"; break;
                case 5: safeHarborCode = "2E"; break;
                case 6: safeHarborCode = "2F"; break;
                case 7: safeHarborCode = "2G"; break;
                case 8: safeHarborCode = "2H"; break;
                case 9: safeHarborCode = "2I"; break;
            }

            return safeHarborCode;
        }

        /// <summary>
        /// Maps indexes 1 through 6 to the letters "A" through "F". Any other index returns an
        /// empty string.
        /// </summary>
        private string GetPolicyOriginCode(int pocIndex)
        {
            string pocCode = string.Empty;

            switch (pocIndex)
            {
                case 1: pocCode = "A"; break;
                case 2: pocCode = "B"; break;
                case 3: pocCode = "C"; break;
                case 4: pocCode = "D"; break;
                case 5: pocCode = "E"; break;
                case 6: pocCode = "F"; break;
            }

            return pocCode;
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Returns each qualifying vendor number with its summed 1099 amount. Rows come from three
        /// sources in turn: vendor balances, vendor-database entries and ledger transactions. All
        /// rows go into one list before any totals are taken, so a vendor's total combines all
        /// three tables. Only totals at or above the country minimum are kept. If ReportingCountry
        /// is neither US nor Canada, the minimum stays 0 and both condition strings stay empty.
        /// </summary>
        private Dictionary<decimal, decimal> GetVendors(_1099Form formType)
        {
            Dictionary<decimal, decimal> vendorList = new Dictionary<decimal, decimal>();

            //Temp Query Answer Return Variables.
            string[] varQryAns = new string[4];
            // Dbs_Opn_Qry fills hQry, which Dbs_Nxt_Qry and Dbs_Cls_Qry then use. Each of the
            // three queries is closed before the next open reuses these same variables.
            int hQry = 0;
            int[] maxdCol = new int[3];
            string[] aryQryRs = new string[3];
            int blnRet = 0;

            int iMin = 0;
            string ACT_Condition = string.Empty;
            string DateCondition = string.Empty;

            //Create ACT_Condition and DateCondition strings (for US and Canada, respectively)
            if (ReportingCountry == Country.US)
            {
                // This is the reporting minimum. A vendor whose summed amount is below 600 in the
                // US, or below 500 in Canada, is left out of the result.
                iMin = 600;

                //Need to determine if listing MISC or INT
                if (formType == _1099Form.Interest)
                {
                    // Interest keeps only vendors whose prt199 is 4, and every other US form type
                    // takes 1 through 3, so a US vendor lands in only one of the two lists.
                    ACT_Condition = "where actpay.prt199 = 4";
                }
                else
                {
                    ACT_Condition = "where actpay.prt199 > 0 and actpay.prt199 < 4";
                }

                // For reporting year Y this builds "Between #01/01/Y# And #12/31/Y#", which covers
                // the whole calendar year.
                DateCondition = "Between #01/01/" + _reportingYear.ToString() + "# And #12/31/" + _reportingYear.ToString() + "#";
            }
            else if (ReportingCountry == Country.Canada)
            {
                iMin = 500;
                // Canada takes prt199 values 1 and 2, and uses the configured _startDate/_endDate
                // instead of a calendar year.
                ACT_Condition = "where actpay.prt199 > 0 and actpay.prt199 < 3";
                DateCondition = "Between #" + _startDate + "# And #" + _endDate + "#";
            }

            //Start with "Normal" or "Historic" Transactions First...
            string sSelect = "vndbal.vndnum,vndbal.trndte,vndbal.balnce";
            // Selects vendor number, date and balance in that order, and skips zero balances. The
            // loop below relies on this column order.
            string SQLSelect = "Select " + sSelect + " from  vndbal,actpay,vndbal inner join actpay On vndbal.vndnum = actpay.recnum " + ACT_Condition + " And vndbal.trndte " + DateCondition + " And vndbal.balnce <> 0";

            int lRet = CBFunctions.Dbs_Opn_Qry(0, _dataPath, SQLSelect, varQryAns, ref sSelect, ref hQry, ref maxdCol, ref aryQryRs, ref blnRet);

            //Convert sRet query answers into a "structured" list (i.e. List<string[]> sRet.)
            List<VendorBalance> vendorTranactionList = new List<VendorBalance>();
            List<decimal> vendorNumbers = new List<decimal>();
            {
                // Each nonzero return means a row was loaded into varQryAns. The three columns are
                // read from positions 1 to 3 in select order, and position 0 is not read.
                while (lRet != 0)
                {
                    decimal vendorNumber = MBString.Str_Num_Val(varQryAns[1]);
                    VendorBalance currentVendor = new VendorBalance(vendorNumber, varQryAns[2], MBString.Str_Num_Val(varQryAns[3]));
                    vendorTranactionList.Add(currentVendor);

                    // vendorNumbers keeps each vendor once, in the order first seen. That order is
                    // the order vendors are added to the result.
                    if (vendorNumbers.Contains(vendorNumber) == false)
                    {
                        vendorNumbers.Add(vendorNumber);
                    }

                    lRet = CBFunctions.Dbs_Nxt_Qry(0, varQryAns, sSelect, hQry, maxdCol, aryQryRs);
                }
            }
            lRet = CBFunctions.Dbs_Cls_Qry(ref hQry, aryQryRs);

            //Then Process "privnd" or "vdb" (Vendor Data Base) 1099 Transactions...
            sSelect = "privnd.vndnum,privnd.trndte,privnd.amt199";
            // Reads the amt199 amounts from privnd with the same account and date filters. Rows go
            // into the same list as the balances above.
            SQLSelect = "Select " + sSelect + " from  privnd,actpay,privnd inner join actpay On privnd.vndnum = actpay.recnum " + ACT_Condition + " And privnd.trndte " + DateCondition + " And privnd.amt199 <> 0";

            lRet = CBFunctions.Dbs_Opn_Qry(0, _dataPath, SQLSelect, varQryAns, ref sSelect, ref hQry, ref maxdCol, ref aryQryRs, ref blnRet);
            {
                while (lRet != 0)
                {
                    decimal vendorNumber = MBString.Str_Num_Val(varQryAns[1]);
                    VendorBalance currentVendor = new VendorBalance(vendorNumber, varQryAns[2], MBString.Str_Num_Val(varQryAns[3]));
                    vendorTranactionList.Add(currentVendor);

                    if (vendorNumbers.Contains(vendorNumber) == false)
                    {
                        vendorNumbers.Add(vendorNumber);
                    }

                    lRet = CBFunctions.Dbs_Nxt_Qry(0, varQryAns, sSelect, hQry, maxdCol, aryQryRs);
                }
            }
            lRet = CBFunctions.Dbs_Cls_Qry(ref hQry, aryQryRs);

            //Then Process "lgrtrn" or Refunded Transactions...
            sSelect = "lgrtrn.vndnum,lgrtrn.trndte,lgrtrn.amt199";
            // Ledger rows are further limited to status values below 3.
            SQLSelect = "Select " + sSelect + " from  lgrtrn,actpay,lgrtrn inner join actpay On lgrtrn.vndnum = actpay.recnum " + ACT_Condition + " And lgrtrn.trndte " + DateCondition + " And lgrtrn.amt199 <> 0 And lgrtrn.status < 3";

            lRet = CBFunctions.Dbs_Opn_Qry(0, _dataPath, SQLSelect, varQryAns, ref sSelect, ref hQry, ref maxdCol, ref aryQryRs, ref blnRet);
            {
                while (lRet != 0)
                {
                    decimal vendorNumber = MBString.Str_Num_Val(varQryAns[1]);
                    VendorBalance currentVendor = new VendorBalance(MBString.Str_Num_Val(varQryAns[1]), varQryAns[2], MBString.Str_Num_Val(varQryAns[3]));
                    vendorTranactionList.Add(currentVendor);

                    if (vendorNumbers.Contains(vendorNumber) == false)
                    {
                        vendorNumbers.Add(vendorNumber);
                    }

                    lRet = CBFunctions.Dbs_Nxt_Qry(0, varQryAns, sSelect, hQry, maxdCol, aryQryRs);
                }
            }
            lRet = CBFunctions.Dbs_Cls_Qry(ref hQry, aryQryRs);

            //Once all 1099 transactions are in structured list, do calculations on them and add any vendors above the minumum to vendorList 
            foreach (decimal vendorNumber in vendorNumbers)
            {
                // Rows for one vendor from all three sources are summed, and negative amounts
                // reduce the total. For example, US rows of 400, 300 and -50 give 650, which
                // reaches 600 and is kept. Rows of 400 and 150 give 550 and are dropped.
                var currentVendorTransactions = vendorTranactionList.Where(vendorB => vendorB.VendorNumber == vendorNumber);

                decimal balance = 0;
                foreach (var transaction in currentVendorTransactions)
                {
                    balance += transaction.Balance;
                }

                if (balance >= iMin)
                {
                    // Add cannot hit a duplicate key here, because vendorNumbers holds each vendor
                    // only once.
                    vendorList.Add(vendorNumber, balance);
                }
            }

            return vendorList;
        }

        /// <summary>
        /// Writes the output file: header, then payer, then for each vendor an RCP record
        /// immediately followed by its form record, then the file is closed. The recipient mapping
        /// here is done inline, not through CreateRCPRecord. A change to one does not carry to the
        /// other.
        /// </summary>
        private void Vendor1099DataManager(Dictionary<decimal, decimal> vendorList, _1099Form formType)
        {
            //Create Universal File
            BratalinUniversalFile simpleAUF = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            Assembler singleFileSimpleAufAssembler = new Assembler();

            //Write AUF Header
            simpleAUF.WriteAufHeader(_VER, _DAT);

            //Create Payer data record, and add data.
            PYRMap pyrMap = CreatePYRRecord();

            //Generate PYR Record from textmap
            string pyrRecord = singleFileSimpleAufAssembler.GenerateRecordFile(Assembler.eRecordType.PYR_Record, pyrMap);

            //Write Data to File
            simpleAUF.WriteAufRecord(pyrRecord);

            //Set pyrMap no longer needed
            pyrMap = null;

            //Create Recipient Data record, and add data
            VELNENIX1099Type vendorType = VELNENIX1099Type.Undetermined;
            // Both type variables are reset for each vendor, so a value from the previous vendor
            // cannot carry over.
            SMBT5018Type t5018Type = SMBT5018Type.Undetermined;

            string sRet, sRet2;
            int iRet;
            string sNme, sAct, sAddr1, sAddr2, sCity, sState, sZip, sTIN, sEmail, sControl;
            Boolean isEIN;
            decimal dAmt;

            //Create the general records for each vendor included in our vendorList before writing to aua file.
            foreach (KeyValuePair<decimal, decimal> vendorPosition in vendorList)
            {
                //Get vendor data
                vendorType = VELNENIX1099Type.Undetermined;
                t5018Type = SMBT5018Type.Undetermined;
                // Str_Nxt_Str takes the values off sRet2 in this list's order. Reordering or
                // inserting a field shifts every variable assigned below.
                sRet = "vndnme,ownnme,addrs1,addrs2,ctynme,state_,zipcde,fedidn,prt199,actnum,eml199,elc199";
                sRet2 = CBFunctions.Dbs_Get_Fld(_dataPath, "actpay", sRet, vendorPosition.Key.ToString(), "recnum");
                sNme = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sAct = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sAddr1 = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sAddr2 = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sCity = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sState = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sZip = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sTIN = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                // prt199 is cast below to VELNENIX1099Type for US returns or to SMBT5018Type for
                // Canadian slips.
                iRet = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sRet2, "\t"));
                // actnum becomes the account number, and eml199 becomes the email.
                sControl = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                sEmail = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
                // elc199 equal to 1 sets isEIN, which below only turns on the electronic-consent
                // mark. Any other value, or an empty one, leaves it off.
                isEIN = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sRet2, "\t")) == 1;
                dAmt = vendorPosition.Value;

                //Create RCPMap record
                RCPMap rcpMap = new RCPMap();

                //Add/Override some "common" information
                rcpMap.SetData(eRCP.RecipientAddress1, sAddr1);
                rcpMap.SetData(eRCP.RecipientAddress2, sAddr2);
                rcpMap.SetData(eRCP.RecipientCity, sCity);
                rcpMap.SetData(eRCP.AccountNumber, sControl);

                // The consent field is set only when isEIN is true; otherwise it is never written.
                if (isEIN == true)
                {
                    rcpMap.SetData(eRCP.ElectronicConsent, "X");
                }

                rcpMap.SetData(eRCP.RecipientEmail, sEmail);

                // For US filing the address fields depend on the vendor's state code. If it is
                // neither a US state nor a Canadian province, no state, zip or TIN is set.
                if (ReportingCountry == Country.US)
                {
                    //Vendor Address...verify address is US or CA
                    if (MBString.IsUSAddress(sState) == true)
                    {
                        rcpMap.SetData(eRCP.RecipientState, sState);
                        rcpMap.SetData(eRCP.RecipientZip, sZip);
                        rcpMap.SetData(eRCP.RecipientTIN, sTIN);

                    }
                    else if (MBString.IsCanadaAddress(sState) == true)
                    {
                        rcpMap.SetData(eRCP.RecipientProvince, sState);
                        rcpMap.SetData(eRCP.RecipientCountry, "CA");
                        rcpMap.SetData(eRCP.RecipientPostalCode, sZip);
                        rcpMap.SetData(eRCP.SocialInsuranceNumber, sTIN);
                    }

                    // prt199 is cast to the 1099 type only for US filing. For Canada vendorType
                    // stays Undetermined, which CreateRMGRecord treats as other income.
                    vendorType = ((VELNENIX1099Type)iRet);
                    rcpMap.SetData(eRCP.RecipientName, sNme);
                    rcpMap.SetData(eRCP.SecondNameOfRecipient, sAct);

                    // Only the exact form two digits, dash, seven digits (for example
                    // "12-3456789") is type 1. "123-45-6789", "123456789" and an empty TIN all
                    // become type 2.
                    if (Regex.IsMatch(sTIN, @"^\d\d\-\d\d\d\d\d\d\d$") == true)
                    {
                        //Is EIN Type = 1
                        rcpMap.SetData(eRCP.RecipientTINType, "1");
                    }
                    else
                    {
                        //Is SSN Type = 2
                        rcpMap.SetData(eRCP.RecipientTINType, "2");
                    }
                }
                else if (ReportingCountry == Country.Canada)
                {
                    //Vendor Address...verify address is US or CA
                    sTIN = sTIN.Replace("-", "");
                    // Dashes and spaces are removed before the TIN is stored, so "123 456-789"
                    // becomes "123456789".
                    sTIN = sTIN.Replace(" ", "");

                    // Province and postal code are set for every Canadian vendor. Country is added
                    // only when the code is recognized as US or Canadian.
                    rcpMap.SetData(eRCP.RecipientProvince, sState);
                    rcpMap.SetData(eRCP.RecipientPostalCode, sZip);

                    if (MBString.IsUSAddress(sState) == true)
                    {
                        rcpMap.SetData(eRCP.RecipientCountry, "US");
                    }
                    else if (MBString.IsCanadaAddress(sState) == true)
                    {
                        rcpMap.SetData(eRCP.RecipientCountry, "CA");
                    }

                    t5018Type = (SMBT5018Type)iRet;

                    // Individuals get their name from the owner-name field split into parts, plus
                    // TIN type 2, recipient type 1 and a SIN.
                    if (t5018Type == SMBT5018Type.Individual)
                    {
                        string FirstName, MiddleName, LastName;
                        FirstName = MiddleName = LastName = string.Empty;

                        SplitVendorOwnersNameField(sAct, out FirstName, out MiddleName, out LastName);

                        rcpMap.SetData(eRCP.FirstNameOfRecipient, FirstName);
                        rcpMap.SetData(eRCP.MiddleNameOfRecipient, MiddleName);
                        rcpMap.SetData(eRCP.LastNameOfRecipient, LastName);

                        rcpMap.SetData(eRCP.RecipientTINType, "2");
                        rcpMap.SetData(eRCP.RecipientType, "1"); //1 for Individual
                        rcpMap.SetData(eRCP.SocialInsuranceNumber, sTIN);
                    }
                    else
                    {
                        // Any type other than Individual, including Undetermined, is filed as a
                        // business: TIN type 1, recipient type 3, vendor name and business number.
                        rcpMap.SetData(eRCP.RecipientTINType, "1");
                        rcpMap.SetData(eRCP.RecipientName, sNme);
                        rcpMap.SetData(eRCP.RecipientType, "3");
                        rcpMap.SetData(eRCP.BusinessNumber, sTIN);
                    }
                }

                //Generate RCP Record (for current vendor) from textmap
                string rcpRecord = singleFileSimpleAufAssembler.GenerateRecordFile(Assembler.eRecordType.RCP_Record, rcpMap);

                //Write Data to File
                simpleAUF.WriteAufRecord(rcpRecord);

                //Cleanup RCPMap Variable
                rcpMap = null;

                //Create Form (US=RIG/RMG) or (Canada=T50) records and add data
                if (formType == _1099Form.Interest)
                {
                    // Interest vendors get one RIG record with the total as interest income. If
                    // formType matches none of the three branches, only the RCP record is written
                    // for the vendor.
                    RIGMap rigMap = CreateRIGRecord(dAmt);
                    string rigRecord = singleFileSimpleAufAssembler.GenerateRecordFile(Assembler.eRecordType.RIG_Record, rigMap);

                    //Write Data to File
                    simpleAUF.WriteAufRecord(rigRecord);

                    //Cleanup RIGMap Variable
                    rigMap = null;
                }
                else if (formType == _1099Form.Miscellaneous)
                {
                    // vendorType decides the RMG amount box; see CreateRMGRecord.
                    RMGMap rmgMap = CreateRMGRecord(vendorType, dAmt);
                    string rmgRecord = singleFileSimpleAufAssembler.GenerateRecordFile(Assembler.eRecordType.RMG_Record, rmgMap);

                    //Write Data to File
                    simpleAUF.WriteAufRecord(rmgRecord);

                    //Cleanup RMGMap Variable
                    rmgMap = null;
                }
                else if (formType == _1099Form.T5018)
                {
                    // T5018 writes the total into the T50 record's first amount field.
                    T50Map t50map = CreateT50Record(dAmt);
                    string t50Record = singleFileSimpleAufAssembler.GenerateRecordFile(Assembler.eRecordType.T50_Record, t50map);

                    //Write Data to File
                    simpleAUF.WriteAufRecord(t50Record);

                    //Cleanup T50Map Variable
                    t50map = null;
                }
            }

            //Close AUF File
            simpleAUF.CloseAufFile();

            //Cleanup General Info
            singleFileSimpleAufAssembler = null;
        }

        /// <summary>
        /// Builds the payer record from the company table. The first nine tab-separated values are
        /// read by position, and fewer than nine would make the indexing throw.
        /// </summary>
        private PYRMap CreatePYRRecord()
        {
            PYRMap pyrMap = new PYRMap();

            //Populate data to be used from the textmap datasource
            string querySelectPayer = "cmpany.cmpnme,cmpany.cmpad1,cmpany.cmpad2,cmpany.ctynme,cmpany.state_,cmpany.zipcde,cmpany.phnnum,cmpany.faxnum,cmpany.e_mail,cmpany.fedtax";
            // Empty key and key-field arguments are passed, so the fields come from the company
            // record without a record-number filter.
            string resultsRecPayer = CBFunctions.Dbs_Get_Fld(_dataPath, "cmpany", querySelectPayer, string.Empty, string.Empty);
            string[] payerInfo = resultsRecPayer.Split('\t');

            if (ReportingCountry == Country.US)
            {
                pyrMap.SetData(ePYR.PayerName, payerInfo[0]);
                pyrMap.SetData(ePYR.PayerAddress1, payerInfo[1]);
                pyrMap.SetData(ePYR.PayerAddress2, payerInfo[2]);
                pyrMap.SetData(ePYR.PayerCity, payerInfo[3]);
                pyrMap.SetData(ePYR.PayerState, payerInfo[4]);
                pyrMap.SetData(ePYR.PayerZip, payerInfo[5]);
                pyrMap.SetData(ePYR.PayerPhoneNumber, payerInfo[6]);
                pyrMap.SetData(ePYR.PayerFaxNumber, payerInfo[7]);
                pyrMap.SetData(ePYR.PayerEmail, payerInfo[8]);

                // The payer TIN (US) or business number (Canada) comes from CompanyID, not from
                // the fedtax column selected above.
                pyrMap.SetData(ePYR.PayerTIN, CompanyID);
            }
            else if (ReportingCountry == Country.Canada)
            {
                pyrMap.SetData(ePYR.PayerName, payerInfo[0]);
                pyrMap.SetData(ePYR.PayerAddress1, payerInfo[1]);
                pyrMap.SetData(ePYR.PayerAddress2, payerInfo[2]);
                pyrMap.SetData(ePYR.PayerCity, payerInfo[3]);
                pyrMap.SetData(ePYR.PayerProvince, payerInfo[4]);
                pyrMap.SetData(ePYR.PayerPostalCode, payerInfo[5]);
                pyrMap.SetData(ePYR.PayerPhoneNumber, payerInfo[6]);
                pyrMap.SetData(ePYR.PayerFaxNumber, payerInfo[7]);
                pyrMap.SetData(ePYR.PayerEmail, payerInfo[8]);

                pyrMap.SetData(ePYR.PayerBusinessNumber, CompanyID);
            }
            return pyrMap;
        }

        /// <summary>
        /// Builds one recipient record for a vendor number using the same field list and rules as
        /// the inline code in Vendor1099DataManager. For US filing this version also fills the
        /// split name fields.
        /// </summary>
        private RCPMap CreateRCPRecord(decimal vendor)
        {
            RCPMap rcpMap = new RCPMap();
            SMBT5018Type t5018Type = SMBT5018Type.Undetermined;

            //Get vendor data
            string sRet = "vndnme,ownnme,addrs1,addrs2,ctynme,state_,zipcde,fedidn,prt199,actnum,eml199,elc199";

            string sRet2 = CBFunctions.Dbs_Get_Fld(_dataPath, "actpay", sRet, vendor.ToString(), "recnum");
            string sNme = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sAct = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sAddr1 = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sAddr2 = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sCity = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sState = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sZip = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sTIN = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            int iRet = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sRet2, "\t"));
            string sControl = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            string sEmail = MBString.Str_Nxt_Str(1, ref sRet2, "\t");
            Boolean isEIN = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sRet2, "\t")) == 1;

            //Add/Override some "common" information
            rcpMap.SetData(eRCP.RecipientAddress1, sAddr1);
            rcpMap.SetData(eRCP.RecipientAddress2, sAddr2);
            rcpMap.SetData(eRCP.RecipientCity, sCity);
            rcpMap.SetData(eRCP.AccountNumber, sControl);

            if (isEIN == true)
            {
                rcpMap.SetData(eRCP.ElectronicConsent, "X");
            }

            rcpMap.SetData(eRCP.RecipientEmail, sEmail);

            if (ReportingCountry == Country.US)
            {
                //Vendor Address...verify address is US or CA
                if (MBString.IsUSAddress(sState) == true)
                {
                    rcpMap.SetData(eRCP.RecipientState, sState);
                    rcpMap.SetData(eRCP.RecipientZip, sZip);
                    rcpMap.SetData(eRCP.RecipientTIN, sTIN);

                }
                else if (MBString.IsCanadaAddress(sState) == true)
                {
                    rcpMap.SetData(eRCP.RecipientProvince, sState);
                    rcpMap.SetData(eRCP.RecipientCountry, "CA");
                    rcpMap.SetData(eRCP.RecipientPostalCode, sZip);
                    rcpMap.SetData(eRCP.SocialInsuranceNumber, sTIN);
                }

                if (Regex.IsMatch(sTIN, @"^\d\d\-\d\d\d\d\d\d\d$") == true)
                {
                    //Is EIN Type = 1
                    rcpMap.SetData(eRCP.RecipientTINType, "1");
                }
                else
                {
                    //Is SSN Type = 2
                    rcpMap.SetData(eRCP.RecipientTINType, "2");
                }

                // In the US branch the owner name is stored as the second name and is also split
                // into first, middle and last name fields. The inline US code does not fill these.
                rcpMap.SetData(eRCP.RecipientName, sNme);
                rcpMap.SetData(eRCP.SecondNameOfRecipient, sAct);
                string FirstName, MiddleName, LastName;
                SplitVendorOwnersNameField(sAct, out FirstName, out MiddleName, out LastName);
                rcpMap.SetData(eRCP.FirstNameOfRecipient, FirstName);
                rcpMap.SetData(eRCP.MiddleNameOfRecipient, MiddleName);
                rcpMap.SetData(eRCP.LastNameOfRecipient, LastName);
            }
            else if (ReportingCountry == Country.Canada)
            {
                //Vendor Address...verify address is US or CA
                sTIN = sTIN.Replace("-", "");
                sTIN = sTIN.Replace(" ", "");

                rcpMap.SetData(eRCP.RecipientProvince, sState);
                rcpMap.SetData(eRCP.RecipientPostalCode, sZip);

                if (MBString.IsUSAddress(sState) == true)
                {
                    rcpMap.SetData(eRCP.RecipientCountry, "US");
                }
                else if (MBString.IsCanadaAddress(sState) == true)
                {
                    rcpMap.SetData(eRCP.RecipientCountry, "CA");
                }

                t5018Type = (SMBT5018Type)iRet;

                if (t5018Type == SMBT5018Type.Individual)
                {
                    string FirstName, MiddleName, LastName;
                    FirstName = MiddleName = LastName = string.Empty;

                    SplitVendorOwnersNameField(sAct, out FirstName, out MiddleName, out LastName);

                    rcpMap.SetData(eRCP.FirstNameOfRecipient, FirstName);
                    rcpMap.SetData(eRCP.MiddleNameOfRecipient, MiddleName);
                    rcpMap.SetData(eRCP.LastNameOfRecipient, LastName);

                    rcpMap.SetData(eRCP.RecipientTINType, "2");
                    rcpMap.SetData(eRCP.RecipientType, "1"); //1 for Individual
                    rcpMap.SetData(eRCP.SocialInsuranceNumber, sTIN);
                }
                else
                {
                    rcpMap.SetData(eRCP.RecipientTINType, "1");
                    rcpMap.SetData(eRCP.RecipientName, sNme);
                    rcpMap.SetData(eRCP.RecipientType, "3");
                    rcpMap.SetData(eRCP.BusinessNumber, sTIN);
                }
            }

            return rcpMap;
        }

        private RIGMap CreateRIGRecord(decimal amount)
        {
            RIGMap rigMap = new RIGMap();
            // The amount is formatted by FormatDecimalValue before storing; no threshold or sign
            // check is made here.
            rigMap.SetData(eRIG.Amt_01, FormatDecimalValue(amount));    // Interest Income

            return rigMap;
        }

        /// <summary>
        /// Rent vendors get the amount in Amt_01. Every other type, including Undetermined, goes to
        /// Amt_07.
        /// </summary>
        private RMGMap CreateRMGRecord(VELNENIX1099Type type, decimal amount)
        {
            RMGMap rmgMap = new RMGMap();

            if (type == VELNENIX1099Type.Rent)
            {
                rmgMap.SetData(eRMG.Amt_01, FormatDecimalValue(amount));    // Rent Income
            }
            else
            {
                rmgMap.SetData(eRMG.Amt_07, FormatDecimalValue(amount));    // All Other Income
            }

            return rmgMap;
        }

        private T50Map CreateT50Record(decimal amount)
        {
            T50Map t50Map = new T50Map();
            // Stores the formatted total in the T50 record's Amt_1 field, with no other fields
            // set.
            t50Map.SetData(eT50.Amt_1, FormatDecimalValue(amount));

            return t50Map;
        }

        /// <summary>
        /// Builds a job record from the receivables record whose recnum matches jobNumber. The job
        /// number itself is stored as the control index.
        /// </summary>
        private CJIMap CreateCJIRecord(decimal jobNumber)
        {
            CJIMap cjiMap = new CJIMap();

            //Get job/Distribution center data
            string querySelectJob = "actrec.shtnme,actrec.connum,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde";
            // Seven fields come back tab-separated: short name, contract number, then five address
            // parts.
            string resultsRecJob = CBFunctions.Dbs_Get_Fld(_dataPath, "actrec", querySelectJob, jobNumber.ToString(), "recnum");
            string[] jobInfo = resultsRecJob.Split('\t');

            cjiMap.SetData(eCJI.ControlIndex, jobNumber.ToString());
            cjiMap.SetData(eCJI.JobName, jobInfo[0]);
            cjiMap.SetData(eCJI.ContractNumber, jobInfo[1]);

            // JobAddress2 is always blank, because all address parts are joined into JobAddress1.
            cjiMap.SetData(eCJI.JobAddress2, ""); 
            string sAddressField = string.Empty;

            // Joins the nonempty values from position 2 on with single spaces. For example, "12
            // Main", "", "Town", "ST", "12345" give "12 Main Town ST 12345".
            for (int i = 2; i < jobInfo.Length; i++)
            {
                if (jobInfo[i].Length > 0)
                {
                    sAddressField += jobInfo[i] + " ";
                }
            }
            
            // Strip off the final " ".
            sAddressField = sAddressField.TrimEnd();
            // If every address part is empty, JobAddress1 is set to an empty string.
            cjiMap.SetData(eCJI.JobAddress1, sAddressField);

            return cjiMap;
        }
        #endregion
    }
}
