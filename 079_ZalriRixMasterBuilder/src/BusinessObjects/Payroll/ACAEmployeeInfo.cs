/*
 * Stores one employee's coverage values for one calendar month. SaveRecord writes them to the
 * acaemp table through CBFunctions, choosing insert, update or delete from LineId and the four
 * values.
 */
using System;
using ZalriRix.DB;

namespace ZalriRix.MasterBuilder.BusinessObjects.Payroll
{
	public class ACAEmployeeInfo
	{
		public decimal EmployeeNumber { get; set; }
		public int CalendarYear { get; set; }
		public int CalendarMonth { get; set; }
		public int WorkStatusIndex { get; set; }
		public int OfferOfCoverageIndex { get; set; }
		public int SafeHarborCodeIndex { get; set; }
		public decimal ShareOfPremium { get; set; }
		public string LineId { get; set; }

		public void SaveRecord()
		{
			// Slot 0 stays null, and slots 1 to 8 carry the fields as strings. ShareOfPremium is
			// formatted with the current culture.
			string[] data = new string[9];
			data[1] = this.EmployeeNumber.ToString();
			data[2] = this.CalendarYear.ToString();
			data[3] = this.CalendarMonth.ToString();
			data[4] = this.WorkStatusIndex.ToString();
			data[5] = this.OfferOfCoverageIndex.ToString();
			data[6] = this.SafeHarborCodeIndex.ToString();
			data[7] = this.ShareOfPremium.ToString();
			data[8] = this.LineId;

			if ((this.LineId == null) || (this.LineId.Length == 0))
			{
				// An empty LineId means a new row, whose id is a fresh GUID with dashes removed
				// and upper-cased. this.LineId itself is left unchanged.
				data[8] = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
				CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "acaemp", data);
			}
			else
			{
				// An existing row is updated if any of the four values is positive. If all four
				// are zero or below, the row is deleted by lineid.
				if ((this.WorkStatusIndex > 0) || (this.OfferOfCoverageIndex > 0) || (this.SafeHarborCodeIndex > 0) || (this.ShareOfPremium > 0))
				{
					int[] changed = new int[9];
					for (int i = 1; i < changed.Length; i++)
					{
						changed[i] = 0;
					}

					CBFunctions.Dbs_Upd_Rcd(GlobalConstants.DtaPth, "acaemp", data, changed, this.LineId, "lineid");
				}
				else
				{
					CBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "acaemp", this.LineId, "lineid");
				}
			}
		}
	}
}
