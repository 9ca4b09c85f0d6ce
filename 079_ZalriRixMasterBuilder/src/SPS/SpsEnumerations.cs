/*
 * Internal enums naming a response kind and a three-state flag.
 */
namespace ZalriRix.MasterBuilder.SPS
{
	internal enum ResponseType
	{
		AccountQuery,
		Payment,
		Void,
		Settlement
	}

	internal enum ResponseBool
	{
		/// <summary>
		/// Value 0, so an unset field reads as Unknown.
		/// </summary>
		Unknown,
		True,
		False
	}
}
