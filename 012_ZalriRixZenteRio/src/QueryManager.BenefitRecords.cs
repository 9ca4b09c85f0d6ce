using System.Transactions;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.SQL;
using ZalriRix.BusinessLogic.Native;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Job;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.Reporting.Payroll;
using ZalriRix.Common.Enums.SQLShare;
using ZalriRix.Foundation;
using Microsoft.Win32;
using ZalriRix.BusinessObjects.Human_Resources;
using ZalriRix.Messaging;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.BusinessLogic.ApplicationServices;
using ZalriRix.WebBase.Common.ViewModels.Enums;
using ZalriRix.Sage100.Common.ApplicationServices.Collections;
using ZalriRix.Reporting;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Private Methods (Contractor ACA Filing)
        /// <summary>
        /// Unknown or unset heritage numbers keep the defaults "O" with both EEO strings empty.
        /// Only 1 through 7 produce EEO values.
        /// </summary>
        private void GetEthnicityFromEmployeeHeritage(int heritageNumber, int gender, out string ethnicityCode, out string eeoEthnicity, out string caEeoEthnicity)
        {
            // Defaults to Two Or More Races if heritage wasn't specified
            ethnicityCode = "O";
            eeoEthnicity = string.Empty;
            caEeoEthnicity = string.Empty;

            switch (heritageNumber)
            {
                case 1:
                    ethnicityCode = "C";
                    // The EEO code treats gender 1 one way and every other value, including
                    // unknown, the other way. The CA code has three outcomes: gender 2, gender 1,
                    // and anything else.
                    eeoEthnicity = gender == 1 ? "C" : "I";
                    caEeoEthnicity = gender == 2 ? "C10" : gender == 1 ? "B10" : "D10";
                    break;

                case 2:
                    ethnicityCode = "B";
                    eeoEthnicity = gender == 1 ? "D" : "J";
                    caEeoEthnicity = gender == 2 ? "C20" : gender == 1 ? "B20" : "D20";
                    break;

                case 3:
                    ethnicityCode = "H";
                    eeoEthnicity = gender == 1 ? "A" : "B";
                    caEeoEthnicity = gender == 2 ? "A20" : gender == 1 ? "A10" : "A30";
                    break;

                case 4:
                    ethnicityCode = "A";
                    eeoEthnicity = gender == 1 ? "F" : "L";
                    caEeoEthnicity = gender == 2 ? "C40" : gender == 1 ? "B40" : "D40";
                    break;

                case 5:
                    ethnicityCode = "N";
                    eeoEthnicity = gender == 1 ? "G" : "M";
                    caEeoEthnicity = gender == 2 ? "C50" : gender == 1 ? "B50" : "D50";
                    break;

                case 6:
                    ethnicityCode = "P";
                    eeoEthnicity = gender == 1 ? "E" : "K";
                    caEeoEthnicity = gender == 2 ? "C30" : gender == 1 ? "B30" : "D30";
                    break;

                case 7:
                    // Heritage 7 sets the same ethnicity code as the default, but unlike the
                    // default it also fills both EEO fields.
                    ethnicityCode = "O";
                    eeoEthnicity = gender == 1 ? "H" : "N";
                    caEeoEthnicity = gender == 2 ? "C60" : gender == 1 ? "B60" : "D60";
                    break;
            }
        }

        private CFBMap CreateCFBRecord(int calcNumber, string cfbInfo)
        {
            CFBMap cfbMap = new CFBMap();
            // cfbInfo is passed by ref, so each call works on what the previous one left behind.
            // The code must be read before the rate, and swapping these two lines swaps the
            // fields.
            string fbCode = MBString.Str_Nxt_Stx(ref cfbInfo, "\t");
            string fbRate = MBString.Str_Nxt_Stx(ref cfbInfo, "\t");

            cfbMap.SetData(eCFB.FBId, calcNumber.ToString());
            cfbMap.SetData(eCFB.BenefitType, fbCode);
            cfbMap.SetData(eCFB.BenefitName, fbRate);
            // The tax fields are set to empty strings explicitly, so every record carries them
            // even though no value is known here.
            cfbMap.SetData(eCFB.Address, "");
            cfbMap.SetData(eCFB.City, "");
            cfbMap.SetData(eCFB.State, "");
            cfbMap.SetData(eCFB.ZipCode, "");
            cfbMap.SetData(eCFB.PhoneNumber, "");
            cfbMap.SetData(eCFB.AccountNumber, "");
            cfbMap.SetData(eCFB.ContactPerson, "");

            return cfbMap;
        }

        /// <summary>
        /// Builds one employee fringe-benefit record. The rate and job number are written with
        /// default ToString, so their format follows the current culture.
        /// </summary>
        private EFBMap CreateEFBRecord(int calcNumber, decimal efbRate, string paymentMethod, decimal jobNumber)
        {
            EFBMap efbMap = new EFBMap();
            efbMap.SetData(eEFB.FBId, calcNumber.ToString());
            efbMap.SetData(eEFB.HourlyRate, efbRate.ToString());
            // The payment method is written only when it is exactly one character. Empty or longer
            // values leave the field unset. A null value throws here.
            if (paymentMethod.Length == 1)
                efbMap.SetData(eEFB.PaymentMethod, paymentMethod);
            efbMap.SetData(eEFB.FBFilter, jobNumber.ToString());
            return efbMap;
        }

        /// <summary>
        /// Builds the company-level record of monthly full-time and total headcounts. The
        /// self-insured mark is set only when true, never cleared.
        /// </summary>
        private ALEMap CreateALERecord(bool companyIsSelfInsured, int[] fullTimeEmployeeCount, int[] allEmployeesCount)
        {
            ALEMap aleMap = new ALEMap();

            // Self insured 
            if (companyIsSelfInsured)
                aleMap.SetData(eALE.SelfInsuredEmployerIndicator, "X");

            // Both arrays are read at indexes 1 through 12, so index 0 is never used. Each array
            // must have at least 13 elements, or this throws IndexOutOfRangeException. A null
            // array throws NullReferenceException.
            aleMap.SetData(eALE.JanFullTimeEmpCount, fullTimeEmployeeCount[1].ToString());
            aleMap.SetData(eALE.JanTotalEmpCount, allEmployeesCount[1].ToString());
            aleMap.SetData(eALE.FebFullTimeEmpCount, fullTimeEmployeeCount[2].ToString());
            aleMap.SetData(eALE.FebTotalEmpCount, allEmployeesCount[2].ToString());
            aleMap.SetData(eALE.MarFullTimeEmpCount, fullTimeEmployeeCount[3].ToString());
            aleMap.SetData(eALE.MarTotalEmpCount, allEmployeesCount[3].ToString());
            aleMap.SetData(eALE.AprFullTimeEmpCount, fullTimeEmployeeCount[4].ToString());
            aleMap.SetData(eALE.AprTotalEmpCount, allEmployeesCount[4].ToString());
            aleMap.SetData(eALE.MayFullTimeEmpCount, fullTimeEmployeeCount[5].ToString());
            aleMap.SetData(eALE.MayTotalEmpCount, allEmployeesCount[5].ToString());
            aleMap.SetData(eALE.JunFullTimeEmpCount, fullTimeEmployeeCount[6].ToString());
            aleMap.SetData(eALE.JunTotalEmpCount, allEmployeesCount[6].ToString());
            aleMap.SetData(eALE.JulFullTimeEmpCount, fullTimeEmployeeCount[7].ToString());
            aleMap.SetData(eALE.JulTotalEmpCount, allEmployeesCount[7].ToString());
            aleMap.SetData(eALE.AugFullTimeEmpCount, fullTimeEmployeeCount[8].ToString());
            aleMap.SetData(eALE.AugTotalEmpCount, allEmployeesCount[8].ToString());
            aleMap.SetData(eALE.SepFullTimeEmpCount, fullTimeEmployeeCount[9].ToString());
            aleMap.SetData(eALE.SepTotalEmpCount, allEmployeesCount[9].ToString());
            aleMap.SetData(eALE.OctFullTimeEmpCount, fullTimeEmployeeCount[10].ToString());
            aleMap.SetData(eALE.OctTotalEmpCount, allEmployeesCount[10].ToString());
            aleMap.SetData(eALE.NovFullTimeEmpCount, fullTimeEmployeeCount[11].ToString());
            aleMap.SetData(eALE.NovTotalEmpCount, allEmployeesCount[11].ToString());
            aleMap.SetData(eALE.DecFullTimeEmpCount, fullTimeEmployeeCount[12].ToString());
            aleMap.SetData(eALE.DecTotalEmpCount, allEmployeesCount[12].ToString());

            return aleMap;
        }

        /// <summary>
        /// Builds one monthly coverage record for an employee. Each month is filled independently
        /// from the list, and months with no entry keep their zero offer, zero share, zero
        /// safe-harbor code and empty zip code.
        /// </summary>
        private ECVMap CreateECVRecord(List<ACAEmployeeInfo> employeeACAInfos, bool isSelfInsuredEmployee, bool hasEmployeeElectronicConsent, int companyPOC)
        {
            int infoOfferOfCoverage1 = 0;
            decimal infoShareOfPremium1 = 0.00M;
            int infoSafeHarborCode1 = 0;
            string zipCode1 = string.Empty;

            int infoOfferOfCoverage2 = 0;
            decimal infoShareOfPremium2 = 0.00M;
            int infoSafeHarborCode2 = 0;
            string zipCode2 = string.Empty;

            int infoOfferOfCoverage3 = 0;
            decimal infoShareOfPremium3 = 0.00M;
            int infoSafeHarborCode3 = 0;
            string zipCode3 = string.Empty;

            int infoOfferOfCoverage4 = 0;
            decimal infoShareOfPremium4 = 0.00M;
            int infoSafeHarborCode4 = 0;
            string zipCode4 = string.Empty;

            int infoOfferOfCoverage5 = 0;
            decimal infoShareOfPremium5 = 0.00M;
            int infoSafeHarborCode5 = 0;
            string zipCode5 = string.Empty;

            int infoOfferOfCoverage6 = 0;
            decimal infoShareOfPremium6 = 0.00M;
            int infoSafeHarborCode6 = 0;
            string zipCode6 = string.Empty;

            int infoOfferOfCoverage7 = 0;
            decimal infoShareOfPremium7 = 0.00M;
            int infoSafeHarborCode7 = 0;
            string zipCode7 = string.Empty;

            int infoOfferOfCoverage8 = 0;
            decimal infoShareOfPremium8 = 0.00M;
            int infoSafeHarborCode8 = 0;
            string zipCode8 = string.Empty;

            int infoOfferOfCoverage9 = 0;
            decimal infoShareOfPremium9 = 0.00M;
            int infoSafeHarborCode9 = 0;
            string zipCode9 = string.Empty;

            int infoOfferOfCoverage10 = 0;
            decimal infoShareOfPremium10 = 0.00M;
            int infoSafeHarborCode10 = 0;
            string zipCode10 = string.Empty;

            int infoOfferOfCoverage11 = 0;
            decimal infoShareOfPremium11 = 0.00M;
            int infoSafeHarborCode11 = 0;
            string zipCode11 = string.Empty;

            int infoOfferOfCoverage12 = 0;
            decimal infoShareOfPremium12 = 0.00M;
            int infoSafeHarborCode12 = 0;
            string zipCode12 = string.Empty;

            // Only a null list blanks the offer codes. An empty list leaves every month at 0 with
            // this flag false, so 0 is passed to the code lookup as a real value rather than shown
            // as blank.
            bool showOCCodeAsBlank = employeeACAInfos == null ? true : false;

            if (employeeACAInfos != null)
            {
                foreach (var info in employeeACAInfos)
                {
                    // Months outside 1 to 12 fall through and are ignored. If two entries share a
                    // month, the later one in the list wins, because each case overwrites that
                    // month's offer, share, safe-harbor code and zip code.
                    switch (info.CalendarMonth)
                    {
                        case 1: //January
                            infoOfferOfCoverage1 = info.OfferOfCoverageIndex;
                            // A share that fails the check against its offer index is forced to 0.
                            // That 0 then goes through the zero-share clearing rule below, so a
                            // rejected share can end up blank instead of "0".
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage1, info.ShareOfPremium))
                                infoShareOfPremium1 = info.ShareOfPremium;
                            else
                                infoShareOfPremium1 = 0.00M;                            
                            infoSafeHarborCode1 = info.SafeHarborCodeIndex;
                            // The zip code is kept only for offer indexes 12 through 17 inclusive.
                            // Every other index leaves the month's zip code empty, even if the
                            // entry carries one.
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode1 = info.OfferOfCoverageZipCode;
                            break;

                        case 2: //February
                            infoOfferOfCoverage2 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage2, info.ShareOfPremium))
                                infoShareOfPremium2 = info.ShareOfPremium;
                            else
                                infoShareOfPremium2 = 0.00M;                            
                            infoSafeHarborCode2 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode2 = info.OfferOfCoverageZipCode;
                            break;

                        case 3: //March
                            infoOfferOfCoverage3 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage3, info.ShareOfPremium))
                                infoShareOfPremium3 = info.ShareOfPremium;
                            else
                                infoShareOfPremium3 = 0.00M;                            
                            infoSafeHarborCode3 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode3 = info.OfferOfCoverageZipCode;
                            break;

                        case 4: //April
                            infoOfferOfCoverage4 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage4, info.ShareOfPremium))
                                infoShareOfPremium4 = info.ShareOfPremium;
                            else
                                infoShareOfPremium4 = 0.00M;                            
                            infoSafeHarborCode4 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode4 = info.OfferOfCoverageZipCode;
                            break;

                        case 5: //May
                            infoOfferOfCoverage5 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage5, info.ShareOfPremium))
                                infoShareOfPremium5 = info.ShareOfPremium;
                            else
                                infoShareOfPremium5 = 0.00M;                            
                            infoSafeHarborCode5 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode5 = info.OfferOfCoverageZipCode;
                            break;

                        case 6: //June
                            infoOfferOfCoverage6 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage6, info.ShareOfPremium))
                                infoShareOfPremium6 = info.ShareOfPremium;
                            else
                                infoShareOfPremium6 = 0.00M;                            
                            infoSafeHarborCode6 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode6 = info.OfferOfCoverageZipCode;
                            break;

                        case 7: //July
                            infoOfferOfCoverage7 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage7, info.ShareOfPremium))
                                infoShareOfPremium7 = info.ShareOfPremium;
                            else
                                infoShareOfPremium7 = 0.00M;                            
                            infoSafeHarborCode7 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode7 = info.OfferOfCoverageZipCode;
                            break;

                        case 8: //August
                            infoOfferOfCoverage8 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage8, info.ShareOfPremium))
                                infoShareOfPremium8 = info.ShareOfPremium;
                            else
                                infoShareOfPremium8 = 0.00M;                            
                            infoSafeHarborCode8 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode8 = info.OfferOfCoverageZipCode;
                            break;

                        case 9: //September
                            infoOfferOfCoverage9 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage9, info.ShareOfPremium))
                                infoShareOfPremium9 = info.ShareOfPremium;
                            else
                                infoShareOfPremium9 = 0.00M;
                            infoSafeHarborCode9 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode9 = info.OfferOfCoverageZipCode;
                            break;

                        case 10: //October
                            infoOfferOfCoverage10 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage10, info.ShareOfPremium))
                                infoShareOfPremium10 = info.ShareOfPremium;
                            else
                                infoShareOfPremium10 = 0.00M;
                            infoSafeHarborCode10 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode10 = info.OfferOfCoverageZipCode;
                            break;

                        case 11: //November
                            infoOfferOfCoverage11 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage11, info.ShareOfPremium))
                                infoShareOfPremium11 = info.ShareOfPremium;
                            else
                                infoShareOfPremium11 = 0.00M;
                            infoSafeHarborCode11 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode11 = info.OfferOfCoverageZipCode;
                            break;

                        case 12: //December
                            infoOfferOfCoverage12 = info.OfferOfCoverageIndex;
                            if (IsValidEmployeeShareForOfferOfCoverage(infoOfferOfCoverage12, info.ShareOfPremium))
                                infoShareOfPremium12 = info.ShareOfPremium;
                            else
                                infoShareOfPremium12 = 0.00M;
                            infoSafeHarborCode12 = info.SafeHarborCodeIndex;
                            if (info.OfferOfCoverageIndex >= 12 && info.OfferOfCoverageIndex <= 17)
                                zipCode12 = info.OfferOfCoverageZipCode;
                            break;
                    }
                }
            }

            ECVMap ecvMap = new ECVMap();
            // The consent mark is written only when consent is true. Otherwise the field is left
            // unset rather than cleared.
            if (hasEmployeeElectronicConsent)
                ecvMap.SetData(eECV.ElectronicOnly, "X");

            // The offer index is passed by ref, so the code lookup can change it. The zero-share
            // check on the following lines sees the value as it stands after that call, not the
            // raw index from the list.
            ecvMap.SetData(eECV.JanOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage1, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium1 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage1))
                ecvMap.SetData(eECV.JanEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.JanEmployeeShare, infoShareOfPremium1.ToString());
            // The safe-harbor index is written through the lookup for every month, including
            // months that had no entry and still hold 0.
            ecvMap.SetData(eECV.JanSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode1));
            ecvMap.SetData(eECV.JanZipCode, zipCode1);

            ecvMap.SetData(eECV.FebOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage2, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium2 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage2))
                ecvMap.SetData(eECV.FebEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.FebEmployeeShare, infoShareOfPremium2.ToString());
            ecvMap.SetData(eECV.FebSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode2));
            ecvMap.SetData(eECV.FebZipCode, zipCode2);

            ecvMap.SetData(eECV.MarOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage3, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium3 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage3))
                ecvMap.SetData(eECV.MarEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.MarEmployeeShare, infoShareOfPremium3.ToString());
            ecvMap.SetData(eECV.MarSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode3));
            ecvMap.SetData(eECV.MarZipCode, zipCode3);

            ecvMap.SetData(eECV.AprOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage4, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium4 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage4))
                ecvMap.SetData(eECV.AprEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.AprEmployeeShare, infoShareOfPremium4.ToString());
            ecvMap.SetData(eECV.AprSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode4));
            ecvMap.SetData(eECV.AprZipCode, zipCode4);

            ecvMap.SetData(eECV.MayOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage5, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium5 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage5))
                ecvMap.SetData(eECV.MayEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.MayEmployeeShare, infoShareOfPremium5.ToString());
            ecvMap.SetData(eECV.MaySafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode5));
            ecvMap.SetData(eECV.MayZipCode, zipCode5);

            ecvMap.SetData(eECV.JunOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage6, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium6 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage6))
                ecvMap.SetData(eECV.JunEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.JunEmployeeShare, infoShareOfPremium6.ToString());
            ecvMap.SetData(eECV.JunSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode6));
            ecvMap.SetData(eECV.JunZipCode, zipCode6);

            ecvMap.SetData(eECV.JulOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage7, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium7 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage7))
                ecvMap.SetData(eECV.JulEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.JulEmployeeShare, infoShareOfPremium7.ToString());
            ecvMap.SetData(eECV.JulSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode7));
            ecvMap.SetData(eECV.JulZipCode, zipCode7);

            ecvMap.SetData(eECV.AugOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage8, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium8 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage8))
                ecvMap.SetData(eECV.AugEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.AugEmployeeShare, infoShareOfPremium8.ToString());
            ecvMap.SetData(eECV.AugSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode8));
            ecvMap.SetData(eECV.AugZipCode, zipCode8);

            ecvMap.SetData(eECV.SepOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage9, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium9 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage9))
                ecvMap.SetData(eECV.SepEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.SepEmployeeShare, infoShareOfPremium9.ToString());
            ecvMap.SetData(eECV.SepSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode9));
            ecvMap.SetData(eECV.SepZipCode, zipCode9);

            ecvMap.SetData(eECV.OctOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage10, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium10 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage10))
                ecvMap.SetData(eECV.OctEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.OctEmployeeShare, infoShareOfPremium10.ToString());
            ecvMap.SetData(eECV.OctSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode10));
            ecvMap.SetData(eECV.OctZipCode, zipCode10);

            ecvMap.SetData(eECV.NovOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage11, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium11 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage11))
                ecvMap.SetData(eECV.NovEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.NovEmployeeShare, infoShareOfPremium11.ToString());
            ecvMap.SetData(eECV.NovSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode11));
            ecvMap.SetData(eECV.NovZipCode, zipCode11);

            ecvMap.SetData(eECV.DecOfferOfCoverageCode, GetOfferOfCoverageCode(ref infoOfferOfCoverage12, showOCCodeAsBlank));
			//(CPS-17372) - Some filers may charge $0 when offering employees a subsidized health care plan in order to avoid the aggregation penalty under 4980H.
			//Prohibited language that takes $0 at face value and identifies it as applying to unsubsidized health care plans should be excluded from W2s where such a claim would be inaccurate.
            if (infoShareOfPremium12 == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(infoOfferOfCoverage12))
                ecvMap.SetData(eECV.DecEmployeeShare, string.Empty);
            else
                ecvMap.SetData(eECV.DecEmployeeShare, infoShareOfPremium12.ToString());
            ecvMap.SetData(eECV.DecSafeHarborCode, MBString.GetSafeHarborCode(infoSafeHarborCode12));
            ecvMap.SetData(eECV.DecZipCode, zipCode12);

            //Policy Ownership
            if (companyPOC > 0)
                ecvMap.SetData(eECV.PolicyOriginCode, GetPolicyOriginCode(companyPOC));

            //self-insured employee?
            if (isSelfInsuredEmployee)
                ecvMap.SetData(eECV.SelfInsuredEmployeeIndicator, "X");

            return ecvMap;
        }

        /// <summary>
        /// Returns true for any index at or below 1, including negatives, and for 6 through 9. For
        /// example, 0 or 7 with a zero share gives a blank premium, while 3 or 12 with a zero share
        /// keeps "0". The existing comment's "2-5" does not cover indexes of 10 and above; those
        /// also keep "0".
        /// </summary>
        private bool ZeroSharePremiumShouldClearForCoverageOffer(int offerOfCoverage)
        {
            var clearZeroSharePremium = false;
            //onlyshow $0 when offer options include subsizied options(subsized options are 2-5)

            //byte of coverage Uncalculated or blank cov offer, offered Min Essential Coverage Code;  0, 1, 6 ,7, 8, 9	
            //some of these values don't exist anymore (CPS-20791) leaving unsubsudized (0, 1), Min essential coverage but not obligated(6,7), obligated (8,9)
            if (offerOfCoverage <= 1 || (offerOfCoverage >= 6 && offerOfCoverage <= 9))
                clearZeroSharePremium = true;

            return clearZeroSharePremium;
        }

        private ECIMap CreateECIRecord(ACACoveredIndividual aCACoveredIndividual, string firstName, string middleName, string lastName)
        {
            string suffix = string.Empty;
            // The stored individual name is parsed only when no first name was supplied. In that
            // case the supplied middle and last names are replaced. The suffix is filled only by
            // this parse and stays empty otherwise. A null firstName throws
            // NullReferenceException.
            if (firstName.Length == 0)
                MBString.ParseNameIntoSegments(aCACoveredIndividual.IndividualName, out firstName, out middleName, out lastName, out suffix);

            ECIMap eciMap = new ECIMap();

            eciMap.SetData(eECI.SSN, aCACoveredIndividual.SSN);
            // The date of birth is written only when the SSN is empty, so a record carries one or
            // the other. A null SSN throws here.
            if (aCACoveredIndividual.SSN.Length == 0)
                eciMap.SetData(eECI.BirthDate, aCACoveredIndividual.DOB);
            eciMap.SetData(eECI.FirstName, firstName);
            eciMap.SetData(eECI.MiddleName, middleName);
            eciMap.SetData(eECI.LastName, lastName);
            eciMap.SetData(eECI.Suffix, suffix);

            // Each covered month gets an "X". Uncovered months are left unset, not cleared.
            if (aCACoveredIndividual.CoveredJanuary)
                eciMap.SetData(eECI.JanCoverage, "X");
            if (aCACoveredIndividual.CoveredFebruary)
                eciMap.SetData(eECI.FebCoverage, "X");
            if (aCACoveredIndividual.CoveredMarch)
                eciMap.SetData(eECI.MarCoverage, "X");
            if (aCACoveredIndividual.CoveredApril)
                eciMap.SetData(eECI.AprCoverage, "X");
            if (aCACoveredIndividual.CoveredMay)
                eciMap.SetData(eECI.MayCoverage, "X");
            if (aCACoveredIndividual.CoveredJune)
                eciMap.SetData(eECI.JunCoverage, "X");
            if (aCACoveredIndividual.CoveredJuly)
                eciMap.SetData(eECI.JulCoverage, "X");
            if (aCACoveredIndividual.CoveredAugust)
                eciMap.SetData(eECI.AugCoverage, "X");
            if (aCACoveredIndividual.CoveredSeptember)
                eciMap.SetData(eECI.SepCoverage, "X");
            if (aCACoveredIndividual.CoveredOctober)
                eciMap.SetData(eECI.OctCoverage, "X");
            if (aCACoveredIndividual.CoveredNovember)
                eciMap.SetData(eECI.NovCoverage, "X");
            if (aCACoveredIndividual.CoveredDecember)
                eciMap.SetData(eECI.DecCoverage, "X");

            return eciMap;
        }

        /// <summary>
        /// Returns one zero amount per key of the input. Keys are unique in the source dictionary,
        /// so Add cannot hit a duplicate. A null input throws.
        /// </summary>
        private Dictionary<int, decimal> IntitializeEmployeeFringeBenefits(Dictionary<int, string> cfbInfo)
        {
            Dictionary<int, decimal> cfbValues = new Dictionary<int, decimal>();

            foreach (KeyValuePair<int, string> info in cfbInfo)
            {
                cfbValues.Add(info.Key, 0.00M);
            }

            return cfbValues;
        }

        /// <summary>
        /// The total is the sum of tab counts across all job entries. An employee listed under two
        /// jobs is counted once for each job.
        /// </summary>
        private int GetTotalCertifiedEmployees(SortedDictionary<decimal, string> certifiedJobsWithEmployees)
        {
            int empCount = 0;

            foreach (KeyValuePair<decimal, string> info in certifiedJobsWithEmployees)
            {
                string empIds = info.Value.ToString();
                // ToString on a string returns the same value. A null value would throw here.
                empCount += MBString.Str_Ins_Cnt(empIds, "\t");
            }

            return empCount;
        }

        /// <summary>
        /// Rounds to 2 decimals before formatting, so 12.345 is rounded first and the formatter
        /// only ever sees two-place values.
        /// </summary>
        private string FormatDecimalValue(decimal value)
        {
            return MBString.Str_Fmt_Cur(MBNumber.Rnd_Num(value, 2));
        }

        /// <summary>
        /// Converts the string to a number and then formats it through the decimal overload, so
        /// both overloads round and format the same way.
        /// </summary>
        private string FormatDecimalValue(string value)
        {
            return FormatDecimalValue(MBString.Str_Num_Val(value));
        }

        private void SplitVendorOwnersNameField(string ownersName, out string firstName, out string middleName, out string lastName)
        {
            firstName = string.Empty;
            middleName = string.Empty;
            lastName = string.Empty;

            // The split depends only on how many spaces appear in the name. No spaces puts the
            // whole value in lastName. One space gives first and last. Two or more give first,
            // middle, and whatever is left as last.
            var splitSpaceCountResult = MBString.Str_Ins_Cnt(ownersName, " ");

            // A null or empty name reaches this branch only if the count call returns 0 for it.
            // The name is then copied into lastName as it stands.
            if (splitSpaceCountResult == 0)
            {
                lastName = ownersName;
                return;
            }

            if (splitSpaceCountResult == 1)
            {
                // ownersName is passed by ref, so after this call it holds only what remains. That
                // remainder becomes the last name.
                firstName = MBString.Str_Nxt_Stx(ref ownersName, " ");
                lastName = ownersName;
                return;
            }

            // With more than two spaces, only the first two segments are taken off. Everything
            // else, including further spaces, stays in lastName.
            firstName = MBString.Str_Nxt_Stx(ref ownersName, " ");
            middleName = MBString.Str_Nxt_Stx(ref ownersName, " ");
            lastName = ownersName;
        }
        #endregion

        #region Pubilc Enums Class (Used by all)
        /// <summary>
        /// The numeric values are fixed. Anything that stores or compares them as integers depends
        /// on United States being 0 and Canada being 1.
        /// </summary>
        public enum Country
        {
            UnitedStates    = 0,            
            US              = UnitedStates,
            Canada          = 1,           
        }
        #endregion
    }
}
