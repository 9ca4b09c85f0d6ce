using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.ExtensionMethods;

namespace Sage.ApplicationTelemetry
{
	/// <summary>
	/// This class contains a method to determine if a given key 
	/// is excluded from the telemetry data stream.
	/// </summary>
	public class Exclusions
	{
		/// <summary>
		/// This is the public API to return if the specified key is 
		/// excluded from the telemetry data stream
		/// </summary>
		/// <param name="key">The key to check for exclusion</param>
		/// <returns>True if the key is excluded, otherwise false.</returns>
		public static bool IsExcluded(string key)
		{
			// Any failure, including a null result from Load, is reported as not excluded, so
			// telemetry keeps flowing rather than throwing into the caller.
			try
			{
				if (string.IsNullOrEmpty(key)) { return false; }  // If the key is empty, then it's not excluded, it's just garbage.
				// Contains is an exact, case-sensitive match against the cached list.
				var isExcluded = Load().Keys.Contains(key);
				if (isExcluded) { Sage.Diagnostics.Log.Information($"Key:“{key}” excluded.", "AppTel", "Exclusion"); }
				return isExcluded;
			}
			catch
			{
				// This should always work, but if something unexpected happens, 
				// just return not excluded.
				return false;
			}
		}

		/// <summary>
		/// This is a cached copy of the exclusions data, so we don't have to 
		/// go back to the parent system on every call.
		/// </summary>
		private static Exclusions _cached = null;
		private static readonly object _cached_Lock = new object();

		/// <summary>
		/// Go load the exclusions file from the cloud using the same HTTPS 
		/// (Uri) code as we use with the settings file.
		/// </summary>
		private static Exclusions Load()
		{
			// One lock covers both the check and the fill, so only one thread downloads and the
			// rest wait for the same result.
			lock (_cached_Lock)
			{
				if (null == _cached)
				{
					string uri = GetURLForExclusionsFile();
					// When neither a local setting nor a reachable server exists, an empty list is
					// cached and the network is not tried again for the life of the process.
					if (IsDownloadAvailable(uri))
					{
						try
						{
							string text = DownloadFile(uri);
							// Empty text leaves the cache unset, so a later call goes through the
							// whole lookup again.
							if (!string.IsNullOrEmpty(text)) { _cached = JsonConvert.DeserializeObject<Exclusions>(text); }
						}
						catch (Exception e)
						{
							// This should never happen, but if it does, at least
							// log it for someone to see it later.
							Sage.Diagnostics.Log.Exception(e);
							// Malformed JSON caches an empty list, so the bad content is not
							// fetched and parsed on every call.
							_cached = new Exclusions();  // Return an empty exclusions file.
						}
					}
					else
					{
						_cached = new Exclusions();
					}
				}
				return _cached;
			}
		}

		/// <summary>
		/// This checks to see if there is a local (outside of source control)
		/// exclusions file on this specific work station.  If there isn't then 
		/// it makes sure that the webserver in the cloud is alive.  If both of 
		/// those are false then the exclusions file is not available, and that's
		/// OK.  That just means no exclusions.  That's better than nothing.
		/// </summary>
		private static bool IsDownloadAvailable(string uri)
		{
			// The local setting is keyed by the per-process filename, so each program needs its
			// own entry.
			if (!string.IsNullOrEmpty(Settings.Shared.GetSetting(GetAppTelExclusionsTextFileName())))
			{
				return true;  // Local file, not from the cloud.
			}
			var hreq = (HttpWebRequest)WebRequest.Create(uri);
			// HEAD and GET each use a 10 second timeout, so a first call can wait up to about 20
			// seconds while the lock is held.
			hreq.Timeout = 10000;  // 10000 ms = 10 sec
			hreq.Method = "HEAD";  // Don't load the whole content, just the head.
			try
			{
				using (HttpWebResponse response = (HttpWebResponse)hreq.GetResponse())
				{
					// Only 200 counts as available; redirects that end elsewhere or other 2xx
					// codes do not.
					return response.StatusCode == System.Net.HttpStatusCode.OK;  // 403 = Forbidden is a more common response.
				}
			}
			catch (WebException e)
			{
				HttpWebResponse errorResponse = e.Response as HttpWebResponse;
				// Forbidden is expected when no file is published for this program, so only other
				// errors are logged.
				if (errorResponse == null || errorResponse.StatusCode != HttpStatusCode.Forbidden)
				{
					Sage.Diagnostics.Log.Exception(e);
				}
			}
			return false;
		}

