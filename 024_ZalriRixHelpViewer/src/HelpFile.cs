namespace ZalriRix.HelpViewer
{
	/// <summary>Topic ids of the Database Administration help that forms open by name.</summary>
	public enum HelpFile
	{
		/// <summary>Connecting to SQL Server is told in the help's start topic (the one the main window falls back to).</summary>
		ConnectToSQLServer = 20100
	}
}
