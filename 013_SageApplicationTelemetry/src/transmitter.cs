using System;
using System.Collections.Generic;

namespace Sage.ApplicationTelemetry
{
	public static class UserInformation
	{
		private static string Id_Cache = string.Empty;
		public static string Id { 
			get 
			{
				// The cache starts empty and is filled on first read with the anonymized
				// email-format user name.
				lock (Id_Cache)
				{
					if (string.IsNullOrEmpty(Id_Cache))
					{
						 // If anonymizing yields an empty string, the lookup runs again on the
						 // next read.
						 Id_Cache = Anonymizer.Anonymize(Sage.Environment.User.GetUserName_EmailFormat());
					}
					return Id_Cache;
				}
			}
		}
	}
	public static class MachineInformation
	{
		private static string Id_Cache = string.Empty;
		public static string Id
		{
			get
			{
				lock (Id_Cache)
				{
					if (string.IsNullOrEmpty(Id_Cache))
					{
						// The machine name is anonymized before use, so the raw name is not
						// exposed through this property.
						Id_Cache = Anonymizer.Anonymize(System.Environment.MachineName);
					}
					return Id_Cache;
				}
			}
		}
	}
	public static class Transmitter
	{
		/// <summary>
		/// We need to know what data is excluded on a 'per table' basis.
		/// </summary>
		private static readonly Dictionary<string, HashSet<string>> excludedData = new Dictionary<string, HashSet<string>>();

		/// <summary>
		/// Go through the datum and remove all of the entries that need to be 
		/// specifically excluded.
		/// </summary>
		/// <param name="datum"></param>
		private static void CleanDatum(Datum datum)
		{
			// Tables with no entry are sent unchanged.
			if (excludedData.ContainsKey(datum.Table))
			{
				foreach (var excludedName in excludedData[datum.Table])
				{
					// Removing a name that is absent from Values does nothing.
					datum.Values.Remove(excludedName);
				}
			}
		}

		public static void Send(Datum datum)
		{
			Send(new List<Datum> { datum });
		}
		public static void Send(List<Datum> data)
		{
			foreach (Datum datum in data)
			{
				// Cleaning happens in place, so the caller's Datum loses the excluded values too.
				CleanDatum(datum);
				AppTel.SendDatum(datum);
			}
		}
	}
}
