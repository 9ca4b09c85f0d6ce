namespace ZalriRix.MasterBuilder
{
	/// <summary>
	/// Where converted code goes on after an error (the old "resume next"), the error is still
	/// written to the log, under the module and procedure it happened in.
	/// </summary>
	internal static class PortTroubleshooting
	{
		internal static void Report_OnErrorResumeNext_Error(string moduleName, string procedureName, string message)
		{
			Sage.Diagnostics.Log.Error(moduleName + "." + procedureName + ": " + message, moduleName);
		}
	}
}
