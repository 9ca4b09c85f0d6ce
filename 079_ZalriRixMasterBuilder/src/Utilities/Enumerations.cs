/*
 * Result codes for post and void checks, and intervals for advancing dates.
 */
namespace ZalriRix.MasterBuilder.Utilities
{
	public enum VerifyPost
	{
		Proceed = 0,
		DoNotPost = 1,
		NonIssue = 2,
		ChangePeriod = 3
	}

	public enum DateAdvance
	{
		Day,
		Week,
		BiWeek,
		Month,
		BiMonth,
		Quarter,
		HalfYear,
		Year
	}

	public enum VerifyVoidOrReverse
	{
		Void = 0,
		Reverse = 1,
		Cancel = 2
	}
}
