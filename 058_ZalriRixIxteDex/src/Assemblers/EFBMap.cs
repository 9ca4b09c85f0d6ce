/*
 * Defines the EFB record. EFBMap holds string values keyed by eEFB member names, and
 * EFB.Definition returns the record name followed by FBId and HourlyRate.
 */
namespace ZalriRix.IxteDex.Assemblers
{
    public class EFBMap : AssemblerMap
    {
        public void SetData(eEFB fieldName, string value)
        {
            this.SetData(fieldName.ToString(), value);
        }
    }

    internal class EFB
    {
        /**
        * <EFB>
        * <FBId>eEFBFBId</FBId>
        * <HourlyRate>eEFBHourlyRate</HourlyRate>
        * </EFB>
        */
        internal static string[] Definition()
        {
            // Three entries; the trailing comma adds none.
            string[] typeElements =
                {
                    "EFB",
                    "FBId",
                    "HourlyRate",
                };

            return typeElements;
        }
    }
}
