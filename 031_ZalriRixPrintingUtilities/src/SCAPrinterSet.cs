/*
 * Loads saved printer descriptions for a login from a text file into one shared list and looks
 * them up by printer name. GetInst hands out a lazily created single instance, but the list itself
 * is static, so every instance sees the same entries. Loading appends records; on failure it logs
 * the exception and replaces the list with an empty one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalriRix.PathUtilities;
using Sage.Diagnostics;

namespace ZalriRix.PrintingUtilities
{
    public class SCAPrinterSet
    {
        #region Local Declarations
		private static List<SCAPrinterProps> propertySets = new List<SCAPrinterProps>();
		private static SCAPrinterSet _printers = null;
        #endregion

		#region Static Methods
		public static SCAPrinterSet GetInst()
		{
			if (_printers == null)
				_printers = new SCAPrinterSet();

			return _printers;
		}

		/// <summary>
		/// Returns false without reading when the login's data file does not exist; otherwise it
		/// returns the result of PopulatedPrinterSet on the shared instance.
		/// </summary>
		public bool PopulatedPrinterCollection(string loginName)
		{
            bool retVal = false;
			if(File.Exists(PathHelper.PrinterDataFile(loginName)))
				retVal = PopulatedPrinterSet(loginName, SCAPrinterSet.GetInst());
			return retVal;
		}

		#endregion
		#region internal static bool PopulatedPrinterSet(string loginName, SCAPrinterSet printerSet) {...}
		/// <summary>
		/// Each record is ten lines: name, default size, default tray, default resolution, the
		/// tab-separated sizes, trays and resolutions, the duplex flag, then the tray and
		/// paper-size maps. A file that ends mid-record hands null to a parser, and the resulting
		/// exception lands in the catch block, as a duplicate map key does. The catch empties the
		/// whole list, including records added earlier.
		/// </summary>
		internal static bool PopulatedPrinterSet(string loginName, SCAPrinterSet printerSet)
		{
			try
			{
				using(StreamReader sr = new StreamReader(PathHelper.PrinterDataFile(loginName),
					Encoding.Default))
				{
					SCAPrinterProps props = null;
					string data;
					while((data = sr.ReadLine()) != null)
					{
						props = new SCAPrinterProps(data);
						props.defaultSize = sr.ReadLine();
						props.defaultTray = sr.ReadLine();
						props.defaultResolution = sr.ReadLine();
						props.PaperSizes = GetProps(sr.ReadLine());
						props.Trays = GetProps(sr.ReadLine());
						props.Resolutions = GetProps(sr.ReadLine());
						props.CanDuplex = GetPropValue(sr.ReadLine());
						props.SourceKinds = CreateDictionary(sr.ReadLine());
						props.PaperKinds = CreateDictionary(sr.ReadLine());
						printerSet.AddProperties(props);
					}
				}
				return true;
			}
			catch(Exception e)
			{
                Log.Exception(e, "", "");
                printerSet.Clear();
                return false;
			}
		}
		#endregion
		#region GetProps and GetPropValue
		private static List<string> GetProps(string data)
		{
			string[] vals=data.Split('\t');
			List<string> lst = new List<string>();
			foreach (string l in vals)
				if (l.Length > 0)
					lst.Add(l);

			return lst;
		}

		/// <summary>
		/// Only "true" in any letter case sets CanDuplex; any other text gives false.
		/// </summary>
		private static bool GetPropValue(string data)
		{
			if(data.ToLower() == "true")
				return true;
			else 
				return false;
		}
		#endregion
        #region private static Dictionary<string, string> CreateDictionary(string data) {...}
		/// <summary>
		/// Entries are separated by the U+00A5 character and each is split at its first tab into
		/// key and value, so an entry made of A4, a tab and A4 maps A4 to A4. Empty entries are
		/// dropped, but an entry with no tab makes Substring throw.
		/// </summary>
		private static Dictionary<string, string> CreateDictionary(string data)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string fs = System.Convert.ToString('\u00A5');
			string[] parsedArray = data.Split(new Char[] {Char.Parse(fs)}, 
                StringSplitOptions.RemoveEmptyEntries);
			string key = string.Empty;
			string val = string.Empty;
			for (int i = 0; i < parsedArray.Length; i++)
			{
				key = parsedArray[i]
					.Substring(0, parsedArray[i].IndexOf("\t")); 
				val = parsedArray[i]
					.Substring(parsedArray[i].IndexOf("\t") + 1);
				dictionary.Add(key, val);
			}
			return dictionary;
		}
        #endregion

		#region public void AddProperties(SCAPrinterProps props) {...}
		public void AddProperties(SCAPrinterProps props)
		{
			propertySets.Add(props);
		}
		#endregion

        #region public SCAPrinterProps GetProperties(string name) {...}
        /// <summary>
        /// Returns the first entry whose name matches exactly and case-sensitively, so after a file
        /// is loaded twice the earlier copy wins. Returns null when nothing matches.
        /// </summary>
        public SCAPrinterProps GetProperties(string name)
		{
			foreach(SCAPrinterProps prop in propertySets)
				if(prop.Name == name)
					return prop;
			return null;
		}
		#endregion

		#region public List<SCAPrinterProps> GetAllPropertySets() {...}
		public List<SCAPrinterProps> GetAllPropertySets()
		{
			return propertySets;
		}
		#endregion

		#region internal void Clear() {...}
		/// <summary>
		/// Replaces the list rather than emptying it, so a list obtained earlier from
		/// GetAllPropertySets keeps its old entries.
		/// </summary>
		internal void Clear()
		{
			propertySets = new List<SCAPrinterProps>();
		}
		#endregion
	}
}
