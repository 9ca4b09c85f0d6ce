/*
 * Holds process-wide logo settings in static fields behind plain get/set properties: the original
 * and replacement logo paths, a DetailTop offset and a LogoType outcome. Every caller reads and
 * writes the same values, which start empty, zero and Default.
 */
using System;
namespace ZalriRix.PrintingUtilities
{
	public enum LogoType
	{
		Company,
		Default,
		Generic,
		CouldNotFindAtPathDefinedInCompanyTable,
		CouldNotFindAtPathInReportFileQualifierLogo,
		CouldNotFindSetByReportForm,
	};

	public class LogoPath
	{
		static string origLogoPath = String.Empty;
		static string newLogoPath = String.Empty;
		static int detailTop = 0;
		static LogoType logoType = LogoType.Default;

		public static string OrigLogoPath
		{
			get
			{
				return origLogoPath;
			}
			set
			{
				origLogoPath = value;
			}
		}

		public static string NewLogoPath
		{
			get
			{
				return newLogoPath;
			}
			set
			{
				newLogoPath = value;
			}
		}

		public static int DetailTop
		{
			get
			{
				return detailTop;
			}
			set
			{
				detailTop = value;
			}
		}

		public static LogoType Type
		{
			get
			{
				return logoType;
			}
			set
			{
				logoType = value;
			}
		}
	}
}
