/*
 * Thin static wrappers over MBFile that check whether a file or a directory exists and create
 * unique temp-file names; the first use of the class also constructs mbAPIGlobal.
 */
using ZalriRix.FileUtilities;

namespace ZalriRix.API
{
	internal class Mod_fil
	{
		#region "Public Functions"
		
		public static bool Exist(string fileName)
		{
            return MBFile.Exist(fileName) || System.IO.Directory.Exists(fileName);
		}
		
		public static string CreateUniqueFileNameInTempfile(string fileExt)
		{
            return MBFile.CreateUniqueFileNameInTempfile(fileExt);
		}
		#endregion

		static Mod_fil()
		{
			new mbAPIGlobal();
		}
	}
}