		/// <summary>
		/// This sets together the URL that points to the exclusions.json file in the 
		/// cloud. This is just the base URL with the platform specific filename added
		/// to the end.  The URL base is hardcoded, but this can be redefined in the
		/// .config file.
		/// </summary>
		/// <returns>
		/// The URL used to access the exclusions.json file in the cloud.
		/// </returns>
		private static string GetURLForExclusionsFile()
		{
			var settingName = "AppTelExclusionsURL";
			if (Settings.Application.IsSet(settingName))
			{
				// This is the dev/test version of the Exclusions file.
				return Settings.Application.GetSetting(settingName);
			}
			else
			{
				// This is the production version of the Exclusions file.
				return "https://downloads.vendor.example/Product/20740/" + GetAppTelExclusionsTextFileName();
			}
		}

		/// <summary>
		/// We want to have the AppTelExclusions file to be different for each of the platforms
		/// so that there's less chance of 'cross pollination' when the Admin tools or the 
		/// installers get sent across accidentally.  
		/// 
		/// The routine gets the name of the current calling .exe and creates a filename
		/// that is unique based on the calling program name.  Examples:
		/// 
		/// Current calling program = "RalviZo"
		/// Filename would be "AppTelExclusions-RalviZo.json"
		/// 
		/// Current calling program = "RalviZoSetup"
		/// Filename would be "AppTelExclusions-RalviZoSetup.json"
		/// 
		/// Current calling program = "Sage100AdminToolkit"
		/// Filename would be "AppTelExclusions-Sage100AdminToolkit.json"
		/// </summary>
		/// <returns></returns>
		private static string GetAppTelExclusionsTextFileName()
		{
			string processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
			// For a process named "RalviZo" this gives
			// "AppTelExclusions-RalviZo.json".
			var targetFilenameWithoutPath = "AppTelExclusions-" + processName.FileSystemClean() + ".json";
			return targetFilenameWithoutPath;
		}

		/// <summary>
		/// Go download the exclusions file from the cloud based on the constructed URL.
		/// </summary>
		private static string DownloadFile(string uri)
		{
			var x = Settings.Shared.GetSetting(GetAppTelExclusionsTextFileName());
			// The setting's value is the JSON text itself, not a path, and it is used without any
			// web request.
			if (!string.IsNullOrEmpty(x)) { return x; }  // If the setting is specified explicitly, then use that, not whatever is in the cloud.

			string content = "";
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.Timeout = 10000;  // 10000 ms = 10 sec
			request.Method = "GET";
			try
			{
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					if (response.StatusCode == HttpStatusCode.OK)
					{
						using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						{
							content = reader.ReadToEnd();
						}
					}
					else
					{
						// Non-OK responses return an empty string, which Load treats as no data.
						Sage.Diagnostics.Log.Error(string.Format("{0} returns {1}", uri, response.StatusCode));
					}
				}
			}
			catch (WebException e)
			{
				Sage.Diagnostics.Log.Exception(e);
			}
			// Empty on any failure; WebException is the only exception caught here, so others
			// reach Load's handler.
			return content;
		}

		/// <summary>
		/// This is the only thing that the caller is interested in at the end:
		/// the list of keys that are excluded from the telemetry data stream.
		/// </summary>
		public readonly List<string> Keys = new List<string>();
	}
}
