/*
 * Provides the value store shared by the typed maps and the record layouts for T50, RMS, RMG, RIG,
 * RCP and PYR. AssemblerMap keeps one dictionary from field name to string. Each typed subclass,
 * such as RCPMap, has a SetData that takes its own enum and passes the member's name down, and
 * GetData reads by plain string. Each layout class returns an array whose first entry is the
 * record name, the same as the outer tag in the XML sketch beside it, followed by the element
 * names in sketch order.
 */
using System.Collections.Generic;
using ZalriRix.DateUtilities;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Base for every *Map class here. Values can be added and read but never removed or replaced,
    /// so an instance holds one record, filled once.
    /// </summary>
    public class AssemblerMap
    {
        /// <summary>
        /// Uses the default string comparer, so keys are case-sensitive: "State" and "state" are
        /// different entries. The dictionary is private, so subclasses reach it only through
        /// SetData and GetData.
        /// </summary>
        Dictionary<string, string> map = new Dictionary<string, string>();

        /// <summary>
        /// Being protected, it is reachable from outside only through a subclass's enum overload.
        /// Dictionary.Add throws ArgumentException for a key already present and
        /// ArgumentNullException for a null key; a null value is accepted.
        /// </summary>
        protected void SetData(string fieldName, string value)
        {
            map.Add(fieldName, value);
        }

        /// <summary>
        /// Returns the stored text for key, or an empty string when key was never set, so a caller
        /// cannot tell an unset field from one set to "". If the stored value is null, TryGetValue
        /// succeeds and null is returned. A null key throws ArgumentNullException.
        /// </summary>
        public string GetData(string key)
        {
            string value = string.Empty;

            if (map.TryGetValue(key, out value))
            {
                return value;
            }

            return string.Empty;
        }
    }
}

namespace ZalriRix.IxteDex.Assemblers
{
    public class T50Map : AssemblerMap
    {
         
