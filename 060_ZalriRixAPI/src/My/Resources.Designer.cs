namespace ZalriRix.API.My.Resources
{
	/// <summary>
	/// The API's status messages, "str" and the status number (Resources.resx; the texts are the
	/// ones enumErrorNumber gives each number).
	/// </summary>
	internal static class Resources
	{
		private static System.Resources.ResourceManager resourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
					resourceManager = new System.Resources.ResourceManager("ZalriRix.API.My.Resources.Resources", typeof(Resources).Assembly);
				return resourceManager;
			}
		}
	}
}
