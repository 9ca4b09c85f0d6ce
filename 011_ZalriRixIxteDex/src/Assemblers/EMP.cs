using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    ///<summary>
    ///Item value objects for the Employee API.
    ///</summary>
    public class EMPMap : AssemblerMap
    {
        ///<summary>
        ///Sets the value of a field.
        ///</summary>
        ///<param name="fieldName">Field name.</param>
        ///<param name="value">Value of the field.</param>
        public void SetData(eEMP fieldName, string value)
        {
            // The eEMP member name is used as the key, so eEMP names and the entries in
            // EMP.Definition have to stay identical, including spelling and case.
            SetData(fieldName.ToString(), value);
        }
    }

    ///<summary>
    ///Internal EMP data definition
    ///</summary>
    internal class EMP
    {
        /// <summary>
        /// Definition of the Employee data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // The tag "EMP" comes first, and the entries then follow eEMP's implicit numbering
            // one-for-one. Inserting a name here without also adding it at the same spot in eEMP
            // shifts every later position. For example, DentalBenefits is eEMP value 75 and sits
            // at index 76.
            return
                new string[]
                {
                    "EMP",
                    "FirstName",
                    "MiddleName",
                    "LastName",
                    "NameSuffix",
                    "SSN",
                    "AddressLine1",
                    "City",
                    "County",
                    "CountyCode",
                    "State",
                    "ZIPCode",
                    "Country",
                    "CountryCode",
                    "ForeignPostalCode",
                    "Weeks",
                    "Days",
                    "GrossPay",
                    "NetPay",
                    "PP121",
                    "PP122",
                    "PP123",
                    "Female",
                    "Disabled",
                    "HireDate",
                    "FireDate",
                    "MedicalCoverageDate",
                    "BirthDate",
                    "PayRate",
                    "Exemptions",
                    "PayType",
                    "Fulltime",
                    "Title",
                    "StateOfHire",
                    "WorkType",
                    "Hours",
                    "HealthBenefits",
                    "PhoneNumber",
                    "Seasonal",
                    "WorkersCompClass",
                    "WorkersCompSubclass",
                    "SUTAState",
                    "MaritalStatus",
                    "EmployeeID",
                    "StatutoryEmployee",
                    "RetirementPlan",
                    "ThirdPartySickPay",
                    "DirectDeposit",
                    "AddressLine2",
                    "Changed",
                    "EmailAddress",
                    "ElectronicW2",
                    "ForeignStateOrProvince",
                    "RehireDate",
                    "EmploymentCode",
                    "StandardOccupationalClassification",
                    "GeographicCode",
                    "PensionDate",
                    "NationalIDNumber",
                    "InternalID",
                    "CanadaPensionPlanQuebecPensionPlanExempt",
                    "EmploymentInsuranceExempt",
                    "ProvincialParentalInsurancePlanExempt",
                    "StateExemptions",
                    "Ethnicity",
                    "SortText",
                    "EEOJobCategory",
                    "EEOEthnicity",
                    "CAEEOEthnicity",
                    "PuertoRicoQualifiedPhysician",
                    "PuertoRicoDomesticService",
                    "PuertoRicoAgriculturalLabor",
                    "PuertoRicoReligious",
                    "PuertoRicoHealthProfessional",
                    "PuertoRicoOtherEmployment",
                    "PuertoRicoOtherPaymentConcept",
                    "DentalBenefits"
                };
        }
    }
}
