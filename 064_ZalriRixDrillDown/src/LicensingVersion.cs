/*
 * Lazily creates one shared instance with IsCanadaLicense set to false.
 */
namespace ZalriRix.DrillDown
{
    public class LicensingVersion
    {
        public static LicensingVersion DefInstance
        {
            get
            {
                if (defInstance == null)
                {
                    defInstance = new LicensingVersion();
                    defInstance.IsCanadaLicense = false;
                }
                return defInstance;
            }
        }
        /// <summary>
        /// The next DefInstance read builds a fresh instance, and that resets the flag to false.
        /// </summary>
        public void KillDefInstance()
        {
            defInstance = null;
        }
        private static LicensingVersion defInstance;
        public bool IsCanadaLicense { get; set; }
    }
}
