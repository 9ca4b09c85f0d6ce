/*
 * Defines the CFB record. CFBMap collects string values keyed by eCFB member names, and
 * CFB.Definition lists the record name followed by its ten field names, in the order of the XML
 * sketch.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    public class CFBMap : AssemblerMap
    {
        /// <summary>
        /// Converts the eCFB member to its name and stores the value under that name. A second call
        /// with the same member throws from the base dictionary.
        /// </summary>
        public void SetData(eCFB fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }
    internal class CFB
    {
        /**
        * <CFB>
        * <FBId>esCFBFBId</FBId>
        * <BenefitType>esCFBBenefitType</BenefitType>
        * <BenefitName>esCFBBenefitName</BenefitName>
        * <Address>esCFBAddress</Address>
        * <City>esCFBCity</City>
        * <State>esCFBState</State>
        * <ZipCode>esCFBZipCode</ZipCode>
        * <PhoneNumber>esCFBPhoneNumber</PhoneNumber>
        * <AccountNumber>esCFBAccountNumber</AccountNumber>
        * <ContactPerson>esCFBContactPerson</ContactPerson>
        * </CFB>
        */
        internal static string[] Definition()
        {
            // Eleven entries: index 0 is the record name and indices 1 to 10 are the fields. The
            // trailing comma adds no element.
            string[] typeElements =
                {
                    "CFB",
                    "FBId",
                    "BenefitType",
                    "BenefitName",
                    "Address",
                    "City",
                    "State",
                    "ZipCode",
                    "PhoneNumber",
                    "AccountNumber",
                    "ContactPerson",
                };

            return typeElements;
        }
    }
}
