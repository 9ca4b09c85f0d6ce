/*
 * Two process-wide static flags, IsRed and IsRefresh, shared by every caller and false until set.
 */
namespace ZalriRix.PrintingUtilities
{
	public class PrintingStopLight
	{
		private static bool _isRed;
		private static bool _isRefresh;
		
		public static bool IsRed
		{
			get{return _isRed;}
			set{_isRed = value;}
		}

		public static bool IsRefresh
		{
			get{return _isRefresh;}
			set{_isRefresh = value;}
		}
	}
}
