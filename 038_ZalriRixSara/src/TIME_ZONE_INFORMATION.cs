/*
 * Holds a time zone's bias values, its standard and daylight names as int arrays, and their
 * SYSTEMTIME dates.
 */
namespace ZalriRix.Sara
{
    public struct TIME_ZONE_INFORMATION
    {
        public int Bias;
        public int[] StandardName;
        public SYSTEMTIME StandardDate;
        public int StandardBias;
        public int[] DaylightName;
        public SYSTEMTIME DaylightDate;
        public int DaylightBias;


        /// <summary>
        /// Must run before the names are used, because a new struct leaves both arrays null.
        /// </summary>
        public void Initialize()
        {
            this.StandardName = new int[32];
            this.DaylightName = new int[32];
        }

        private int[] StringToShortArray(string value)
        {
            int[] asciiArray = new int[value.Length];

            for (int j = 0; j < value.Length; j++)
            {
                // Each character must be a digit, or int.Parse throws; "207" gives 2, 0, 7.
                asciiArray[j] = int.Parse(value[j].ToString());
            }

            return asciiArray;
        }
    }
}
