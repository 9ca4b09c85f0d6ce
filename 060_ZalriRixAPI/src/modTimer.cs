/*
 * Exposes cache timer state through static methods. The static constructor constructs mbAPIGlobal
 * first. IsCacheTimerActive reports mblnCacheTimerActive, which starts false, and
 * mlngCACHE_TIMEOUT_SEC holds 60 seconds.
 */
namespace ZalriRix.API
{
	internal class modTimer
	{

		private static bool mblnCacheTimerActive = false;
		private const int mlngCACHE_TIMEOUT_SEC = 60;

		static modTimer()
		{
			new mbAPIGlobal();
		}

		// Shows whether cache timer is active
		public static bool IsCacheTimerActive()
		{
			return mblnCacheTimerActive;
		}

		// Timer notification timer has elapsed.
		public static int CacheTimerFired()
		{
			return 0;
		}


		// Start/Reset cache timeout timer.
		public static void CacheTimerReset()
		{
		}


		// Stop cache timeout timer.
		public static void CacheTimerStop()
		{
		}
	}
}
