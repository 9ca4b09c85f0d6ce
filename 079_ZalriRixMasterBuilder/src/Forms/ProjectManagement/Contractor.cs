namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// Index names for the project-management screens' control arrays and status codes.
	/// </summary>
	internal static class Contractor
	{
		/// <summary>
		/// Positions in 6-4-1 Change Orders' Text1, ChgComb and Check1 arrays (the DataField each
		/// box is bound to is given).
		/// </summary>
		public enum eProjCostChg
		{
			ecRecordNumber = 0,          // prmchg.recnum
			ecStatus = 1,                // ChgComb[1]: prmchg.status
			ecChgDate = 2,               // prmchg.chgdte
			ecLckEdtChk = 2,             // Check1[2]: prmchg.lckedt
			ecJobNumber = 3,             // prmchg.jobnum
			ecPostedGLPeriod = 26,       // prmchg.actper
			ecPostedGLYear = 31,         // prmchg.postyr
			ecPostedGLPeriodAndYear = 32, // mscfld.postpr
			ecInvNum = 5                 // prmchg.invdte: set when Make Invoice bills the change order
		}

		/// <summary>
		/// Change order status codes, as in the 6-4-1 status list ("1 - Approved" ... "6 - Rejected").
		/// </summary>
		public enum eChgSta
		{
			csApproved = 1,
			csOpen = 2,
			csReview = 3,
			csDisputed = 4,
			csVoidRejected = 5,
			csVoidUnapproved = 6
		}

		/// <summary>
		/// Positions in 6-12 Document Control's Text1 array.
		/// </summary>
		public enum eChgCrd
		{
			ccNumber = 1 // mscfld.jobjdk: the job number
		}
	}

	/// <summary>
	/// Job system status (jobsts.sysjob), as in the job status lists ("1 - Bid" ... "6 - Closed").
	/// </summary>
	internal enum JobStatus
	{
		Bid = 1,
		Refused = 2,
		Contract = 3,
		Current = 4,
		Complete = 5,
		Closed = 6
	}

	/// <summary>
	/// Change line status (sbcgln.chgsts), as in the change order status list.
	/// </summary>
	internal enum Recordstatus
	{
		Approved = 1,
		Open = 2,
		Review = 3,
		Disputed = 4,
		Void = 5,
		Rejected = 6
	}
}
