/*
 * Managed layout of time zone data: bias values, two name arrays and two SYSTEMTIME dates.
 * Initialize must run before the name arrays are used, since a default struct leaves them null;
 * each gets 32 elements.
 */
using System.Runtime.InteropServices;
using ZalriRix.ReportManager;

namespace ZalriRix.Sara
{
    [StructLayout(LayoutKind.Sequential)]
	public struct TIME_ZONE_INFORMATION
	{
		public int Bias;
		public int[] StandardName;
        public SYSTEMTIME StandardDate;
		public int StandardBias;
        public int[] DaylightName;
        public SYSTEMTIME DaylightDate;
		public int DaylightBias;

        public void Initialize()
		{
			StandardName = new int[32];
			DaylightName = new int[32];
		}

		/// <summary>
		/// Parses each character as its own digit, so "407" gives {4,0,7}; any non-digit makes
		/// int.Parse throw.
		/// </summary>
		private int[] StringToShortArray(string value)
		{
			int[] shortArray = new int[value.Length];

			for (int i = 0; i < value.Length; i++)
			{
				shortArray[i] = int.Parse(value[i].ToString());
			}

			return shortArray;
		}
}
}
