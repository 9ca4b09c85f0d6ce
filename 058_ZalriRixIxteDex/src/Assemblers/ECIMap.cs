/*
 * Defines the ECI record. ECIMap collects values keyed by eECI member names, and ECI.Definition
 * returns the record name, six personal fields and one coverage field per month.
 */
using ZalriRix.IxteDex;

namespace ZalriRix.IxteDex.Assemblers
{
    public class ECIMap : AssemblerMap
    {
        /// <summary>
        /// Keys on fieldName.ToString(). Setting a member that is already present throws from the
        /// underlying dictionary, and GetData returns an empty string for members never set.
        /// </summary>
        public void SetData(eECI fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    /**
    * <ECI>
    * <SSN>eSSN</SSN>
    * <BirthDate>eBirthDate</BirthDate>
    * <FirstName>eFirstName</FirstName>
    * <MiddleName>eMiddleName</MiddleName>
    * <LastName>eLastName</LastName>
    * <Suffix>eSuffix</Suffix>
    * <JanCoverage>eJanCoverage</JanCoverage>
    * <FebCoverage>eFebCoverage</FebCoverage>
    * <MarCoverage>eMarCoverage</MarCoverage>
    * <AprCoverage>eAprCoverage</AprCoverage>
    * <MayCoverage>eMayCoverage</MayCoverage>
    * <JunCoverage>eJunCoverage</JunCoverage>
    * <JulCoverage>eJulCoverage</JulCoverage>
    * <AugCoverage>eAugCoverage</AugCoverage>
    * <SepCoverage>eSepCoverage</SepCoverage>
    * <OctCoverage>eOctCoverage</OctCoverage>
    * <NovCoverage>eNovCoverage</NovCoverage>
    * <DecCoverage>eDecCoverage</DecCoverage>
    * </ECI>
    */
    internal class ECI
    {
        internal static string[] Definition()
        {
            // Nineteen entries: the record name at 0 and SSN through Suffix at 1 to 6. JanCoverage
            // is at 7 and DecCoverage at 18, so month m (1 to 12) is at index m + 6. The trailing
            // comma adds nothing.
            string[] typeElements =
                {
                        "ECI",
                        "SSN",
                        "BirthDate",
                        "FirstName",
                        "MiddleName",
                        "LastName",
                        "Suffix",
                        "JanCoverage",
                        "FebCoverage",
                        "MarCoverage",
                        "AprCoverage",
                        "MayCoverage",
                        "JunCoverage",
                        "JulCoverage",
                        "AugCoverage",
                        "SepCoverage",
                        "OctCoverage",
                        "NovCoverage",
                        "DecCoverage",
                };

            return typeElements;
        }
    }
}
