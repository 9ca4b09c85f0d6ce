/*
 * Builds the per-employee coverage records for a filing and supplies small formatting and
 * splitting helpers. CreateECVRecord folds a list of monthly entries into twelve month slots, then
 * writes each month's offer, share and safe-harbor codes into an ECVMap. CreateECIRecord writes
 * one covered individual's identity and monthly coverage flags into an ECIMap. The other helpers
 * round and format amounts, total tab-delimited employee lists, seed fringe-benefit totals at zero
 * and split an owner's name on spaces. None of the methods in this part read or change instance
 * state, so they can be called in any order.
 */
using System.ComponentModel.Design;
using System.Collections.Generic;

using System.Drawing.Printing;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;
using System.Windows.Forms;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.IxteDex.BusinessObjects;
using ZalriRix.IxteDex.BusinessObjects.Payroll;
using System.Linq;
using Microsoft.VisualBasic;

namespace ZalriRix.ZenteRio
{
    //This class is responsible for populating the report data where the program consumes
    //data independently from the BratalinERFileFiler BratalinAssembler[s].
    public partial class QueryManager
    {
        /// <summary>
        /// This is the FEIN
        /// </summary>
        public string Key { get; set; }

        #region ERFileXX

        /// <summary>
        /// Each member has an explicit value, so the stored integers stay the same if members are
        /// reordered; No1099 is 5, not the last default position.
        /// </summary>
        public enum SMB1099Type
        {
            Undetermined = 0,
            Miscellaneous = 1,
            Rent = 2,
            SoleProprietor = 3,
            Interest = 4,
            No1099 = 5
        }

        /// <summary>
        /// Explicit int values pin UnitedStates to 0 and Canada to 1 wherever the number is stored
        /// or compared.
        /// </summary>
        public enum Country : int
        {
            UnitedStates = 0,
            Canada = 1
        }

        /// <summary>
        /// Values 0 to 3 are explicit, so Undetermined stays 0, the default for an unset field of
        /// this type.
        /// </summary>
        public enum SMBT5018Type
        {
            Undetermined = 0,
            Individual = 1,
            Business = 2,
            NoT5018 = 3
        }

        /// <summary>
        /// Private to this class. Values 0 to 14 are spelled out, so each member keeps its number
        /// even if a new member is inserted between others.
        /// </summary>
        private enum TaxType
        {
            // the order is important here... this order is from the Local Tax Table screen
            Social = 0,
            Medicare = 1,
            Federal = 2,
            FUTA = 3,
            State = 4,
            SUI = 5,
            SDI = 6,
            Local = 7,
            Canada_CPP = 8,
            Canada_EI = 9,
            Canada_Federal = 10,
            Canada_Provincial = 11,
            Canada_EI_Quebec = 12,
            Canada_QPP = 13,
            Canada_PPIP = 14
        }

        /// <summary>
        /// No explicit values, so the numbers follow position: Misc = 0, Interest = 1, T5018 = 2.
        /// Reordering or inserting members changes them.
        /// </summary>
        public enum _1099Form
        {
            Misc,
            Interest,
            T5018,
        }

