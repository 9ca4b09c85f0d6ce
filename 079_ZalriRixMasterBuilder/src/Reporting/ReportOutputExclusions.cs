using System;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Reporting
{
	/// <summary>
	/// Lists the report files that may not be faxed, e-mailed or exported. Names are matched
	/// without regard to case, and any name not listed is allowed.
	/// </summary>
	class ReportOutputExclusions
	{
		public bool Can_Schedule_Report( String ReportName )
		{
			return ZalriRix.ReportManager.ReportUtilities.CanScheduleReport( ReportName );
		}

		/// <summary>
		/// Returns false for the listed report files. Unlike the e-mail list, this list does not
		/// include "05020443.RPF", so that report can be faxed.
		/// </summary>
		public bool Can_Fax_Report( String ReportName )
		{
			bool returnValue = false;
			switch( ReportName.ToUpper() )
			{
				case "01010021.RPF":                    // Change Log
					break;
				case "04030421.RPF":                    // I.S.M.P
					break;
				case "04030521.RPF":                    // McConnell Report
					break;
				case "04030522.RPF":                    // McConnell Report
					break;
				case "04030523.RPF":                    // McConnell Report
					break;
				case "04030721.RPF":                    // Off Balance Sheet
					break;
				case "04030821.RPF":                    // Projected Cash Flow
					break;
				case "05020421.RPF":                    // Accoow/
					break;
				case "05020422.RPF":                    // Accoow Detail
					break;
				case "05020431.RPF":                    // Backog Miscellaneous
					break;
				case "05020432.RPF":                    // Backog Miscellaneous
					break;
				case "05020436.RPF":                    // Billing
					break;
				case "05020437.RPF":                    // Projected Status
					break;
				case "05020442.RPF":                    // Budget
					break;
				case "05020452.RPF":                    // Fin Cmpletion
					break;
				case "05020457.RPF":                    // Cost Code
					break;
				case "08050021.RPF":                    // Vehicle Letter
					break;
				case "12040021.RPF":                    // Change log Inventory
					break;
				default:
					returnValue = true;
					break;
			}
			return returnValue;
		}



		/// <summary>
		/// Returns false for the listed report files, including every file on the fax list plus
		/// "05020443.RPF".
		/// </summary>
		public bool Can_Email_Report( String ReportName )
		{
			bool returnValue = false;
			switch( ReportName.ToUpper() )
			{
				case "01010021.RPF":                    // Change Log
					break;
				case "04030421.RPF":                    // I.S.M.P
					break;
				case "04030521.RPF":                    // McConnell Report
					break;
				case "04030522.RPF":                    // McConnell Report
					break;
				case "04030523.RPF":                    // McConnell Report
					break;
				case "04030721.RPF":                    // Off Balance Sheet
					break;
				case "04030821.RPF":                    // Projected Cash Flow
					break;
				case "05020421.RPF":                    // Accoow/
					break;
				case "05020422.RPF":                    // Accoow Detail
					break;
				case "05020431.RPF":                    // Backog Miscellaneous
					break;
				case "05020432.RPF":                    // Backog Miscellaneous
					break;
				case "05020436.RPF":                    // Billing
					break;
				case "05020437.RPF":                    // Projected Status
					break;
				case "05020442.RPF":                    // Budget
					break;
				case "05020443.RPF":                    // Budget By Job
					break;
				case "05020452.RPF":                    // Fin Cmpletion
					break;
				case "05020457.RPF":                    // Cost Code
					break;
				case "08050021.RPF":                    // Vehicle Letter
					break;
				case "12040021.RPF":                    // Change log Inventory
					break;
				default:
					returnValue = true;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns false for the listed report files. The "70000101" entry has no ".RPF" suffix, so
		/// it matches only a name given exactly that way.
		/// </summary>
		public bool Can_Export_To_Excel( String ReportName )
		{

			bool returnValue = false;
			switch( ReportName.ToUpper() )
			{
				case "01010021.RPF":                    // Change Log
					break;
				case "04030421.RPF":                    // I.S.M.P
					break;
				case "04030521.RPF":                    // McConnell Report
					break;
				case "04030522.RPF":                    // McConnell Report
					break;
				case "04030523.RPF":                    // McConnell Report
					break;
				case "04030721.RPF":                    // Off Balance Sheet
					break;
				case "04030821.RPF":                    // Projected Cash Flow
					break;
				case "05020421.RPF":                    // Accoow/
					break;
				case "05020422.RPF":                    // Accoow Detail
					break;
				case "05020431.RPF":                    // Backog Miscellaneous
					break;
				case "05020432.RPF":                    // Backog Miscellaneous
					break;
				case "05020436.RPF":                    // Billing
					break;
				case "05020442.RPF":                    // Budget
					break;
				case "05020443.RPF":                    // Budget by Job
					break;
				case "05020452.RPF":                    // Fin Cmpletion
					break;
				case "05020457.RPF":                    // Cost Code
					break;
				case "05020437.RPF":                    // Projected Status
					break;
				case "70000101":                    // Sys Mgm - User Module Access View!
					break;
				case "08050021.RPF":                    // Vehicle Letter
					break;
				case "12040021.RPF":                    // Change log Inventory
					break;
				default:
					returnValue = true;
					break;
			}

			return returnValue;
		}

	}
}
