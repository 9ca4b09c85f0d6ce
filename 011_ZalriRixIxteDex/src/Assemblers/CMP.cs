/*
 * Lets callers set Company record fields by eCMP member, and supplies the ordered item-name list
 * for the Company record. CMPMap.SetData turns the enum member into its name and hands it to the
 * string-keyed SetData overload. CMP.Definition gives the record tag followed by the item names.
 */
using ZalriRix.IxteDex.Utilities;

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Item value objects for the Company Record API.
    /// </summary>
    public class CMPMap : AssemblerMap
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Value of the field</param>
        public void SetData(eCMP fieldName, string value)
        {
            // Enum.ToString yields the member name, so eCMP.EIN becomes the key "EIN". A numeric
            // value that matches no eCMP member comes through as its digits instead.
            SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Internal CMP data definition
    /// </summary>
    internal class CMP
    {
        /// <summary>
        /// Definition of the Company data
        /// </summary>
        /// <returns>Item names</returns>
        internal static string[] Definition()
        {
            // Each call builds a new array, so a caller that edits the result does not change what
            // later calls see. Index 0 holds the tag "CMP", which puts eCMP value n at index n +
            // 1; for example, EIN is 19 in eCMP and sits at index 20 here.
            return
                new string[]
                {
                    "CMP",
                    "Name",
                    "TradeName",
                    "Address1",
                    "Address2",
                    "City",
                    "State",
                    "County",
                    "CountyCode",
                    "ZIPCode",
                    "Country",
                    "CountryCode",
                    "ForeignPostalCode",
                    "DoingBusinessAsName",
                    "Branch",
                    "TaxArea",
                    "PhoneNumber",
                    "PhoneExt",
                    "FaxNumber",
                    "IndustryCode",
                    "EIN",
                    "StateID",
                    "StateUnemploymentID",
                    "ContactTitle",
                    "ContactName",
                    "ContactPhone",
                    "ContactPhoneExt",
                    "ContactAddress",
                    "NumberOfEmployees",
                    "WageBase",
                    "EmailAddress",
                    "DesigneeName",
                    "DesigneePhone",
                    "DesigneePIN",
                    "TerminationDate",
                    "ForeignStateOrProvince",
                    "EmploymentCode",
                    "NationalIDNumber",
                    "KindOfEmployer",
                    "ClergyMembers"
                };
        }
    }
}
