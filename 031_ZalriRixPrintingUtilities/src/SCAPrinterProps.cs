/*
 * Describes one printer as loaded by SCAPrinterSet: its name, default size, tray and resolution,
 * lists of supported sizes, trays and resolutions, duplex support, and name-to-kind maps for paper
 * sizes and trays.
 */
using System.Collections.Generic;

namespace ZalriRix.PrintingUtilities
{
    public class SCAPrinterProps
    {
        #region Local Declarations
		public Dictionary<string, string> PaperKinds = null;
		public Dictionary<string, string> SourceKinds = null;
        public string defaultSize = string.Empty;
		public string defaultTray = string.Empty;
		public string defaultResolution = string.Empty;
		public string customResolution = string.Empty;
        #endregion

        #region Properties
        public string Name { get; set; }
		public List<string> PaperSizes { get; set; }
		public List<string> Trays { get; set; }
		public List<string> Resolutions { get; set; }
        public bool CanDuplex { get; set; }
        #endregion

        #region public SCAPrinterProps() {...}
        /// <summary>
        /// Leaves the lists and dictionaries null; only the named constructor creates them empty.
        /// </summary>
        public SCAPrinterProps(){}
		public SCAPrinterProps(string name)
		{
            Name = name;
			PaperSizes = new List<string>();
			Trays = new List<string>();
			Resolutions = new List<string>();
			PaperKinds = new Dictionary<string, string>();
			SourceKinds = new Dictionary<string, string>();
		}
		#endregion

        #region Methods
		/// <summary>
		/// TryGetValue writes the string default, null, when the name is absent, so a missing name
		/// returns null rather than the initial empty string.
		/// </summary>
		public string GetPaperKind(string PaperName)
		{
			string paperKind = string.Empty;
			PaperKinds.TryGetValue(PaperName, out paperKind);
			return paperKind;
		}
		public string GetPaperSourceKind(string SourceName)
		{
			string paperSourceKind = string.Empty;
			SourceKinds.TryGetValue(SourceName, out paperSourceKind);
			return paperSourceKind;
		}

        #endregion
    }
}