        /// <summary>
        /// The key is the eT50 member name from ToString, and each member can be set once per
        /// instance.
        /// </summary>
        public void SetData(eT50 fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    internal class T50
    {
        /**
         * <T50>
         * <ConstructionSubcontractorPayments>eConstructionSubcontractorPayments</ConstructionSubcontractorPayments>
         * </T50>
         */
        internal static string[] Definition()
        {
            // Two entries: the record name and its single field,
            // ConstructionSubcontractorPayments.
            string[] typeElements =
                {
                    "T50",
                    "ConstructionSubcontractorPayments",
                };

            return typeElements;
        }
    }

    public class RMSMap : AssemblerMap
    {
        /// <summary>
        /// Stores the value under the eRMS member's name; repeating a member throws from the base
        /// dictionary.
        /// </summary>
        public void SetData(eRMS fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    /**
    * <RMS>
    * <State>eState</State>
    * <PayersStateNumber>ePayersStateNumber</PayersStateNumber>
    * <TaxableAmount>eTaxableAmount</TaxableAmount>
    * <TaxWithheld>eTaxWithheld</TaxWithheld>
    * </RMS>
    */

    internal class RMS
    {
        internal static string[] Definition()
        {
            // Five entries: State at index 1 through TaxWithheld at 4.
            string[] typeElements =
                {
                    "RMS",
                    "State",
                    "PayersStateNumber",
                    "TaxableAmount",
                    "TaxWithheld"
                };

            return typeElements;
        }
    }
    public class RMGMap : AssemblerMap
    {
        public void SetData(eRMG fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    /**
    * <RMG>
    * <Rents>eRents</Rents>
    * <Royalties>eRoyalties</Royalties>
    * <OtherIncome>eOtherIncome</OtherIncome>
    * <FederalTaxWithheld>eFederalTaxWithheld</FederalTaxWithheld>
    * <FishingBoatProceeds>eFishingBoatProceeds</FishingBoatProceeds>
    * <MedicalPayments>eMedicalPayments</MedicalPayments>
    * <NonemployeeCompensation>eNonemployeeCompensation</NonemployeeCompensation>
    * <SubstitutePayments>eSubstitutePayments</SubstitutePayments>
    * <PayerMadeDirectSales>ePayerMadeDirectSales</PayerMadeDirectSales>
    * <CropInsuranceProceeds>eCropInsuranceProceeds</CropInsuranceProceeds>
    * <ExcessGoldenParachute>eExcessGoldenParachute</ExcessGoldenParachute>
    * <ProceedsPaidToAttorney>eProceedsPaidToAttorney</ProceedsPaidToAttorney>
    * <Unused>eUnused</Unused>
    * <Section409ADeferrals>eSection409ADeferrals</Section409ADeferrals>
    * <Section409AIncome>eSection409AIncome</Section409AIncome>
    * <DestinationState>eDestinationState</DestinationState>
    * </RMG>
    */

    internal class RMG
    {
        internal static string[] Definition()
        {
            // Seventeen entries: the record name at 0 and sixteen fields at 1 to 16. Unused sits
            // at 13 as an ordinary element between ProceedsPaidToAttorney and
            // Section409ADeferrals.
            string[] typeElements =
                {
                    "RMG",
                    "Rents",
                    "Royalties",
                    "OtherIncome",
                    "FederalTaxWithheld",
                    "FishingBoatProceeds",
                    "MedicalPayments",
                    "NonemployeeCompensation",
                    "SubstitutePayments",
                    "PayerMadeDirectSales",
                    "CropInsuranceProceeds",
                    "ExcessGoldenParachute",
                    "ProceedsPaidToAttorney",
                    "Unused",
                    "Section409ADeferrals",
                    "Section409AIncome",
                    "DestinationState"
                };

            return typeElements;
        }
    }
    public class RIGMap : AssemblerMap
    {
        public void SetData(eRIG fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    /**
    * <RIG>
            * <InterestIncome>eInterestIncome</InterestIncome>
            * <EarlyWithdrawalPenalty>eEarlyWithdrawalPenalty</EarlyWithdrawalPenalty>
            * <InterestOnSavingsBonds>eInterestOnSavingsBonds</InterestOnSavingsBonds>
            * <FederalTaxWithheld>eFederalTaxWithheld</FederalTaxWithheld>
            * <InvestmentExpenses>eInvestmentExpenses</InvestmentExpenses>
            * <TaxExemptInterest>eTaxExemptInterest</TaxExemptInterest>
            * <PrivateActivityBondInterest>ePrivateActivityBondInterest</PrivateActivityBondInterest>
            * <DestinationState>eDestinationState</DestinationState>
            * <TaxExemptBondCUSIPNumber>TaxExemptBondCUSIPNumber</TaxExemptBondCUSIPNumber>
            * </RIG>
    */

    internal class RIG
    {
        internal static string[] Definition()
        {
            // Ten entries: the seven amount fields at 1 to 7, then DestinationState at 8 and
            // TaxExemptBondCUSIPNumber at 9.
            string[] typeElements =
                {
                    "RIG",
                    "InterestIncome",
                    "EarlyWithdrawalPenalty",
                    "InterestOnSavingsBonds",
                    "FederalTaxWithheld",
                    "InvestmentExpenses",
                    "TaxExemptInterest",
                    "PrivateActivityBondInterest",
                    "DestinationState",
                    "TaxExemptBondCUSIPNumber"
                };

            return typeElements;
        }
    }
    public class RCPMap : AssemblerMap
    {
        public void SetData(eRCP fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    /**
    * <RCP>
    * <RecepientTIN>eRecepientTIN</RecepientTIN>
    * <TINType>eTINType</TINType>
    * <CompanyName>eCompanyName</CompanyName>
    * <FirstName>eFirstName</FirstName>
    * <MiddleName>eMiddleName</MiddleName>
    * <LastName>eLastName</LastName>
    * <Name>eName</Name>
    * <AdditionalNames>eAdditionalNames</AdditionalNames>
    * <AddressLine1>eAddressLine1</AddressLine1>
    * <AddressLine2>eAddressLine2</AddressLine2>
    * <City>eCity</City>
    * <State>eState</State>
    * <ZIPCode>eZIPCode</ZIPCode>
    * <AccountNumber>eAccountNumber</AccountNumber>
    * <SecondTINNotice>eSecondTINNotice</SecondTINNotice>
    * <Changed>eChanged</Changed>
    * <ForeignStateOrProvince>eForeignStateOrProvince</ForeignStateOrProvince>
    * <ForeignPostalCode>eForeignPostalCode</ForeignPostalCode>
    * <CountryCode>eCountryCode</CountryCode>
    * <RecipientTypeCode>eRecipientTypeCode</RecipientTypeCode>
    * <NationalIDNumber>eNationalIDNumber</NationalIDNumber>
    * <InternalID>eInternalID</InternalID>
     * <NationalEIN>eNationalEIN</NationalEIN>
     * <Electronic1099>eElectronic1099</Electronic1099>
     * <EmailAddress>eEmailAddress</EmailAddress>
     * <FATCA>eFATCA</FATCA>
    * <SortText>eSortText</SortText>
    * </RCP>
    */

    internal class RCP
    {
        internal static string[] Definition()
        {
            // Twenty-eight entries. CompanyName through Name are at 3 to 7, the address block runs
            // from AddressLine1 at 9 to ZIPCode at 13, and the foreign-address fields are at 17 to
            // 19. Electronic1099, EmailAddress, FATCA and SortText close the list at 24 to 27.
            string[] typeElements =
                {
                    "RCP",
                    "RecepientTIN",
                    "TINType",
                    "CompanyName",
                    "FirstName",
                    "MiddleName",
                    "LastName",
                    "Name",
                    "AdditionalNames",
                    "AddressLine1",
                    "AddressLine2",
                    "City",
                    "State",
                    "ZIPCode",
                    "AccountNumber",
                    "SecondTINNotice",
                    "Changed",
                    "ForeignStateOrProvince",
                    "ForeignPostalCode",
                    "CountryCode",
                    "RecipientTypeCode",
                    "NationalIDNumber",
                    "InternalID",
                    "NationalEIN",
                    "Electronic1099",
                    "EmailAddress",
                    "FATCA",
                    "SortText"
                };

            return typeElements;
        }
    }
    public class PYRMap : AssemblerMap
    {
        public void SetData(ePYR fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    /**
    * <PYR>
    * <PayerTIN>ePayerTIN</PayerTIN>
    * <CompanyName>eCompanyName</CompanyName>
    * <FirstName>eFirstName</FirstName>
    * <MiddleName>eMiddleName</MiddleName>
    * <LastName>eLastName</LastName>
    * <Name>eName</Name>
    * <TranserAgent>eTranserAgent</TranserAgent>
    * <AddressLine1>eAddressLine1</AddressLine1>
    * <AddressLine2>eAddressLine2</AddressLine2>
    * <City>eCity</City>
    * <State>eState</State>
    * <ZIPCode>eZIPCode</ZIPCode>
    * <PhoneNumber>ePhoneNumber</PhoneNumber>
    * <PayersRTN>ePayersRTN</PayersRTN>
    * <Title>eTitle</Title>
    * <ContactName>eContactName</ContactName>
    * <EmailAddress>eEmailAddress</EmailAddress>
    * <FaxNumber>eFaxNumber</FaxNumber>
    * <ForeignStateOrProvince>eForeignStateOrProvince</ForeignStateOrProvince>
    * <ForeignPostalCode>eForeignPostalCode</ForeignPostalCode>
    * <CountryCode>eCountryCode</CountryCode>
    * <NationalIDNumber>eNationalIDNumber</NationalIDNumber>
    * </PYR>
    */

    internal class PYR
    {
        internal static string[] Definition()
        {
            // Twenty-three entries. The name and address groups follow the same order as in RCP
            // but sit one index lower, because PYR has no TINType at index 2. CompanyName is at 2
            // here and 3 in RCP, and ZIPCode at 12 here and 13 there, so positions cannot be
            // shared between the two layouts.
            string[] typeElements =
                {
                    "PYR",
                    "PayerTIN",
                    "CompanyName",
                    "FirstName",
                    "MiddleName",
                    "LastName",
                    "Name",
                    "TranserAgent",
                    "AddressLine1",
                    "AddressLine2",
                    "City",
                    "State",
                    "ZIPCode",
                    "PhoneNumber",
                    "PayersRTN",
                    "Title",
                    "ContactName",
                    "EmailAddress",
                    "FaxNumber",
                    "ForeignStateOrProvince",
                    "ForeignPostalCode",
                    "CountryCode",
                    "NationalIDNumber"
                };

            return typeElements;
        }
    }

}