        /// <summary>
        /// Returns a new ECVMap for one employee. Offer, share and safe-harbor values are gathered
        /// per calendar month from employeeACAInfos, and each month is then written through
        /// GetOfferOfCoverageCode, ZeroSharePremiumShouldClearForCoverageOffer and
        /// GetSafeHarborCode. Consent, policy origin and self-insured are set only when their
        /// arguments call for it; otherwise those fields are left untouched.
        /// </summary>
        private ECVMap CreateECVRecord(List<ACAEmployeeInfo> employeeACAInfos, bool isSelfInsuredEmployee, bool hasEmployeeElectronicConsent, int companyPOC)
        {
            // Each month starts at offer 0, share 0.00 and safe harbor 0, so a month with no entry
            // in the list is written from these defaults.
            int lnJanuaryOffer = 0;
            decimal lnJanuaryShare = 0.00M;            
            int lnJanuarySafeHarborCode = 0;

            int lnFebruaryOffer = 0;
            decimal lnFebruaryShare = 0.00M;            
            int lnFebruarySafeHarborCode = 0;

            int lnMarchOffer = 0;
            decimal lnMarchShare = 0.00M;            
            int lnMarchSafeHarborCode = 0;

            int lnAprilOffer = 0;
            decimal lnAprilShare = 0.00M;            
            int lnAprilSafeHarborCode = 0;

            int lnMayOffer = 0;
            decimal lnMayShare = 0.00M;            
            int lnMaySafeHarborCode = 0;

            int lnJuneOffer = 0;
            decimal lnJuneShare = 0.00M;            
            int lnJuneSafeHarborCode = 0;

            int lnJulyOffer = 0;
            decimal lnJulyShare = 0.00M;            
            int lnJulySafeHarborCode = 0;

            int lnAugustOffer = 0;
            decimal lnAugustShare = 0.00M;           
            int lnAugustSafeHarborCode = 0;

            int lnSeptemberOffer = 0;
            decimal lnSeptemberShare = 0.00M;           
            int lnSeptemberSafeHarborCode = 0;

            int lnOctoberOffer = 0;
            decimal lnOctoberShare = 0.00M;            
            int lnOctoberSafeHarborCode = 0;

            int lnNovemberOffer = 0;
            decimal lnNovemberShare = 0.00M;            
            int lnNovemberSafeHarborCode = 0;

            int lnDecemberOffer = 0;
            decimal lnDecemberShare = 0.00M;            
            int lnDecemberSafeHarborCode = 0;

            // True only for a null list. An empty list leaves this false, even though every month
            // then keeps its zero defaults, so GetOfferOfCoverageCode sees the two cases
            // differently.
            bool isAllZero = employeeACAInfos == null;

            if (employeeACAInfos != null)
            {
                // If two entries share a CalendarMonth, the later one overwrites the earlier one.
                // Months outside 1 to 12 match no case and are skipped.
                foreach (ACAEmployeeInfo info in employeeACAInfos)
                {
                    switch (info.CalendarMonth)
                    {
                        case 1:
                            lnJanuaryOffer = info.OfferOfCoverageIndex;
                            // The offer is stored before this check because the check takes it.
                            // When the share is not valid for that offer, the month's share
                            // becomes 0.00 instead of the entry's value.
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnJanuaryOffer, info.ShareOfPremium))
                                lnJanuaryShare = 0.00M;
                            else
                                lnJanuaryShare = info.ShareOfPremium;
                            // The safe-harbor index is copied as given. It is not checked against
                            // the offer.
                            lnJanuarySafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 2:
                            lnFebruaryOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnFebruaryOffer, info.ShareOfPremium))
                                lnFebruaryShare = 0.00M;
                            else
                                lnFebruaryShare = info.ShareOfPremium;

