using System;

namespace ZalriRix.MasterBuilder
{
	/// <summary>
	/// Enum for the event types
	/// </summary>
	public enum Event_Types
	{
		/// <summary>
		/// Members take implicit values from zero, so appending is the only order-safe change.
		/// </summary>
		ReportStarted,
		ReportCompleted,
		ReportUserCanceled,
		NoRecordsFound,
		ReportCustomErrorMsg
	} // Event_Types
}
