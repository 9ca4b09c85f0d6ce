/*
 * Defines the CJI record. CJIMap gathers string values under the names of eCJI members, and
 * CJI.Definition returns the record name followed by 27 field names, in the same order as the XML
 * sketch. The AC_ and PC_ groups hold the address and phone fields that directly follow
 * AwardingContractor and PrimeContractor.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    public class CJIMap : AssemblerMap
    {
        /// <summary>
        /// Uses the member name from ToString as the dictionary key. The base adds rather than
        /// replaces, so each member can be set only once per CJIMap instance, and GetData returns
        /// an empty string for members that were never set.
        /// </summary>
        public void SetData(eCJI fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    internal class CJI
    {
        /**
        * <CJI>
        * <JobId>esCJIJobId</JobId>
        * <Subcontractor>esCJISubcontractor</Subcontractor>
        * <ProjectName>esCJIProjectName</ProjectName>
        * <ProjectNumber>esCJIProjectNumber</ProjectNumber>
        * <Location>esCJILocation</Location>
        * <ContractorType>esCJIContractorType</ContractorType>
        * <AwardingContractor>esCJIAwardingContractor</AwardingContractor>
        * <AC_Address>esCJIAC_Address</AC_Address>
        * <AC_City>esCJIAC_City</AC_City>
        * <AC_State>esCJIAC_State</AC_State>
        * <AC_ZipCode>esCJIAC_ZipCode</AC_ZipCode>
        * <AC_PhoneNumber>esCJIAC_PhoneNumber</AC_PhoneNumber>
        * <AwardDate>esCJIAwardDate</AwardDate>
        * <FederalProjectNumber>esCJIFederalProjectNumber</FederalProjectNumber>
        * <StateProjectNumber>esCJIStateProjectNumber</StateProjectNumber>
        * <LicenseNumber>esCJILicenseNumber</LicenseNumber>
        * <ContractAmount>esCJIContractAmount</ContractAmount>
        * <County>esCJICounty</County>
        * <EstimatedCompletionDate>esCJIEstimatedCompletionDate</EstimatedCompletionDate>
        * <EstimatedPercentComplete>esCJIEstimatedPercentComplete</EstimatedPercentComplete>
        * <TypeOfWork>esCJITypeOfWork</TypeOfWork>
        * <PrimeContractor>esCJIPrimeContractor</PrimeContractor>
        * <PC_Address>esCJIPC_Address</PC_Address>
        * <PC_City>esCJIPC_City</PC_City>
        * <PC_State>esCJIPC_State</PC_State>
        * <PC_ZipCode>esCJIPC_ZipCode</PC_ZipCode>
        * <PC_PhoneNumber>esCJIPC_PhoneNumber</PC_PhoneNumber>
        * </CJI>
        */

        internal static string[] Definition()
        {
            // A new 28-element array on each call: JobId at index 1, the AC_ group at 8 to 12,
            // AwardDate at 13 and the PC_ group at 23 to 27. Anything that walks these names by
            // position sees them in exactly this order.
            string[] typeElements =
                {
                    "CJI",
                    "JobId",
                    "Subcontractor",
                    "ProjectName",
                    "ProjectNumber",
                    "Location",
                    "ContractorType",
                    "AwardingContractor",
                    "AC_Address",
                    "AC_City",
                    "AC_State",
                    "AC_ZipCode",
                    "AC_PhoneNumber",
                    "AwardDate",
                    "FederalProjectNumber",
                    "StateProjectNumber",
                    "LicenseNumber",
                    "ContractAmount",
                    "County",
                    "EstimatedCompletionDate",
                    "EstimatedPercentComplete",
                    "TypeOfWork",
                    "PrimeContractor",
                    "PC_Address",
                    "PC_City",
                    "PC_State",
                    "PC_ZipCode",
                    "PC_PhoneNumber"
                };

            return typeElements;
        }
    }
}