                            lnFebruarySafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 3:
                            lnMarchOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnMarchOffer, info.ShareOfPremium))
                                lnMarchShare = 0.00M;
                            else
                                lnMarchShare = info.ShareOfPremium;

                            lnMarchSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 4:
                            lnAprilOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnAprilOffer, info.ShareOfPremium))
                                lnAprilShare = 0.00M;
                            else
                                lnAprilShare = info.ShareOfPremium;

                            lnAprilSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 5:
                            lnMayOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnMayOffer, info.ShareOfPremium))
                                lnMayShare = 0.00M;
                            else
                                lnMayShare = info.ShareOfPremium;

                            lnMaySafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 6:
                            lnJuneOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnJuneOffer, info.ShareOfPremium))
                                lnJuneShare = 0.00M;
                            else
                                lnJuneShare = info.ShareOfPremium;

                            lnJuneSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 7:
                            lnJulyOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnJulyOffer, info.ShareOfPremium))
                                lnJulyShare = 0.00M;
                            else
                                lnJulyShare = info.ShareOfPremium;

                            lnJulySafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 8:
                            lnAugustOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnAugustOffer, info.ShareOfPremium))
                                lnAugustShare = 0.00M;
                            else
                                lnAugustShare = info.ShareOfPremium;

                            lnAugustSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 9:
                            lnSeptemberOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnSeptemberOffer, info.ShareOfPremium))
                                lnSeptemberShare = 0.00M;
                            else
                                lnSeptemberShare = info.ShareOfPremium;

                            lnSeptemberSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 10:
                            lnOctoberOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnOctoberOffer, info.ShareOfPremium))
                                lnOctoberShare = 0.00M;
                            else
                                lnOctoberShare = info.ShareOfPremium;

                            lnOctoberSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 11:
                            lnNovemberOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnNovemberOffer, info.ShareOfPremium))
                                lnNovemberShare = 0.00M;
                            else
                                lnNovemberShare = info.ShareOfPremium;

                            lnNovemberSafeHarborCode = info.SafeHarborCodeIndex;
                            break;

                        case 12:
                            lnDecemberOffer = info.OfferOfCoverageIndex;
                            if (!IsValidEmployeeShareForOfferOfCoverage(lnDecemberOffer, info.ShareOfPremium))
                                lnDecemberShare = 0.00M;
                            else
                                lnDecemberShare = info.ShareOfPremium;

                            lnDecemberSafeHarborCode = info.SafeHarborCodeIndex;
                            break;
                    }
                }
            }

            ECVMap record = new ECVMap();

            // "X" marks consent. Without consent the field is never set on the new map.
            if (hasEmployeeElectronicConsent)
                record.SetData(eECV.Consent, "X");

            // lnJanuaryOffer is passed by ref, so GetOfferOfCoverageCode may rewrite it. The share
            // test on the next line then uses the rewritten value, so the offer must be set before
            // the share decision.
            record.SetData(eECV.JanuaryOffer, GetOfferOfCoverageCode(ref lnJanuaryOffer, isAllZero));
            // A zero share is cleared to empty only for offers 0, 1, 6, 7, 8 and 9. For example,
            // offer 1 with share 0 writes "", while offer 2 with share 0.00M writes "0.00" through
            // decimal.ToString.
            if (lnJanuaryShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnJanuaryOffer))
                record.SetData(eECV.JanuaryShare, string.Empty);
            else
                record.SetData(eECV.JanuaryShare, lnJanuaryShare.ToString());
            // A month with no list entry passes the default index 0 here.
            record.SetData(eECV.JanuarySafeHarbor, GetSafeHarborCode(lnJanuarySafeHarborCode));

            // February through December repeat January's three steps with their own locals, so any
            // change to one month's handling has to be made in all twelve blocks.
            record.SetData(eECV.FebruaryOffer, GetOfferOfCoverageCode(ref lnFebruaryOffer, isAllZero));
            if (lnFebruaryShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnFebruaryOffer))
                record.SetData(eECV.FebruaryShare, string.Empty);
            else
                record.SetData(eECV.FebruaryShare, lnFebruaryShare.ToString());
            record.SetData(eECV.FebruarySafeHarbor, GetSafeHarborCode(lnFebruarySafeHarborCode));

            record.SetData(eECV.MarchOffer, GetOfferOfCoverageCode(ref lnMarchOffer, isAllZero));
            if (lnMarchShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnMarchOffer))
                record.SetData(eECV.MarchShare, string.Empty);
            else
                record.SetData(eECV.MarchShare, lnMarchShare.ToString());
            record.SetData(eECV.MarchSafeHarbor, GetSafeHarborCode(lnMarchSafeHarborCode));

            record.SetData(eECV.AprilOffer, GetOfferOfCoverageCode(ref lnAprilOffer, isAllZero));
            if (lnAprilShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnAprilOffer))
                record.SetData(eECV.AprilShare, string.Empty);
            else
                record.SetData(eECV.AprilShare, lnAprilShare.ToString());
            record.SetData(eECV.AprilSafeHarbor, GetSafeHarborCode(lnAprilSafeHarborCode));

            record.SetData(eECV.MayOffer, GetOfferOfCoverageCode(ref lnMayOffer, isAllZero));
            if (lnMayShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnMayOffer))
                record.SetData(eECV.MayShare, string.Empty);
            else
                record.SetData(eECV.MayShare, lnMayShare.ToString());
            record.SetData(eECV.MaySafeHarbor, GetSafeHarborCode(lnMaySafeHarborCode));

            record.SetData(eECV.JuneOffer, GetOfferOfCoverageCode(ref lnJuneOffer, isAllZero));
            if (lnJuneShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnJuneOffer))
                record.SetData(eECV.JuneShare, string.Empty);
            else
                record.SetData(eECV.JuneShare, lnJuneShare.ToString());
            record.SetData(eECV.JuneSafeHarbor, GetSafeHarborCode(lnJuneSafeHarborCode));

            record.SetData(eECV.JulyOffer, GetOfferOfCoverageCode(ref lnJulyOffer, isAllZero));
            // Comparing with 0.00M gives the same result as comparing with 0, because decimal
            // equality ignores scale.
            if (lnJulyShare == 0.00M && ZeroSharePremiumShouldClearForCoverageOffer(lnJulyOffer))
                record.SetData(eECV.JulyShare, string.Empty);
            else
                record.SetData(eECV.JulyShare, lnJulyShare.ToString());
            record.SetData(eECV.JulySafeHarbor, GetSafeHarborCode(lnJulySafeHarborCode));

            record.SetData(eECV.AugustOffer, GetOfferOfCoverageCode(ref lnAugustOffer, isAllZero));
            if (lnAugustShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnAugustOffer))
                record.SetData(eECV.AugustShare, string.Empty);
            else
                record.SetData(eECV.AugustShare, lnAugustShare.ToString());
            record.SetData(eECV.AugustSafeHarbor, GetSafeHarborCode(lnAugustSafeHarborCode));

            record.SetData(eECV.SeptemberOffer, GetOfferOfCoverageCode(ref lnSeptemberOffer, isAllZero));
            if (lnSeptemberShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnSeptemberOffer))
                record.SetData(eECV.SeptemberShare, string.Empty);
            else
                record.SetData(eECV.SeptemberShare, lnSeptemberShare.ToString());
            record.SetData(eECV.SeptemberSafeHarbor, GetSafeHarborCode(lnSeptemberSafeHarborCode));

            record.SetData(eECV.OctoberOffer, GetOfferOfCoverageCode(ref lnOctoberOffer, isAllZero));
            if (lnOctoberShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnOctoberOffer))
                record.SetData(eECV.OctoberShare, string.Empty);
            else
                record.SetData(eECV.OctoberShare, lnOctoberShare.ToString());
            record.SetData(eECV.OctoberSafeHarbor, GetSafeHarborCode(lnOctoberSafeHarborCode));

            record.SetData(eECV.NovemberOffer, GetOfferOfCoverageCode(ref lnNovemberOffer, isAllZero));
            if (lnNovemberShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnNovemberOffer))
                record.SetData(eECV.NovemberShare, string.Empty);
            else
                record.SetData(eECV.NovemberShare, lnNovemberShare.ToString());
            record.SetData(eECV.NovemberSafeHarbor, GetSafeHarborCode(lnNovemberSafeHarborCode));

            record.SetData(eECV.DecemberOffer, GetOfferOfCoverageCode(ref lnDecemberOffer, isAllZero));
            if (lnDecemberShare == 0 && ZeroSharePremiumShouldClearForCoverageOffer(lnDecemberOffer))
                record.SetData(eECV.DecemberShare, string.Empty);
            else
                record.SetData(eECV.DecemberShare, lnDecemberShare.ToString());
            record.SetData(eECV.DecemberSafeHarbor, GetSafeHarborCode(lnDecemberSafeHarborCode));

            // Only a positive companyPOC is converted. Zero or a negative value leaves the
            // policy-origin field unset.
            if (companyPOC > 0)
            {
                record.SetData(eECV.CompanyPolicyOrigin, GetPolicyOriginCode(companyPOC));
            }

            // Marked with "X" only for self-insured employees.
            if (isSelfInsuredEmployee)
            {
                record.SetData(eECV.SelfInsured, "X");
            }

            return record;
        }

        /// <summary>
        /// Returns true only for offer values 0, 1, 6, 7, 8 and 9. Any other value, negative
        /// numbers included, returns false, so a zero share is then written out as a number.
        /// </summary>
        private bool ZeroSharePremiumShouldClearForCoverageOffer(int offerOfCoverage)
        {
            bool result = false;
            switch (offerOfCoverage)
            {
                case 0:
                case 1:
                case 6:
                case 7:
                case 8:
                case 9:
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns a new ECIMap for one covered individual. It takes the name parts from the
        /// caller, or parses them from IndividualName when no first name is given. It writes the
        /// SSN, writes the date of birth only when the SSN is empty, and sets "X" for each covered
        /// month.
        /// </summary>
        private ECIMap CreateECIRecord(ACACoveredIndividual aCACoveredIndividual, string firstName, string middleName, string lastName)
        {
            string lsProfessionalDesignation = string.Empty;
            // firstName must not be null, because Length is read on it. An empty first name makes
            // the parser fill all three name parts and the designation from IndividualName,
            // replacing whatever middleName and lastName held.
            if (firstName.Length == 0)
                MBString.ParseNameIntoSegments(aCACoveredIndividual.IndividualName, ref firstName, ref middleName, ref lastName, ref lsProfessionalDesignation);

            ECIMap record = new ECIMap();
            record.SetData(eECI.SSN, aCACoveredIndividual.SSN);

            // aCACoveredIndividual.SSN must not be null. The birth date is written only when the
            // SSN is empty, so a record has one of the two as its identifier.
            if (aCACoveredIndividual.SSN.Length == 0)
                record.SetData(eECI.DateofBirth, aCACoveredIndividual.DOB);

            record.SetData(eECI.FirstName, firstName);
            record.SetData(eECI.MiddleName, middleName);
            record.SetData(eECI.LastName, lastName);
            // lsProfessionalDesignation is only non-empty when the parse above ran. A
            // caller-supplied first name therefore always yields an empty suffix.
            record.SetData(eECI.NameSuffix, lsProfessionalDesignation);

            // Months without coverage are never set, so they keep whatever default the map holds.
            if (aCACoveredIndividual.CoveredJanuary)
                record.SetData(eECI.CoveredJanuary, "X");

            if (aCACoveredIndividual.CoveredFebruary)
                record.SetData(eECI.CoveredFebruary, "X");

            if (aCACoveredIndividual.CoveredMarch)
                record.SetData(eECI.CoveredMarch, "X");

            if (aCACoveredIndividual.CoveredApril)
                record.SetData(eECI.CoveredApril, "X");

            if (aCACoveredIndividual.CoveredMay)
                record.SetData(eECI.CoveredMay, "X");

            if (aCACoveredIndividual.CoveredJune)
                record.SetData(eECI.CoveredJune, "X");

            if (aCACoveredIndividual.CoveredJuly)
                record.SetData(eECI.CoveredJuly, "X");

            if (aCACoveredIndividual.CoveredAugust)
                record.SetData(eECI.CoveredAugust, "X");

            if (aCACoveredIndividual.CoveredSeptember)
                record.SetData(eECI.CoveredSeptember, "X");

            if (aCACoveredIndividual.CoveredOctober)
                record.SetData(eECI.CoveredOctober, "X");

            if (aCACoveredIndividual.CoveredNovember)
                record.SetData(eECI.CoveredNovember, "X");

            if (aCACoveredIndividual.CoveredDecember)
                record.SetData(eECI.CoveredDecember, "X");

            return record;
        }

        /// <summary>
        /// Returns a new dictionary with every key of cfbInfo mapped to 0.00M, ready to be
        /// accumulated into. The string values of cfbInfo are ignored. The keys come from a
        /// dictionary, so they are unique and Add cannot collide.
        /// </summary>
        private Dictionary<int, decimal> IntitializeEmployeeFringeBenefits(Dictionary<int, string> cfbInfo)
        {
            Dictionary<int, decimal> fringeBenefits = new Dictionary<int, decimal>();

            foreach (var pair in cfbInfo)
            {
                fringeBenefits.Add(pair.Key, 0.00M);
            }
            return fringeBenefits;
        }

        /// <summary>
        /// Adds up, over every job in the dictionary, the Str_Ins_Cnt result for a tab in that
        /// job's employee string. The total is therefore only right when each employee entry in
        /// those strings is tab-delimited. An empty dictionary returns 0.
        /// </summary>
        private int GetTotalCertifiedEmployees(SortedDictionary<decimal, string> certifiedJobsWithEmployees)
        {
            int totalEmployees = 0;
            foreach (var pair in certifiedJobsWithEmployees)
            {
                string employeeList = pair.Value.ToString();
                totalEmployees += MBString.Str_Ins_Cnt(employeeList, "\t");
            }
            return totalEmployees;
        }

        /// <summary>
        /// Rounds to two decimal places with Rnd_Num before Str_Fmt_Cur formats the result, so
        /// formatting always receives the rounded amount.
        /// </summary>
        private string FormatDecimalValue(decimal value)
        {
            return MBString.Str_Fmt_Cur(MBNumber.Rnd_Num(value, 2));
        }

        /// <summary>
        /// Converts the text with Str_Num_Val, then hands off to the decimal overload, so both
        /// overloads round and format the same way.
        /// </summary>
        private string FormatDecimalValue(string value)
        {
            return FormatDecimalValue(MBString.Str_Num_Val(value));
        }

        /// <summary>
        /// Splits an owner's name into three parts based on how many spaces it contains. Every out
        /// value is first set to empty, so parts the chosen branch does not fill come back as empty
        /// strings.
        /// </summary>
        private void SplitVendorOwnersNameField(string ownersName,
       out string firstName, out string middleName, out string lastName)
        {
            firstName = string.Empty;
            middleName = string.Empty;
            lastName = string.Empty;
            int spaceCount = MBString.Str_Ins_Cnt(ownersName, " ");
            // ownersName is passed to Str_Nxt_Stx by ref, so lastName receives whatever remains
            // after the first one or two calls. "Lee" has no spaces and goes whole to lastName.
            // "Ann Lee" has one space and takes the first-and-last branch. "Ann Marie de Vries"
            // has three spaces and takes the three-way branch, where everything left after two
            // extractions goes to lastName.
            if (spaceCount == 0)
                lastName = ownersName;
            else if (spaceCount == 1)
            {
                firstName = MBString.Str_Nxt_Stx(ref ownersName, " ");
                lastName = ownersName;
            }
            else
            {
                firstName = MBString.Str_Nxt_Stx(ref ownersName, " ");
                middleName = MBString.Str_Nxt_Stx(ref ownersName, " ");
                lastName = ownersName;
            }
        }

        #endregion

    }

}
